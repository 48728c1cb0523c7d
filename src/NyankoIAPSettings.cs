/*
 * Every override reads one fixed table of three products: ids, editor stubs and sprite names come
 * straight from it, and ApplyProduct adds the product's count to boosters or PP.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The in-app products: packs of PP and of boosters.
/// </summary>
public class NyankoIAPSettings : IAPSettings
{
	class Product
	{
		public string id, title, description, price, spriteName;
		public bool booster;
		public int count;
	}

	/// <summary>
	/// The booster flag picks the item: booster_5 adds 5 to Booster(), pp_6000 adds 6000 to
	/// Money().
	/// </summary>
	static readonly Product[] products = {
		new Product { id = "pp_1000", title = "1,000 PP", description = "PP for cage items", price = "$0.99", spriteName = "shop_pp_small", count = 1000 },
		new Product { id = "pp_6000", title = "6,000 PP", description = "PP for cage items", price = "$4.99", spriteName = "shop_pp_large", count = 6000 },
		new Product { id = "booster_5", title = "5 Boosters", description = "Start a fever on the field", price = "$0.99", spriteName = "shop_booster", booster = true, count = 5 },
	};

	public override IEnumerable<string> productIds
	{
		get { return products.Select(p => p.id); }
	}

	/// <summary>
	/// Editor stubs mirror each product's id, title, description and price.
	/// </summary>
	public override IEnumerable<EditorStoreProduct> productStubs
	{
		get { return products.Select(p => new EditorStoreProduct(p.id, p.title, p.description, p.price)); }
	}

	public override string GetSpriteName(string productId)
	{
		// First throws InvalidOperationException for an id not in the table; ApplyProduct behaves
		// alike.
		return products.First(p => p.id == productId).spriteName;
	}

	/// <summary>
	/// Grants what the product sells; the store saves after it.
	/// </summary>
	public override void ApplyProduct(string productId)
	{
		var product = products.First(p => p.id == productId);
		var data = DataFinder.Cached<ICountableItemsData>();
		(product.booster ? data.Booster() : data.Money()).Acquire(product.count);
	}
}
