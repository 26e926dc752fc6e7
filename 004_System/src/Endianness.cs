/*
 * Names the two byte orders: big-endian and little-endian.
 */
namespace System
{
    public enum Endianness
    {
        Big,
        Little
    }
}
