namespace evlalin;

public enum WorkOrderLineProgressStatus
{
    Entered,
    Assigned,
    Dispatched,
    Arrived,
    Completed,
    Waiting,
    Started,
    TroubleShooting,
    Driving
}
