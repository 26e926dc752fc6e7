/*
 * Contract payment by CreditCard (0) or Invoice (1).
 */
namespace evlalin;

public enum ContractPaymentMethod
{
    CreditCard,
    Invoice
}
