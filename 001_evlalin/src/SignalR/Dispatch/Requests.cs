/*
 * Request and result pairs for acknowledging a dispatch trigger and for subscribing or
 * unsubscribing to user or group dispatch updates. Group requests and acknowledgements name their
 * target by a TriggerCause string, while user requests declare no members of their own.
 */
namespace evlalin.SignalR.Dispatch;

// Args
public class AcknowledgeDispatchTriggerArgs : RequestArgs
{
    public string TriggerCause { get; set; }
}

public class AcknowledgeDispatchTriggerResult : RequestResult
{
}

public class SubscribeToUserDispatchArgs : RequestArgs
{
}

public class SubscribeToUserDispatchResult : RequestResult
{
}

public class UnsubscribeFromUserDispatchArgs : RequestArgs
{
}

public class UnsubscribeFromUserDispatchResult : RequestResult
{
}

public class SubscribeToDispatchGroupArgs : RequestArgs
{
    public string TriggerCause { get; set; }
}

public class SubscribeToDispatchGroupResult : RequestResult
{
}

public class UnsubscribeFromDispatchGroupArgs : RequestArgs
{
    public string TriggerCause { get; set; }
}

public class UnsubscribeFromDispatchGroupResult : RequestResult
{
}
