using System.Collections.Generic;

/// <summary>
/// The cat game's cage item types: the data of each type, and its metadata by id.
/// </summary>
public static class NyankoCageItems
{
    public static CageItemType Ball(this ICageItemsData data)
    {
        return data.GetItemType("Ball");
    }

    public static CageItemType Tower(this ICageItemsData data)
    {
        return data.GetItemType("Tower");
    }

    public static CageItemType Litterbox(this ICageItemsData data)
    {
        return data.GetItemType("Litterbox");
    }

    public static Dictionary<string, CageItemMetadata> Balls(this AppSettings settings)
    {
        return settings.cageItems["Ball"];
    }

    public static Dictionary<string, CageItemMetadata> Towers(this AppSettings settings)
    {
        return settings.cageItems["Tower"];
    }

    public static Dictionary<string, CageItemMetadata> Litterboxes(this AppSettings settings)
    {
        return settings.cageItems["Litterbox"];
    }
}
