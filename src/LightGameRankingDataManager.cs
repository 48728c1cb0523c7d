/*
 * Keeps a local player's name and best score in PlayerPrefs, plus a session list of submitted
 * scores, and returns both through a request that answers at once. Awake loads the local user, or
 * creates one with defaults, and writes it back. SubmitScore raises the best score only when
 * beaten, appends the current best to the list and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ランキングのデータを管理する。
/// 基本的なことが出来るサンプル実装を提供するだけであり、ゲームに合うようにキャストして使う事。
/// </summary>
public class LightGameRankingDataManager : MonoBehaviour
{
  /// <summary>
  /// ランキング情報。単にユーザー名とスコアあるだけなので、ゲームに合わせてキャストする。
  /// </summary>
  public class HiScoreInfo
  {
    public string name;
    public float score;

    public HiScoreInfo(string name, float score)
    {
      this.name = name;
      this.score = score;
    }
  }
  /// <summary>
  /// リクエストで返すデータの情報。
  /// </summary>
  public class RequestResponse
  {
    public HiScoreInfo[] rankedUsers;
    public HiScoreInfo localUser;
  }

  const string LOCAL_USER_NAME_KEY = "LocalUsersName";
  const string LOCAL_USER_SCORE_KEY = "LocalUsersScore";
  
  List<HiScoreInfo> hiScoreData = new List<HiScoreInfo>();
  HiScoreInfo localUser;

  /// <summary>
  /// ランキングのデータのリクエスト。
  /// onRetrievedSuccessが返すデータの情報を成型してから返しています。
  /// <box/>
  /// すぐにコールバックが返る関係上、オンライン上のランキングを実現するには遅延時間を自前で挿入して下さい。
  /// </summary>
  public void RequestRankedInfo(Action<RequestResponse> onRetrievedSuccess, Action onFail)
  {
    // The success callback runs synchronously and onFail is not called; rankedUsers is an array
    // copy of the list at this moment.
    RequestResponse response = new RequestResponse();
    response.localUser = localUser;
    response.rankedUsers = hiScoreData.ToArray();
    onRetrievedSuccess(response);
  }

  public bool IsNewRecord(float newScore)
  {
    // Equal to the stored best counts as a new record, so 50 against 50 is true; Awake must have
    // run so localUser is set.
    return newScore>=localUser.score;
  }

  /// <summary>
  /// スコアをセットする。
  /// </summary>
  public void SubmitScore(float score)
  {
    if (score > localUser.score) localUser.score = score;
    // Appends the best score after the update, not the submitted one: best 80, submit 60 adds 80.
    hiScoreData.Add(new HiScoreInfo(localUser.name, localUser.score));
    SaveLocalUserData();
  }

  void SortHiScores()
  {
    hiScoreData.Sort((user1o, user2o) =>
    {
      HiScoreInfo user1 = user1o;
      HiScoreInfo user2 = user2o;
      if (user1.score == user2.score) return 0;
      return user1.score > user2.score ? 1 : -1;

    });
  }

  #region Local user management
  void Awake()
  {
    LoadLocalUserData();
  }
  void LoadLocalUserData()
  {
    string userName = "Unregistered User";
    float userScore = 0;
    if (PlayerPrefs.HasKey(LOCAL_USER_NAME_KEY))
    {
      userName = PlayerPrefs.GetString(LOCAL_USER_NAME_KEY);
    }
    if (PlayerPrefs.HasKey(LOCAL_USER_SCORE_KEY))
    {
      userScore = PlayerPrefs.GetFloat(LOCAL_USER_SCORE_KEY);
    }
    localUser = new HiScoreInfo(userName, userScore);
    SaveLocalUserData();
  }
  void SaveLocalUserData()
  {
    PlayerPrefs.SetString(LOCAL_USER_NAME_KEY, localUser.name);
    PlayerPrefs.SetFloat(LOCAL_USER_SCORE_KEY, localUser.score);
  }
  #endregion
}
