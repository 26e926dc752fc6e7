/*
 * Team kinds: Software 0, FieldService 1, Supervisor 2.
 */
namespace evlalin;

public enum TeamType
{
    Software,
    FieldService,
    Supervisor
}
