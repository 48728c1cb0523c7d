/*
 * Starts a native product lookup for the given ids at construction and reports its progress and
 * results through CrossPlatformCall. Products are fetched lazily and cached by id, and the request
 * owns them: disposing it disposes every cached product and then calls _Release.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class IAPProductsRequest : IDisposable, IIAPProductsRequest
{
  private bool _disposed = false;
  private Dictionary<string, IAPProduct> _products = new Dictionary<string, IAPProduct>();

  public IAPProductsRequest(params string[] productIds)
  {
    // productIds is wrapped in an object array so that it reaches the target method as one
    // string[] argument instead of being spread over the params.
    this.CrossPlatformCall("_New", new [] { productIds });
  }

  ~IAPProductsRequest()
  {
    Dispose(false);
  }

  public bool isDone
  {
    get
    {
      EnforceNotDisposed();
      return this.CrossPlatformCall<bool>("_IsDone");
    }
  }

  public IIAPProduct GetProduct(string productId)
  {
    EnforceNotDisposed();

    IAPProduct product;
    // A miss fetches the product once; the result is cached even when it is null.
    if (!_products.TryGetValue(productId, out product))
    {
      product = this.CrossPlatformCall<IAPProduct>("_GetProduct", productId);
      _products.Add(productId, product);
    }

    return product;
  }

  public void Dispose()
  {
    EnforceNotDisposed();
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing)
  {
    if (_disposed)
      return;

    if (disposing)
    {
      // gets rid of managed resources
    }

    // get rid of unmanaged resources
    foreach (var product in _products.Values)
      product.Dispose();

    this.CrossPlatformCall("_Release");
    _disposed = true;
  }

  private void EnforceNotDisposed()
  {
    if (_disposed)
      throw new ObjectDisposedException(GetType().FullName);
  }
}
