/*
 * Plays one child AudioSource as background music, matched to a BGMType by GameObject name. The
 * on/off flag and the last track are stored in PlayerPrefs as strings. Turning music off stops all
 * sources and mutes the AudioListener; turning it on resumes the last track at full volume.
 */
using System;
using UnityEngine;

public class BGMManager : MonoBehaviour {

	public static readonly ComponentFinderWithTag<BGMManager> finder = new ComponentFinderWithTag<BGMManager>("BGMManager");

	static bool bgmEnabled {
		get { return bool.Parse(PlayerPrefs.GetString("bgmEnabled", bool.TrueString)); }
		set { PlayerPrefs.SetString("bgmEnabled", value.ToString()); }
	}

	static BGMType lastBGM {
		get { return (BGMType)Enum.Parse(typeof(BGMType), PlayerPrefs.GetString("lastBGM", "Main")); }
		set { PlayerPrefs.SetString("lastBGM", value.ToString()); }
	}

	AudioSource[] _bgms;
	BGMType? _currentBGM;

	public bool GetBGMEnabled() {
		return bgmEnabled;
	}

	public void SetBGMEnabled(bool value) {
		bgmEnabled = value;
		if (bgmEnabled) {
			PlayLastBGM();
			AudioListener.volume = 1;
		} else {
			StopAllBGMs();
			AudioListener.volume = 0;
		}
	}

	public void PlayBGM(BGMType bgmType) {
		// Skips when music is off or the track is already current. Otherwise it plays the matching
		// source and stops every other one, so only one track sounds at a time.
		if (bgmEnabled && _currentBGM != bgmType) {
			foreach (AudioSource bgm in _bgms) {
				if (bgm.name == bgmType.ToString()) {
					bgm.Play();
				} else {
					bgm.Stop();
				}
			}
			lastBGM = bgmType;
			_currentBGM = bgmType;
		}
	}

	void Awake() {
		_bgms = GetComponentsInChildren<AudioSource>();
		if (bgmEnabled) {
			// Each launch starts from the main track, not the one stored last time.
			lastBGM = BGMType.Main;
			PlayLastBGM();
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
	}

	void StopAllBGMs() {
		foreach (AudioSource bgm in _bgms) {
			bgm.Stop();
		}
		// Cleared so the next PlayBGM of the same track is not skipped as a repeat.
		_currentBGM = null;
	}

	void PlayLastBGM() {
		PlayBGM(lastBGM);
	}
}
