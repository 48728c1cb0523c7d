/*
 * Posts text, with an optional image, to Twitter through the AndroidTwitterManager singleton,
 * authenticating first when needed. PostTextWithImage keeps the callback in onFinish and a posting
 * step in onAuthFinish. The step runs at once when already authenticated, or from OnAuthComplete
 * after a successful authentication. The singleton's posting event then ends in OnPostSuccess or
 * OnPostFailed, which clear onFinish and report the outcome.
 */
using System;
using UnityEngine;
using UnityUtility;

public class TwitterSocialServiceAndroid : ISocialService, ISocialServiceWithImageSupport
{
    private Action<bool> onFinish;
	private Action onAuthFinish;

    public TwitterSocialServiceAndroid()
    {
        SA_Singleton<AndroidTwitterManager>.instance.OnAuthCompleteAction += OnAuthComplete;
        SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction += OnPostingComplete;

		// The API key and secret come from the LightGameFrameworkSettings resource asset, which
		// must load before this constructor runs.
		string key = SettingsObjectBase<LightGameFrameworkSettings>.Instance.twitterAPIKey;
        string secret = SettingsObjectBase<LightGameFrameworkSettings>.Instance.twitterAPISecret;
        SA_Singleton<AndroidTwitterManager>.instance.Init(key, secret);
    }

    #region OperationFinishHandler
    private void OnAuthComplete(TWResult result)
    {
        if (result.IsSucceeded) { OnAuthSuccess(); } else { OnAuthFail(); }
    }

    private void OnPostingComplete(TWResult result)
    {
        if (result.IsSucceeded) { OnPostSuccess(); } else { OnPostFailed(); }
    }

    #endregion

    ~TwitterSocialServiceAndroid()
    {
        SA_Singleton<AndroidTwitterManager>.instance.OnAuthCompleteAction -= OnAuthComplete;
        SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction -= OnPostingComplete;
    }

    public void PostText(string text, Action<bool> callback)
    {
        PostTextWithImage(text, null, callback);
    }

    public void PostTextWithImage(string text, Texture2D image, Action<bool> callback)
    {
        // While a post is pending, a new request returns without storing or calling its callback.
        if (onFinish != null)
        {
            Debug.Log("Post in progress!");
            return;
        }

        onFinish = callback;

        // A null image selects the text-only Post overload, which is the path PostText takes.
        if (image == null)
		{
			onAuthFinish = () => SA_Singleton<AndroidTwitterManager>.instance.Post(text);
		}
		else
		{
			onAuthFinish = () => SA_Singleton<AndroidTwitterManager>.instance.Post(text, image);
		}

        if (!SA_Singleton<AndroidTwitterManager>.instance.IsAuthed)
        {
            SA_Singleton<AndroidTwitterManager>.instance.AuthenticateUser();
        }
        else
        {
            OnAuthSuccess();
        }
    }

    #region SAハンドラのラッパー

    private void OnAuthSuccess()
    {
		var action = onAuthFinish;
		onAuthFinish = null;
		action.SafeInvoke();
    }

    private void OnAuthFail()
    {
		// A failed authentication drops the posting step and reports false through onFinish.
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
