/*
 * Delayed assignment targets: technician, software, or territory, valued 0 to 2.
 */
namespace evlalin;

public enum DelayedAssignmentTargetType
{
    Technician,
    Software,
    Territory
}
