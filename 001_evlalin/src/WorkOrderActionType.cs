/*
 * Work order action kinds: Consume, Return, Request, Discard, valued 0 to 3.
 */
namespace evlalin;

public enum WorkOrderActionType
{
    Consume,
    Return,
    Request,
    Discard
}
