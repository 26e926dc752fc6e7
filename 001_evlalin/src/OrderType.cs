/*
 * Order scenarios numbered from NewCustomer 0 to ContractOnly 4.
 */
namespace evlalin;

public enum OrderType
{
    NewCustomer = 0,
    ExistingCustomerNewLocation,
    ExistingCustomerReplacementOrder,
    ExistingCustomerNewOrder,
    ContractOnly
}
