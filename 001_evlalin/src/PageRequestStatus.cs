/*
 * Page request delivery states, Pending 0 through Failed 4.
 */
namespace evlalin;

public enum PageRequestStatus
{
    Pending,
    Sending,
    Sent,
    PartialFailure,
    Failed
}
