/*
 * Names the two directions in time: forward and backward.
 */
namespace System.Date
{
    public enum TemporalDirection
    {
        Forward,
        Backward
    }
}
