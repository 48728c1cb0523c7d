/*
 * The labels read level, exp and PP anew on each call; the buttons grant exp or PP and save, and
 * the list box switches the shown character.
 */
using System.Linq;
using DebugGUI;

// The Home screen's debug control: level and exp, PP, and the shown character.
public static class NyankoHomeDebugGUIProvider {
    static ILevelData levelData { get { return DataFinder.Cached<ILevelData>(); } }
    static CountableItem money { get { return DataFinder.Cached<ICountableItemsData>().Money(); } }

    public static Control GetControl() {
        // The list box options come from the character ids in the app settings, each option's
        // value being the id passed to ChangeCharacter.
        return new Panel(new Control[] {
            new LabelField("Level", () => levelData.level + " (exp " + levelData.exp + ")"),
            new Button("Exp +100", () => AddExp(100)),
            new LabelField("PP", () => money.count.ToString()),
            new Button("PP +1000", () => {
                money.Acquire(1000);
                SaveManager.finder.cached.Save();
            }),
            new ListBox("Character", () => AppSettingsManager.cachedSettings.characters.Keys.Select(id => new ListBoxOption(id, id)).ToArray(),
                option => CharacterManager.finder.cached.ChangeCharacter((string)option.value)),
        });
    }

    // Levels up the way playing with the ball does, with the level-up dialog and evolution.
    static void AddExp(int exp) {
        bool didLevelUp;
        Character.finder.cached.levelManager.AddExp(exp, out didLevelUp);
        // The Home screen is taken from its ScreenManager state, which holds the level-up helper
        // and view.
        var home = ScreenManager.finder.cached.GetState(ScreenName.Home).screen;
        if (didLevelUp)
            home.GetComponent<LevelUpHelper>().ShowLevelUpDialogAndTryEvolve();
        SaveManager.finder.cached.Save();
        // The exp bar laps only when a level was gained; saving comes before this refresh.
        home.GetComponent<HomeView>().RefreshDisplayLevel(level: true, exp: true, lapExpBar: didLevelUp);
    }
}
