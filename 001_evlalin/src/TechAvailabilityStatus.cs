/*
 * Technician availability; Busy is 0, so an unset value reads as Busy.
 */
namespace evlalin;

public enum TechAvailabilityStatus
{
    Busy,
    Break,
    Lunch,
    Available
}
