/*
 * Builds the game's concrete settings in Awake and exposes them. The static cachedSettings reaches
 * them through the tagged instance, and settings stays null until that Awake has run.
 */
using UnityEngine;

public class AppSettingsManager : MonoBehaviour {

	public static readonly ComponentFinderWithTag<AppSettingsManager> finder = new ComponentFinderWithTag<AppSettingsManager>("AppSettingsManager");

	public static AppSettings cachedSettings { get {return finder.cached.settings; }}

	AppSettings _settings;

	public AppSettings settings {
		get { return _settings; }
	}

	void Awake() {
		_settings = new NyankoAppSettings();
	}
}
