/*
 * Counts qualifying visits in PlayerPrefs and asks for a review once the count reaches a threshold
 * that depends on the user's last answer. Each enable starts CR_Show, which skips low scores, adds
 * one to the counter, waits, and then compares the counter with GetNextDisplayDelay.
 * ReviewRequestWindow shows the dialog, and OnPopupClose stores the answer and sets the counter
 * back to zero.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 表示回数カウンタを使ったレビュー促進popupを出すscript
/// 
/// 
/// 初めて立ち上げてもでない
/// 
/// テストできない... ので挙動がおかしくても泣かないでください
/// </summary>
public class LightGameReviewReminder : MonoBehaviour {

    /// <summary>
    /// A visit whose ResultViewController score is below minScore is not counted; with no
    /// ResultViewController in the scene the check is skipped.
    /// </summary>
    [SerializeField]
    private float minScore;

    [SerializeField]
    private float waitTime = 1.0f;

    /// <summary>
    /// 初めて段をだすまでの遅延回数
    /// </summary>
    [SerializeField]
    private int initialDelay = 2;

    /// <summary>
    /// 「あとで」を押されたあとのre-display遅延回数
    /// </summary>
    [SerializeField]
    private int remindDelay = 5;

    /// <summary>
    /// すでに表示した人に二回目以降見せる遅延回数
    /// </summary>
    [SerializeField]
    private int neverAgainDelay = 50;

    private const string TIMES_SINCE_CHECK_KEY = "ReviewReminder_TimesSinceReviewReminder";
    private const string LAST_RESULT_KEY = "ReviewReminder_PreviousResult";

    private static int TimesSinceLastCheck
    {
        get
        {
            return PlayerPrefs.GetInt(TIMES_SINCE_CHECK_KEY, 0);
        }
        set
        {
            PlayerPrefs.SetInt(TIMES_SINCE_CHECK_KEY, value);
        }
    }

    /// <summary>
    /// Saveされたポップアップがユーザーから受け取った情報を存在
    /// </summary>
    private enum RateRemindStates
    {
        NotShown,
        Rate,
        Later,
        Never
    }

    private static RateRemindStates CurrentState
    {
        get
        {
            RateRemindStates result;
            try
            {
                // A missing key yields "NotShown", and a stored string that fails to parse also
                // falls back to NotShown through the catch.
                var storedValue = PlayerPrefs.GetString(LAST_RESULT_KEY, RateRemindStates.NotShown.ToString());
                result = (RateRemindStates)System.Enum.Parse(typeof(RateRemindStates), storedValue);
            }
            catch
            {
                result = RateRemindStates.NotShown;
            }
            return result;
        }
        set
        {
            PlayerPrefs.SetString(LAST_RESULT_KEY, value.ToString());
        }
    }

    /// <summary>
    /// 表示
    /// </summary>
    void OnEnable()
    {
        // Stopping earlier runs leaves at most one pending check after a re-enable, though any
        // earlier run has already added its count.
        StopAllCoroutines();
        StartCoroutine(CR_Show());
    }

    /// <summary>
    /// 初期delayの後、popupを出す
    /// </summary>
    private IEnumerator CR_Show()
    {
        var resultVC = FindObjectOfType(typeof(ResultViewController)) as ResultViewController;
        if (resultVC != null && resultVC.Score < minScore)
        {
            yield break;
        }
        // The counter grows before the wait, so the visit counts even if the check never happens.
        // With initialDelay 2 and state NotShown, the first visit brings the count to 1 and shows
        // nothing, and the second brings it to 2 and shows the popup.
        TimesSinceLastCheck += 1;
        // delay
        yield return new WaitForSeconds(waitTime);

        int nextDelay = GetNextDisplayDelay();

        // A delay of zero or less turns the popup off for that state.
        if (nextDelay > 0 && TimesSinceLastCheck >= nextDelay)
        {
            ShowRateUsPopup();
        }
    }

    /// <summary>
    /// 次の遅延を取得する
    /// </summary>
    /// <returns></returns>
    private int GetNextDisplayDelay()
    {
        switch (CurrentState)
        {
            case RateRemindStates.NotShown:
                return initialDelay;
            case RateRemindStates.Rate:
            case RateRemindStates.Never:
                {
                    // Rate and Never share the long delay, so anyone who answered is asked again
                    // only after neverAgainDelay more visits, which is 50 by default.
                    return neverAgainDelay;
                }
            case RateRemindStates.Later:
                return remindDelay;
        }
        // Reached only for a value outside the four members, such as a numeric string accepted by
        // Enum.Parse.
        throw new System.Exception("Bad result");
    }

    /// <summary>
    /// Popupを見せてその結果を保存する
    /// </summary>
    private void ShowRateUsPopup()
    {
        // Show throws if a review window is already open.
        ReviewRequestWindow.Show(OnPopupClose);
    }

    private void OnPopupClose(ReviewRequestWindow.UserResponse response)
    {
        CurrentState = ConvertResponse(response);
        // Resetting on close means the next threshold is counted from the user's answer.
        TimesSinceLastCheck = 0;
    }

    private RateRemindStates ConvertResponse(ReviewRequestWindow.UserResponse response)
    {
        switch (response)
        {
            case ReviewRequestWindow.UserResponse.Rated:
                return RateRemindStates.Rate;
            case ReviewRequestWindow.UserResponse.Remind:
                return RateRemindStates.Later;
            case ReviewRequestWindow.UserResponse.Never:
                return RateRemindStates.Never;
            default:
                throw new System.InvalidOperationException("Invalid response received. This should never happen.");
        }
    }
}
