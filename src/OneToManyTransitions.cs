/*
 * Cancels state changes that leave the state named from unless the target appears in to, and logs
 * a warning; changes from other states pass untouched. It subscribes in Awake, so stateManager
 * must be set by then.
 */
using System;
using UnityEngine;

public class OneToManyTransitions : MonoBehaviour
{
  public StateManager stateManager;
  public string from;
  public string[] to;

  void Reset()
  {
    // A root object has no parent, and so no default manager.
    if (transform.parent)
      stateManager = transform.parent.GetComponent<StateManager>();
    // from defaults to this object's name only when a parent manager was found.
    if (stateManager)
      from = name;
  }

  void Awake()
  {
    stateManager.stateChanging += OnStateChanging;
  }

  void OnStateChanging(object sender, StateChangingEventArgs e)
  {
    if (e.from == from && Array.IndexOf(to, e.to) == -1)
    {
      e.cancel = true;
      Debug.LogWarning(String.Format("Transition from `{0}' to `{1}' is not defined!", e.from, e.to), this);
    }
  }
}
