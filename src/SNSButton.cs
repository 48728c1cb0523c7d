/*
 * Posts a message to a social service when the button is released, attaching the texture when one
 * is set and the service supports images. It raises a success or failure event from the post
 * result. Subclasses supply the service, and Awake destroys the button object when that service
 * reports it is not implemented.
 */
using UnityEngine;
using UnityUtility;

/// <summary>
/// SNSボタン用基底クラス。
/// ボタンが押されると message を post する
/// <para>単にPストMessege+Imageを基盤とする簡単なポストボタンを実装したい場合は直接継承し、 
/// service取得を実装するだけで良い。</para>
/// </summary>
public abstract class SNSButton : NGUIButtonListener
{
  protected ISocialService service;
  public string message = string.Empty;
  public Texture2D texture;

  event System.Action onPostSucceded;
  event System.Action onPostFailed;
  public event System.Action OnPostSucceded { add { onPostSucceded += value; } remove { onPostSucceded -= value; } }
  public event System.Action OnPostFailed { add { onPostFailed += value; } remove { onPostFailed -= value; } }

  protected virtual void Awake()
  {
    service = GetSocialService();
    // Destroys the whole button object, not just this component.
    if (!service.IsImplemented()) Destroy(gameObject);
  }

  protected override void OnButtonReleased()
  {
    // An empty message posts nothing and raises neither event.
    if (string.IsNullOrEmpty(message))
    {
      Debug.LogWarning("No message to post!!");
      return;
    }
    var withImageService = service as ISocialServiceWithImageSupport;
    if (texture != null && withImageService != null) withImageService.PostTextWithImage(message, texture, OnFinish);
    else service.PostText(message, OnFinish);
  }

  void OnFinish(bool success)
  {
    if (Debug.isDebugBuild) Debug.Log("Post attempt completed. success=" + success);
    if (success) onPostSucceded.SafeInvoke();
    else onPostFailed.SafeInvoke();
  }

  protected abstract ISocialService GetSocialService();
}
