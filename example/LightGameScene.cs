// Does Unity's part for the maker's light game framework: splash, menu, the game scene (loaded additively), results,
// curtain, ranking, unlockable items and localization, around a minimal game of the example's own.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The example's own game for the framework: tap the button as often as you can in five seconds.
public class ExampleGame : LightGameGameplayController {
    /// <summary>
    /// Shared by the unlock in Update and the check in LightGameScene.Status.
    /// </summary>
    public const string goldenButton = "example_golden_button";
    public float duration = 5;
    public int taps;
    public float timeLeft;
    public bool playing;

    public override void StartNewGame() {
        taps = 0;
        timeLeft = duration;
        playing = true;
    }

    /// <summary>
    /// Ends play with no score, resets Time.timeScale to 1 so no scale set during play carries
    /// over, then shows the main menu.
    /// </summary>
    public override void QuitGame() {
        playing = false;
        Time.timeScale = 1;
        LightGameUIController.SharedInstance.ShowMainMenu();
    }

    /// <summary>
    /// Reached by name from TapButton; taps outside a running round are ignored.
    /// </summary>
    void Tap() {
        if (playing) taps++;
    }

    /// <summary>
    /// Counts down by deltaTime, and the frame where timeLeft reaches zero or below ends the round.
    /// With 12 taps that frame submits 12, unlocks the golden button (10 or more unlocks it, 9 does
    /// not) and passes 12 with "{0} taps" to OnGameOver.
    /// </summary>
    void Update() {
        if (!playing) return;
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0) return;
        // Cleared first, so later frames return early and a round reports only once.
        playing = false;
        FindObjectOfType<LightGameRankingDataManager>().SubmitScore(taps);
        if (taps >= 10) LightGameUnlockableItemController.SharedInstance.UnlockItem(goldenButton);
        OnGameOver(taps, "{0} taps");
    }
}

public static class LightGameScene {
    public static GameObject views;
    public static LightGameColorCurtain curtain;

    // Call after Host.Reset().
    public static void Build() {
        var ui = GameScene.Obj("UI Root", null);
        ui.AddComponent<UIRoot>();
        ui.transform.localScale = Vector3.one / 640f;
        GameScene.UICam(ui.transform);
        views = GameScene.Obj("Views", ui.transform);
        var controller = views.AddComponent<LightGameUIController>();
        var c = GameScene.Obj("Curtain", ui.transform);
        // Opaque black; the curtain fades it over 0.5 seconds. Fields here are set by name through
        // GameScene.Set.
        c.AddComponent<UISprite>().color = new Color(0, 0, 0, 1);
        curtain = c.AddComponent<LightGameColorCurtain>();
        GameScene.Set(curtain, "fadeTime", 0.5f);
        GameScene.Set(controller, "colorCurtain", curtain);

        // The screens are handed to the controller further down; their buttons send method names
        // to the views object holding LightGameUIController.
        var splash = Host.NewPrefab("LightGame/Splash");
        GameScene.Set(splash.AddComponent<SplashScreenViewController>(), "delay", 2f);
        GameScene.Label("Logo", splash.transform).text = "Splash";
        var menu = Host.NewPrefab("LightGame/Menu");
        menu.AddComponent<LightGameViewControllerBase>();
        GameScene.Button("StartButton", menu.transform, views, "StartNewGame");
        var result = Host.NewPrefab("LightGame/Result");
        GameScene.Set(result.AddComponent<ResultViewController>(), "scoreLabel", GameScene.Label("Score", result.transform));
        result.AddComponent<LightGameReviewReminder>();
        GameScene.Button("RetryButton", result.transform, views, "StartNewGame", 0, -200);
        GameScene.Button("MenuButton", result.transform, views, "ShowMainMenu", 0, -350);
        GameScene.Set(controller, "splash", splash);
        GameScene.Set(controller, "mainMenu", menu);
        GameScene.Set(controller, "resultScreen", result);

        var app = GameScene.Obj("LightGame", null);
        GameScene.Set(app.AddComponent<LightGameController>(), "gameSceneName", "Example Game");
        app.AddComponent<LightGameLocalizationController>();
        app.AddComponent<LightGameUnlockableItemController>();
        app.AddComponent<LightGameRankingDataManager>();
        app.AddComponent<LightGameSavedata>();
        var ns = app.AddComponent<LightGameNotificationScheduler>();
        GameScene.Set(ns, "sendNotificationsInDebugBuilds", true);
        // Notification is a private nested type, so it is found by reflection and built with a
        // four-argument constructor into a one-element array. Were it not found,
        // Array.CreateInstance would throw on the null type.
        var type = typeof(LightGameNotificationScheduler).GetNestedType("Notification", BindingFlags.NonPublic);
        var list = Array.CreateInstance(type, 1);
        list.SetValue(Activator.CreateInstance(type, 24 * 3600, "NOTIFICATION_20_MINUTES", true, true), 0);
        GameScene.Set(ns, "simpleNotifications", list);
        // The title atlas follows the language: Localization.txt's LightGame.TitleAtlas names the atlas under Localized Atlases (a blank one for each name).
        var baseAtlas = Host.NewPrefab("Localized Atlases/Title").AddComponent<UIAtlas>().AddSprites("title");
        // First throws if no line starts with the key; each field after the first comma makes one
        // prefab, so "LightGame.TitleAtlas,A,B" yields Localized Atlases/A and Localized
        // Atlases/B.
        var titles = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt")).First(l => l.StartsWith("LightGame.TitleAtlas,"));
        foreach (var title in titles.Split(',').Skip(1)) Host.NewPrefab("Localized Atlases/" + title).AddComponent<UIAtlas>().AddSprites("title");
        var localizer = GameScene.Obj("Title", app.transform).AddComponent<AtlasLocalizer>();
        GameScene.Set(localizer, "atlasLocalizationKey", "LightGame.TitleAtlas");
        GameScene.Set(localizer, "atlasBasePath", "Localized Atlases");
        GameScene.Set(localizer, "baseAtlas", baseAtlas);

        // The game scene, built when the framework loads it, behind the views (so a touch on a view hits the view).
        Host.loadLevelAdditive = name => {
            // Named as the framework asks and placed at z 10 under the UI root; Tap targets the
            // game itself, the other buttons the views controller.
            var game = GameScene.Obj(name, ui.transform);
            game.transform.localPosition = new Vector3(0, 0, 10);
            game.AddComponent<ExampleGame>();
            GameScene.Button("TapButton", game.transform, game, "Tap");
            GameScene.Button("PauseButton", game.transform, views, "PauseGame", 300, 550);
            GameScene.Button("UnpauseButton", game.transform, views, "UnpauseGame", 300, 400);
            GameScene.Button("QuitButton", game.transform, views, "QuitGame", -300, 550);
            GameScene.Activate();
        };
        GameScene.Activate();
    }

    /// <summary>
    /// Unity objects are tested by their bool conversion, so with no game loaded it shows "not
    /// loaded" and zero taps and time.
    /// </summary>
    public static string Status() {
        var game = UnityEngine.Object.FindObjectOfType<ExampleGame>();
        // The last child of views is taken as the shown view; its name drops "(Clone)" and adds
        // its first label's text, if any.
        var view = views.transform.Cast<Transform>().LastOrDefault();
        var label = view ? view.GetComponentInChildren<UILabel>() : null;
        string best = "-";
        // best stays "-" unless the callback runs before this call returns, as the line is
        // formatted right after.
        UnityEngine.Object.FindObjectOfType<LightGameRankingDataManager>().RequestRankedInfo(r => best = r.localUser.score + " (" + r.rankedUsers.Length + " games)", null);
        return string.Format("view={0} curtain={1:0.00} game={2} taps={3} time={4:0.0} best={5} unlocked={6} timeScale={7} language={8}",
            view ? view.name.Replace("(Clone)", "") + (label ? " \"" + label.text + "\"" : "") : "-",
            curtain.gameObject.activeSelf ? curtain.GetComponent<UIWidget>().alpha : 0f,
            game == null ? "not loaded" : game.playing ? "playing" : "idle", game ? game.taps : 0, game ? game.timeLeft : 0f, best,
            LightGameUnlockableItemController.SharedInstance.CheckItemUnlocked(ExampleGame.goldenButton), Time.timeScale, Localization.language);
    }
}
