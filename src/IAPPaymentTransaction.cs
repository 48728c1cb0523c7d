/*
 * Wraps a native payment transaction handle and reads its fields by calling methods on itself
 * through CrossPlatformCall, which prefers a method name with a platform suffix and gives default
 * when no method matches. Each member checks first that the object is not disposed and throws
 * ObjectDisposedException afterwards.
 */
using System;

public class IAPPaymentTransaction : IDisposable
{
  private bool _disposed = false;
  private IntPtr _me = IntPtr.Zero;

  public IAPPaymentTransaction(IntPtr ptr)
  {
    _me = ptr;
  }

  public IntPtr ptr { get { EnforceNotDisposed(); return _me; } }
  public string transactionId { get { EnforceNotDisposed(); return this.CrossPlatformCall<string>("_GetTransactionId"); } }
  public SKPaymentTransactionState transactionState { get { EnforceNotDisposed(); return this.CrossPlatformCall<SKPaymentTransactionState>("_GetTransactionState"); } }
  public string paymentProductId { get { EnforceNotDisposed(); return this.CrossPlatformCall<string>("_GetPaymentProductId"); } }
  public SKError errorCode { get { EnforceNotDisposed(); return this.CrossPlatformCall<SKError>("_GetErrorCode"); } }

  /// <summary>
  /// A second call throws, because the check runs before the disposed guard in Dispose(bool).
  /// </summary>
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
      // Managed
    }

    _disposed = true;
  }

  private void EnforceNotDisposed()
  {
    if (_disposed)
      throw new ObjectDisposedException(GetType().FullName);
  }
}
