/// <summary>
/// The cat game's own countable items.
/// </summary>
public static class NyankoCountableItems
{
    public const string woolType = "wool";

    public static CountableItem Wool(this ICountableItemsData data)
    {
        return data.GetItem(woolType);
    }
}
