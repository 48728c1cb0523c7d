/// <summary>
/// Twitterに画像とメッセージをポストするボタン用クラス。
/// </summary>
public class TwitterButton : SNSButton
{
  protected override ISocialService GetSocialService()
  {
    // Uses the Twitter service from the shared SocialServices instance for posting.
    return UnityUtility.SingletonMonoBehaviour<SocialServices>.SharedInstance.Twitter;
  }
}
