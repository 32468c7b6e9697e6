using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.SingleComponent;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Represents a client subscription that connects its monitored items on the SDK level and
    /// passes their notifications to the client session.
    /// </summary>
    internal class UAClientSubscription : UAClientSubscriptionBase
    {
        /// <summary />
        public UAClientSubscription(
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(Check.PassThroughNonNull(subscriptionParameters))
        {
        }

        /// <summary />
        protected override void AfterMonitoredItemAdded([NotNull] UAMonitoredItem monitoredItem)
        {
            // Call base.
            base.AfterMonitoredItemAdded(monitoredItem);

            // With no session yet, the item is only recorded; it gets connected on the SDK level
            // later, when the subscription connects.
            if (Session != null)
            {
                // Connect the item on the SDK level.
                ConnectMonitoredItem(monitoredItem);
            }
        }

        /// <summary />
        protected override void AfterMonitoredItemChanged([NotNull] UAMonitoredItem monitoredItem)
        {
            // Call base.
            base.AfterMonitoredItemChanged(monitoredItem);

            // Check whether we are connected...
            if (Session == null)
                return;

            // Locking the session's Serialize object keeps SDK subscription changes in order with
            // connects, disconnects and session state changes.
            lock (Session.Serialize)
            {
                // A null SDK subscription means nothing exists yet on the SDK level, so there is
                // nothing to update.
                var sdkSubscription = GetSdkSubscription();
                if (sdkSubscription != null)
                {
                    var clientMonitoredItem = (UAClientMonitoredItem) monitoredItem;
                    Locker.AfterMonitoredItemChanged(sdkSubscription, clientMonitoredItem);
                }
            }
        }

        /// <summary />
        protected override void BeforeMonitoredItemRemoved([NotNull] UAMonitoredItem monitoredItem)
        {
            // Disconnect the item on the SDK level.
            if (Session != null)
                DisconnectMonitoredItem(monitoredItem);

            // Call base. This needs to be done after disconnecting the item, because it may dispose it.
            base.BeforeMonitoredItemRemoved(monitoredItem);
        }

        /// <summary />
        protected override void OnConnected()
        {
            // Call base.
            base.OnConnected();

            // Reset the refresh-in-progress flag.
            _inRefresh = false;
        }

        /// <summary />
        internal void ConnectMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
        {
            // In this scope, we are worried only about "our" responsibilities of this versatile class:
            // performing the operations in the right order...

            var clientMonitoredItem = (UAClientMonitoredItem) monitoredItem;

            // The entire straightforward connecting process needs to be locked.
            lock (Session.Serialize)
            {
                // Check whether we have an exception...
                if (SubscriptionException != null)
                {
                    // A subscription failure is passed on to the item instead of attempting an SDK
                    // connection that cannot succeed.
                    clientMonitoredItem.MonitoredItemException = SubscriptionException;
                    return;
                }

                var sdkSubscription = GetSdkSubscription();
                if (sdkSubscription != null)
                {
                    Locker.ConnectMonitoredItem(sdkSubscription, clientMonitoredItem);
                }
            }
        }

        /// <summary />
        internal void DisconnectMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
        {
            // In this scope, we are worried only about "our" responsibilities of this versatile class:
            // performing the operations in the right order...

            // The entire straightforward disconnecting process needs to be locked.
            lock (Session.Serialize)
            {
                // Without an SDK subscription the item was never connected on the SDK level, so
                // nothing is undone.
                var sdkSubscription = GetSdkSubscription();
                if (sdkSubscription != null)
                {
                    var clientMonitoredItem = (UAClientMonitoredItem) monitoredItem;
                    Locker.DisconnectMonitoredItem(sdkSubscription, clientMonitoredItem);
                }
            }
        }

        // -----------

        // Monitoring

        /// <summary />
        protected internal virtual void OnDataChangeNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem,
            [CanBeNull] Exception exception,
            [CanBeNull] UAAttributeData attributeData,
            [CanBeNull] [ElementsNotNull] List<Exception> warnings)
        {
            // Check preconditions.
            var clientSession = ClientSession;
            // A subscription not attached to a client session drops its notifications.
            if (clientSession == null)
                return;

            // When this is a successful notification after something bad happened,
            // we may need to indicate that (e.g. we were disconnected after BadSessionIdInvalid).
            var outputSucceeded = exception == null;
            // Subscription warnings are added only on the first success after a failure; repeated
            // successes do not add them again.
            if (outputSucceeded && !_lastOutputSucceeded)
            {
                // Warnings is annotated as nullable, so a list is created when none was passed.
                (warnings ??= new List<Exception>()).AddRange(SubscriptionWarnings);
            }
            // Data and event notifications share this flag, so a failure in either kind triggers
            // the warnings on the next success of either kind.
            _lastOutputSucceeded = outputSucceeded;

            // Invoke output on the custom session.
            clientSession.OnDataChangeNotification(clientMonitoredItem, exception, attributeData, warnings);
        }

        /// <summary />
        protected internal virtual void OnEventNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem,
            [CanBeNull] Exception exception,
            [CanBeNull] UAEventData eventData,
            [CanBeNull] [ElementsNotNull] List<Exception> warnings)
        {
            // Check preconditions.
            var clientSession = ClientSession;
            if (clientSession == null)
                return;

            // When this is a successful notification after something bad happened,
            // we may need to indicate that (e.g. we were disconnected after BadSessionIdInvalid).
            var outputSucceeded = exception == null;
            if (outputSucceeded && !_lastOutputSucceeded)
            {
                (warnings ??= new List<Exception>()).AddRange(SubscriptionWarnings);
            }
            _lastOutputSucceeded = outputSucceeded;

            // Handle refreshes.
            bool refreshStart = false;
            bool refreshEnd = false;
            bool inRefresh = false;
            // Notifications without event data, such as error notifications, skip refresh tracking
            // and go out with all refresh flags false.
            if (eventData != null)
            {
                UANodeId eventType;
                if (
                    !eventData.TryGetFieldValue(UABaseEventObject.Operands.EventType, out eventType) &&
                    clientMonitoredItem.MonitoringEntry.AutoConditionRefresh
                )
                {
                    // The monitored item is supposed to be an alarm view of a condition type.
                    // There is no data; we will not output anything.
                    return;
                }
                // A RefreshRequired event is consumed here and replaced by a condition refresh
                // over the whole item set.
                if (UANodeId.Match(eventType, UAObjectTypeIds.RefreshRequiredEventType))
                {
                    // Invoke the refresh; this will effectively cause an output of events from all items in the set.
                    PerformConditionRefresh(GetClientMonitoredItemSet());
                    return; // Do not output this event.
                }
                if (UANodeId.Match(eventType, UAObjectTypeIds.RefreshStartEventType))
                {
                    // The field persists the refresh state between notifications; the local flags
                    // describe only this notification.
                    _inRefresh = true;
                    refreshStart = true;
                    inRefresh = true;
                    // The start and end markers are reported through the flags alone, with no
                    // event payload.
                    eventData = null; // Do not output this event.
                }
                else if (UANodeId.Match(eventType, UAObjectTypeIds.RefreshEndEventType))
                {
                    _inRefresh = false;
                    refreshEnd = true;
                    inRefresh = true;
                    eventData = null; // Do not output this event.
                }
                else
                {
                    // Ordinary events are tagged as part of a refresh while a start has been seen
                    // without its end.
                    inRefresh = _inRefresh;
                }
            }

            // Invoke output on the custom session.
            clientSession.OnEventNotification(clientMonitoredItem, exception, inRefresh, refreshEnd, refreshStart,
                eventData, warnings);
        }

        /// <summary>
        /// Cleared in OnConnected, so a refresh interrupted by a reconnect does not leave later
        /// events tagged as refresh events.
        /// </summary>
        private bool _inRefresh;

        private bool _lastOutputSucceeded;
    } // UAClientSubscription
} // BriviNex.EasyOpc.UA.Toolkit.ClientServer
