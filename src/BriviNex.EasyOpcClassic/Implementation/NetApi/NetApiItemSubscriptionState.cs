namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The state of a subscribed object (OPC-DA item, OPC-A&amp;E events) in the subscription logic.
    /// </summary>
    internal enum NetApiItemSubscriptionState
    {
        /// <summary>Waiting to be added (or no state change requested).</summary>
        None = 0,

        /// <summary>Subscribed on the server.</summary>
        Active,

        /// <summary>Subscribed on the server; the first notification is still to come.</summary>
        ActiveQueued,

        /// <summary>The subscribe request succeeded.</summary>
        SubscriptionRequestSucceeded,

        /// <summary>Adding failed; it is retried.</summary>
        AddingError,

        /// <summary>Adding failed and the error is still to be notified; it is retried.</summary>
        AddingErrorToEvent,

        /// <summary>The operation failed; it is retried.</summary>
        ErrorRetrial,

        /// <summary>Creating the server subscription failed.</summary>
        CreateFailed,

        /// <summary>Waiting to be removed from the server.</summary>
        WaitForRemove,

        /// <summary>Removed from the server.</summary>
        Removed,

        /// <summary>Removing from the server failed; it is retried.</summary>
        RemoveError,

        /// <summary>A permanent error that is still to be notified.</summary>
        PermanentErrorToEvent,

        /// <summary>A permanent error (already notified).</summary>
        PermanentError,
    }
}
