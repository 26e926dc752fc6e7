/*
 * Schedule rule action targets; the condition targets plus Technician at 4.
 */
namespace evlalin;

public enum ScheduleRuleActionTargetType
{
    Territory,
    Software,
    TerritoryGroup,
    SoftwareGroup,
    Technician
}
