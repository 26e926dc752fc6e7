namespace evlalin;

/// <summary>
/// WorkOrder is an alias, so it equals Internal, which is 1.
/// </summary>
public enum CustomerRemarkType
{
    Internal = 1,
    External = 0,

    // for backwards compatibility with WorkOrderRemarks
    WorkOrder = Internal
}
