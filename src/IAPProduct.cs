/*
 * Wraps a native store product handle; each property forwards to a method found by name through
 * CrossPlatformCall and yields default when none exists. A finalizer calls Dispose(false) on
 * collection unless Dispose has run and suppressed it.
 */
using System;

public class IAPProduct : IDisposable, IIAPProduct
{
  private IntPtr _me;
  private bool _disposed = false;

  public IAPProduct(IntPtr ptr)
  {
    _me = ptr;
  }

  ~IAPProduct()
  {
    Dispose(false);
  }
  #region Properties
  public IntPtr ptr
  {
    get {EnforceNotDisposed(); return _me; }
  }

  public string productIdentifier
  {
    get { EnforceNotDisposed(); return this.CrossPlatformCall<string>("_ProductIdentifier"); }
  }

  public string localizedTitle
  {
    get { EnforceNotDisposed(); return this.CrossPlatformCall<string>("_LocalizedTitle"); }
  }

  public string localizedDescription
  {
    get { EnforceNotDisposed(); return this.CrossPlatformCall<string>("_LocalizedDescription"); }
  }

  public string formattedPrice
  {
    get { EnforceNotDisposed(); return this.CrossPlatformCall<string>("_FormattedPrice"); }
  }
  #endregion

  #region Public Functions
  public void Dispose()
  {
    // A second call throws ObjectDisposedException here rather than returning quietly.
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
    _disposed = true;
  }

  private void EnforceNotDisposed()
  {
    if (_disposed)
      throw new ObjectDisposedException(GetType().FullName);
  }
  #endregion
}
