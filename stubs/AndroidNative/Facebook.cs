// Stand-in for the Android native plugin's Facebook wrapper and the Facebook SDK's FB.API (outside code, not served by any registry).
using System;
using UnityEngine;

namespace Facebook {
    public enum HttpMethod { POST }
}

public class FB_APIResult {
    public readonly bool IsSucceeded;
    public FB_APIResult(bool succeeded) { IsSucceeded = succeeded; }
}

public class FBPostResult {
    public readonly bool IsSucceeded;
    public FBPostResult(bool succeeded) { IsSucceeded = succeeded; }
}

public class FBResult {
    public readonly string Text;
    public readonly string Error;
    public FBResult(string text, string error) { Text = text; Error = error; }
}

// Logging in always succeeds; posts succeed unless the host sets postsSucceed to false.
public class SPFacebook : SA_Singleton<SPFacebook> {
    public static bool postsSucceed = true;

    static SPFacebook() {
        Host.onReset += () => postsSucceed = true;
    }

    public event Action<FB_APIResult> OnAuthCompleteAction;
    public event Action<FBPostResult> OnPostingCompleteAction;

    public bool IsLoggedIn { get; private set; }

    public void Init() {
        Debug.Log("[Facebook] init");
    }

    public void Login(string scopes) {
        Debug.Log("[Facebook] login " + scopes);
        IsLoggedIn = true;
        if (OnAuthCompleteAction != null) OnAuthCompleteAction(new FB_APIResult(true));
    }

    public void PostImage(string text, Texture2D image) {
        Debug.Log("[Facebook] post image: " + text + (postsSucceed ? "" : " (fails)"));
        if (OnPostingCompleteAction != null) OnPostingCompleteAction(new FBPostResult(postsSucceed));
    }
}

public static class FB {
    /// <summary>
    /// Sends no Graph API request, unlike the Facebook SDK: this stub ignores formData and calls
    /// back at once with "{}" or an error, as SPFacebook.postsSucceed says.
    /// </summary>
    public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm formData) {
        Debug.Log("[Facebook] " + method + " " + query + (SPFacebook.postsSucceed ? "" : " (fails)"));
        var result = SPFacebook.postsSucceed ? new FBResult("{}", null) : new FBResult(null, "post failed");
        if (callback != null) callback(result);
    }
}
