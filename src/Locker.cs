/*
 * Tracks a set of lock keys and counts as locked while any key is held. A key is released by a
 * single Unlock, however many times it was locked.
 */
using System.Collections.Generic;
using System.Linq;

public class Locker
{
  private HashSet<object> _keys = new HashSet<object>();
  /// <summary>
  /// Private key used by the parameterless overloads, so they never collide with keys passed in by
  /// callers.
  /// </summary>
  private object _defaultKey = new object();

  public bool isLocked { get { return _keys.Any(); } }
  public IEnumerable<object> keys { get { return _keys; } }

  public void Lock()
  {
    Lock(_defaultKey);
  }

  public void Lock(object key)
  {
    _keys.Add(key);
  }

  public void Unlock()
  {
    Unlock(_defaultKey);
  }

  public void Unlock(object key)
  {
    _keys.Remove(key);
  }
}
