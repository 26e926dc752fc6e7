/*
 * Dispatch note audience; All is 0, the unset default.
 */
namespace evlalin;

public enum DispatchNoteVisibility
{
    All,
    FirstParty,
    ThirdParty
}
