/*
 * Sets the host's system language and checks which language Localization picks. For the light game
 * it also checks which replacement atlas the localized Title atlas prefab points to.
 * AppLocalization is tested on its own with an optional forced language.
 */
using UnityEngine;
using Xunit;

public class LanguageTests : TestBase
{
    static string titleAtlas {
        get {
            var r = ((GameObject)Resources.Load("Localized Atlases/Title")).GetComponent<UIAtlas>().replacement;
            // Returns the replacement's name, or "-" when no replacement is set.
            return r ? r.name : "-";
        }
    }

    [Fact]
    public void TheDeviceLanguageIsChosenAtStartAndOnResumeAndTheTitleFollows()
    {
        Host.systemLanguage = SystemLanguage.Japanese;
        LightGameScene.Build();
        Host.RunFrames(1);
        // Language and atlas are joined into one string so a single assertion checks both.
        Assert.Equal("Japanese Title_Japanese", Localization.language + " " + titleAtlas);
        Host.Pause();
        Host.systemLanguage = SystemLanguage.English;
        // The language changed while paused is picked up on resume, and the title atlas follows
        // it.
        Host.Resume();
        Assert.Equal("English Title_English", Localization.language + " " + titleAtlas);
    }

    [Theory]
    [InlineData(SystemLanguage.German, SystemLanguage.Unknown, "English Title_English")]
    [InlineData(SystemLanguage.Unknown, SystemLanguage.Unknown, "English Title_English")]
    [InlineData(SystemLanguage.English, SystemLanguage.Japanese, "Japanese Title_Japanese")]
    public void LightGameFallsBackToEnglishOrTakesTheForcedLanguage(SystemLanguage device, SystemLanguage forced, string expected)
    {
        Host.systemLanguage = device;
        LightGameScene.Build();
        // forcedLanguage is set before the first frame runs, so it is already in place when the
        // controller chooses a language.
        GameScene.Set(Object.FindObjectOfType<LightGameLocalizationController>(), "forcedLanguage", forced);
        var log = Scene.Log(() => Host.RunFrames(1));
        Assert.Equal(expected, Localization.language + " " + titleAtlas);
        Assert.DoesNotContain("No atlas found", log);
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, "", "Japanese")]
    [InlineData(SystemLanguage.Chinese, "", "SimplifiedChinese")]
    [InlineData(SystemLanguage.Japanese, "SimplifiedChinese", "SimplifiedChinese")]
    public void TheGameTakesTheForcedOrTheDeviceLanguage(SystemLanguage device, string forced, string expected)
    {
        Host.systemLanguage = device;
        var app = new GameObject("App");
        // The object is inactive while forcedLanguage is set, so the value is in place when the
        // component wakes on activation. An empty string means the device language is used, and
        // Chinese maps to SimplifiedChinese.
        app.SetActive(false);
        app.AddComponent<AppLocalization>().forcedLanguage = forced;
        app.SetActive(true);
        Assert.Equal(expected, Localization.language);
    }
}
