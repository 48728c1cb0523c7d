/*
 * Plays the whole tutorial through simulated clicks, drags and frame steps, and uses Shows to
 * check the tutorial phase, the current screen and the dialog text at each stop. Midway it resets
 * the host and rebuilds the scene on the same save folder, so the second half checks that play
 * resumes at the saved phase. At the end it checks the progress value written to game.json.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests : TestBase
{

    static int progress { get { return DataFinder.Cached<ITutorialData>().progress; } }
    static string screen { get { return GameScene.screenManager.stateManager.currentStateName; } }
    static ICountableItemsData items { get { return DataFinder.Cached<ICountableItemsData>(); } }

    static void Shows(string phase, string screenName, string text)
    {
        Assert.Equal(phase, GameScene.tutorialManager.GetComponent<StateManager>().currentStateName);
        Assert.Equal(screenName, screen);
        Assert.Equal(text, GameScene.dialogManager.current.GetComponentInChildren<UILabel>().text);
    }

    /// <summary>
    /// Runs half a second after each click before the next step reads the scene.
    /// </summary>
    static void Click(string name)
    {
        GameScene.Click(name);
        Host.RunSeconds(0.5f);
    }

    static void Harvest(float y)
    {
        GameScene.Drag(new Vector3(100, y, 0), new Vector3(620, y, 0), 60);
    }

    /// <summary>
    /// Holds the ball down for exactly one frame, then releases it.
    /// </summary>
    static void Throw()
    {
        GameScene.Press("Ball", true);
        Host.RunFrames(1);
        GameScene.Press("Ball", false);
    }

    [Fact]
    public void RunsFromTheFieldToTheEvolutionAndResumesAtTheSavedPhaseAfterARestart()
    {
        GameScene.Build();
        Host.RunFrames(2);
        Shows("Go To Field", "Home", "You are out of wool. Go to the field.");
        Assert.False(Ball.finder.cached.ballCollider.enabled);
        Assert.Equal(100, items.Money().count);
        Assert.Null(GameScene.Find("ShopButton/Unlocked"));
        Click("OKButton");
        Click("FieldButton/Unlocked");
        Shows("Harvest Wool", "Field", "Touch the sheep to collect wool.");
        Assert.Null(GameScene.Find("FieldBackButton/Unlocked"));
        Click("OKButton");
        // Game time runs ten times faster for the 6.1 seconds, then returns to normal so later
        // waits use normal speed.
        Time.timeScale = 10;
        Host.RunSeconds(6.1f);
        Time.timeScale = 1;
        Harvest(690);
        Assert.Equal(15, items.Wool().count);
        Shows("Fever", "Field", "Use a booster to start a fever!");
        Assert.Equal(1, items.Booster().count);
        Click("FlowerFoodButton");
        Assert.Equal(0, items.Booster().count);
        // The booster is used up; progress should reach 30 within 16 seconds.
        Assert.True(Scene.RunUntil(() => progress == 30, 16));
        Shows("Go Back To Home", "Field", "Go back to your cat.");
        // With wool still under 30, the back button stays locked. Two harvests at different
        // heights bring it to at least 30 and unlock it.
        Assert.True(items.Wool().count < 30);
        Host.RunFrames(1);
        Assert.Null(GameScene.Find("FieldBackButton/Unlocked"));
        Harvest(690);
        Harvest(440);
        Assert.True(items.Wool().count >= 30);
        Click("FieldBackButton/Unlocked");
        Shows("Play With Ball", "Home", "Touch the ball to play with your cat.");
        Assert.Equal(40, progress);
        Assert.True(Ball.finder.cached.ballCollider.enabled);

        // The save folder is kept, so the rebuilt scene starts at progress 40 in "Play With Ball",
        // and the field button stays locked.
        Host.Reset();
        GameScene.Build();
        Host.RunFrames(1);
        Shows("Play With Ball", "Home", "Touch the ball to play with your cat.");
        Assert.Null(GameScene.Find("FieldButton/Unlocked"));
        Click("OKButton");
        int wool = items.Wool().count;
        Throw();
        // Throwing spends wool, and the next dialog explains this.
        Assert.True(Scene.RunUntil(() => GameScene.dialogManager.current, 10));
        Assert.True(items.Wool().count < wool);
        Shows("Play With Ball", "Home", "Playing uses wool and gives your cat experience.");
        Click("OKButton");
        Assert.Equal(45, progress);
        Click("TowerCollider2");
        // The cat's AI must enter its Tower state before the movable area is clicked to move
        // progress to 50.
        Assert.True(Scene.RunUntil(() => Character.finder.cached.ai.stateManager.currentStateName == "Tower", 10));
        GameScene.Click("MovableArea");
        Assert.True(Scene.RunUntil(() => progress == 50, 5));
        Shows("Place Cage Item", "Home", "Place the red wool ball in the cage.");
        Click("OKButton");
        Click("ShopButton/Unlocked");
        Click("CageItemsButton");
        Click("Cage Item(Clone)#1");
        Click("OKButton");
        Assert.Equal("R1", DataFinder.Cached<ICageItemsData>().Ball().current);
        Click("CageItemsBackButton");
        Click("ShopBackButton");
        Shows("Evolution", "Home", "Play with the red ball to help your cat change.");
        Click("OKButton");
        // Throws up to four times, waiting up to 8 seconds after each, and stops once a dialog
        // appears. With the red ball this should turn the cat into "Afro".
        for (int i = 0; i < 4 && !GameScene.dialogManager.current; i++) {
            Throw();
            Scene.RunUntil(() => GameScene.dialogManager.current, 8);
        }
        Assert.Equal("Afro", DataFinder.Cached<ICharacterData>().current);
        Click("OKButton");
        Click("OKButton");
        Assert.Equal("CharacterDetail", screen);
        Click("DetailBackButton");
        Shows("Evolution", "Home", "Your cat has changed! Collect them all.");
        Click("OKButton");
        Assert.Equal(100, progress);
        Assert.Null(GameScene.dialogManager.current);
        Assert.NotNull(GameScene.Find("ShopButton/Unlocked"));
        // Progress 100 must be written to the save file as well as held in memory.
        Assert.Contains("\"progress\":100", File.ReadAllText(Path.Combine(dataPath, "game.json")));
    }
}
