/*
 * Request and result pairs for following work order updates, either one work order by id or a set
 * selected by tag, plus a heartbeat exchange. Only the heartbeat result declares a member of its
 * own, the Hash.
 */
namespace evlalin.SignalR.WorkOrderListener;

public class SubscribeToUpdatesToWorkOrderArgs : RequestArgs
{
    public int WorkOrderId { get; set; }
}

public class SubscribeToUpdatesToWorkOrderResult : RequestResult
{
}

public class UnsubscribeFromUpdatesToWorkOrderArgs : RequestArgs
{
    public int WorkOrderId { get; set; }
}

public class UnsubscribeFromUpdatesToWorkOrderResult : RequestResult
{
}

/// <summary>
/// Subscribes by tag. Key, Value and Namespace together select the work orders, and Namespace
/// defaults to Default when the client leaves it unset.
/// </summary>
public class SubscribeToUpdatesToWorkOrdersByTagArgs : RequestArgs
{
    public string Key { get; set; }
    public string Value { get; set; }
    public WorkOrderTagNamespace Namespace { get; set; } = WorkOrderTagNamespace.Default;
}

public class SubscribeToUpdatesToWorkOrdersByTagResult : RequestResult
{
}

public class UnsubscribeFromUpdatesToWorkOrdersByTagArgs : RequestArgs
{
    public string Key { get; set; }
    public string Value { get; set; }
    /// <summary>
    /// Same Default as the subscribe args, so an unsubscribe built without Namespace carries the
    /// same value as a subscribe built that way.
    /// </summary>
    public WorkOrderTagNamespace Namespace { get; set; } = WorkOrderTagNamespace.Default;
}

public class UnsubscribeFromUpdatesToWorkOrdersByTagResult : RequestResult
{
}

/// <summary>
/// Separate from PageHandler.HeartbeatArgs despite the identical name and shape; files importing
/// both namespaces must qualify which one they mean.
/// </summary>
public class HeartbeatArgs : RequestArgs
{
    public string String { get; set; }
}

public class HeartbeatResult : RequestResult
{
    public string Hash { get; set; }
}
