/*
 * Table update notice: which table, and an optional time of change.
 */
using System;

namespace evlalin.SignalR.UpdateListener;

public class TableUpdatedArgs
{
    public string Table { get; set; }

    public DateTime? TimeOfChange { get; set; }
}
