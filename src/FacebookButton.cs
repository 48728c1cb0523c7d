/// <summary>
/// Facebookに画像とメッセージをポストするボタン用クラス。
/// </summary>
public class FacebookButton : SNSButton
{
  /// <summary>
  /// Hands back the Facebook service held by the shared SocialServices instance.
  /// </summary>
  protected override ISocialService GetSocialService()
  {
    return UnityUtility.SingletonMonoBehaviour<SocialServices>.SharedInstance.Facebook;
  }
}
