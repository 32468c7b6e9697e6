using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// A delegating implementation of the A&amp;E client.
    /// </summary>
    /// <remarks>
    /// This implementation class delegates its functionality to another
    /// <see cref="IEasyAEClient"/>.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////////
    [DisplayName("Delegating Easy OPC-A&E Client")]
    [InheritTesters(false)]
    internal class DelegatingEasyAEClient : ForwardingEasyAEClient
    {
        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A <see cref="CookieManager"/> instance to implement obtaining new arguments handles.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<CookieManager> _lazyCookieManager = new Lazy<CookieManager>(() =>
            CookieManager.Create(803000000, true));

        /// <summary>
        /// This maps a caller-facing handle to the caller's original arguments and the exception
        /// from the last failed delegation. It is used only on the handle mapping path, and a
        /// handle never appears both here and in the handle mapping client at once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<Dictionary<int, (EasyAEEventsSubscriptionArguments Arguments, Exception Exception)>>
            _lazyFailedEventsSubscriptionDictionary =
                new Lazy<Dictionary<int, (EasyAEEventsSubscriptionArguments Arguments, Exception Exception)>>(() =>
                    new Dictionary<int, (EasyAEEventsSubscriptionArguments Arguments, Exception Exception)>());

        /// <summary>
        /// A lazily-instantiated A&amp;E client handle mapping implementation.
        /// </summary>
        /// <remarks>
        /// Delegating implementations do not instantiate another instance of the A&amp;E client
        /// globally as this would introduce unnecessary overhead during initialization
        /// of the delegating client, even though this object might not be used.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<HandleMappingEasyAEClient> _lazyHandleMappingClient;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="DelegatingEasyAEClient"/> class.
        /// </summary>
        /// <param name="innerClient">
        /// The A&amp;E client to which the calls are being
        /// delegated.
        /// </param>
        ////////////////////////////////////////////////////////////////////////////
        public DelegatingEasyAEClient([NotNull] IEasyAEClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // The handle mapping client is built on first use and shares this instance's cookie
            // manager, so handles issued by both come from one sequence.
            _lazyHandleMappingClient = new Lazy<HandleMappingEasyAEClient>(() =>
                new HandleMappingEasyAEClient(CookieManager, innerClient));
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Acknowledges a condition from an A&amp;E server.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the A&amp;E server.
        /// </param>
        /// <param name="sourceDescriptor">
        /// Descriptor of the source that the condition pertains to.
        /// </param>
        /// <param name="conditionName">
        /// Name of the condition.
        /// </param>
        /// <param name="activeTime">
        /// The <b>ActiveTime</b> of the condition as it is sent in the event.
        /// </param>
        /// <param name="cookie">
        /// Cookie that was sent in the event.
        /// </param>
        /// <param name="acknowledgerId">
        /// Acknowledger ID.
        /// </param>
        /// <param name="comment">
        /// Comment.
        /// </param>
        /// <remarks>
        /// <para>
        /// The class makes an internal copy of all arguments. Subsequent changes to references
        /// passed as argument values (such as
        /// <see cref="ServerDescriptor"/> and <see cref="AENodeDescriptor"/>) do not modify the
        /// client state, and do not affect future operation of the object.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            // The server descriptor is transformed first because the node transformation below is
            // made in terms of the server actually being contacted.
            serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
            sourceDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, sourceDescriptor);
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Browses nodes contained within the specified parent node.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the A&amp;E server.
        /// </param>
        /// <param name="parentNodeDescriptor">
        /// Descriptor of the parent node.
        /// </param>
        /// <param name="browseParameters">
        /// Additional parameters, such as filter, that specify which child nodes are returned.
        /// </param>
        /// <returns>
        /// A collection containing the browse results.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The class makes an internal copy of all arguments. Subsequent changes to references
        /// passed as argument values (such as
        /// <see cref="ServerDescriptor"/> and <see cref="AENodeDescriptor"/>) do not modify the
        /// client state, and do not affect future operation of the object.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            // The server descriptor is transformed first, for the same reason as in
            // AcknowledgeCondition.
            serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
            parentNodeDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, parentNodeDescriptor);
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Changes parameters of the specified subscription.
        /// </summary>
        /// <param name="handle">
        /// Subscription handle.
        /// </param>
        /// <param name="notificationRate">
        /// The desired notification rate, to be sent to the server.
        /// </param>
        /// <param name="filter">
        /// Filter that determines which events will be sent by the subscription.
        /// Passing a <see langword="null" /> reference means that the filter configured
        /// for the subscription is not changed.
        /// </param>
        /// <param name="active">
        /// Determines whether the subscription is active, that is, whether it forwards incoming events.
        /// </param>
        /// <remarks>
        /// <para>
        /// The class makes an internal copy of all arguments. Subsequent changes to references
        /// passed as argument values (such as
        /// <see cref="AESubscriptionFilter"/>) do not modify the
        /// client state, and do not affect future operation of the object.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter,
            bool active)
        {
            // The rate is validated before branching, so an invalid rate is rejected on every
            // path, including plain forwarding.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            if (!DoesDelegateEventsSubscriptionArguments)
            {
                base.ChangeEventSubscription(handle, notificationRate, filter, active);
                return;
            }

            if (!RequiresBackEnd)
            {
                if (!RequiresHandleMapping)
                {
                    // The filter is transformed against the server descriptor of the existing
                    // subscription as reported by the inner client, because the change call does
                    // not carry a server descriptor.
                    InnerClient.ChangeEventSubscription(handle, notificationRate,
                        TransformSubscriptionFilter(
                            InnerClient.GetEventsSubscriptionArguments(handle).ServerDescriptor,
                            filter).Value, active);
                }
                else
                {
                    DelegatedChangeEventSubscription(handle, notificationRate, filter, active);
                }
            }
            else
            {
                // RequiresBackEnd is always false, so as shown no call reaches this throw. The
                // same applies to the other NotSupportedException branches.
                throw new NotSupportedException();
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the condition state of the specific condition.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the A&amp;E server.
        /// </param>
        /// <param name="sourceDescriptor">
        /// Descriptor of the source that the condition pertains to.
        /// </param>
        /// <param name="conditionName">
        /// Name of the condition.
        /// </param>
        /// <param name="attributes">
        /// Array of event attribute IDs, or <see langword="null"/> if no event attributes are required.
        /// </param>
        /// <returns>
        /// A class <see cref="AEConditionState"/>
        /// containing information about the specified condition, not <see langword="null" />.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The class makes an internal copy of all arguments. Subsequent changes to references
        /// passed as argument values (such as
        /// <see cref="ServerDescriptor"/> and <see cref="AENodeDescriptor"/>) do not modify the
        /// client state, and do not affect future operation of the object.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            // The server descriptor is transformed first, for the same reason as in
            // AcknowledgeCondition.
            serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
            sourceDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, sourceDescriptor);
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the <see cref="EasyAEEventsSubscriptionArguments"/> that were used to create the specific
        /// events subscription.
        /// </summary>
        /// <param name="handle">
        /// Subscription handle.
        /// </param>
        /// <returns>
        /// An instance of class <see cref="EasyAEEventsSubscriptionArguments"/>, not <see langword="null" />.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is useful, for example, to obtain information about
        /// the subscription from an event callback. It is also useful for
        /// obtaining and saving subscription parameters within a subscription handle
        /// that can be later re-used.
        /// </para>
        /// <para>The <b>ServerDescriptor</b> property of the returned instance contains the actual
        /// value that this subscription is using. Please note that if it was obtained from an event callback,
        /// it might be already different, as the server state might have been changed in the meantime.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            if (!RequiresBackEnd)
            {
                // With handle mapping in use, this resolves caller-facing handles. Otherwise the
                // handle belongs to the inner client itself.
                var eventsSubscriptionArguments = SubscriptionTargetClient.GetEventsSubscriptionArguments(handle);
                if (DoesDelegateEventsSubscriptionArguments)
                {
                    // The caller gets back the arguments it subscribed with, not the transformed
                    // ones held by the inner client.
                    eventsSubscriptionArguments = UndelegateEventsSubscriptionArguments(eventsSubscriptionArguments);
                }

                return eventsSubscriptionArguments;
            }

            throw new NotSupportedException();
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns <see langword="true"/> if the specified events subscription handle is known to this object.
        /// </summary>
        /// <param name="handle">
        /// The events subscription handle.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the specified events subscription handle is known to this object,
        /// <see langword="false"/> otherwise.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        public override bool IsKnownEventsSubscriptionHandle(int handle)
        {
            if (!RequiresBackEnd)
            {
                return RequiresHandleMapping
                    ? HandleMappingClient.IsKnownEventsSubscriptionHandle(handle) ||
                      FailedEventsSubscriptionDictionary.ContainsKey(handle)
                    : base.IsKnownEventsSubscriptionHandle(handle);
            }

            throw new NotSupportedException();
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Obtains A&amp;E event notifications from this client instance that
        /// are stored and available for consumption.
        /// </summary>
        /// <param name="maximumCount">
        /// Maximum number of notification events to obtain.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait before
        /// <see langword="null" /> is returned.
        /// </param>
        /// <returns>
        /// Array of objects of type <see cref="EasyAENotificationEventArgs"/>.
        /// Returns <see langword="null" /> if no event has been received in the
        /// specified time interval.
        /// </returns>
        /// <remarks>
        /// If the <paramref name="millisecondsTimeout"/> parameter is specified as
        /// <see cref="System.Threading.Timeout.Infinite"/>,
        /// this method never returns <see langword="null" />.
        /// </remarks>
        /// <seealso cref="HasNotificationAvailable"/>
        /// <seealso cref="PullNotification"/>
        /// <seealso cref="GetAvailableNotificationCount"/>
        /// <seealso cref="PullMultipleNotifications"/>
        ////////////////////////////////////////////////////////////////////////////
        public override EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount,
            int millisecondsTimeout)
        {
            // A null result means the timeout elapsed with no events. It is passed on as null, not
            // turned into an empty array.
            var notificationEventArgsArray = base.PullMultipleNotifications(maximumCount, millisecondsTimeout);
            if (notificationEventArgsArray == null)
            {
                return null;
            }

            if (DoesUndelegateNotificationEventArgs)
            {
                // Each element is undelegated independently, and elements not owned by this
                // instance are returned as the same objects.
                notificationEventArgsArray = notificationEventArgsArray.AsParallel().AsOrdered()
                    .Select(UndelegateNotificationEventArgs).ToArray();
            }

            return notificationEventArgsArray;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Queries event categories on an A&amp;E server.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the A&amp;E server.
        /// </param>
        /// <param name="eventTypes">
        /// Desired event types.
        /// </param>
        /// <returns>
        /// A collection containing the query results.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The class makes an internal copy of all arguments. Subsequent changes to references
        /// passed as argument values (such as
        /// <see cref="ServerDescriptor"/>) do not modify the
        /// client state, and do not affect future operation of the object.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            // Only the server descriptor applies here, because no node is involved.
            serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Queries conditions associated with the specified source on an A&amp;E server.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the A&amp;E server.
        /// </param>
        /// <param name="sourceNodeDescriptor">
        /// Descriptor of the source.
        /// </param>
        /// <returns>
        /// A collection containing the query results.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The class makes an internal copy of all arguments. Subsequent changes to references
        /// passed as argument values (such as
        /// <see cref="ServerDescriptor"/> and <see cref="AENodeDescriptor"/>) do not modify the
        /// client state, and do not affect future operation of the object.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            // The server descriptor is transformed first, for the same reason as in
            // AcknowledgeCondition.
            serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
            sourceNodeDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, sourceNodeDescriptor);
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Creates a new events subscription.
        /// </summary>
        /// <param name="arguments">
        /// Events subscription arguments.
        /// </param>
        /// <returns>
        /// The handle of the new subscription created.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The class makes an internal copy of all arguments. Subsequent changes to references
        /// passed as argument values (such as
        /// <see cref="ServerDescriptor"/>, <see cref="AESubscriptionParameters"/>)
        /// do not modify the client state, and do not affect future operation of the object.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            if (!DoesDelegateEventsSubscriptionArguments)
            {
                return base.SubscribeEvents(arguments);
            }

            if (!RequiresBackEnd)
            {
                if (!RequiresHandleMapping)
                {
                    // Without handle mapping, the inner client's handle is returned directly to
                    // the caller. The Value is used directly here because, on this path,
                    // delegation is not expected to fail.
                    return InnerClient.SubscribeEvents(DelegateEventsSubscriptionArguments(arguments).Value);
                }

                // The handle is allocated before the subscription is attempted, so a subscription
                // whose transformation fails still gets a handle that the caller can later change
                // or unsubscribe.
                var handle = ObtainNewHandle();
                DelegatedSubscribeEventsWithHandleMapping(handle, arguments);
                return handle;
            }

            throw new NotSupportedException();
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Unsubscribes all subscriptions.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////
        public override void UnsubscribeAllEvents()
        {
            if (!RequiresBackEnd)
            {
                // This goes to the handle mapping client when mapping is in use, so that its
                // handle table is cleared together with the subscriptions.
                SubscriptionTargetClient.UnsubscribeAllEvents();
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Unsubscribes an events subscription.
        /// </summary>
        /// <param name="handle">
        /// Events subscription handle.
        /// </param>
        ////////////////////////////////////////////////////////////////////////////
        public override void UnsubscribeEvents(int handle)
        {
            if (!RequiresBackEnd)
            {
                if (!RequiresHandleMapping)
                {
                    // Without mapping, caller handles are inner client handles.
                    InnerClient.UnsubscribeEvents(handle);
                }
                else
                {
                    DelegatedUnsubscribeEventsWithHandleMapping(handle);
                }
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether each notification event is handled by this object.
        /// If <see langword="true"/>, the <see cref="InnerClientOnNotification"/> method will be
        /// called for each notification.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If a class derived from this class overrides this property to return
        /// <see langword="true"/>, it also must override this class's
        /// <see cref="ForwardingEasyAEClient.InnerClientOnNotification"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool DoesInterceptNotification => false;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the object returned by
        /// <see cref="TransformBackNotificationEventArgsExceptArguments"/> differs
        /// from its input, possibly except for the <see cref="EasyAENotificationEventArgs.Arguments"/> property.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The default implementation returns <see langword="false" />.
        /// This property is overridden by derived implementation classes
        /// that are capable of making back-transformations without changing
        /// the <see cref="EasyAENotificationEventArgs.Arguments"/> value.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool DoesTransformBackNotificationEventArgsExceptArguments => false;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the object returned by
        /// <see cref="TransformNodeDescriptor"/> differs
        /// from its input.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The default implementation returns <see langword="false" />.
        /// This property should be consistent with the behavior
        /// of the <see cref="WillTransformNodeDescriptor"/> method.
        /// This property is overridden by derived implementation classes
        /// that are capable of making transformations of the
        /// <see cref="AENodeDescriptor"/> instances.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected virtual bool DoesTransformNodeDescriptor => false;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the object returned by
        /// <see cref="TransformSubscriptionParameters"/> differs
        /// from its input.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The default implementation returns the value of <see cref="DoesTransformSubscriptionFilter"/>
        /// property.
        /// This property is overridden by derived implementation classes
        /// that are capable of making transformations of the
        /// <see cref="AESubscriptionParameters"/> instances.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool DoesTransformSubscriptionParameters => DoesTransformSubscriptionFilter;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the result
        /// of the transformation of the events subscription arguments object
        /// (by <see cref="TransformEventsSubscriptionArguments"/>) differs from
        /// its input.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Returns a logical OR of the return values of the
        /// <see cref="DoesTransformServerDescriptor"/> and <see cref="DoesTransformSubscriptionParameters"/>
        /// properties.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected bool DoesTransformEventsSubscriptionArguments =>
            DoesTransformServerDescriptor || DoesTransformSubscriptionParameters;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the object returned by
        /// <see cref="TransformServerDescriptor"/> differs from its input.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The default implementation returns <see langword="false" />.
        /// This property should be consistent with the behavior
        /// of the <see cref="WillTransformServerDescriptor"/> method.
        /// This property is overridden by derived implementation classes
        /// that are capable of making transformations of the
        /// <see cref="ServerDescriptor"/> instances.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool DoesTransformServerDescriptor => false;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the object returned by
        /// <see cref="TransformSubscriptionFilter"/> differs from its input.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The default implementation returns the value of <see cref="DoesTransformNodeDescriptor"/>
        /// property.
        /// This property should be consistent with the behavior
        /// of the <see cref="WillTransformSubscriptionFilter"/> method.
        /// This property is overridden by derived implementation classes
        /// that are capable of making transformations of the
        /// <see cref="AESubscriptionFilter"/> instances.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool DoesTransformSubscriptionFilter => DoesTransformNodeDescriptor;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the transformation of the
        /// events subscription arguments object might fail
        /// (when done via
        /// <see cref="TransformEventsSubscriptionArguments"/> method).
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property can be overridden by derived implementation classes
        /// that can make the transformation without failure, to return
        /// <see langword="false" />.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [Pure]
        protected virtual bool EventsSubscriptionArgumentsTransformationCanFail => true;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called when a notification event occurs.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="notificationEventArgs">
        /// Notification event arguments.
        /// </param>
        /// <remarks>
        /// <para>
        /// In the overriding method, if this class implementation should still receive the events (even in the case
        /// when it was overridden to return <see langword="false"/> for all event types of interest),
        /// the implementation must call the base class method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected override void InnerClientOnNotification(object sender,
            EasyAENotificationEventArgs notificationEventArgs)
        {
            // Undelegation comes before the base call, so handlers attached to this client receive
            // the caller's original arguments rather than the transformed ones sent to the inner
            // client.
            if (DoesUndelegateNotificationEventArgs)
            {
                notificationEventArgs = UndelegateNotificationEventArgs(notificationEventArgs);
            }

            base.InnerClientOnNotification(sender, notificationEventArgs);

            // The callback is read from the undelegated arguments. The copy handed to the inner
            // client had its Callback cleared, so only the caller's original callback is invoked
            // here, and it is invoked once.
            var callback = notificationEventArgs.Arguments.Callback;
            if (callback != null)
            {
                InvokeNotificationEventHandler(callback, notificationEventArgs);
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Back-transforms an object of type <see cref="EasyAENotificationEventArgs"/>
        /// without changing the value of its <see cref="EasyAENotificationEventArgs.Arguments"/> property.
        /// </summary>
        /// <returns>
        /// The back-transformed object.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method must leave the <see cref="EasyAENotificationEventArgs.Arguments"/>
        /// property unchanged.
        /// This property should be consistent with the <see cref="DoesTransformBackNotificationEventArgsExceptArguments"/>
        /// property, which indicates whether the result of this method differs from its input.
        /// This property can be overridden by derived implementation classes
        /// that can make this transformation.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        protected virtual EasyAENotificationEventArgs TransformBackNotificationEventArgsExceptArguments(
            [NotNull] EasyAENotificationEventArgs notificationEventArgs)
        {
            return notificationEventArgs;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms an object of type <see cref="EasyAEEventsSubscriptionArguments"/>
        /// into another object of the same type.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        /// Events subscription arguments, not modified by the method.
        /// </param>
        /// <returns>
        /// The object that was passed in the input, or new object that is a result of the transformation.
        /// Returns a failure result if the transformation fails.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This property can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// This method should be consistent with the return value of the
        /// <see cref="DoesTransformEventsSubscriptionArguments"/> property.
        /// This method should be consistent with the return value of the
        /// <see cref="WillTransformEventsSubscriptionArguments"/> method.
        /// The implementations must guarantee that based on the return value of the
        /// <see cref="EventsSubscriptionArgumentsTransformationCanFail"/> property.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        protected virtual ValueResult<EasyAEEventsSubscriptionArguments> TransformEventsSubscriptionArguments(
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
        {
            var serverDescriptor = eventsSubscriptionArguments.ServerDescriptor;

            // The Will check lets a transform that would return its input be skipped entirely.
            if (DoesTransformServerDescriptor && WillTransformServerDescriptor(serverDescriptor))
            {
                var transformServerDescriptorResult = TransformServerDescriptor(serverDescriptor);
                if (!transformServerDescriptorResult.Succeeded)
                {
                    // The first failure stops processing, and the parameters are not transformed.
                    return ValueResult.FromFailed<EasyAEEventsSubscriptionArguments>(transformServerDescriptorResult);
                }

                serverDescriptor = transformServerDescriptorResult.Value;
            }

            var subscriptionParameters = eventsSubscriptionArguments.SubscriptionParameters;

            // When this condition is false, the original parameters object is kept by reference.
            if (DoesTransformSubscriptionParameters &&
                WillTransformSubscriptionParameters(eventsSubscriptionArguments.ServerDescriptor,
                    subscriptionParameters))
            {
                var transformSubscriptionParameters =
                    TransformSubscriptionParameters(serverDescriptor, subscriptionParameters);
                if (!transformSubscriptionParameters.Succeeded)
                {
                    return ValueResult.FromFailed<EasyAEEventsSubscriptionArguments>(transformSubscriptionParameters);
                }

                subscriptionParameters = transformSubscriptionParameters.Value;
            }

            // Clone before assigning, so the caller's arguments object is never modified. A new
            // object is returned even when nothing changed.
            eventsSubscriptionArguments = eventsSubscriptionArguments.MemberwiseClone();
            eventsSubscriptionArguments.ServerDescriptor = serverDescriptor;
            eventsSubscriptionArguments.SubscriptionParameters = subscriptionParameters;

            return ValueResult.Success(eventsSubscriptionArguments);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms an object of type <see cref="AENodeDescriptor"/>.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified node descriptor is for.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Node descriptor to transform, not modified by the method.
        /// </param>
        /// <returns>
        /// The object that was passed in the input, or new object that is a result of the transformation, on success,
        /// a failed result otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This property can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// This method should be consistent with the return value of the
        /// <see cref="DoesTransformNodeDescriptor"/> property.
        /// This method should be consistent with the return value of the
        /// <see cref="WillTransformNodeDescriptor"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        protected virtual ValueResult<AENodeDescriptor> TransformNodeDescriptor(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
        {
            return ValueResult.Success(nodeDescriptor);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms an object of type <see cref="ServerDescriptor"/>.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor to transform, not modified by the method.
        /// </param>
        /// <returns>
        /// The object that was passed in the input, or new object that is a result of the transformation, on success,
        /// a failed result otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This property can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// This method should be consistent with the return value of the
        /// <see cref="DoesTransformServerDescriptor"/> property.
        /// This method should be consistent with the return value of the
        /// <see cref="WillTransformServerDescriptor"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        protected virtual ValueResult<ServerDescriptor> TransformServerDescriptor(
            [NotNull] ServerDescriptor serverDescriptor)
        {
            return ValueResult.Success(serverDescriptor);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms an object of type <see cref="AESubscriptionFilter"/>.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified subscription filter is for.
        /// </param>
        /// <param name="subscriptionFilter">
        /// The subscription filter to transform, not modified by the method.
        /// </param>
        /// <returns>
        /// The object that was passed in the input, or new object that is a result of the transformation, on success,
        /// a failed result otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This property can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// This method should be consistent with the return value of the
        /// <see cref="DoesTransformSubscriptionFilter"/> property.
        /// This method should be consistent with the return value of the
        /// <see cref="WillTransformSubscriptionFilter"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        protected virtual ValueResult<AESubscriptionFilter> TransformSubscriptionFilter(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionFilter subscriptionFilter)
        {
            // If node descriptors are not transformed, the filter is returned as the same
            // instance.
            if (!DoesTransformNodeDescriptor)
            {
                return ValueResult.Success(subscriptionFilter);
            }

            var changed = false;
            // Both new arrays are filled in even when no element changes. They are used only if
            // some element comes back as a different reference.
            var transformedAreaDescriptors = new AENodeDescriptor[subscriptionFilter.Areas.Length];
            for (var i = 0; i < subscriptionFilter.Areas.Length; i++)
            {
                var areaDescriptor = TransformNodeDescriptor(serverDescriptor, subscriptionFilter.Areas[i]);
                if (!areaDescriptor.Succeeded)
                {
                    // A failure in any area stops the process, and the sources are not examined.
                    return ValueResult.FromFailed<AESubscriptionFilter>(areaDescriptor);
                }

                transformedAreaDescriptors[i] = areaDescriptor.Value;
                // Change is detected by reference identity. A transform returning an equal but new
                // object counts as a change.
                if (!ReferenceEquals(areaDescriptor.Value, subscriptionFilter.Areas[i]))
                {
                    changed = true;
                }
            }

            var transformedSourceDescriptors = new AENodeDescriptor[subscriptionFilter.Sources.Length];
            for (var i = 0; i < subscriptionFilter.Sources.Length; i++)
            {
                var sourceDescriptor = TransformNodeDescriptor(serverDescriptor, subscriptionFilter.Sources[i]);
                if (!sourceDescriptor.Succeeded)
                {
                    return ValueResult.FromFailed<AESubscriptionFilter>(sourceDescriptor);
                }

                transformedSourceDescriptors[i] = sourceDescriptor.Value;
                if (!ReferenceEquals(sourceDescriptor.Value, subscriptionFilter.Sources[i]))
                {
                    changed = true;
                }
            }

            // Returning the same instance lets TransformSubscriptionParameters detect "unchanged"
            // by reference and skip cloning.
            if (!changed)
            {
                return ValueResult.Success(subscriptionFilter);
            }

            // The clone keeps every other filter member and replaces only the two arrays.
            var transformedSubscriptionFilter = subscriptionFilter.MemberwiseClone();
            transformedSubscriptionFilter.Areas = transformedAreaDescriptors;
            transformedSubscriptionFilter.Sources = transformedSourceDescriptors;
            return ValueResult.Success(transformedSubscriptionFilter);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms an object of type <see cref="AESubscriptionParameters"/>.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified subscription parameters object is for.
        /// </param>
        /// <param name="subscriptionParameters">
        /// The subscription parameters object to transform, not modified by the method.
        /// </param>
        /// <returns>
        /// The object that was passed in the input, or new object that is a result of the transformation, on success,
        /// a failed result otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This property can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// This method should be consistent with the return value of the
        /// <see cref="DoesTransformSubscriptionParameters"/> property.
        /// This method should be consistent with the return value of the
        /// <see cref="WillTransformSubscriptionParameters"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        protected virtual ValueResult<AESubscriptionParameters> TransformSubscriptionParameters(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters)
        {
            var transformSubscriptionFilterResult =
                TransformSubscriptionFilter(serverDescriptor, subscriptionParameters.Filter);
            if (!transformSubscriptionFilterResult.Succeeded)
            {
                return ValueResult.FromFailed<AESubscriptionParameters>(transformSubscriptionFilterResult);
            }

            var filter = transformSubscriptionFilterResult.Value;

            // This relies on TransformSubscriptionFilter returning the same instance when nothing
            // changed.
            if (ReferenceEquals(filter, subscriptionParameters.Filter))
            {
                return ValueResult.Success(subscriptionParameters);
            }

            var transformedValue = subscriptionParameters.MemberwiseClone();
            transformedValue.Filter = filter;
            return ValueResult.Success(transformedValue);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether transformation of the events
        /// subscription arguments object will change it.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        /// Events subscription arguments to consider, not modifed by the method.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the transformation of the
        /// specified events subscription arguments will change them,
        /// <see langword="false"/> otherwise.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        protected bool WillTransformEventsSubscriptionArguments(
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
        {
            // Either part changing means the arguments change. The server descriptor check
            // short-circuits the parameters check.
            return WillTransformServerDescriptor(eventsSubscriptionArguments.ServerDescriptor) ||
                   WillTransformSubscriptionParameters(eventsSubscriptionArguments.ServerDescriptor,
                       eventsSubscriptionArguments.SubscriptionParameters);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether transformation of the
        /// specified node descriptor via <see cref="TransformNodeDescriptor"/> would change it.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified node descriptor is for.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Node descriptor to consider, not modified by the method.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the transformation of the
        /// specified node descriptor will change it,
        /// <see langword="false"/> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// The implementation must guarantee that the return value is consistent with the
        /// <see cref="TransformNodeDescriptor"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool WillTransformNodeDescriptor([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor)
        {
            // This default must stay false while DoesTransformNodeDescriptor is false, so the Will
            // checks agree with the identity transform.
            return false;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether transformation of the
        /// specified server descriptor via <see cref="TransformServerDescriptor"/> would change it.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor to consider, not modified by the method.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the transformation of the
        /// specified server descriptor will change it,
        /// <see langword="false"/> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// The implementation must guarantee that the return value is consistent with the
        /// <see cref="TransformServerDescriptor"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool WillTransformServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            // This default must stay false while DoesTransformServerDescriptor is false, for the
            // same reason.
            return false;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether transformation of the
        /// specified subscription filter via <see cref="TransformSubscriptionFilter"/> would change it.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified subscription filter is for.
        /// </param>
        /// <param name="subscriptionFilter">
        /// Subscription filter to consider, not modified by the method.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the transformation of the
        /// specified subscription filter will change it,
        /// <see langword="false"/> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// The implementation must guarantee that the return value is consistent with the
        /// <see cref="TransformSubscriptionFilter"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool WillTransformSubscriptionFilter([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionFilter subscriptionFilter)
        {
            // Any stops at the first node that would change. A filter with no areas and no sources
            // yields false.
            return
                subscriptionFilter.Areas.Any(descriptor => WillTransformNodeDescriptor(serverDescriptor, descriptor)) ||
                subscriptionFilter.Sources.Any(descriptor => WillTransformNodeDescriptor(serverDescriptor, descriptor));
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether transformation of the
        /// specified subscription parameters via <see cref="TransformSubscriptionParameters"/> would change them.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified subscription parameters are for.
        /// </param>
        /// <param name="subscriptionParameters">
        /// Subscription parameters to consider, not modified by the method.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the transformation of the
        /// specified subscription parameters will change them,
        /// <see langword="false"/> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method can be overridden by derived implementation classes
        /// that can carry out the transformation, to return an appropriate value.
        /// The implementation must guarantee that the return value is consistent with the
        /// <see cref="TransformSubscriptionParameters"/> method.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool WillTransformSubscriptionParameters([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters)
        {
            // Only the filter inside the parameters can be transformed by default.
            return WillTransformSubscriptionFilter(serverDescriptor, subscriptionParameters.Filter);
        }

        /// <summary>
        /// Accessing this creates the cookie manager on first use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CookieManager CookieManager => _lazyCookieManager.Value;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value that indicates whether this object needs
        /// to apply the transformations made by overriding methods of this class to
        /// the events subscription arguments, so that its operation is consistent with
        /// that expected by the caller.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Implementation classes set their <see cref="ForwardingEasyAEClient.InnerClient"/> property
        /// to reference the A&amp;E client implementation
        /// to which they delegate their operation.
        /// Thus, they will use the methods and properties of the class referenced
        /// to carry these tasks out.
        /// This might require performing transformations that are reflected
        /// in those methods and properties,
        /// yet they are not reflected by the methods and properties of this class
        /// that are being overridden.
        /// </para>
        /// <note type="implementnotes">
        /// The value returned by this property
        /// should be consistent with the overall implementation and
        /// the value returned by the other properties (such as
        /// <see cref="DoesTransformEventsSubscriptionArguments"/>).
        /// </note>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [Pure]
        private bool DoesDelegateEventsSubscriptionArguments =>
            DoesInterceptNotification || DoesTransformEventsSubscriptionArguments ||
            DoesTransformBackNotificationEventArgsExceptArguments;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether each notification event
        /// will likely need to be processed to
        /// apply the back transformations made by overriding methods of this class.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////
        [Pure]
        private bool DoesUndelegateNotificationEventArgs =>
            DoesInterceptNotification || DoesTransformEventsSubscriptionArguments ||
            DoesTransformBackNotificationEventArgsExceptArguments;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the delegation attempt of
        /// events subscription arguments might fail
        /// and so additional measure (such as handle mapping table)
        /// is needed to make this object behave consistently
        /// with the expectations of a caller.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Implementation classes set their <see cref="ForwardingEasyAEClient.InnerClient"/> property
        /// to reference the A&amp;E client implementation
        /// to which they delegate their operation.
        /// Thus, they will use the methods and properties of the class referenced
        /// to carry these tasks out.
        /// This might require performing transformations that are reflected
        /// in those methods and properties,
        /// yet they are not reflected by the methods and properties of this class
        /// that are being overridden.
        /// The class needs to remember the actual arguments of subscriptions
        /// and return received events in a form that reflects
        /// the actual arguments, as expected by a caller.
        /// This is easy if the transformations are all one-to-one,
        /// because the one-to-one inverse mapping always exists.
        /// If the transformation is not one-to-one,
        /// (especially if it can actually fail, and thus the mapping is
        /// not guaranteed to be defined for all possible cases,
        /// it is necessary to explicitly remember the result).
        /// This is accomplished using a mapping table of items (handles)
        /// that are obtained by the implementation class from the <see cref="ForwardingEasyAEClient.InnerClient"/>.
        /// to special handles given to the caller.
        /// This table needs to be accessible based on either of the handles.
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [Pure]
        private bool EventsSubscriptionArgumentsDelegationCanFail =>
            DoesTransformEventsSubscriptionArguments && EventsSubscriptionArgumentsTransformationCanFail;

        /// <summary>
        /// Accessing this creates the dictionary on first use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Dictionary<int, (EasyAEEventsSubscriptionArguments Arguments, Exception Exception)>
            FailedEventsSubscriptionDictionary => _lazyFailedEventsSubscriptionDictionary.Value;

        /// <summary>
        /// Returns the handle mapping implementation aggregated by this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private HandleMappingEasyAEClient HandleMappingClient => _lazyHandleMappingClient.Value;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value that indicates whether this object will need
        /// its own A&amp;E events subscriptions as back end.
        /// </summary>
        /// <remarks>
        /// <para>
        /// In general, this is necessary whenever this class
        /// does not or cannot delegate events by itself.
        /// Currently this is never the case, and therefore the return value is
        /// always <see langword="false" />
        /// If this case will happen in some implementation of this base class,
        /// then derived classes will need
        /// to detect this state at some point
        /// and create and maintain a back-end A&amp;E client instance. 
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Pure]
        private bool RequiresBackEnd => false;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value that indicates whether this object requires
        /// a handle mapping table or a local copy of the arguments
        /// for its events subscription handles.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property returns <see langword="true" /> when
        /// there is a need to apply transformations
        /// (which is indicated by <see cref="DoesTransformEventsSubscriptionArguments"/>) to
        /// events subscription arguments, but these transformations can fail.
        /// In this case, handling this situation might require tracking success of
        /// events subscriptions in a table, because handles might not be
        /// contiguous in the actual clients ("intermediate" handles are skipped).
        /// </para>
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////////
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Pure]
        private bool RequiresHandleMapping => RequiresBackEnd || EventsSubscriptionArgumentsDelegationCanFail;

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A events subscriber implementation this implementation delegates subscription handling to.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [Pure]
        private IEasyAEClient SubscriptionTargetClient
        {
            // With handle mapping, callers' handles exist only in the handle mapping client.
            // Otherwise they are the inner client's own handles.
            get
            {
                if (!RequiresHandleMapping)
                {
                    return InnerClient;
                }

                // The local variable is typed as the interface, so the property returns an
                // IEasyAEClient.
                IEasyAEClient target = HandleMappingClient;
                return target;
            }
        }

        private void DelegatedChangeEventSubscription(int handle, int notificationRate,
            [NotNull] AESubscriptionFilter filter, bool active)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

            // Obtain what eventsSubscriptionArguments arguments this subscription had, in terms of returned values.
            // Check if the handle was in the "failed" group.
            var hasFailed = FailedEventsSubscriptionDictionary.TryGetValue(handle, out var failedEventsSubscription);
            var returnedArguments = hasFailed
                ? failedEventsSubscription.Arguments
                : HandleMappingClient.GetEventsSubscriptionArguments(handle);

            // Process the possibly transformed eventsSubscriptionArguments.
            var willDelegate = WillDelegateSubscriptionFilter(returnedArguments.ServerDescriptor, filter);
            // No filter transformation is needed for this change. A failed subscription is still
            // re-reported, however, because its failure may have come from the server descriptor
            // and not from the filter.
            if (!willDelegate)
            {
                if (hasFailed)
                {
                    // Both the arguments and their SubscriptionParameters are cloned before
                    // modification, so the tuple currently stored in the failed dictionary is not
                    // altered through shared references before it is replaced.
                    var updatedReturnedArguments = failedEventsSubscription.Arguments.MemberwiseClone();
                    var firstParameters = updatedReturnedArguments.SubscriptionParameters.MemberwiseClone();
                    firstParameters.NotificationRate = notificationRate;
                    firstParameters.Filter = filter;
                    firstParameters.Active = active;
                    updatedReturnedArguments.SubscriptionParameters = firstParameters;

                    // The handle keeps its caller-facing value. The failure notification carries
                    // the updated parameters together with the exception that was recorded
                    // earlier.
                    FailedEventsSubscriptionDictionary.Remove(handle);
                    FailedSubscribeEvents(handle, updatedReturnedArguments, failedEventsSubscription.Exception);
                }
                else
                {
                    // The handle mapping client receives the caller's filter unchanged, because no
                    // transformation applies to it.
                    InnerChangeEventSubscription(HandleMappingClient, handle, notificationRate, filter, active);
                }

                return;
            }

            var changeEntry =
                GetChangeEntry(HandleMappingClient, handle, notificationRate, filter, active);

            {
                // A null exception means delegation succeeded. Comparing the state before and
                // after the change gives four cases, each handled below. Every case returns, so
                // exactly one of them runs per call.
                var oldDelegationSucceeded = changeEntry.PreviousDelegationException == null;
                var newDelegationSucceeded = changeEntry.DelegationException == null;

                // This subscription was live in the handle mapping client but its new filter
                // cannot be transformed. It is removed there, and the caller-facing handle moves
                // into the failed dictionary so that it stays known and reports the exception.
                if (oldDelegationSucceeded && !newDelegationSucceeded)
                {
                    // Succeeded > Failed.
                    HandleMappingClient.UnsubscribeEvents(changeEntry.Handle);
                    // The copy constructor is used so that setting the three parameters below does
                    // not change the arguments stored in the DelegationRecord of the subscription
                    // that was just removed.
                    var failedArguments = new EasyAEEventsSubscriptionArguments(changeEntry.ArgumentsFromClient);
                    failedArguments.SubscriptionParameters.Active = changeEntry.Active;
                    failedArguments.SubscriptionParameters.Filter = changeEntry.Filter;
                    failedArguments.SubscriptionParameters.NotificationRate = changeEntry.NotificationRate;
                    FailedSubscribeEvents(changeEntry.Handle, failedArguments, changeEntry.DelegationException);
                    return;
                }

                // The subscription had failed before and its new filter now transforms. The failed
                // entry is removed first, then the subscription is created in the handle mapping
                // client under the same caller-facing handle, so the caller sees no change of
                // handle.
                if (!oldDelegationSucceeded && newDelegationSucceeded)
                {
                    // Failed > Succeeded.
                    FailedEventsSubscriptionDictionary.Remove(changeEntry.Handle);
                    // Subscribe again, with the new parameters.
                    var updatedArguments = new EasyAEEventsSubscriptionArguments(changeEntry.ArgumentsFromClient);
                    updatedArguments.SubscriptionParameters.Active = changeEntry.Active;
                    updatedArguments.SubscriptionParameters.Filter = changeEntry.Filter;
                    updatedArguments.SubscriptionParameters.NotificationRate = changeEntry.NotificationRate;
                    // The arguments passed here are the caller's untransformed arguments with the
                    // new parameters applied. The filter, however, is the transformed one taken
                    // from changeEntry.
                    HandleMappingClient.MappedSubscribeEvents(changeEntry.Handle, updatedArguments);
                    return;
                }

                // The subscription stays failed. Its stored arguments are updated in place and the
                // new exception is reported again through a notification.
                if (!oldDelegationSucceeded && !newDelegationSucceeded)
                {
                    // Failed > Failed.
                    FailedChangeEventSubscription(handle, changeEntry.NotificationRate, changeEntry.Filter,
                        changeEntry.Active, changeEntry.DelegationException);
                    return;
                }

                // Both states succeeded, so this is a plain change on the handle mapping client,
                // followed by an update of the caller-visible arguments.
                if (oldDelegationSucceeded && newDelegationSucceeded)
                {
                    // Succeeded > Succeeded.
                    InnerChangeEventSubscription(HandleMappingClient, changeEntry.Handle,
                        changeEntry.NotificationRate, changeEntry.Filter, changeEntry.Active);
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Creates a new events subscription, in situations when the handle must be mapped.
        /// </summary>
        /// <param name="handle">
        /// Events subscription handle, already provided to the client by this object.
        /// </param>
        /// <param name="eventsSubscriptionArguments">
        /// Events subscription arguments.
        /// </param>
        ////////////////////////////////////////////////////////////////////////////
        private void DelegatedSubscribeEventsWithHandleMapping(int handle,
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
        {
            // If nothing needs delegating, the caller's arguments go to the handle mapping client
            // unchanged and no DelegationRecord is attached.
            if (WillDelegateEventsSubscriptionArguments(eventsSubscriptionArguments))
            {
                var delegationResult = DelegateEventsSubscriptionArguments(eventsSubscriptionArguments);

                if (!delegationResult.Succeeded)
                {
                    // The handle has already been returned to the caller. Recording the failure
                    // keeps the handle known and reports the exception through a notification
                    // instead of throwing.
                    FailedSubscribeEvents(handle, eventsSubscriptionArguments, delegationResult.Exception);
                    return;
                }

                eventsSubscriptionArguments = delegationResult.Value;
            }

            HandleMappingClient.MappedSubscribeEvents(handle, eventsSubscriptionArguments);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Unsubscribes an events subscription, in situations when the handle must be mapped.
        /// </summary>
        /// <param name="handleToUnsubscribe">
        /// Events subscription handle.
        /// </param>
        ////////////////////////////////////////////////////////////////////////////
        private void DelegatedUnsubscribeEventsWithHandleMapping(int handleToUnsubscribe)
        {
            // A failed subscription was never created in the handle mapping client. Removing the
            // local entry is the whole unsubscription, and the handle mapping client must not be
            // called for it.
            if (FailedEventsSubscriptionDictionary.ContainsKey(handleToUnsubscribe))
            {
                FailedEventsSubscriptionDictionary.Remove(handleToUnsubscribe);
                return;
            }

            HandleMappingClient.UnsubscribeEvents(handleToUnsubscribe);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms the events subscription arguments based on the override of the
        /// <see cref="TransformEventsSubscriptionArguments"/> method, if applicable,
        /// in preparation for delegation to the <see cref="ForwardingEasyAEClient.InnerClient"/> member,
        /// then associates the delegation record with the object property and returns it as a
        /// failed or successful result.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        /// Events subscription arguments.
        /// </param>
        /// <returns>
        /// Transformed arguments with attached State info on success, a failed result otherwise
        /// </returns>
        [NotNull]
        private ValueResult<EasyAEEventsSubscriptionArguments> DelegateEventsSubscriptionArguments(
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
        {
            // When only interception or back-transformation applies, the arguments are not
            // transformed. They still receive a DelegationRecord, so notifications can be routed
            // back through this instance.
            if (DoesTransformEventsSubscriptionArguments)
            {
                var transformedEventsSubscriptionArguments =
                    TransformEventsSubscriptionArguments(eventsSubscriptionArguments);
                if (!transformedEventsSubscriptionArguments.Succeeded)
                {
                    // The failed result is returned as it is, so its exception reaches
                    // FailedSubscribeEvents unchanged.
                    return transformedEventsSubscriptionArguments;
                }

                eventsSubscriptionArguments = transformedEventsSubscriptionArguments.Value;
            }

            // Remember the original state, as application might use it somehow, and
            // associate a delegation record with the state, which gives us a
            // chance to "unwrap" the events info back.

            var updatedArguments = eventsSubscriptionArguments.MemberwiseClone();
            // The caller's arguments are copied into a DelegationRecord and stored in State. The
            // inner client carries this object back in every notification, which lets
            // UndelegateNotificationEventArgs and UndelegateEventsSubscriptionArguments restore
            // the caller's original arguments. The record also names this instance so that, in a
            // chain of delegating clients, each one unwraps only its own record.
            updatedArguments.State =
                new DelegationRecord(
                    new EasyAEEventsSubscriptionArguments(eventsSubscriptionArguments), this);
            // Need to clear Callback, he will call us.
            updatedArguments.Callback = null;

            return ValueResult.Success(updatedArguments);
        }

        /// <summary>
        /// This is used only for a handle already in the failed dictionary. Indexing a missing
        /// handle would throw KeyNotFoundException.
        /// </summary>
        private void FailedChangeEventSubscription(int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active, [NotNull] Exception exception)
        {
            var eventsSubscriptionArguments = FailedEventsSubscriptionDictionary[handle].Arguments;
            eventsSubscriptionArguments.SubscriptionParameters.NotificationRate = notificationRate;
            // The filter is copied so the stored failed arguments do not share the caller's
            // instance.
            eventsSubscriptionArguments.SubscriptionParameters.Filter = new AESubscriptionFilter(filter);
            eventsSubscriptionArguments.SubscriptionParameters.Active = active;
            // The tuple is written back so that the newest exception replaces the one recorded
            // earlier.
            FailedEventsSubscriptionDictionary[handle] = (eventsSubscriptionArguments, exception);

            var eventArgs = new EasyAENotificationEventArgs(eventsSubscriptionArguments)
            {
                Exception = exception
            };

            if (DoesTransformBackNotificationEventArgsExceptArguments)
            {
                eventArgs = TransformBackNotificationEventArgsExceptArguments(eventArgs);
            }

            // Failures are delivered through the same notification path as server events, so
            // callers learn about a rejected subscription asynchronously rather than through an
            // exception.
            InvokeNotificationEventAndCallback(eventArgs);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Handles a failed attempt of an events subscription.
        /// </summary>
        /// <param name="handle">
        /// Events subscription handle on the receiving side.
        /// </param>
        /// <param name="eventsSubscriptionArguments">
        /// Events subscription arguments on the provider side.
        /// </param>
        /// <param name="exception">
        /// Exception that occurred.
        /// </param>
        ////////////////////////////////////////////////////////////////////////////
        private void FailedSubscribeEvents(int handle,
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments, [NotNull] Exception exception)
        {
            // The copy prevents later changes to the caller's arguments object from altering what
            // is stored for this handle.
            var adjustedEventsSubscriptionArguments = new EasyAEEventsSubscriptionArguments(eventsSubscriptionArguments);
            FailedEventsSubscriptionDictionary.AddNew(handle, (adjustedEventsSubscriptionArguments, exception));

            // The notification carries the caller-facing arguments, not transformed ones, so no
            // undelegation step is needed for it.
            var eventArgs = new EasyAENotificationEventArgs(adjustedEventsSubscriptionArguments)
            {
                Exception = exception
            };

            // Only the parts other than Arguments are back-transformed, for consistency with
            // notifications that went through UndelegateNotificationEventArgs.
            if (DoesTransformBackNotificationEventArgsExceptArguments)
            {
                eventArgs = TransformBackNotificationEventArgsExceptArguments(eventArgs);
            }

            InvokeNotificationEventAndCallback(eventArgs);
        }

        /// <summary>
        /// The tuple gathers everything needed for the transition decision, so that the client is
        /// queried only once per change.
        /// </summary>
        private (int Handle, EasyAEEventsSubscriptionArguments ArgumentsFromClient, Exception
            PreviousDelegationException, Exception
            DelegationException, int NotificationRate, AESubscriptionFilter Filter, bool Active
            ) GetChangeEntry(
            [NotNull] IEasyAEClient client, int handle, int notificationRate, [NotNull] AESubscriptionFilter filter,
            bool active)
        {
            // A handle in the failed dictionary supplies its stored arguments and exception.
            // Otherwise the arguments come from the client, undelegated, and the previous
            // exception is null.
            var (argumentsFromClient, previousDelegationException) =
                FailedEventsSubscriptionDictionary.ContainsKey(handle)
                ? GetFailedEventsSubscription(handle)
                : (UndelegateEventsSubscriptionArguments(client.GetEventsSubscriptionArguments(handle)),
                    (Exception) null);

            Exception delegationException = null;

            if (DoesTransformSubscriptionFilter && WillTransformSubscriptionFilter(argumentsFromClient.ServerDescriptor,
                filter))
            {
                var transformedSubscriptionFilter = TransformSubscriptionFilter(
                    argumentsFromClient.ServerDescriptor,
                    filter);
                // On success the exception is null. On failure it is non-null, and the four-way
                // switch in DelegatedChangeEventSubscription relies on this to detect the
                // transition.
                delegationException = transformedSubscriptionFilter.Exception;
                filter = transformedSubscriptionFilter.Value;
            }

            return (handle, argumentsFromClient, previousDelegationException, delegationException, notificationRate,
                filter, active);
        }

        private (EasyAEEventsSubscriptionArguments argumentsFromClient, Exception delegationException)
            GetFailedEventsSubscription(int handle)
        {
            return FailedEventsSubscriptionDictionary[handle];
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Invokes <see cref="IEasyAEClient.ChangeEventSubscription"/> on the specified client, and handles
        /// potential consequences that arise because of the overriding
        /// of this class in derived classes.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////
        private void InnerChangeEventSubscription([NotNull] IEasyAEClient client, int handle, int notificationRate,
            [NotNull] AESubscriptionFilter filter, bool active)
        {
            // The rate is checked again here because this method is also reached from
            // DelegatedChangeEventSubscription, before any call to the inner client.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            client.ChangeEventSubscription(handle, notificationRate, filter, active);

            // The arguments returned to callers are the object stored in the DelegationRecord.
            // Mutating that object in place is what makes GetEventsSubscriptionArguments reflect
            // the new rate, filter and active state, since the inner client only knows the
            // transformed values.
            if (DoesDelegateEventsSubscriptionArguments)
            {
                // Modify the state in eventsSubscriptionArguments object that is returned to the client.
                var returnedArguments = client.GetEventsSubscriptionArguments(handle);
                var updatedReturnedArguments = UndelegateEventsSubscriptionArguments(returnedArguments);

                updatedReturnedArguments.SubscriptionParameters.NotificationRate = notificationRate;
                // The filter is copied, so later changes the caller makes to the object it passed
                // do not leak into the stored arguments.
                updatedReturnedArguments.SubscriptionParameters.Filter = new AESubscriptionFilter(filter);
                updatedReturnedArguments.SubscriptionParameters.Active = active;
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Obtain new handle that is currently unused.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////
        private int ObtainNewHandle()
        {
            // Values the cookie manager produces are skipped while they are known as event
            // subscription handles, so the new handle cannot collide with an existing
            // subscription.
            return CookieManager.NextCookieValueThat(h => !IsKnownEventsSubscriptionHandle(h));
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms the provided <see cref="AENodeDescriptor"/> only if transformation is needed,
        /// and indicates to do so.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified node descriptor is for.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Node descriptor to possibly transform, not modified by the method.
        /// </param>
        /// <returns>
        /// The object that was passed in the input, or new object that is a result of the transformation.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.OperationModel.OpcException))]
        [NotNull]
        private AENodeDescriptor TransformNodeDescriptorIfNeeded([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor)
        {
            // The cheap flag is checked before the per-node query.
            if (DoesTransformNodeDescriptor && WillTransformNodeDescriptor(serverDescriptor, nodeDescriptor))
            {
                var transformResult = TransformNodeDescriptor(serverDescriptor, nodeDescriptor);
                if (!transformResult.Succeeded)
                {
                    // Failures are turned into OpcException here, because the synchronous methods
                    // that call this have no failure notification to carry them.
                    throw BriviNex.EasyOpc.OperationModel.OpcException.Create(transformResult.Exception);
                }

                nodeDescriptor = transformResult.Value;
            }

            return nodeDescriptor;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Transforms the provided <see cref="ServerDescriptor"/> only if transformation is needed,
        /// and indicates to do so.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor to possibly transform, not modified by the method.
        /// </param>
        /// <returns>
        /// The object that was passed in the input, or new object that is a result of the transformation.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.OperationModel.OpcException))]
        [NotNull]
        private ServerDescriptor TransformServerDescriptorIfNeeded([NotNull] ServerDescriptor serverDescriptor)
        {
            if (DoesTransformServerDescriptor && WillTransformServerDescriptor(serverDescriptor))
            {
                var transformResult = TransformServerDescriptor(serverDescriptor);
                if (!transformResult.Succeeded)
                {
                    // This is the same conversion to OpcException as for node descriptors.
                    throw BriviNex.EasyOpc.OperationModel.OpcException.Create(transformResult.Exception);
                }

                serverDescriptor = transformResult.Value;
            }

            return serverDescriptor;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Assuming that the provided events subscription arguments object was already processed by
        /// <see cref="TransformEventsSubscriptionArguments"/>,
        /// returns their undelegated state info so that the event
        /// callback is aware of the subscription
        /// using the actual original values, as these were requested by the user.
        /// </summary>
        /// <param name="itemSubscriptionArguments">
        /// Events subscription arguments.
        /// </param>
        /// <returns>
        /// Reference to the original events subscription arguments,
        /// or specified events subscription arguments parameter
        /// if this objects was not involved in the events subscription arguments transformation.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        private EasyAEEventsSubscriptionArguments UndelegateEventsSubscriptionArguments(
            [NotNull] EasyAEEventsSubscriptionArguments itemSubscriptionArguments)
        {
            var delegationRecord = itemSubscriptionArguments.State as DelegationRecord;
            // The cast to object forces a reference comparison. A record created by another
            // DelegatingEasyAEClient in a chain is passed through untouched, so each layer removes
            // only its own wrapping, in reverse order of nesting.
            return delegationRecord == null || (object) delegationRecord.DelegatingClient != this
                ? itemSubscriptionArguments
                : delegationRecord.Arguments;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Assuming that the provided notification event arguments object was already processed by
        /// <see cref="TransformEventsSubscriptionArguments"/>,
        /// returns their "undelegated" form, that is, one in which the
        /// notification event is aware of the subscription
        /// using the actual original values, as these were requested by the user.
        /// </summary>
        /// <param name="notificationEventArgs">
        /// Notification event arguments possibly containing an instance of the
        /// <see cref="DelegationRecord"/> class in the state of its
        /// <see cref="EasyAENotificationEventArgs.Arguments"/>.
        /// </param>
        /// <returns>
        /// Notification event arguments with the original events subscription arguments.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        [NotNull]
        private EasyAENotificationEventArgs UndelegateNotificationEventArgs(
            [NotNull] EasyAENotificationEventArgs notificationEventArgs)
        {
            var delegationRecord = notificationEventArgs.Arguments.State as DelegationRecord;
            // This uses the same ownership test as UndelegateEventsSubscriptionArguments.
            // Notifications whose State holds no record, or holds a record belonging to another
            // instance, are returned as the same object.
            if (delegationRecord == null || (object) delegationRecord.DelegatingClient != this)
            {
                return notificationEventArgs;
            }

            // The notification is cloned before Arguments is replaced, so the object the inner
            // client raised is never modified. Other handlers of the inner client keep seeing the
            // delegated arguments.
            notificationEventArgs = (EasyAENotificationEventArgs) notificationEventArgs.MemberwiseClone();
            notificationEventArgs.Arguments = delegationRecord.Arguments;
            // This back-transformation runs only after Arguments has been restored, because
            // TransformBackNotificationEventArgsExceptArguments must leave Arguments unchanged and
            // relies on it already being the caller's value.
            if (DoesTransformBackNotificationEventArgsExceptArguments)
            {
                notificationEventArgs = TransformBackNotificationEventArgsExceptArguments(notificationEventArgs);
            }

            return notificationEventArgs;
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A value indicating whether the specified events subscription arguments
        /// will need to be transformed.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        /// Events subscription arguments to consider, not modified by the method.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the specified subscription argumetns will
        /// need to be transformed,
        /// <see langword="false"/> otherwise.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        private bool WillDelegateEventsSubscriptionArguments(
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
        {
            // Interception or back-transformation requires a DelegationRecord on every
            // subscription, even when the arguments themselves would not change.
            return DoesInterceptNotification || DoesTransformBackNotificationEventArgsExceptArguments ||
                   (DoesTransformEventsSubscriptionArguments && WillTransformEventsSubscriptionArguments(
                       eventsSubscriptionArguments));
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Decides whether the specified subscription filter will need to be transformed
        /// via <see cref="TransformSubscriptionFilter"/> before it is delegated.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Descriptor of the server the specified subscription parameters are for.
        /// </param>
        /// <param name="subscriptionFilter">
        /// Subscription filter to consider, not modified by the method.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the transformation of the
        /// specified subscription filter will change it,
        /// <see langword="false"/> otherwise.
        /// </returns>
        ////////////////////////////////////////////////////////////////////////////
        protected virtual bool WillDelegateSubscriptionFilter([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionFilter subscriptionFilter)
        {
            // A false result makes DelegatedChangeEventSubscription skip the change-entry path
            // entirely.
            return DoesTransformSubscriptionFilter && WillTransformSubscriptionFilter(serverDescriptor, subscriptionFilter);
        }

        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A record of the "delegation"
        /// done by an instance of the <see cref="DelegatingEasyAEClient"/> class.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////////
        private class DelegationRecord
        {
            public DelegationRecord([NotNull] EasyAEEventsSubscriptionArguments arguments,
                [NotNull] DelegatingEasyAEClient delegatingClient)
            {
                Arguments = arguments;
                DelegatingClient = delegatingClient;
            }

            [NotNull]
            public EasyAEEventsSubscriptionArguments Arguments { get; }

            [NotNull]
            public DelegatingEasyAEClient DelegatingClient { get; }

            /// <summary>
            /// Equality requires equal arguments and the very same delegating client, so records
            /// from different layers of a chain are never equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                if (obj.GetType() != GetType())
                {
                    return false;
                }

                return Equals((DelegationRecord) obj);
            }

            /// <summary>
            /// The hash uses only Arguments. This is consistent with Equals, which requires equal
            /// Arguments.
            /// </summary>
            public override int GetHashCode()
            {
                return Arguments.GetHashCode();
            }

            ////////////////////////////////////////////////////////////////////////////
            /// <summary>
            /// Converts the record into its string representation for debugging purposes.
            /// </summary>
            /// <returns>
            /// A string representation of the record.
            /// </returns>
            ////////////////////////////////////////////////////////////////////////////
            public override string ToString()
            {
                // This shows the State of the stored caller arguments, which is the caller's own
                // state and not this record.
                return string.Format("[{0}]", Arguments.State);
            }

            private bool Equals([NotNull] DelegationRecord other)
            {
                // The client is compared by reference, matching the ownership test used during
                // undelegation.
                return Arguments.Equals(other.Arguments) && ReferenceEquals(DelegatingClient, other.DelegatingClient);
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }
    }
}
