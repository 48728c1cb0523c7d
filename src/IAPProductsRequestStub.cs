/*
 * Simulates a product request: it reports done once the given delay has passed since construction,
 * measured in UTC, and answers GetProduct from the supplied stubs, with null for unknown ids.
 */
using System;
using System.Collections.Generic;

public class IAPProductsRequestStub : IIAPProductsRequest
{
  private Dictionary<string, IAPProductStub> _products;
  private DateTime _createdAt;
  private TimeSpan _delay;

  public IAPProductsRequestStub(IAPProductStub[] products, TimeSpan delay)
  {
    _products = new Dictionary<string, IAPProductStub>();
    foreach (var product in products)
      _products.Add(product.productIdentifier, product);

    _createdAt = DateTime.UtcNow;
    _delay = delay;
  }

  public bool isDone { get { return DateTime.UtcNow >= (_createdAt + _delay); } }

  public IIAPProduct GetProduct(string productIdentifier)
  {
    IAPProductStub product;
    return _products.TryGetValue(productIdentifier, out product) ? product : null;
  }
}
