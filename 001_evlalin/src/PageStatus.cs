/*
 * Page outcomes with Pending 0; the three failure states are 2, 3 and 4.
 */
namespace evlalin;

public enum PageStatus
{
    Pending = 0,
    Sent,
    Failed,
    FailedNoAvailablePagers,
    FailedAllPagersFailed
}
