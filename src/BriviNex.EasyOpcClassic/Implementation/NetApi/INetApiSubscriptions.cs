using System;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The subscriptions a leaf client holds for one server.
    /// </summary>
    internal interface INetApiSubscriptions : IDisposable
    {
        /// <summary>
        /// The subscription set the subscriptions were created in.
        /// </summary>
        Guid SubscriptionSetId { get; }

        /// <summary>
        /// Identifies the subscriptions object.
        /// </summary>
        Guid SubscriptionId { get; }

        /// <summary>
        /// The server the subscriptions are made on.
        /// </summary>
        [NotNull]
        ServerDescriptor ServerDescriptor { get; }

        /// <summary>
        /// Cancels all subscriptions (asynchronously).
        /// </summary>
        void CancelSubscription();
    }

    /// <summary>
    /// A subscribed object (OPC-DA item, OPC-A&amp;E events) as the generic subscription logic works with it.
    /// </summary>
    /// <typeparam name="TEasyObjectSubscriptionArguments">The type of the subscription arguments given by the caller.</typeparam>
    internal interface INetApiObjectSubscriptionArguments<out TEasyObjectSubscriptionArguments>
    {
        /// <summary>
        /// The subscription arguments.
        /// </summary>
        [NotNull]
        TEasyObjectSubscriptionArguments Arguments { get; }

        /// <summary>
        /// The subscription handle; zero once invalidated.
        /// </summary>
        int Handle { get; }

        /// <summary>
        /// A (permanent) exception known for the object before it is subscribed.
        /// </summary>
        [CanBeNull]
        Exception Exception { get; set; }

        /// <summary>
        /// The state of the object in the subscription logic.
        /// </summary>
        NetApiItemSubscriptionState SubscriptionState { get; set; }

        /// <summary>
        /// Invalidates the handle and returns its previous value.
        /// </summary>
        int InvalidateHandle();

        /// <summary>
        /// Whether the object is subscribed on the server.
        /// </summary>
        bool IsSubscribed();

        /// <summary>
        /// Whether the handle is invalid or the object is in a permanent error.
        /// </summary>
        bool IsInvalidOrPermanentError();

        /// <summary>
        /// Whether the object waits to be added, or is active.
        /// </summary>
        bool IsWaitingToAddOrActive();

        /// <summary>
        /// Prepares the object to be added again (applying pending parameter changes).
        /// </summary>
        void PreparedToAdd();
    }

    /// <summary>
    /// A subscribed object that remembers the server subscription it belongs to.
    /// </summary>
    /// <typeparam name="TNetApiOpcSubscription">The type of the server subscription.</typeparam>
    internal interface INetApiObjectSubscriptionArgumentsWithSubscription<TNetApiOpcSubscription>
    {
        /// <summary>
        /// The server subscription the object belongs to, if any.
        /// </summary>
        [CanBeNull]
        TNetApiOpcSubscription Subscription { get; set; }
    }

    /// <summary>
    /// A subscription on an OPC server.
    /// </summary>
    internal interface INetApiOpcSubscription
    {
        /// <summary>
        /// Marks the subscription invalid (the server connection it was made on is gone).
        /// </summary>
        void InvalidateSubscription();
    }
}
