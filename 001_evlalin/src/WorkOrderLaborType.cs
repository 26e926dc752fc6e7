/*
 * Labor kinds as powers of two, combinable: Remote | TravelToSite = 5.
 */
namespace evlalin;

public enum WorkOrderLaborType
{
    Remote = 1,
    OnSiteWork = 2,
    TravelToSite = 4
}
