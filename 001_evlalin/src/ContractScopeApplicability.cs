namespace evlalin;

/// <summary>
/// Applicability includes both the negative and the positive.
/// For example, when AfterHours is negative, it means the reading is
/// restricted to being (not) outside of after hours.
/// </summary>
public enum ContractScopeApplicability
{
    /// <summary>
    /// The boundary between the two kinds of value; it names no reason of its own.
    /// </summary>
    OutOfScope = 0,

    /// <summary>
    /// A positive value means the item is covered. A negative value names the reason it is out of
    /// scope.
    /// </summary>
    OnWarranty = 1,

    OnContract = 2,

    AfterHours = -1,

    AfterHoursHoliday = -2,

    Expired = -3,

    Before = -4,

    PaymentOverdue = -5,

    CoverageDeclined = -6,

    EndOfLife = -7,

    NoContractItem = -8,

    UnknownOutOfScope = -9,

    ServicedEndOfLife = 3,

    DiagnosticOnly = 4,

    ServicableMetaTagsDefined = 5
}
