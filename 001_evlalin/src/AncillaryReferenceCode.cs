/*
 * Two-member choice, None (0) or Default (1), for ancillary reference codes.
 */
namespace evlalin;

public enum AncillaryReferenceCode
{
    None,
    Default
}
