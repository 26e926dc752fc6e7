/*
 * What happened to a record; None (0) is the unset default.
 */
namespace evlalin;

public enum ChangeAction
{
    None,
    Updated,
    Added,
    Deleted
}
