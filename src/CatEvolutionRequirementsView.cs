using UnityEngine;

// Shows what a cat needs to evolve into the given character: its level and the ball, tower and
// litterbox that must be placed ("-" when any will do).
public class CatEvolutionRequirementsView : MonoBehaviour, IEvolutionRequirementsView
{
	public UILabel levelLabel;
	public UILabel ballLabel;
	public UILabel towerLabel;
	public UILabel litterboxLabel;

	public void Show(CharacterMetadata character)
	{
		var cat = (CatMetadata)character;
		levelLabel.text = "Lv. " + cat.evolutionLevel;
		ballLabel.text = ItemName("Ball", cat.evolutionBall);
		towerLabel.text = ItemName("Tower", cat.evolutionTower);
		litterboxLabel.text = ItemName("Litterbox", cat.evolutionLitterbox);
	}

	static string ItemName(string type, string id)
	{
		return string.IsNullOrEmpty(id) ? "-" : Localization.Get(string.Format("{0}_{1}_NAME", type, id));
	}
}
