/*
 * Third-party code categories, explicitly valued 0 through 6.
 */
namespace evlalin;

public enum ThirdPartyCodeTypes
{
    IncompleteReason = 0,
    TroubleCode = 1,
    RejectReason = 2,
    ActionCode = 3,
    DiagnosticCode = 4,
    EquipmentCode = 5,
    ResolutionActionCode = 6
}
