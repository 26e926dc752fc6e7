/*
 * A page request payload is Literal (0) or WorkOrder (1).
 */
namespace evlalin;

public enum PageRequestPayloadType
{
    Literal,
    WorkOrder
}
