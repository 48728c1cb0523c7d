using System.Collections;

/// <summary>
/// A component on a StateManager state object; it is told when its state is entered and left.
/// </summary>
public interface IState
{
    void OnEnter(Hashtable parameters);
    void OnExit();
}
