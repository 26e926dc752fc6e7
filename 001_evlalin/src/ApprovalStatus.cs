/*
 * Approval states; an unset value is 0, which reads as Approved.
 */
namespace evlalin;

public enum ApprovalStatus
{
    Approved,
    Rejected,
    Waiting
}
