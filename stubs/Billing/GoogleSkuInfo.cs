// Stand-in for the Google Play billing plugin's product details (outside code, not served by any registry).
public class GoogleSkuInfo {
    public string productId;
    public string title;
    public string description;
    public string price;

    public GoogleSkuInfo(string productId, string title, string description, string price) {
        this.productId = productId;
        this.title = title;
        this.description = description;
        this.price = price;
    }
}
