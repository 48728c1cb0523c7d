using System.Collections.Generic;

/// <summary>
/// Consecutive logins give PP rising over a seven-day cycle, every tenth login in total gives
/// boosters, and coming back after a week or more away gives PP and a booster.
/// </summary>
public class NyankoLoginBonusSettings : LoginBonusSettings
{
	static readonly int[] consecutiveMoney = { 10, 20, 30, 40, 50, 60, 100 };

	static CountableItemsSettings items
	{
		get { return AppSettingsManager.cachedSettings.countableItemsSettings; }
	}

	public override Dictionary<string, int> GetConsecutiveBonus(int days)
	{
		var bonus = new Dictionary<string, int>();
		if (days > 0)
			bonus[items.moneyType] = consecutiveMoney[(days - 1) % consecutiveMoney.Length];
		return bonus;
	}

	public override Dictionary<string, int> GetCumulativeBonus(int days)
	{
		var bonus = new Dictionary<string, int>();
		if (days > 0 && days % 10 == 0)
			bonus[items.boosterType] = 3;
		return bonus;
	}

	public override Dictionary<string, int> GetAbsenceBonus(int days)
	{
		var bonus = new Dictionary<string, int>();
		if (days >= 7) {
			bonus[items.moneyType] = 300;
			bonus[items.boosterType] = 1;
		}
		return bonus;
	}

	public override string FormatConsecutiveBonus(int days)
	{
		return Format("LOGIN_BONUS_CONSECUTIVE", days, GetConsecutiveBonus(days));
	}

	public override string FormatCumulativeBonus(int days)
	{
		return Format("LOGIN_BONUS_CUMULATIVE", days, GetCumulativeBonus(days));
	}

	public override string FormatAbsenceBonus(int days)
	{
		return Format("LOGIN_BONUS_ABSENCE", days, GetAbsenceBonus(days));
	}

	/// <summary>
	/// The localized text gets {0} days, {1} PP and {2} boosters.
	/// </summary>
	static string Format(string key, int days, Dictionary<string, int> bonus)
	{
		int money, boosters;
		bonus.TryGetValue(items.moneyType, out money);
		bonus.TryGetValue(items.boosterType, out boosters);
		return string.Format(Localization.Get(key), days, money, boosters);
	}
}
