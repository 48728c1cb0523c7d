/// <summary>
/// Serialized settings asset holding Twitter API key and secret strings and gameFeatMediaId.
/// </summary>
public class LightGameFrameworkSettings : SettingsObjectBase<LightGameFrameworkSettings>
{
  public string twitterAPIKey = "YOUR_TWITTER_API_KEY";
  public string twitterAPISecret = "YOUR_TWITTER_API_SECRET";
  public string gameFeatMediaId = "media_id";
}
