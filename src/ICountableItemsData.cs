/// <summary>
/// Gives the countable item for a type name, such as money or boosters.
/// </summary>
public interface ICountableItemsData
{
    CountableItem GetItem(string type);
}
