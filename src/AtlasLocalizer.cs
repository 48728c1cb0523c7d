/*
 * Swaps an NGUI atlas for a language-specific one. On Start and on each language-change event from
 * the localization controller, it looks up a localized path for a key. When that path differs from
 * the last one seen and a prefab with a UIAtlas loads from under the base path, that atlas becomes
 * the base atlas's replacement. The handler is subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityUtility;

/// <summary>
/// 画像のローカライズをするクラス。
/// アトラスごとに一つ使ってください。
/// </summary>
public class AtlasLocalizer : MonoBehaviour
{
  [SerializeField]
  string atlasLocalizationKey = null;
  [SerializeField]
  string atlasBasePath = null;
  [SerializeField]
  UIAtlas baseAtlas = null;

  /// <summary>
  /// Last localized path seen; ChangeAtlas compares against it so a repeat of the same result does
  /// nothing.
  /// </summary>
  string currentAtlasLocalPath = null;

  void Start()
  {
    if (baseAtlas == null) Debug.LogError("No altas to localize...", this);
    OnLanguageChanged();
  }

  void OnEnable()
  {
    LightGameLocalizationController.SharedInstance.OnLanguageChanged += OnLanguageChanged;
  }
  void OnDisable()
  {
    LightGameLocalizationController.SharedInstance.OnLanguageChanged -= OnLanguageChanged;
  }

  void OnLanguageChanged()
  {
    ChangeAtlas();
  }

  /// <summary>
  /// アトラスを変更する。
  /// プレイヤー言語でNGUIのアトラスが無い場合は何も起きない。
  /// </summary>
  void ChangeAtlas()
  {
    var currentAtlasLocalPath = Localization.Get(atlasLocalizationKey);
    if (string.Equals(this.currentAtlasLocalPath, currentAtlasLocalPath)) return;
    
    this.currentAtlasLocalPath = currentAtlasLocalPath;

    var atlasPath = string.Empty;
    // A lookup result equal to the key itself is treated as having no localized path, so nothing
    // is loaded and the error below is logged.
    if (string.Equals(this.currentAtlasLocalPath, atlasLocalizationKey)==false)
    {
      atlasPath = atlasBasePath + "/" + Localization.Get(atlasLocalizationKey);
      GameObject atlasPrefab = Resources.Load(atlasPath, typeof(GameObject)) as GameObject;
      var newAtlas = atlasPrefab != null ? atlasPrefab.GetComponent<UIAtlas>() : null;
      if (newAtlas)
      {
        baseAtlas.replacement = newAtlas;
        return;
      }
    }
    Debug.LogError("No atlas found..." + this.currentAtlasLocalPath + "\n"+atlasPath);
  }
}
