/// <summary>
/// Shortcuts fetching the money and booster items from ICountableItemsData by the type names in the
/// cached app settings.
/// </summary>
public static class CountableItemsDataExtensions
{
    public static CountableItem Money(this ICountableItemsData data)
    {
        return data.GetItem(AppSettingsManager.cachedSettings.countableItemsSettings.moneyType);
    }

    public static CountableItem Booster(this ICountableItemsData data)
    {
        return data.GetItem(AppSettingsManager.cachedSettings.countableItemsSettings.boosterType);
    }
}
