/// <summary>
/// A store product with id, title, description and price text, bought through Buy.
/// </summary>
public interface IStoreProduct {
    string id { get; }
    string title { get; }
    string description { get; }
    string price { get; }
    void Buy();
}
