/*
 * Stock request progress: Queued 0, Sent 1, Shipped 2, Received 3.
 */
namespace evlalin;

public enum StockRequestStatus
{
    Queued,
    Sent,
    Shipped,
    Received
}
