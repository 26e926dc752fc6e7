/*
 * Purchase order states valued by declaration order, Created 0 to Received 4.
 */
namespace evlalin;

public enum POStatus
{
    Created,
    Approved,
    Completed,
    Pending,
    Received
}
