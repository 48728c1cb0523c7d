/*
 * Drives the home scene through ball throws and checks how the cat's play spends wool, grants exp,
 * levels up, evolves the cat, fades the ball and saves. Save builds the save fields that follow
 * Scene.loggedInToday, and Throw presses and releases the ball a frame apart. Each test then waits
 * on the cat AI's state name with Scene.RunUntil and reads wool and exp back from the cached data.
 */
using UnityEngine;
using Xunit;

public class BallPlayTests : TestBase
{

    /// <summary>
    /// Name of the cat AI's current state; the tests compare it with names such as "Play",
    /// "Entangled", "Walk" and "Idle".
    /// </summary>
    static string state { get { return Character.finder.cached.ai.stateManager.currentStateName; } }
    static ICountableItemsData items { get { return DataFinder.Cached<ICountableItemsData>(); } }
    static ILevelData level { get { return DataFinder.Cached<ILevelData>(); } }

    /// <summary>
    /// Save(37, 290, "R1") gives 37 wool, level 1 with 290 exp and R1 as the placed ball; R1 is
    /// always listed as owned, so only the placed ball differs between tests.
    /// </summary>
    static string Save(int wool, int exp = 0, string ball = "DEFAULT")
    {
        return Scene.loggedInToday + ",\"countable_items\":{\"wool\":" + wool + "},\"level\":{\"level\":1,\"exp\":" + exp
            + "},\"cage_items\":{\"Ball\":{\"current\":\"" + ball + "\",\"owned\":[\"R1\"]}}";
    }

    /// <summary>
    /// Press and release are split by a frame so the ball sees them in separate updates; the first
    /// test shows the press alone leaves it Squashed and the release sets it Bouncing.
    /// </summary>
    static void Throw()
    {
        GameScene.Press("Ball", true);
        Host.RunFrames(1);
        GameScene.Press("Ball", false);
        Host.RunFrames(1);
    }

    static string dialogText { get { return GameScene.dialogManager.current.GetComponentInChildren<UILabel>().text; } }

    /// <summary>
    /// The half second lets the current dialog close and the next one in the chain open before
    /// dialogText is read.
    /// </summary>
    static void Ok()
    {
        GameScene.Click("OKButton");
        Host.RunSeconds(0.5f);
    }

    [Fact]
    public void ThrownBallIsPlayedWithWoolBecomesExpAndHomeShowsIt()
    {
        Scene.StartPastTutorial(Save(37));
        var ball = Ball.finder.cached;
        GameScene.Press("Ball", true);
        Host.RunFrames(1);
        Assert.Equal(BallState.Squashed, ball.state);
        GameScene.Press("Ball", false);
        Host.RunFrames(1);
        Assert.Equal(BallState.Bouncing, ball.state);
        var from = ball.transform.position;
        Host.RunSeconds(0.7f);
        Assert.Equal("Play", state);
        Assert.NotEqual(from, ball.transform.position);
        Assert.True(Scene.RunUntil(() => ball.state == BallState.Stationary, 1));
        // A throw while the cat is still busy with the ball leaves the ball Stationary.
        Throw();
        Assert.Equal(BallState.Stationary, ball.state);
        Assert.True(Scene.RunUntil(() => state == "Entangled", 8));
        // One play with the DEFAULT ball takes wool from 37 to 27 and exp from 0 to 100.
        Assert.Equal(27, items.Wool().count);
        Assert.Equal(100, level.exp);
        Assert.NotNull(GameScene.Find("Entangled Yarn(Clone)"));
        Throw();
        Assert.Equal(BallState.Stationary, ball.state);
        // A throw while the cat is entangled does not restart play; the cat returns to Idle and
        // the yarn clone is removed.
        Assert.True(Scene.RunUntil(() => state == "Idle", 2.5f));
        Assert.Null(GameScene.Find("Entangled Yarn(Clone)"));
        Host.RunSeconds(1.5f);
        Assert.Equal("Level 1", GameScene.Find("LevelLabel").GetComponent<UILabel>().text);
        // With 100 exp at level 1 the bar must sit near a third.
        Assert.InRange(GameScene.Find("ExpBar").GetComponent<UIProgressBar>().value, 0.32f, 0.34f);
        Assert.Equal(items.Money().count.ToString("N0"), GameScene.Find("Home(Clone)/Money").GetComponent<UILabel>().text);
        Assert.Equal("27m", GameScene.Find("Home(Clone)/WoolCount").GetComponent<UILabel>().text);
        // The wool spent is already written to game.json without a pause or quit.
        Assert.Contains("\"wool\":27", System.IO.File.ReadAllText(System.IO.Path.Combine(dataPath, "game.json")));
    }

    [Fact]
    public void LevelUpWithTheRedBallEvolvesAndTheDialogChainOpensTheNewCatsDetail()
    {
        Scene.StartPastTutorial(Save(37, 290, "R1"));
        Throw();
        Assert.True(Scene.RunUntil(() => state == "Entangled", 8));
        Assert.Equal(2, level.level);
        Assert.Equal(5, level.exp);
        // With the red ball the same play leaves 36 wool rather than 27, and pushes exp from 290
        // over level 1 to level 2 with 5 exp.
        Assert.Equal(36, items.Wool().count);
        Assert.Equal("Afro", DataFinder.Cached<ICharacterData>().current);
        Assert.True(CharacterManager.finder.cached.isCurrentCharacterNew);
        Assert.Equal("Level up! Your cat is now level 2.", dialogText);
        // Each OK moves down the dialog chain: level-up, then the evolution message, then the new
        // cat's detail screen.
        Ok();
        Assert.Equal("Your cat became Afro Cat!", dialogText);
        Assert.Equal("Home", GameScene.screenManager.stateManager.currentStateName);
        Ok();
        Assert.Equal("CharacterDetail", GameScene.screenManager.stateManager.currentStateName);
        Assert.Equal("Afro Cat", GameScene.Find("CharacterDetail(Clone)/Name").GetComponent<UILabel>().text);
        GameScene.Click("DetailBackButton");
        Host.RunSeconds(1);
        Assert.StartsWith("Afro_", GameScene.Find("CharacterSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("Level 2", GameScene.Find("LevelLabel").GetComponent<UILabel>().text);
    }

    [Fact]
    public void LevelUpWithoutTheEvolutionBallShowsTheHint()
    {
        // Same start as the evolution test but with the DEFAULT ball, so the level-up has no
        // evolution.
        Scene.StartPastTutorial(Save(37, 290));
        Throw();
        Assert.True(Scene.RunUntil(() => state == "Entangled", 8));
        Assert.Equal(2, level.level);
        Ok();
        Assert.Equal("Play with the ball to level up your cat.", dialogText);
        Ok();
        Assert.Null(GameScene.dialogManager.current);
        Assert.Equal("Home", GameScene.screenManager.stateManager.currentStateName);
        // The cat stays Normal, so only the hint follows the level-up dialog.
        Assert.Equal("Normal", DataFinder.Cached<ICharacterData>().current);
    }

    // The faded ball takes no touch; wool harvested on the Field brings it back with the new Home screen.
    [Fact]
    public void BallFadesWhenTheLastWoolIsPlayedAndComesBackWithWoolFromTheField()
    {
        // One sheep in holder 0, born two minutes ago in its Woolly state; the harvest later in
        // the test reads wool from 0 to 5.
        var sheep = "{\"id\":\"Normal\",\"state\":\"Woolly\",\"holder\":\"0\",\"birthtime\":" + System.DateTime.UtcNow.AddMinutes(-2).ToBinary() + "}";
        Scene.StartPastTutorial(Save(1) + ",\"field_items\":[" + sheep + "]");
        var ball = Ball.finder.cached;
        Throw();
        Assert.True(Scene.RunUntil(() => state == "Entangled", 8));
        Assert.Equal(0, items.Wool().count);
        // The last wool being played out disables the ball's collider at once; the sprite then
        // fades over about 1.5 s.
        Assert.False(ball.ballCollider.enabled);
        Host.RunSeconds(1.5f);
        Assert.True(ball.sprite.color.a < 0.01f);
        GameScene.Press("Ball", true);
        Host.RunFrames(1);
        // With the collider off, a press no longer squashes the ball.
        Assert.NotEqual(BallState.Squashed, ball.state);
        GameScene.Press("Ball", false);
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        var holder = GameScene.ScreenPoint(Field.finder.cached.itemHolders[0].gameObject);
        GameScene.Drag(holder, holder);
        Assert.Equal(5, items.Wool().count);
        GameScene.Click("FieldBackButton/Unlocked");
        Host.RunFrames(2);
        // Going back from the Field rebuilds Home, so the old ball reads false as a destroyed
        // Unity object and a fresh one is fetched.
        Assert.False(ball);
        ball = Ball.finder.cached;
        Assert.True(ball.sprite.enabled && ball.ballCollider.enabled && ball.sprite.color.a > 0.99f);
        Throw();
        Assert.True(Scene.RunUntil(() => state == "Entangled", 8));
    }

    [Fact]
    public void PlayCutShortByAFloorTouchSpendsTheWoolOnceAndTheNextThrowIsPlayedAgain()
    {
        Scene.StartPastTutorial(Save(37));
        Throw();
        // Waits for the Play1 sprite so the floor touch lands while the cat is in the middle of
        // playing.
        Assert.True(Scene.RunUntil(() => Character.finder.cached.animator.spriteAnimator.Sprite.spriteName.Contains("Play1"), 6));
        GameScene.Click("MovableArea", new Vector3(150, 200, 0));
        Host.RunFrames(1);
        Assert.Equal("Walk", state);
        // Cutting play short still charges the 10 wool and grants the 100 exp once.
        Assert.Equal(27, items.Wool().count);
        Assert.Equal(100, level.exp);
        Assert.True(Scene.RunUntil(() => state == "Idle", 8));
        Throw();
        Assert.True(Scene.RunUntil(() => state == "Entangled", 8));
        // The next throw is played in full and takes another 10 wool, from 27 to 17.
        Assert.Equal(17, items.Wool().count);
    }
}
