/*
 * Runs callbacks after a delay, measured by a replaceable clock that defaults to Unity's
 * Time.time. ScheduleEvent stores an Event with an absolute due time in a set, and each Update
 * collects the due events, removes them and then invokes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventScheduler : MonoBehaviour
{
  private Func<float> _time = () => Time.time;
  private HashSet<Event> _events = new HashSet<Event>();

  public Func<float> time { get { return _time; } set { _time = value; } }

  public Event ScheduleEvent(Action action, float delay)
  {
    var e = new Event(action, _time() + delay);
    _events.Add(e);
    return e;
  }

  public void CancelEvent(Event e)
  {
    _events.Remove(e);
  }

  public void CancelAllEvents()
  {
    _events.Clear();
  }

  public bool IsEventQueued(Event e)
  {
    return _events.Contains(e);
  }

  void Update()
  {
    // Due events are removed before any runs, so actions can schedule or cancel events safely; an
    // event scheduled from an action runs no earlier than the next Update.
    var doableEvents = _events.Where(e => _time() >= e.time).ToArray();
    foreach (var e in doableEvents)
      _events.Remove(e);

    foreach (var e in doableEvents)
      e.action();
  }

  public class Event
  {
    private Action _action;
    private float _time;

    public Event(Action action, float time)
    {
      _action = action;
      _time = time;
    }

    public Action action { get { return _action; } }
    public float time { get { return _time; } }
  }
}
