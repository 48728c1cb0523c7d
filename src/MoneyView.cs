/*
 * Polls the money count every frame and rewrites the label only when the count changes. The text
 * uses group separators in the current culture, for example 1234567 as 1,234,567.
 */
using UnityEngine;

public class MoneyView : MonoBehaviour
{
	private UILabel _label;

	private int? _lastMoney;

	private void Awake()
	{
		_label = GetComponent<UILabel>();
	}

	private void Update()
	{
		CountableItem countableItem = DataFinder.Cached<ICountableItemsData>().Money();
		int count = countableItem.count;
		int? lastMoney = _lastMoney;
		// With no last value stored, the first frame always writes the label.
		if (count != lastMoney || !lastMoney.HasValue)
		{
			_label.text = string.Format("{0:N0}", count);
			_lastMoney = count;
		}
	}
}
