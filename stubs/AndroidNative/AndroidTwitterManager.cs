// Stand-in for the Android native plugin's Twitter manager (outside code, not served by any registry).
using System;
using UnityEngine;

public class TWResult {
    public readonly bool IsSucceeded;
    public TWResult(bool succeeded) { IsSucceeded = succeeded; }
}

// Signing in always succeeds; posts succeed unless the host sets postsSucceed to false.
public class AndroidTwitterManager : SA_Singleton<AndroidTwitterManager> {
    public static bool postsSucceed = true;

    static AndroidTwitterManager() {
        Host.onReset += () => postsSucceed = true;
    }

    public event Action<TWResult> OnAuthCompleteAction;
    public event Action<TWResult> OnPostingCompleteAction;

    public bool IsAuthed { get; private set; }

    public void Init(string consumerKey, string consumerSecret) {
        Debug.Log("[Twitter] init");
    }

    public void AuthenticateUser() {
        Debug.Log("[Twitter] sign in");
        IsAuthed = true;
        if (OnAuthCompleteAction != null) OnAuthCompleteAction(new TWResult(true));
    }

    public void Post(string status) {
        Post(status, null);
    }

    public void Post(string status, Texture2D image) {
        Debug.Log("[Twitter] post" + (image == null ? "" : " with image") + ": " + status + (postsSucceed ? "" : " (fails)"));
        if (OnPostingCompleteAction != null) OnPostingCompleteAction(new TWResult(postsSucceed));
    }
}
