/// <summary>
/// Level defaults: the level cap is 99, and every level needs 100 experience.
/// </summary>
public class LevelSettings {

	public virtual int maxLevel { get { return 99; } }

	public virtual int GetExpForLevel(int level) {
		return 100;
	}
}
