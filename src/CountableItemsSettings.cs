/*
 * Names the countable item types used for money and boosters.
 */
using UnityEngine;

public class CountableItemsSettings {

	public virtual string moneyType { get { return "money"; } }
	public virtual string boosterType { get { return "booster"; } }
}
