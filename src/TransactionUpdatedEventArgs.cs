/*
 * Carries the payment transaction whose update is being reported; the reference is stored as given
 * and exposed read-only.
 */
using System;

public class TransactionUpdatedEventArgs : EventArgs
{
  private IAPPaymentTransaction _transaction;

  public TransactionUpdatedEventArgs(IAPPaymentTransaction transaction)
  {
    _transaction = transaction;
  }

  public IAPPaymentTransaction transaction { get { return _transaction; } }
}
