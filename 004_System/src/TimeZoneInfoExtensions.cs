/*
 * Declares a public static class that holds no members.
 */
namespace System
{
    public static class TimeZoneInfoExtensions
    {
    }
}
