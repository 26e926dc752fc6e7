/*
 * Shipping destinations, each with a human-readable label held in a Description attribute.
 */
using System.ComponentModel;

namespace evlalin;

public enum ShippingType
{
    [Description("Drop Ship To Customer Site")] DropShipToCustomerSite,
    [Description("Ship To Customer HQ")] ShipToCustomerHQ,
    [Description("Ship To Local SYLATEC Branch")] ShipToLocalSYLATECBranch,
    [Description("Ship To SYLATEC HQ")] ShipToAMPMHQ
}
