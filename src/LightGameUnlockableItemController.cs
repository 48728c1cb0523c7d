/*
 * Stores item unlocks as PlayerPrefs integer flags keyed by item code, with an inspector switch
 * that reports every item unlocked in debug builds.
 */
using UnityEngine;
using UnityUtility;

public class LightGameUnlockableItemController : SingletonMonoBehaviour<LightGameUnlockableItemController>
{
  [SerializeField]
  private bool debugUnlockAll;

  public void UnlockItem(string itemCode /* id */)
  {
    PlayerPrefs.SetInt(itemCode, 1);
  }

  public bool CheckItemUnlocked(string itemCode)
  {
    if (IsDebugUnlockAll()) return true;

    return PlayerPrefs.HasKey(itemCode) && PlayerPrefs.GetInt(itemCode) == 1;
  }

  #region Debug helper
  bool IsDebugUnlockAll()
  {
    return Debug.isDebugBuild && debugUnlockAll;
  }
  #endregion
}
