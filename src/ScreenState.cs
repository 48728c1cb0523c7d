/*
 * A state that, on entry, instantiates the prefab Resources/Screens/<its own object name> as its
 * child and raises screenCreated; on exit it raises beforeScreenDestroy and then destroys that
 * instance. The parameters passed to OnEnter are ignored.
 */
using UnityEngine;
using System.Collections;
using System;

public class ScreenState : MonoBehaviour, IState
{
    private GameObject _screen;

    public event EventHandler screenCreated;

    public event EventHandler beforeScreenDestroy;

    public GameObject screen
    {
        get
        {
            return _screen;
        }
    }

    public void OnEnter(Hashtable parameters)
    {
        _screen = Instantiate(Resources.Load("Screens/" + name, typeof(GameObject))) as GameObject;
        _screen.transform.parent = transform;
        _screen.transform.localScale = Vector3.one;

        OnScreenCreated(EventArgs.Empty);
    }

    public void OnExit()
    {
        // Raised before Destroy so listeners can still read screen.
        OnBeforeScreenDestroy(EventArgs.Empty);
        Destroy(_screen);
    }

    protected virtual void OnScreenCreated(EventArgs e)
    {
        var handler = screenCreated;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    protected virtual void OnBeforeScreenDestroy(EventArgs e)
    {
        var handler = beforeScreenDestroy;
        if (handler != null)
        {
            handler(this, e);
        }
    }
}
