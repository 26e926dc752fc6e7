/*
 * Target interfaces for billing export; ten members valued 0 through 9.
 */
namespace evlalin;

public enum BillingExportInterface
{
    DecesionOne,
    ABMIS,
    DRAVIVO,
    NCR,
    Sybeno,
    Ralsarex,
    MettlerToledo,
    Fujitsu,
    TM,
    ContractCustomer
}
