// A view that shows what a character needs to evolve into it.
public interface IEvolutionRequirementsView {
	void Show(CharacterMetadata character);
}
