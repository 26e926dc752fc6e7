/*
 * Holds the four contract meta tag strings, from Software and Hardware to EOL and DC.
 */
namespace evlalin;

public static class ContractConstants
{
    public const string SoftwareMetaTag = "Software";

    public const string HardwareMetaTag = "Hardware";

    public const string EndOfLifeMetaTag = "EOL";

    public const string DeclinedCoverageMetaTag = "DC";
}
