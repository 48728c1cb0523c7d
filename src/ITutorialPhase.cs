// A tutorial step; steps run in ascending order, and the saved progress is the order reached.
public interface ITutorialPhase
{
    int order { get; }
}
