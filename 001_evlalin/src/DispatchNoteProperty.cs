namespace evlalin;

// The enumeration values written out and sent to the client,
// do not change the value assigned. 
public enum DispatchNoteProperty
{
    /// <summary>
    /// Clients store these numbers. Give any new member the next unused value.
    /// </summary>
    Store = 0,
    Customer = 1,
    AccountNumber = 2,
    ChargeAccountNumber = 3,
    City = 4,
    Province = 5,
    Country = 6,
    Software = 7,
    SoftwareGroup = 8,
    Territory = 9,
    TerritoryGroup = 10,
    MajorAccount = 11
}
