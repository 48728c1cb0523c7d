/*
 * Picks the UI language and notifies listeners when it changes. On Start and on each resume from
 * pause, it uses the forced language if set, else the system language, else the default when the
 * system reports Unknown. It applies that language only if it differs from the current one.
 * Applying sets NGUI's Localization.language, falls back to the default when that leaves it empty,
 * then raises onLanguageChanged.
 */
using System;
using UnityEngine;
using UnityUtility;

public class LightGameLocalizationController : SingletonMonoBehaviour<LightGameLocalizationController>
{

  #region Callback declrations NO EDIT
  event Action onLanguageChanged;
  #endregion
  #region publilc event property NO EDIT
    public event Action OnLanguageChanged { add { onLanguageChanged += value; } remove { onLanguageChanged -= value; } }
  #endregion

  [SerializeField]
  private SystemLanguage defaultLanguage = SystemLanguage.English;

  [SerializeField]
  private SystemLanguage forcedLanguage = SystemLanguage.Unknown;

  private SystemLanguage currentLanguage = SystemLanguage.Unknown;

  void Start()
  {
    CheckLanguage();
  }

  void OnApplicationPause(bool isPause)
  {
    if (!isPause)
    {
      CheckLanguage();
    }
  }

  void CheckLanguage()
  {
    SystemLanguage language = Application.systemLanguage;
    if (forcedLanguage != SystemLanguage.Unknown)
    {
      SetLanguageIfNotAlreadySet(forcedLanguage);
      return;
    }

    if (language == SystemLanguage.Unknown)
    {
      SetLanguageIfNotAlreadySet(defaultLanguage);
    }
    else
    {
      SetLanguageIfNotAlreadySet(language);
    }
  }

  void SetLanguageIfNotAlreadySet(SystemLanguage language)
  {
    if (currentLanguage != language)
    {
      SetLanguage(language);
    }
  }

  void SetLanguage(SystemLanguage language)
  {
    if (Debug.isDebugBuild) Debug.Log("Localizing for: " + language.ToString());
    // Stored before the NGUI attempt, so after a fallback to default the requested language is
    // still recorded and later checks for it are skipped.
    currentLanguage = language;
    if (!TrySetNGUILanguage(language))
    {
      if (Debug.isDebugBuild) Debug.Log("No localization for " + language.ToString() + ". Reverting to default.");
      if (!TrySetNGUILanguage(defaultLanguage))
      {
        // oops, even the default isn't there!
        if (Debug.isDebugBuild) Debug.LogError("Default language has no localization!!");
      }
    }
    onLanguageChanged.SafeInvoke();
  }

  bool TrySetNGUILanguage(SystemLanguage language)
  {
    Localization.language = language.ToString();
    // Success means Localization.language is non-empty after the assignment.
    return !string.IsNullOrEmpty(Localization.language);
  }
}
