/*
 * Shows one Android review dialog at a time and turns its result into a UserResponse for the
 * caller. Show records the callback, sets the open flag and builds an AndroidRateUsPopUp linked to
 * the app's store page. When the popup completes, the handler unsubscribes, maps the result and
 * calls OnActionTaken, which reports the response and clears the state. Saving the answer is left
 * to the caller.
 */
using System;
using UnityEngine;
using UnityUtility;

/// <summary>
/// サインインテンプレのrateUs.csと同様
/// PlayerPrefsへの暗記は外部で行っていただく
/// </summary>
public static class ReviewRequestWindow {

    /// <summary>
    /// All state is static, so there is a single review window for the whole app.
    /// </summary>
    private static bool open;
    private static Action<UserResponse> returnResponse;
    private static AndroidRateUsPopUp lastRateUsPopup;

    public enum UserResponse
    {
        Rated,
        Remind,
        Never
    }
    
    #region Platform specific constants

    public static bool isOpen
    {
        get
        {
            return open;
        }
    }

    public static void Show(Action<UserResponse> onActionTaken = null)
    {
        Show(new ReviewRequestContext(), onActionTaken);
    }

    public static void Show(ReviewRequestContext context, Action<UserResponse> onActionTaken = null)
    {
        // A second Show while one is open throws InvalidOperationException instead of replacing
        // the pending callback.
        CheckNotAlreadyOpen();
        open = true;
        returnResponse = onActionTaken;
        ShowPlatformDependantRatePopup(context);
    }

    private static void OnActionTaken(UserResponse response)
    {
        // The callback runs while open is still true, so calling Show from inside it would throw.
        returnResponse.SafeInvoke(response);
        returnResponse = null;
        open = false;
    }

    private static void CheckNotAlreadyOpen()
    {
        if (open)
        {
            throw new InvalidOperationException("Review Request Window is already open.");
        }
    }
    
    public static string AndroidStoreURL
    {
        get
        {
            // The store link is the market URL base followed by the running app's package name.
            return ANDROID_STORE_URL_BASE + GetBundleIdentifier();
        }
    }
    #endregion

    #region Platform dependant API


    private const string ANDROID_STORE_URL_BASE = "market://details?id=";

    private static void ShowPlatformDependantRatePopup(ReviewRequestContext context)
    {

        string url = AndroidStoreURL;

        lastRateUsPopup = AndroidRateUsPopUp.Create(context.title, context.message, url, context.rate, context.remind,
            context.decline);
        lastRateUsPopup.ActionComplete += OnAndroidRateUsPopupComplete;
    }

    private static void OnAndroidRateUsPopupComplete(AndroidDialogResult result)
    {
        // Unsubscribing first stops this popup from reaching the handler again.
        lastRateUsPopup.ActionComplete -= OnAndroidRateUsPopupComplete;
        switch (result)
        {
            case AndroidDialogResult.RATED:
                OnActionTaken(UserResponse.Rated);
                break;
            case AndroidDialogResult.REMIND:
                OnActionTaken(UserResponse.Remind);
                break;
            case AndroidDialogResult.DECLINED:
                OnActionTaken(UserResponse.Never);
                break;
            default:
                throw new InvalidOperationException(
                    "Something went terribly wrong. This response should not occur with a Review Request window.");
        }
    }

    private static string GetBundleIdentifier()
    {
        // The package name is read through JNI from UnityPlayer.currentActivity, which needs the
        // Android player.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        return currentActivity.Call<string>("getPackageName");
    }

    
    #endregion
}
