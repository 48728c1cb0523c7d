// A character's AI component, which owns the character's state machine.
public interface ICharacterAI {
	StateManager stateManager { get; }
}
