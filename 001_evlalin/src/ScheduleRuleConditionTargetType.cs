/*
 * Schedule rule condition targets, valued like the first four action targets.
 */
namespace evlalin
{
    public enum ScheduleRuleConditionTargetType
    {
        Territory,
        Software,
        TerritoryGroup,
        SoftwareGroup
    }
}
