/*
 * Drives the character collection screen through the game scene by clicking named objects and
 * reading label text. It checks paging, the details shown for locked and unlocked characters, and
 * the share buttons. Every click is followed by one frame so the screen can react before the
 * assertions read it.
 */
using UnityEngine;
using Xunit;

public class CharacterCollectionTests : TestBase
{
    /// <summary>
    /// The current collection page is held statically by CharacterCollectionView and kept across
    /// screen visits, so it is reset before each test to stop a page left by an earlier test from
    /// leaking in.
    /// </summary>
    public CharacterCollectionTests() { CharacterCollectionView.ResetCurrentPage(); }
    static string Text(string name) { return GameScene.Find(name).GetComponent<UILabel>().text; }
    static string screen { get { return GameScene.screenManager.stateManager.currentStateName; } }
    static void Click(string name) { GameScene.Click(name); Host.RunFrames(1); }

    // One character per page: pages, locked and unlocked names, the detail's evolution requirements; the page is kept for the detail and reset at Home.
    [Fact]
    public void PagesAndLockedDetail()
    {
        Scene.StartPastTutorial(Scene.loggedInToday);
        var view = ((GameObject)Resources.Load("Screens/CharacterCollection")).GetComponent<CharacterCollectionView>();
        // Setting both counts to 1 on the loaded prefab puts one character on each page. The first
        // page then holds "Plain" and the second holds a locked "???" character.
        view.wCount = view.hCount = 1;
        Click("CollectionButton/Unlocked");
        Assert.Equal("Plain", Text("Collection Item(Clone)/Name"));
        Assert.Null(GameScene.Find("PreviousButton"));
        Click("NextButton");
        // Page two has no NextButton, so at one item per page the collection has two pages.
        Assert.Null(GameScene.Find("NextButton"));
        Assert.Equal("???", Text("Collection Item(Clone)/Name"));
        Click("Collection Item(Clone)");
        Assert.Equal("CharacterDetail", screen);
        // A locked character hides its name and description as "???" but still lists its evolution
        // requirements: level 2 and a red wool ball, with no tower or litterbox ("-").
        Assert.Equal(new[] { "???", "???", "Lv. 2", "Red wool ball", "-", "-" },
            new[] { Text("CharacterDetail(Clone)/Name"), Text("Description"), Text("Requirements/Evolution Requirements View(Clone)/Level"), Text("Ball"), Text("Tower"), Text("Litterbox") });
        Assert.Null(GameScene.Find("TwitterButton"));
        Assert.False(GameScene.Find("Share").GetComponent<UILabel>().enabled);
        Click("DetailBackButton");
        Assert.Equal("???", Text("Collection Item(Clone)/Name"));
        // Leaving for Home and reopening the collection returns to page one, where "Plain" and the
        // NextButton come back.
        Click("CollectionBackButton");
        Click("CollectionButton/Unlocked");
        Assert.Equal("Plain", Text("Collection Item(Clone)/Name"));
        Assert.NotNull(GameScene.Find("NextButton"));
    }

    // An unlocked character's detail shows its name, description and share buttons (posting: SocialPostTests).
    [Fact]
    public void UnlockedCharacterDetail()
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"character\":{\"unlocked\":[\"Afro\"]}");
        Click("CollectionButton/Unlocked");
        Click("Collection Item(Clone)#1");
        Assert.Equal("Afro Cat", Text("CharacterDetail(Clone)/Name"));
        Assert.Equal("Played with so much red wool that its fur went curly.", Text("Description"));
        foreach (var button in new[] { "TwitterButton", "FacebookButton", "LineButton" })
            Assert.Equal("Look at my cat!", GameScene.Find(button).GetComponent<SNSButton>().message);
    }
}
