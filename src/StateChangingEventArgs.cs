using System;

/// <summary>
/// Raised before a state change; setting cancel keeps the current state.
/// </summary>
public class StateChangingEventArgs : EventArgs
{
    public readonly string from;
    public readonly string to;
    public bool cancel;

    public StateChangingEventArgs(string from, string to)
    {
        this.from = from;
        this.to = to;
    }
}
