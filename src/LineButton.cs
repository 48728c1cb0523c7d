/// <summary>
/// LINEにメッセージをポストするボタン用クラス。
/// </summary>
public class LineButton : SNSButton
{
  /// <summary>
  /// Hands back the LINE service held by the shared SocialServices instance.
  /// </summary>
  protected override ISocialService GetSocialService()
  {
    return UnityUtility.SingletonMonoBehaviour<SocialServices>.SharedInstance.Line;
  }
}
