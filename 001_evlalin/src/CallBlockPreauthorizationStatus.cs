/*
 * Preauthorization states for call blocks: Pending 0, Applied 1, Rejected 2.
 */
namespace evlalin;

public enum CallBlockPreauthorizationStatus
{
    Pending,
    Applied,
    Rejected
}
