using System.Linq;
using UnityEngine;

// Places a new item in an empty holder of the field every interval seconds (faster by timeScale),
// its kind drawn by the items' probabilities (as weights).
public class FieldItemGenerator : MonoBehaviour
{
	public float interval = 5f;
	public float timeScale = 1f;

	Field _field;
	Lottery _lottery;
	float _elapsed;

	void Awake()
	{
		_field = GetComponent<Field>();
		_lottery = new Lottery(new System.Random(Random.Range(0, int.MaxValue)));
	}

	void Update()
	{
		var holders = _field.itemHolders.Where(h => h.isEmpty).ToArray();
		// The wait starts when a holder becomes empty.
		if (holders.Length == 0)
		{
			_elapsed = 0;
			return;
		}
		_elapsed += Time.deltaTime * timeScale;
		if (_elapsed < interval) return;
		_elapsed = 0;

		var settings = AppSettingsManager.cachedSettings;
		var metadatas = settings.fieldItems.Values.ToArray();
		// The probabilities are weighed against each other: scaled to total 100 percent.
		float total = metadatas.Sum(m => m.probability);
		var metadata = _lottery.ChooseOne(metadatas, metadatas.Select(m => m.probability * 100 / total).ToArray(), () => metadatas.Last());
		_field.PlaceItemAt(settings.fieldSettings.CreateStatus(metadata, _field.now), _lottery.ChooseOne(holders));
	}
}
