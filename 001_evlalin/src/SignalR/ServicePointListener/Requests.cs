/*
 * Subscribe and unsubscribe request and result pairs for service point updates, each request
 * naming a table.
 */
namespace evlalin.SignalR.ServicePointListener;

public class SubscribeToUpdatesForServicePointArgs : RequestArgs
{
    public string Table { get; set; }
}

public class SubscribeToUpdatesForServicePointResult : RequestResult
{
}

public class UnsubscribeFromUpdatesForServicePointArgs : RequestArgs
{
    public string Table { get; set; }
}

public class UnsubscribeFromUpdatesForServicePointResult : RequestResult
{
}
