namespace evlalin;

/// <summary>
/// Describes StockItemParNotificationState
/// </summary>
public enum StockItemParNotificationState
{
    ParWarning,
    BelowPar,
    BelowParAfter3Days
}
