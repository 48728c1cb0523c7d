// Stand-in for the Android native plugin's dialogs and Google Play manager (outside code, not served by any registry).
using System;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidMessage {
    public readonly string title;
    public readonly string message;

    public static AndroidMessage Create(string title, string message, string ok) {
        Debug.Log("[Android] message \"" + title + "\": " + message + " [" + ok + "]");
        return new AndroidMessage(title, message);
    }

    AndroidMessage(string title, string message) {
        this.title = title;
        this.message = message;
    }
}

// The popup stays open until the host (a typed command or a test) sets nextAnswer; it then
// takes that answer, reports it and closes.
public class AndroidRateUsPopUp : MonoBehaviour {
    public static AndroidDialogResult? nextAnswer;

    static AndroidRateUsPopUp() {
        Host.onReset += () => nextAnswer = null;
    }

    public event Action<AndroidDialogResult> ActionComplete;
    string url;

    public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no) {
        Debug.Log("[Android] rate popup \"" + title + "\": " + message + " [" + yes + "|" + later + "|" + no + "]");
        var popup = new GameObject("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp>();
        popup.url = url;
        return popup;
    }

    void Update() {
        if (nextAnswer == null) return;
        var answer = nextAnswer.Value;
        nextAnswer = null;
        Debug.Log("[Android] rate popup answered " + answer);
        if (answer == AndroidDialogResult.RATED) Application.OpenURL(url);
        if (ActionComplete != null) ActionComplete(answer);
        Destroy(gameObject);
    }
}

public static class GooglePlayManager {
    public static void ShowAchievementCompletionBanners(bool show) {
        Debug.Log("[Google Play] achievement banners " + (show ? "on" : "off"));
    }
}
