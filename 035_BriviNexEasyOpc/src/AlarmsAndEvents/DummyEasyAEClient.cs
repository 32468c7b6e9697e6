using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// A dummy client.
    /// </summary>
    internal class DummyEasyAEClient : IEasyAEClient
    {
        #region !! IServiceProvider Members !!

        /// <summary>
        /// This provider offers no services; callers must handle a null result for every service
        /// type.
        /// </summary>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // Validate arguments
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // A null result for every type means a composite using this client finds no further
            // services through it.
            return null;
        }

        #endregion // IServiceProvider Members

        #region !! IEasyAEClient Members !!

        /// <summary>
        /// Handle ranges that can be returned by the <see cref="IObject.Handle"/> property
        /// of event subscription objects created with methods of this interface.
        /// (This interface dictates how the handles are generated.)
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges => Enumerable.Empty<Int32Range>();

        /// <summary>
        /// <see cref="OpcTechnologies"/> supported by the instance.
        /// </summary>
        /// <seealso cref="OpcTechnologies"/>
        public OpcTechnologies SupportedTechnologies => OpcTechnologies.None;

        /// <summary>
        /// Determines whether the specified event subscription handle is known.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        public bool IsKnownEventSubscriptionHandle(int handle)
        {
            // Only HandleRanges, SupportedTechnologies and GetService answer; every operation
            // member throws NotImplementedException.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the state of the specified condition instance.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="sourceDescriptor">The source node descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="attributes"></param>
        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            // The dummy client answers no condition-state query and always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Acknowledges the specified condition.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="sourceDescriptor">The source node descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTime"></param>
        /// <param name="cookie"></param>
        /// <param name="acknowledgerId"></param>
        /// <param name="comment"></param>
        public void AcknowledgeCondition(
            ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
            DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            // Acknowledgement always throws here, like every other operation on this client.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Browses the list of servers available on a location.
        /// </summary>
        /// <param name="location">Network location.</param>
        /// <param name="technologies"><see cref="OpcTechnologies"/> of the servers to browse.
        /// By default, this parameter is technologies supported by this object instance.</param>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Browsing servers throws even though SupportedTechnologies is None.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Browses the list of nodes available under a specified position in the browse tree.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="parentNodeDescriptor">The node descriptor of the node to browse under.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        public AddressSpace.AENodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
            AEBrowseParameters browseParameters)
        {
            // Browsing nodes always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Queries event categories available on a server.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="eventTypes"></param>
        public AddressSpace.AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            // Querying event categories always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Queries source conditions associated with an event source.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="sourceNodeDescriptor">Source node descriptor.</param>
        public AddressSpace.AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            // Querying source conditions always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates an event subscription and assigns a notification callback method
        /// to be called when a notification arrives.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        /// <param name="refreshWhenActive">If true, subscription will be refreshed once it is set
        /// to active state (either from creator state, or afterwards).
        /// In this case, the notification callback (if any) will receive the response with refreshResult=false,
        /// otherwise it must call <see cref="RefreshEventSubscription"/>
        /// to receive initial sate. It is OK to call <see cref="RefreshEventSubscription"/> anytime.
        /// This parameter's value should be false if you want to create an inactive subscription,
        /// for example because you need to call SetSubscriptionDataItems first to set the items.
        /// Use this parameter to state whether you want to get notified about
        /// the changed state (refreshWhenActive == true) or all the states (refreshWhenActive == false)
        /// of the items when the subscription is activated.
        /// </param>
        /// <param name="callback">Notification callback method to be called repeatedly
        /// and asynchronously whenever a new notification arrives.</param>
        /// <param name="state">User defined state object.</param>
        public int SubscribeEvents(
            ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive, EasyAENotificationEventHandler callback, object state)
        {
            // No subscription is ever created here, so no handle can be returned.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Changes specified event subscription parameters.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        /// <param name="notificationRate">Notification rate, in milliseconds.
        /// A value of zero turns off add subscription-level buffering.</param>
        /// <param name="filter">Subscription filter.</param>
        /// <param name="active">Activity state.</param>
        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            // Changing a subscription always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Refreshes event subscription.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        public void RefreshEventSubscription(int handle)
        {
            // Refreshing a subscription always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes an event subscription.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        public void UnsubscribeEvents(int handle)
        {
            // Unsubscribing always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes all subscriptions.
        /// </summary>
        public void UnsubscribeAllEvents()
        {
            // Unsubscribing all subscriptions throws here even though none can exist.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Pulls a single event subscription notification.
        /// </summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            // Pulling a notification always throws here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Asynchronously pulls all pending event subscription notification.
        /// </summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
        {
            // Pulling multiple notifications always throws here.
            throw new NotImplementedException();
        }

        #endregion // IEasyAEClient Members


        #region !! IEasyAEClient Events !!

        /// <summary>
        /// Raised when a notification is received for any subscription in the repository.
        /// </summary>
        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification;

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        #endregion
    }
}
