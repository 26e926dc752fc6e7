/*
 * Remark visibility; External 0 and Internal 1, as in CustomerRemarkType.
 */
namespace evlalin;

public enum StandardRemarkType
{
    External,
    Internal
}
