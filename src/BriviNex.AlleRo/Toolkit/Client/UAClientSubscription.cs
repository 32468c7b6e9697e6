/*
 * Connects a client subscription's monitored items to the underlying SDK subscription and passes
 * its notifications on to the owning client session. Adding, changing, connecting and
 * disconnecting an item happens only while a session exists, under the session's Serialize lock,
 * and is handed to Locker together with the SDK subscription from GetSdkSubscription. Data and
 * event notifications share one success flag, so subscription warnings are added again once output
 * recovers after a failure. The event path also tracks condition refresh start and end markers in
 * _inRefresh, which OnConnected clears.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using Opc.Ua;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

internal class UAClientSubscription : UAClientSubscriptionBase
{
    public UAClientSubscription([NotNull] UASubscriptionParameters subscriptionParameters)
        : base(Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)))
    {
    }

    /// <summary>
    /// Without a session the item is only recorded here; it is attached to the server later through
    /// ConnectMonitoredItem.
    /// </summary>
    protected override void AfterMonitoredItemAdded([NotNull] UAMonitoredItem monitoredItem)
    {
        base.AfterMonitoredItemAdded(monitoredItem);

        // If already connected, let us connect now.
        if (this.Session is not null)
        {
            this.ConnectMonitoredItem(monitoredItem);
        }
    }

    protected override void AfterMonitoredItemChanged([NotNull] UAMonitoredItem monitoredItem)
    {
        base.AfterMonitoredItemChanged(monitoredItem);

        if (this.Session is null)
        {
            return;
        }

        // The cast below expects every item of this subscription to be a UAClientMonitoredItem.
        lock (this.Session.Serialize)
        {
            Subscription? sdkSubscription = this.GetSdkSubscription();
            if (sdkSubscription is not null)
            {
                UAClientMonitoredItem clientMonitoredItem = (UAClientMonitoredItem)monitoredItem;
                this.Locker.AfterMonitoredItemChanged(sdkSubscription, clientMonitoredItem);
            }
        }
    }

    protected override void BeforeMonitoredItemRemoved([NotNull] UAMonitoredItem monitoredItem)
    {
        // Detach from the server first, while the base class still holds the item. Without a
        // session the item was never connected on the SDK level.
        if (this.Session is not null)
            this.DisconnectMonitoredItem(monitoredItem);
        base.BeforeMonitoredItemRemoved(monitoredItem);
    }

    /// <summary>
    /// Clears the refresh flag so that events after a new connection are not marked as part of a
    /// refresh whose end marker never arrived.
    /// </summary>
    protected override void OnConnected()
    {
        base.OnConnected();

        this._inRefresh = false;
    }

    #region ConnectMonitoredItem Method

    /// <summary>
    /// Expects Session to be set, because its Serialize object is locked before any other check.
    /// </summary>
    internal void ConnectMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
    {
        UAClientMonitoredItem clientMonitoredItem = (UAClientMonitoredItem)monitoredItem;

        lock (this.Session.Serialize)
        {
            // When the subscription itself has failed, the item gets that failure instead of being
            // created on the server.
            if (this.SubscriptionException is not null)
            {
                clientMonitoredItem.MonitoredItemException = this.SubscriptionException;
                return;
            }

            Subscription? sdkSubscription = this.GetSdkSubscription();
            if (sdkSubscription is not null)
            {
                this.Locker.ConnectMonitoredItem(sdkSubscription, clientMonitoredItem);
            }
        }
    }

    internal void DisconnectMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
    {
        lock (this.Session.Serialize)
        {
            Subscription? sdkSubscription = this.GetSdkSubscription();
            if (sdkSubscription is not null)
            {
                UAClientMonitoredItem clientMonitoredItem = (UAClientMonitoredItem)monitoredItem;
                this.Locker.DisconnectMonitoredItem(sdkSubscription, clientMonitoredItem);
            }
        }
    }

    #endregion

    #region Event Dispatching

    /// <summary>
    /// Forwards a data change to the client session, or drops it when the session is gone. Because
    /// _lastOutputSucceeded starts out false, the first successful notification also carries the
    /// subscription warnings.
    /// </summary>
    protected internal virtual void OnDataChangeNotification(
        [NotNull] UAClientMonitoredItem clientMonitoredItem,
        [CanBeNull] System.Exception? exception,
        [CanBeNull] UAAttributeData? attributeData,
        [CanBeNull, ItemNotNull] List<System.Exception>? warnings)
    {
        UAClientSession? clientSession = this.ClientSession;
        if (clientSession is null)
        {
            return;
        }

        // The flag is shared with OnEventNotification, so a failure on either path makes the next
        // success on either path repeat the warnings.
        bool succeeded = (exception is null);
        if (succeeded && !this._lastOutputSucceeded)
        {
            // Output recovered from exception - report the subscription warnings - but only if we are not already reporting warnings now
            (warnings ??= new List<System.Exception>()).AddRange(this.SubscriptionWarnings);
        }
        this._lastOutputSucceeded = succeeded;

        clientSession.OnDataChangeNotification(clientMonitoredItem, exception, attributeData, warnings);

    }

        /// <summary>
        /// Forwards an event to the client session and turns condition refresh marker events into
        /// flags instead of payloads.
        /// </summary>
        protected internal virtual void OnEventNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem,
            [CanBeNull] System.Exception? exception,
            [CanBeNull] UAEventData? eventData,
            [CanBeNull, ItemNotNull] List<System.Exception>? warnings)
        {
            UAClientSession? clientSession = this.ClientSession;
            if (clientSession is null)
            {
                return;
            }

            bool succeeded = (exception is null);
            if (succeeded && !this._lastOutputSucceeded)
            {
                // Output recovered from exception - report the subscription warnings - but only if we are not already reporting warnings now
                (warnings ??= new List<System.Exception>()).AddRange(this.SubscriptionWarnings);
            }
            this._lastOutputSucceeded = succeeded;

            // Handling RefreshStartEventType, RefreshEndEventType and RefreshRequiredEventType events.
            bool inRefreshChange = false;
            bool refreshStart = false;
            bool refreshEnd = false;
            if (eventData is not null)
            {
                // When the event type field cannot be read and the item refreshes conditions
                // automatically, the event is dropped.
                if (!eventData.TryGetFieldValue(UABaseEventObject.Operands.EventType, out UANodeId? eventType)
                    && clientMonitoredItem.MonitoringEntry.AutoConditionRefresh)
                {
                    return;
                }
                // A refresh-required event triggers a condition refresh over all client monitored
                // items of this subscription and is not forwarded itself.
                if (UANodeId.Match(eventType, UAObjectTypeIds.RefreshRequiredEventType))
                {
                    this.PerformConditionRefresh(this.GetClientMonitoredItemSet());
                    return;
                }
                if (UANodeId.Match(eventType, UAObjectTypeIds.RefreshStartEventType))
                {
                    this._inRefresh = true;
                    inRefreshChange = true;
                    refreshStart = true;
                    // Only the start flag reaches the session; the marker event's own data is
                    // dropped.
                    eventData = null;
                }
                else if (UANodeId.Match(eventType, UAObjectTypeIds.RefreshEndEventType))
                {
                    this._inRefresh = false;
                    inRefreshChange = true;
                    refreshEnd = true;
                    eventData = null;
                }
                else
                {
                    // Ordinary events that arrive between a start and an end marker are reported
                    // as part of the refresh.
                    inRefreshChange = this._inRefresh;
                }
            }

            // The end flag is passed before the start flag in this call.
            clientSession.OnEventNotification(clientMonitoredItem, exception, inRefreshChange, refreshEnd, refreshStart, eventData, warnings);
        }

        #endregion

    /// <summary>
    /// True between a refresh start marker and its end marker.
    /// </summary>
    private bool _inRefresh;
    /// <summary>
    /// Result of the most recent data or event output, used to detect recovery from a failure.
    /// </summary>
    private bool _lastOutputSucceeded;
}
