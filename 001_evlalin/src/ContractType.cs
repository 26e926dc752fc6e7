/*
 * Contract kinds, eight members valued 0 through 7 in declaration order.
 */
namespace evlalin;

public enum ContractType
{
    Hardware,
    Software,
    HardwareSoftware,
    Warranty,
    HardwareWarranty,
    SoftwareWarranty,
    TimeMaterial,
    SalesOrderInstall
}
