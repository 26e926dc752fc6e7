/*
 * Service point update notice: table name and optional change time.
 */
using System;

namespace evlalin.SignalR.ServicePointListener;

public class ServicePointUpdatedArgs
{
    public string Table { get; set; }

    public DateTime? TimeOfChange { get; set; }
}
