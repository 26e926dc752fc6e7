namespace evlalin;

/// <summary>
/// INSERT_ONLY and UPDATE_ONLY are aliases of INSERT and UPDATE. STRICT is a separate flag bit that
/// can be ORed in.
/// </summary>
public enum BulkUpdateMode
{
    INSERT = 1,
    UPDATE = 2,

    INSERT_ONLY = 1, // Only allow inserts
    UPDATE_ONLY = 2, // Only allow updates
    STRICT      = 128,

    /// <summary>
    /// Equals 3, because 1 | 2 = 3.
    /// </summary>
    INSERT_OR_UPDATE = (INSERT | UPDATE) // Allow inserts and updates
}
