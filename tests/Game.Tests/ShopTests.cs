using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : TestBase
{

    // Starts past the tutorial (login bonus taken) with a store lacking the given product, and opens the purchasable items screen.
    static void OpenPurchasableItems(string missing = null)
    {
        Scene.StartPastTutorial(Scene.loggedInToday);
        GooglePlayBilling.catalog.RemoveAll(p => p.productId == missing);
        GameScene.Click("ShopButton/Unlocked");
        Host.RunFrames(1);
        GameScene.Click("ShopPurchasableItemsButton/Unlocked");
        Host.RunFrames(2);
    }

    static string[] Listed() { return GameScene.Find("Grid").GetComponentsInChildren<PurchasableItemsViewItem>().Select(i => i.nameText.text + " " + i.priceText.text).ToArray(); }

    // Clicks the purchase button of the item at index, then OK or Cancel in the confirmation; returns the question asked.
    static string Buy(int index, bool ok)
    {
        GameScene.Click("Product Item(Clone)/PurchaseButton#" + index);
        Host.RunFrames(1);
        var question = GameScene.dialogManager.current.GetComponent<ConfirmationDialog>().text;
        GameScene.Click(ok ? "OKButton" : "CancelButton");
        Host.RunSeconds(0.5f);
        return question;
    }

    int Saved(CountableItem item)
    {
        var game = (IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(dataPath, "game.json")));
        return Convert.ToInt32(((IDictionary)game["countable_items"])[item.type] ?? 0);
    }

    // Lists the store's products; cancel buys nothing, an unpaid purchase changes nothing, a paid one grants its product and saves.
    [Theory]
    [InlineData(0, false, "Buy 1,000 PP?", 1000)]
    [InlineData(2, true, "Buy 5 Boosters?", 5)]
    public void ListsProductsAndOnlyAPaidConfirmedPurchaseAppliesAndSaves(int index, bool booster, string question, int count)
    {
        OpenPurchasableItems();
        Assert.False(GameScene.Find("Loading"));
        Assert.Equal(new[] { "1,000 PP $0.99", "6,000 PP $4.99", "5 Boosters $0.99" }, Listed());
        var items = DataFinder.Cached<ICountableItemsData>();
        var item = booster ? items.Booster() : items.Money();
        int before = item.count;
        GooglePlayBilling.payNextPurchaseForTest = true;
        Buy(index, false);
        Assert.True(GooglePlayBilling.payNextPurchaseForTest);
        GooglePlayBilling.payNextPurchaseForTest = false;
        Assert.Equal(question, Buy(index, true));
        Assert.Equal(before, item.count);
        GooglePlayBilling.payNextPurchaseForTest = true;
        Buy(index, true);
        Assert.Equal(before + count, item.count);
        Assert.Equal(before + count, Saved(item));
    }

    // A product the store does not return is left out.
    [Fact]
    public void ProductsMissingFromTheStoreAreNotListed()
    {
        OpenPurchasableItems("pp_6000");
        Assert.Equal(new[] { "1,000 PP $0.99", "5 Boosters $0.99" }, Listed());
    }
}
