/*
 * Request and result pairs for subscribing to or unsubscribing from user alerts and alert groups;
 * among the requests, only the group ones carry data, the AlertGroupID.
 */
namespace evlalin.SignalR.Alerts;

// Args
public class SubscribeToUserAlertsArgs : RequestArgs
{
}

public class SubscribeToUserAlertsResult : RequestResult
{
}

public class UnsubscribeFromUserAlertsArgs : RequestArgs
{
}

public class UnsubscribeFromUserAlertsResult : RequestResult
{
}

public class SubscribeToAlertGroupArgs : RequestArgs
{
    public int AlertGroupID { get; set; }
}

public class SubscribeToAlertGroupResult : RequestResult
{
}

public class UnsubscribeFromAlertGroupArgs : RequestArgs
{
    public int AlertGroupID { get; set; }
}

public class UnsubscribeFromAlertGroupResult : RequestResult
{
}
