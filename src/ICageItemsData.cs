/// <summary>
/// Looks up cage item types by name, and the cage background type.
/// </summary>
public interface ICageItemsData
{
    CageItemType GetItemType(string type);
    CageItemType GetBackground();
}
