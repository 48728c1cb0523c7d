/*
 * Login bonus rules for cumulative, consecutive and absence day counts, each given as a
 * string-to-count map plus display text. By default they return empty maps and empty strings.
 */
using System.Collections.Generic;

public class LoginBonusSettings {

	public virtual Dictionary<string, int> GetCumulativeBonus(int days) {
		return new Dictionary<string, int>();
	}

	public virtual Dictionary<string, int> GetConsecutiveBonus(int days) {
		return new Dictionary<string, int>();
	}

	public virtual Dictionary<string, int> GetAbsenceBonus(int days) {
		return new Dictionary<string, int>();
	}

	public virtual string FormatCumulativeBonus(int days) {
		return string.Empty;
	}

	public virtual string FormatConsecutiveBonus(int days) {
		return string.Empty;
	}

	public virtual string FormatAbsenceBonus(int days) {
		return string.Empty;
	}
}
