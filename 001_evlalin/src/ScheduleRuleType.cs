/*
 * Rule kinds start at 1; SoftwareAndHardware 3 equals Software | Hardware.
 */
namespace evlalin
{
    public enum ScheduleRuleType
    {
        Software = 1,
        Hardware = 2,
        SoftwareAndHardware = 3,
    }
}
