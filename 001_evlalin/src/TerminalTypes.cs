/*
 * Terminal kinds with explicit values, Order 0 through PickupDisplay 8.
 */
namespace evlalin;

public enum TerminalTypes
{
    Order = 0,
    BackOffice = 1,
    Pickup = 2,
    KDS = 3,
    Kiosk = 4,
    SelfCheckOut = 5,
    HandheldReceiving = 6,
    QDS = 7,
    PickupDisplay = 8
}
