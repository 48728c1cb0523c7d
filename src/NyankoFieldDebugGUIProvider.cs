/*
 * The labels hold lambdas that read the counts anew on each call, and the grant buttons save at
 * once.
 */
using DebugGUI;

// The Field screen's debug control: wool, boosters and the fever.
public static class NyankoFieldDebugGUIProvider {
    static ICountableItemsData items { get { return DataFinder.Cached<ICountableItemsData>(); } }

    public static Control GetControl() {
        return new Panel(new Control[] {
            new LabelField("Wool", () => items.Wool().count.ToString()),
            new Button("Wool +100", () => Acquire(items.Wool(), 100)),
            new LabelField("Booster", () => items.Booster().count.ToString()),
            new Button("Booster +1", () => Acquire(items.Booster(), 1)),
            new Button("Start fever", () => FeverManager.finder.cached.StartFever()),
        });
    }

    /// <summary>
    /// Saves right after the grant, so the added items are written to the save data.
    /// </summary>
    static void Acquire(CountableItem item, int n) {
        item.Acquire(n);
        SaveManager.finder.cached.Save();
    }
}
