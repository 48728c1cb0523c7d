using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps one active state out of `states' (GameObjects named after their state). When `states' is
/// empty, the child objects are the states.
/// </summary>
public class StateManager : MonoBehaviour
{
    public GameObject[] states;

    public event EventHandler<StateChangingEventArgs> stateChanging;
    public event EventHandler<StateChangedEventArgs> stateChanged;

    private GameObject _current;
    private string _currentStateName;
    private string _lastStateName;

    public GameObject current
    {
        get { return _current; }
    }

    public string currentStateName
    {
        get { return _currentStateName; }
    }

    public string lastStateName
    {
        get { return _lastStateName; }
    }

    private GameObject[] allStates
    {
        get
        {
            if (states == null || states.Length == 0)
                states = transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
            return states;
        }
    }

    public GameObject GetState(string name)
    {
        return allStates.FirstOrDefault(s => s && s.name == name);
    }

    /// <summary>
    /// Returns the entered state's object, or null when a stateChanging handler cancels.
    /// </summary>
    public GameObject ChangeState(string name, Hashtable parameters = null)
    {
        GameObject next = GetState(name);
        if (next == null)
            throw new ArgumentException(string.Format("State `{0}' not found!", name));

        string from = _currentStateName;
        var changing = new StateChangingEventArgs(from, name);
        if (stateChanging != null)
            stateChanging(this, changing);
        if (changing.cancel)
            return null;

        if (from == null) {
            // Before the first change every other state is switched off.
            foreach (var state in allStates.Where(s => s && s != next))
                state.SetActive(false);
        } else if (_current) {
            foreach (IState state in _current.GetComponents(typeof(IState)))
                state.OnExit();
            _current.SetActive(false);
        }

        // Set before OnEnter, so a state that changes state on entry is not overwritten.
        _lastStateName = from;
        _current = next;
        _currentStateName = name;
        next.SetActive(true);
        foreach (IState state in next.GetComponents(typeof(IState)))
            state.OnEnter(parameters);

        if (stateChanged != null)
            stateChanged(this, new StateChangedEventArgs(from, name));
        return next;
    }
}
