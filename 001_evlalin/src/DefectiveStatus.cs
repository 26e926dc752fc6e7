namespace evlalin;

/// <summary>
/// Equipment can be in several states before it is discarded. Valid values are:
///   Discarded   = 0
///   Queued      = 1
///   Shipped     = 2
///   Received    = 3
///   Repaired    = 4
/// </summary>
public enum DefectiveStatus
{
    /// <summary>
    /// The values are positional, from 0 to 4, as listed in the summary.
    /// </summary>
    Discarded,
    Queued,
    Shipped,
    Received,
    Repaired
}
