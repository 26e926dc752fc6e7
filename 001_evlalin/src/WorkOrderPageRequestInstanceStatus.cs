/*
 * Per-attempt page outcome; failures split into temporary (2) and permanent (3).
 */
namespace evlalin;

public enum WorkOrderPageRequestInstanceStatus
{
    Pending,
    Success,
    TemporaryFailure,
    PermanentFailure
}
