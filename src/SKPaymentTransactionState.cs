/// <summary>
/// Stages of a store payment transaction; Purchasing is the default value.
/// </summary>
public enum SKPaymentTransactionState {
    Purchasing,
    Purchased,
    Failed,
    Restored,
}
