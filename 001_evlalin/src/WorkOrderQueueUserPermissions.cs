namespace evlalin;

// the enumeration values written out and sent to the client,
// do not change the value assigned. 
public enum WorkOrderQueueUserPermissions
{
    /// <summary>
    /// Sent to clients. AddAndRemoveWorkOrders is 3, which equals 1 | 2, and Administrator is a
    /// separate value, 4.
    /// </summary>
    ReadOnly = 0,
    AddWorkOrders = 1,
    RemoveWorkOrders = 2,
    AddAndRemoveWorkOrders = 3,
    Administrator = 4
}
