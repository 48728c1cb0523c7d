using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// 各ストアのリーダーボードと実績へのアクセスを提供するクラス。
/// </summary>
public static class LeaderboardsAndAchievements
{
  #region Fields
  static Dictionary<string, IAchievement> registeredAchievements;
  #endregion

  #region Static initializer
  static LeaderboardsAndAchievements()
  {
    registeredAchievements = new Dictionary<string, IAchievement>();

    ShowDefaultAchievementCompletionBanner(true);
  }
  #endregion

  #region Public methods
  /// <summary>
  /// 認証に成功していればtrue。
  /// </summary>
  public static bool Authenticated
  {
    get { return Social.localUser.authenticated; }
  }

  public static void Authenticate(Action<bool> callback)
  {
    Social.localUser.Authenticate((success) =>
    {

      if (success) ReloadAchievements();
      SafeInvoke(callback, success);
    });
  }

  public static void ShowAchievementsUI()
  {
    Social.ShowAchievementsUI();
  }

  public static void ShowLeaderboardUI()
  {
    Social.ShowLeaderboardUI();
  }
  #endregion

  #region Platform specific functions
  /// <summary>
  /// Androidのみ。解除した際にデフォルトの通知を出すかどうかの設定。
  /// </summary>
  public static void ShowDefaultAchievementCompletionBanner(bool show)
  {
#if UNITY_ANDROID
    GooglePlayManager.ShowAchievementCompletionBanners(show);
#endif
  }

  public static void RelockAllAchievements(Action<bool> callback)
  {
    registeredAchievements.Clear();

#if UNITY_IOS
    // Call Game Center function
    GameCenterBinding.resetAchievements();
#endif
  }

  public static void UnlockAchievement(string achievementId, Action<bool> callback)
  {
    if (!Authenticated)
    {
      SafeInvoke(callback, false);
      return;
    }
    if (registeredAchievements.ContainsKey(achievementId)&&registeredAchievements[achievementId].completed)
    {
      SafeInvoke(callback, true);
      return;
    }
    Social.ReportProgress(achievementId, 100, (successful) =>
    {
      ReloadAchievements();
      SafeInvoke(callback, successful);
    });
  }
  #endregion

  #region Platform-independed functions
  public static void ReportScore(long score, string leaderboardId, Action<bool> callback)
  {
    if (!Authenticated)
    {
      SafeInvoke(callback, false);
      return;
    }
    Social.ReportScore(score, leaderboardId, (successful) =>
    {
      SafeInvoke(callback, successful);
    });
  }
  #endregion

  #region Utility
  static void SafeInvoke(Action<bool> callback, bool result)
  {
    if (callback != null) callback(result);
  }

  static void ReloadAchievements()
  {
    Social.LoadAchievements(RegisterAchievements);
  }

  static void RegisterAchievements(IEnumerable<IAchievement> achievements)
  {
    registeredAchievements.Clear();
    foreach (var achievement in achievements) registeredAchievements.Add(achievement.id, achievement);
  }
  #endregion
}
