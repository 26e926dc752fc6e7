/*
 * Two-way Hardware (0) or Software (1) choice.
 */
namespace evlalin;

public enum HardwareOrSoftware
{
    Hardware,
    Software
}
