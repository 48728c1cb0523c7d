/*
 * Sets the global Localization.language once in Awake, using forcedLanguage when it is non-empty
 * and otherwise mapping the device's system language, with English as the fallback.
 */
using UnityEngine;

public class AppLocalization : MonoBehaviour {

	[SerializeField]
	public string forcedLanguage;

	string GetCurrentLanguage() {
		if (!string.IsNullOrEmpty(forcedLanguage)) {
			return forcedLanguage;
		}

		if (Application.systemLanguage == SystemLanguage.Japanese) return "Japanese";
		if (Application.systemLanguage == SystemLanguage.Chinese) return "SimplifiedChinese";
		if (Application.systemLanguage == SystemLanguage.Korean) return "English";

		return "English"; // Default
	}

	void Awake() {
		Localization.language = GetCurrentLanguage();
	}
}
