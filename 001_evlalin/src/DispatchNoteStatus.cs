/*
 * Dispatch note state; Deleted is 2, after Active and Inactive.
 */
namespace evlalin;

public enum DispatchNoteStatus
{
    Active,
    Inactive,
    Deleted
}
