/// <summary>
/// A product request that tells when it is done and gives products by id.
/// </summary>
public interface IIAPProductsRequest {
    bool isDone { get; }
    IIAPProduct GetProduct(string productId);
}
