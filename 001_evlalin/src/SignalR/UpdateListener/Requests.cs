/*
 * Subscribe and unsubscribe pairs for table update notifications, each request naming one table.
 */
namespace evlalin.SignalR.UpdateListener;

public class SubscribeToUpdatesForTableArgs : RequestArgs
{
    public string Table { get; set; }
}

public class SubscribeToUpdatesForTableResult : RequestResult
{
}

public class UnsubscribeFromUpdatesForTableArgs : RequestArgs
{
    public string Table { get; set; }
}

public class UnsubscribeFromUpdatesForTableResult : RequestResult
{
}
