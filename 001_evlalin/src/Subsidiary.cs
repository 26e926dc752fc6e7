/*
 * Subsidiaries: Canada 0, UnitedStates 1, and Mobile implicitly 2.
 */
namespace evlalin;

public enum Subsidiary
{
    Canada     = 0,
    UnitedStates  = 1,
    Mobile
}
