using UnityEngine;
using Xunit;

public class LanguageTests : TestBase
{
    public LanguageTests()
    {
        Host.RegisterPrefab("Localization", new TextAsset("KEY,English,Japanese,French,SimplifiedChinese\nLightGame.TitleAtlas,Title_English,Title_Japanese,Title_French,\n"));
        Host.NewPrefab("Localized Atlases/Title_Japanese").AddComponent<UIAtlas>();
    }

    static string titleAtlas {
        get {
            var r = ((GameObject)Resources.Load("Localized Atlases/Title")).GetComponent<UIAtlas>().replacement;
            return r ? r.name : "-";
        }
    }

    [Fact]
    public void TheDeviceLanguageIsChosenAtStartAndOnResumeAndTheTitleFollows()
    {
        Host.systemLanguage = SystemLanguage.Japanese;
        LightGameScene.Build();
        Host.RunFrames(1);
        Assert.Equal("Japanese Title_Japanese", Localization.language + " " + titleAtlas);
        Host.Pause();
        Host.systemLanguage = SystemLanguage.English;
        Host.Resume();
        Assert.Equal("English Title_English", Localization.language + " " + titleAtlas);
    }

    [Theory]
    [InlineData(SystemLanguage.German, SystemLanguage.Unknown, "English Title_English")]
    [InlineData(SystemLanguage.Unknown, SystemLanguage.Unknown, "English Title_English")]
    [InlineData(SystemLanguage.English, SystemLanguage.Japanese, "Japanese Title_Japanese")]
    [InlineData(SystemLanguage.French, SystemLanguage.Unknown, "French -")]
    public void LightGameFallsBackToEnglishOrTakesTheForcedLanguage(SystemLanguage device, SystemLanguage forced, string expected)
    {
        Host.systemLanguage = device;
        LightGameScene.Build();
        GameScene.Set(Object.FindObjectOfType<LightGameLocalizationController>(), "forcedLanguage", forced);
        var log = Scene.Log(() => Host.RunFrames(1));
        Assert.Equal(expected, Localization.language + " " + titleAtlas);
        Assert.Equal(expected.EndsWith("-"), log.Contains("Error: No atlas found"));
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, "", "Japanese")]
    [InlineData(SystemLanguage.Chinese, "", "SimplifiedChinese")]
    [InlineData(SystemLanguage.Japanese, "French", "French")]
    public void TheGameTakesTheForcedOrTheDeviceLanguage(SystemLanguage device, string forced, string expected)
    {
        Host.systemLanguage = device;
        var app = new GameObject("App");
        app.SetActive(false);
        app.AddComponent<AppLocalization>().forcedLanguage = forced;
        app.SetActive(true);
        Assert.Equal(expected, Localization.language);
    }
}
