/*
 * Page request notice: its Guid, channel type, and source table.
 */
namespace evlalin.SignalR.PageHandler;

public class PageRequestedArgs
{
    public string Guid { get; set; }

    public PageType PageType { get; set; }

    public string SourceTable { get; set; }
}
