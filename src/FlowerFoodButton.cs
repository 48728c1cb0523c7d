using UnityEngine;

// The field's booster button: clicking it spends one booster and starts a fever. Nothing is spent
// while a fever runs or when no booster is left.
public class FlowerFoodButton : MonoBehaviour
{
	void OnClick()
	{
		var feverManager = FeverManager.finder.cached;
		if (feverManager.isRunning) return;
		if (DataFinder.Cached<ICountableItemsData>().Booster().Consume(1) <= 0) return;
		SaveManager.finder.cached.Save();
		feverManager.StartFever();
	}
}
