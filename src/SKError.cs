/// <summary>
/// Failure kinds a store payment can report; Unknown is the default value.
/// </summary>
public enum SKError {
    Unknown,
    ClientInvalid,
    PaymentCancelled,
    PaymentInvalid,
    PaymentNotAllowed,
    StoreProductNotAvailable,
}
