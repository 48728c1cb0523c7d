/*
 * Cancels any state change that is not listed as an allowed from/to pair and logs a warning, while
 * changes whose from is null are always allowed. It subscribes in Awake, so stateManager must be
 * set by then.
 */
using System;
using System.Linq;
using UnityEngine;

public class OneToOneTransitions : MonoBehaviour
{
  [Serializable]
  public class Transition
  {
    public string from;
    public string to;
  }

  public StateManager stateManager;
  public Transition[] transitions;

  void Reset()
  {
    stateManager = GetComponent<StateManager>();
  }

  void Awake()
  {
    stateManager.stateChanging += OnStateChanging;
  }

  void OnStateChanging(object sender, StateChangingEventArgs e)
  {
    if (e.from != null && !transitions.Any(t => t.from == e.from && t.to == e.to))
    {
      e.cancel = true;
      Debug.LogWarning(String.Format("Transition from `{0}' to `{1}' is not defined!", e.from, e.to), this);
    }
  }
}
