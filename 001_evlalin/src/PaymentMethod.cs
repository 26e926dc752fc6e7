/*
 * How work is paid: contract, call block, charge, or NA.
 */
namespace evlalin;

public enum PaymentMethod
{
    Contract,
    CallBlock,
    Charge,
    NA
}
