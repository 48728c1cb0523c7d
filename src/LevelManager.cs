using UnityEngine;

// The character's level and exp, kept in ILevelData. The exp is counted within the current level;
// levelSettings.GetExpForLevel(level + 1) is what the next level needs.
public class LevelManager : MonoBehaviour {

	static LevelSettings levelSettings { get { return AppSettingsManager.cachedSettings.levelSettings; } }

	ILevelData levelData { get { return DataFinder.Cached<ILevelData>(); } }

	public int level { get { return levelData.level; } }

	public bool isLevelMax { get { return level >= levelSettings.maxLevel; } }

	// 0 to 1 within the current level; a full bar at the maximum level.
	public float expProgress {
		get {
			if (isLevelMax) return 1;
			return Mathf.Clamp01((float)levelData.exp / levelSettings.GetExpForLevel(level + 1));
		}
	}

	// Levels up as many times as the exp allows; at the maximum level the exp is not kept.
	public void AddExp(int exp, out bool didLevelUp) {
		didLevelUp = false;
		if (isLevelMax) return;
		int total = levelData.exp + exp;
		while (!isLevelMax && total >= levelSettings.GetExpForLevel(level + 1)) {
			total -= levelSettings.GetExpForLevel(level + 1);
			levelData.level = level + 1;
			didLevelUp = true;
		}
		levelData.exp = isLevelMax ? 0 : total;
	}
}
