/*
 * Lock modes with explicit values: NONE 0, EXCLUSIVE 1, SHARED 2.
 */
namespace evlalin;

public enum LockType
{
    NONE      = 0x00,
    EXCLUSIVE = 0x01,
    SHARED    = 0x02
}
