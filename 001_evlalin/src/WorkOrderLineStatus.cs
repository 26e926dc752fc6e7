/*
 * Work order line state, Open (0) or Closed (1).
 */
namespace evlalin;

public enum WorkOrderLineStatus
{
    Open,
    Closed
}
