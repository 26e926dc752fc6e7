/*
 * Alert recipients are either a single user or an alert group.
 */
namespace evlalin;

public enum AlertTargetType
{
    User,
    AlertGroup
}
