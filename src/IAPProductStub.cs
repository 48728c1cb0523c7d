/*
 * Holds fixed product details given at construction, so code written against IIAPProduct can run
 * without a store; ptr is always IntPtr.Zero, since no native object exists.
 */
using System;

public class IAPProductStub : IIAPProduct
{
  private string _productIdentifier;
  private string _localizedTitle;
  private string _localizedDescription;
  private string _formattedPrice;

  public IAPProductStub(string productIdentifier, string localizedTitle, string localizedDescription, string formattedPrice)
  {
    _productIdentifier = productIdentifier;
    _localizedTitle = localizedTitle;
    _localizedDescription = localizedDescription;
    _formattedPrice = formattedPrice;
  }

  public IntPtr ptr { get { return IntPtr.Zero; } }
  public string productIdentifier { get { return _productIdentifier; } }
  public string localizedTitle { get { return _localizedTitle; } }
  public string localizedDescription { get { return _localizedDescription; } }
  public string formattedPrice { get { return _formattedPrice; } }
}
