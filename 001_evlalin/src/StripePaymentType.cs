namespace evlalin;

public enum StripePaymentType
{
    Payment,

    /// <summary>
    /// aka Card and Hold.
    /// </summary>
    Preauthorization
}
