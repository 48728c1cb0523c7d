/*
 * Singleton that creates the LINE, Twitter and Facebook services and exposes them to the rest of
 * the app.
 */
using UnityEngine;
using UnityUtility;

public class SocialServices : SingletonMonoBehaviour<SocialServices>
{
    
    #region Fields

    private ISocialServiceWithImageSupport facebook;
    private ISocialServiceWithImageSupport twitter;
    private ISocialService line;

    #endregion

    public ISocialServiceWithImageSupport Facebook
    {
        get { return facebook; }
    }

    public ISocialServiceWithImageSupport Twitter
    {
        get { return twitter; }
    }
    public ISocialService Line
    {
        get { return line; }
    }

	void Awake()
    {
        // The services are built in Awake, so the properties return null before it runs; Twitter's
        // constructor reads its keys from the LightGameFrameworkSettings asset.
        line = new LineSocialService();
        twitter = new TwitterSocialServiceAndroid();
        facebook = new FacebookSocialServiceAndroid();
	}
}
