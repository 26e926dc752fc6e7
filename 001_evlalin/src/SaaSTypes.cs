namespace evlalin;

// all SPECIAL SaaS types should be registered here

public enum SaaSTypes
{
    /// <summary>
    /// The values are fixed, so register a new special type with the next number.
    /// </summary>
    STOREDYNAMICS = 0,
    LOCSMS = 1
}
