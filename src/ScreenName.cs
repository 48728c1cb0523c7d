/// <summary>
/// Names of the ScreenManager states that code compares against.
/// </summary>
public static class ScreenName
{
    public const string Home = "Home";
    public const string Field = "Field";
    public const string PurchasableItems = "PurchasableItems";
}
