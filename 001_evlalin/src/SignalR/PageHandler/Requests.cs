/*
 * Request and result pairs for page handlers: subscribing or unsubscribing by identifier, page
 * type and source table, reporting a page attempt's outcome, and a heartbeat.
 */
using System;

namespace evlalin.SignalR.PageHandler;

#region Subscribe and Unsubscribe commands

public class SubscribeToHandlePagesArgs : RequestArgs
{
    public string Identifier { get; set; }

    public PageType PageType { get; set; }

    public string SourceTable { get; set; }
}

public class SubscribeToHandlePagesResult : RequestResult
{
}

public class UnsubscribeFromHandlePagesArgs : RequestArgs
{
    public string Identifier { get; set; }

    public PageType PageType { get; set; }

    public string SourceTable { get; set; }
}

public class UnsubscribeFromHandlePagesResult : RequestResult
{
}

#endregion Subscribe and Unsubscribe commands

#region Notify of Page Attempt

public class NotifyOfPageAttemptArgs : RequestArgs
{
    public string Guid { get; set; }
    public bool Successful { get; set; }
    public string ResultText { get; set; }
}

public class NotifyOfPageAttemptResult : RequestResult
{
}

#endregion Notify of Page Attempt

#region Heartbeat

/// <summary>
/// Heartbeat sends a string and gets a Hash back; WorkOrderListener declares same-named types, so
/// code importing both namespaces must qualify which it means.
/// </summary>
public class HeartbeatArgs : RequestArgs
{
    public string String { get; set; }
}

public class HeartbeatResult : RequestResult
{
    public string Hash { get; set; }
}

#endregion Heartbeat
