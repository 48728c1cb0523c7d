/*
 * Posts text, or text with an image, to Facebook through the SPFacebook singleton, logging in
 * first when needed. DoActionWithFB keeps the caller's callback in onFinish and the posting step
 * in onAuthFinish. It runs the step at once if already logged in, or after the auth-complete event
 * reports success. Every outcome ends in OnPostSuccess or OnPostFailed, which clear onFinish
 * before reporting, so only one request can be pending at a time.
 */
using System;
using UnityEngine;
using UnityUtility;

public class FacebookSocialServiceAndroid : ISocialService, ISocialServiceWithImageSupport
{

	private Action onAuthFinish;
	private Action<bool> onFinish;

    public FacebookSocialServiceAndroid()
    {
        SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction += this.OnAuthComplete;
        SA_Singleton<SPFacebook>.instance.OnPostingCompleteAction += OnPostingComplete;
        SA_Singleton<SPFacebook>.instance.Init();
    }

    #region OnOperationFinish
    private void OnAuthComplete(FB_APIResult result)
    {
        if (result.IsSucceeded) { OnAuthSuccess(); } else { OnAuthFailed(); }
    }

    private void OnPostingComplete(FBPostResult result)
    {
        if (result.IsSucceeded) { OnPostSuccess(); } else { OnPostFailed(); }
    }

    #endregion

    ~FacebookSocialServiceAndroid()
    {
        SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction -= this.OnAuthComplete;
        SA_Singleton<SPFacebook>.instance.OnPostingCompleteAction -= OnPostingComplete;
    }

    public void PostText(string text, Action<bool> callback)
    {
		// Text posts go to the Graph API "me/feed" edge with a "message" form field, and the reply
		// comes back through PostCallback rather than the singleton's posting event.
		DoActionWithFB(callback, () => {
			WWWForm form = new WWWForm();
			form.AddField("message", text);
			FB.API("me/feed", Facebook.HttpMethod.POST, PostCallback, form);
		});
    }

    private void PostCallback(FBResult result)
    {
        if (result.Error == null) { OnPostSuccess(); } else { OnPostFailed(); }
    }

    public void PostTextWithImage(string text, Texture2D image, Action<bool> callback)
    {
		DoActionWithFB(callback, () => {
			SA_Singleton<SPFacebook>.instance.PostImage(text, image);
		});
    }

	private void DoActionWithFB(Action<bool> callback, Action action)
    {
        // A non-null onFinish means a request is pending, so the new one is refused and its
        // callback gets false at once; the pending request is left untouched.
        if (onFinish != null)
        {
            Debug.Log("Post in progress!");
            callback.SafeInvoke(false);
            return;
        }

        onFinish = callback;
		onAuthFinish = action;

		if (SA_Singleton<SPFacebook>.instance.IsLoggedIn)
		{
			OnAuthSuccess();
		}
		else
		{
			// Login asks for the "email" and "publish_actions" permissions, and the stored step
			// runs from OnAuthComplete only if the result succeeds.
			SA_Singleton<SPFacebook>.instance.Login("email,publish_actions");
		}
    }

    #region SAハンドラのラッパー

    private void OnAuthSuccess()
	{
		// The step is cleared before it runs, so a later auth event cannot repeat it.
		var action = onAuthFinish;
		onAuthFinish = null;
		action.SafeInvoke();
    }

    private void OnAuthFailed()
    {
		onAuthFinish = null;
        OnPostFailed();
    }

    private void OnPostSuccess()
    {
        var fin = onFinish;
        onFinish = null;
        fin.SafeInvoke(true);
    }

    private void OnPostFailed()
    {
        var fin = onFinish;
        onFinish = null;
        fin.SafeInvoke(false);
    }

    #endregion
}
