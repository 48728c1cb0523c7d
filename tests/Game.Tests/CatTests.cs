/*
 * Checks the cat's behaviour on the home screen: walking to a touch or by itself, squashing and
 * paying PP for touches, loneliness, climbing the tower and jumping down, play cutting a jump
 * short, and sitting turned to a pressed ball. Each test starts past the tutorial, acts through
 * GameScene clicks and presses, and waits on the cat AI's state name or floor index with
 * Scene.RunUntil.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CatTests : TestBase
{

    static string state { get { return Character.finder.cached.ai.stateManager.currentStateName; } }
    static int pp { get { return DataFinder.Cached<ICountableItemsData>().Money().count; } }
    /// <summary>
    /// Floor index from CharacterFloorLocation; 0 is the ground, and the tower tests expect 1 and 2
    /// while climbing.
    /// </summary>
    static int floor { get { return Character.finder.cached.GetComponent<CharacterFloorLocation>().current; } }

    /// <summary>
    /// Passes within 4 screen units; the failure message names the object and its actual screen
    /// point.
    /// </summary>
    static void Near(Vector3 expected, GameObject g)
    {
        Assert.True((GameScene.ScreenPoint(g) - expected).magnitude < 4, g.name + " at " + GameScene.ScreenPoint(g));
    }

    /// <summary>
    /// Press and release a frame apart, short enough that the cat goes to Touched rather than
    /// staying squashed.
    /// </summary>
    static void Touch(string name)
    {
        GameScene.Press(name, true);
        Host.RunFrames(1);
        GameScene.Press(name, false);
        Host.RunFrames(1);
    }

    [Fact]
    public void WalksToTheTouchOrByItselfSquashesAndPaysOnceForTheFirstTouchAfterAWalk()
    {
        Scene.StartPastTutorial(Scene.loggedInToday);
        int start = pp;
        GameScene.Click("MovableArea", new Vector3(150, 200, 0));
        Host.RunFrames(1);
        Assert.Equal("Walk", state);
        Assert.True(Scene.RunUntil(() => state == "Idle", 8));
        Near(new Vector3(150, 200, 0), GameScene.Find("Character"));
        // Holding the press for 0.2 s keeps the cat in Squash, with the Squasher scaled to 1.2
        // wide and 0.8 tall.
        GameScene.Press("Character", true);
        Host.RunSeconds(0.2f);
        Assert.Equal("Squash", state);
        Assert.True((GameScene.Find("Character/Squasher").transform.localScale - new Vector3(1.2f, 0.8f, 1)).magnitude < 0.01f);
        GameScene.Press("Character", false);
        Host.RunFrames(1);
        Assert.Equal("Touched", state);
        // The first touch after a walk pays 1 PP and shows it with a "+1 PP" effect.
        Assert.Equal(start + 1, pp);
        Assert.Equal("+1 PP", GameScene.Find("PP Effect(Clone)").GetComponentInChildren<UILabel>().text);
        Assert.True(Scene.RunUntil(() => state == "Idle", 2));
        Touch("Character");
        Assert.Equal("Touched", state);
        // A second touch with no walk in between pays nothing.
        Assert.Equal(start + 1, pp);
        // Left alone, the cat walks off by itself after a few seconds; the next touch pays again.
        var spot = GameScene.ScreenPoint(GameScene.Find("Character"));
        Assert.True(Scene.RunUntil(() => state == "Walk", 6));
        Assert.True(Scene.RunUntil(() => state == "Idle", 8));
        Assert.NotEqual(spot, GameScene.ScreenPoint(GameScene.Find("Character")));
        Touch("Character");
        // The walk the cat took by itself makes the next touch pay again, for 2 PP in all.
        Assert.Equal(start + 2, pp);
    }

    [Fact]
    public void LonelyCatIsDelightedByATouchAndPaysTen()
    {
        Scene.StartPastTutorial(Scene.loggedInToday);
        int start = pp;
        // Game time runs 30 times faster so the cat turns Lonely quickly; the scale is restored
        // before touching so later timings are normal.
        Time.timeScale = 30;
        Host.RunSeconds(2.05f);
        Time.timeScale = 1;
        Assert.Equal("Lonely", state);
        Touch("Character");
        Assert.Equal("Delighted", state);
        Assert.Equal(start + 10, pp);
        Assert.True(Scene.RunUntil(() => state == "Idle", 1.5f));
        // Two more frames in Idle show the cat does not fall back into Delighted.
        Host.RunFrames(2);
        Assert.Equal("Idle", state);
    }

    [Fact]
    public void ClimbsFloorByFloorSitsPaysAndJumpsDownIgnoringTouchesMeanwhile()
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"countable_items\":{\"wool\":37}");
        int start = pp;
        // Starts at the ground and records each floor change, so [0, 1, 2] means the cat climbed
        // one floor at a time to the second.
        var floors = new List<int> { 0 };
        GameScene.Click("TowerCollider2");
        Host.RunFrames(1);
        Assert.Equal("Jump", state);
        // A floor touch during the climb is ignored; the cat still ends on the tower.
        GameScene.Click("MovableArea", new Vector3(150, 200, 0));
        Assert.True(Scene.RunUntil(() => {
            if (floors[floors.Count - 1] != floor) floors.Add(floor);
            return state == "Tower";
        }, 10));
        Assert.Equal(new[] { 0, 1, 2 }, floors);
        Near(GameScene.ScreenPoint(GameScene.Find("Floor2")), GameScene.Find("Character"));
        Assert.Contains("Sitting1", GameScene.Find("CharacterSprite").GetComponent<UISprite>().spriteName);
        // Reaching the tower and sitting pays 1 PP.
        Assert.Equal(start + 1, pp);
        Touch("Character");
        Touch("Ball");
        // Touches on the cat and on the ball during the sit are ignored, and the cat is still on
        // the tower a second later.
        Host.RunSeconds(1);
        Assert.Equal("Tower", state);
        // The cat jumps down by itself within 4.5 s and lands at JumpPoint on floor 0.
        Assert.True(Scene.RunUntil(() => state == "Jump", 4.5f));
        Assert.True(Scene.RunUntil(() => state == "Idle", 3));
        Assert.Equal(0, floor);
        Near(GameScene.ScreenPoint(GameScene.Find("JumpPoint")), GameScene.Find("Character"));
    }

    [Fact]
    public void TouchingTheFloorFromTheTowerJumpsDownInsteadOfWalking()
    {
        Scene.StartPastTutorial(Scene.loggedInToday);
        GameScene.Click("TowerCollider1");
        Assert.True(Scene.RunUntil(() => state == "Tower", 10));
        Assert.Equal(1, floor);
        // From the tower, a floor touch starts a jump rather than a walk.
        GameScene.Click("MovableArea", new Vector3(150, 200, 0));
        Host.RunFrames(1);
        Assert.Equal("Jump", state);
        Assert.True(Scene.RunUntil(() => state == "Idle", 3));
        Assert.Equal(0, floor);
        Near(GameScene.ScreenPoint(GameScene.Find("JumpPoint")), GameScene.Find("Character"));
    }

    // A throw just before a tower touch cuts the jump short in its take-off with play; a later tower touch still climbs.
    [Fact]
    public void AJumpCutShortByPlayLeavesTheNextJumpWorking()
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"countable_items\":{\"wool\":37}");
        // Walking to JumpPoint first lets the tower touch start the jump at once.
        GameScene.Click("MovableArea", GameScene.ScreenPoint(GameScene.Find("JumpPoint")));
        Assert.True(Scene.RunUntil(() => state == "Idle", 8));
        Touch("Ball");
        // The ball is thrown 0.3 s before the tower touch, so play takes over within a second of
        // the jump starting.
        Host.RunSeconds(0.3f);
        GameScene.Click("TowerCollider1");
        Host.RunFrames(1);
        Assert.Equal("Jump", state);
        Assert.True(Scene.RunUntil(() => state == "Play", 1));
        Assert.True(Scene.RunUntil(() => state == "Idle", 12));
        // After play has cut the jump short, a new tower touch still reaches floor 1.
        GameScene.Click("TowerCollider1");
        Assert.True(Scene.RunUntil(() => state == "Tower", 4));
        Assert.Equal(1, floor);
    }

    [Fact]
    public void SitsTurnedToTheBallWhileItIsPressed()
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"countable_items\":{\"wool\":37}");
        // The cat first walks to the left spot at x 45, then the ball is held down for two frames.
        GameScene.Click("MovableArea", new Vector3(45, 200, 0));
        Assert.True(Scene.RunUntil(() => state == "Idle", 8));
        GameScene.Press("Ball", true);
        Host.RunFrames(2);
        Assert.Equal("Sitting", state);
        // Flip's x scale of -1 mirrors the sprite so the sitting cat faces the ball.
        Assert.Equal(-1, GameScene.Find("Flip").transform.localScale.x);
    }
}
