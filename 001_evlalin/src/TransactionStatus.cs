/*
 * Transaction states with explicit int values 0 to 9, so reordering members keeps their numbers.
 */
namespace evlalin;

public enum TransactionStatus : int
{
    InProgress  = 0,
    PendingCustomerApproval = 1,
    PendingSupervisorApproval = 2,
    PendingCreditApproval = 3,
    Approved = 4,
    Deleted = 5,
    Rejected = 6,
    DeadLead = 7,
    Template = 8,
    CanceledAfterApproval = 9
}
