/*
 * Starts past the tutorial and walks every screen by clicking, checking the state name, the
 * playing music and whether the cage background shows. A second test checks that sound off
 * silences screens and survives a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests : TestBase
{

    static string screen { get { return GameScene.screenManager.stateManager.currentStateName; } }
    /// <summary>
    /// Name of the first playing AudioSource under managers, or "off" when none plays.
    /// </summary>
    static string bgm { get { var a = GameScene.managers.GetComponentsInChildren<AudioSource>().FirstOrDefault(s => s.isPlaying); return a ? a.name : "off"; } }
    static Texture background { get { return GameScene.Find("CageBackground").GetComponent<UITexture>().mainTexture; } }

    [Fact]
    public void EveryButtonLeadsToItsScreenWithItsMusic()
    {
        Scene.StartPastTutorial();
        Host.RunFrames(5);
        Assert.Equal("Home|Main", screen + "|" + bgm);
        // Home shows the Cat texture from Resources as its background.
        Assert.Same(Resources.Load("Cage Background Textures/Cat", typeof(Texture2D)), background);
        // Each step is "button>screen|music", and splitting on '>' gives the button to click and
        // the expected pair.
        foreach (var step in new[] {
            "FieldButton/Unlocked>Field|Field", "FieldBackButton/Unlocked>Home|Main", "ShopButton/Unlocked>Shop|Main", "CageItemsButton>CageItems|Main",
            "CageItemsBackButton>Shop|Main", "CageBackgroundsButton>CageBackgrounds|Main", "CageBackgroundsBackButton>Shop|Main",
            "ShopPurchasableItemsButton/Unlocked>PurchasableItems|Main", "PurchasableItemsBackButton>Shop|Main", "ShopBackButton>Home|Main",
            "CollectionButton/Unlocked>CharacterCollection|Main", "Collection Item(Clone)#0>CharacterDetail|Main", "DetailBackButton>CharacterCollection|Main",
            "CollectionBackButton>Home|Main", "ConfigButton>Config|Main", "ConfigBackButton>Home|Main" }) {
            var w = step.Split('>');
            GameScene.Click(w[0]);
            Host.RunFrames(2);
            Assert.Equal(w[1], screen + "|" + bgm);
            // The background texture is set on Home and null on every other screen.
            Assert.Equal(screen == "Home", background != null);
        }
        // GoToHamsterDetail opens CharacterDetail directly, and GoToLastView goes back to Home.
        GameScene.screenManager.GoToHamsterDetail();
        Assert.Equal("CharacterDetail", screen);
        GameScene.screenManager.GoToLastView();
        Assert.Equal("Home", screen);
    }

    [Fact]
    public void SoundOffSilencesEveryScreenAndOutlivesARestart()
    {
        Scene.StartPastTutorial();
        GameScene.Click("SoundButton/On");
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        // With sound off, the Field plays no music and listener volume is 0.
        Assert.Equal("Field|off|0", screen + "|" + bgm + "|" + AudioListener.volume);
        Host.Reset();
        Scene.StartPastTutorial();
        Host.RunFrames(1);
        // After a reset and restart, sound is still off and the button shows Off. Clicking it
        // restores Main music, volume 1 and the On state.
        Assert.Equal("off|0|Off", bgm + "|" + AudioListener.volume + "|" + Object.FindObjectOfType<HomeView>().soundButton.currentStateName);
        GameScene.Click("SoundButton/Off");
        Assert.Equal("Main|1|On", bgm + "|" + AudioListener.volume + "|" + Object.FindObjectOfType<HomeView>().soundButton.currentStateName);
    }
}
