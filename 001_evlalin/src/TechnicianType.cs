/*
 * Technician kinds valued 1 to 4; the default 0 matches no member.
 */
namespace evlalin;

public enum TechnicianType
{
    Hardware = 1,
    Software,
    HardwareAndSoftware,
    TerritoryReference
}
