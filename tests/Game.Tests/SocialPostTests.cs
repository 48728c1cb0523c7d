/*
 * Opens the first collection item's detail and presses each share button, with the Twitter and
 * Facebook success flag set. It then checks the captured log for the post and the Android message
 * dialog.
 */
using UnityEngine;
using Xunit;

public class SocialPostTests : TestBase
{

    // Each share button posts the cat's message (with its picture where the service takes one) and tells the outcome.
    [Theory]
    [InlineData("TwitterButton", true, "[Twitter] post with image: Look at my cat!", "\"Twitter\": Posted to Twitter. [OK]")]
    [InlineData("TwitterButton", false, "[Twitter] post with image", "\"Twitter\": Could not post to Twitter. [OK]")]
    [InlineData("FacebookButton", true, "[Facebook] post image: Look at my cat!", "\"Facebook\": Posted to Facebook. [OK]")]
    [InlineData("FacebookButton", false, "[Facebook] post image", "\"Facebook\": Could not post to Facebook. [OK]")]
    [InlineData("LineButton", true, "OpenURL: http://line.me/R/msg/text/?Look", "\"LINE\": Sent with LINE. [OK]")]
    public void ButtonPostsTheCatAndTellsTheOutcome(string button, bool succeed, string post, string message)
    {
        Scene.StartPastTutorial(Scene.loggedInToday);
        GameScene.Click("CollectionButton/Unlocked");
        Host.RunFrames(1);
        GameScene.Click("Collection Item(Clone)#0");
        Host.RunFrames(1);
        Assert.Equal("Plain Cat", GameScene.Find("CharacterDetail(Clone)/Name").GetComponent<UILabel>().text);
        // One flag drives both Twitter and Facebook; the LINE row only opens a URL.
        SPFacebook.postsSucceed = AndroidTwitterManager.postsSucceed = succeed;
        var log = Scene.Log(() => {
            // A press followed by a release, then one frame, acts as a tap.
            GameScene.Press(button, true);
            GameScene.Press(button, false);
            Host.RunFrames(1);
        });
        // Contains is used, so failure rows check only the post's prefix.
        Assert.Contains(post, log);
        Assert.Contains("[Android] message " + message, log);
    }
}
