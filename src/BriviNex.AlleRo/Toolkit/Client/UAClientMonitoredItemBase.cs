/*
 * Wraps one OPC UA SDK MonitoredItem for a client subscription, tying it to its monitoring entry,
 * its owning subscription and a retriable error state. CreateAndAddToSdkSubscription records the
 * current ClientSubscription as InternalClientSubscription, copies the SDK subscription's default
 * item and configures it; Connect then adds that item to the SDK subscription, so Connect must
 * come after creation. SDK notifications pass through the engine's callback envelope into the
 * virtual OnSdkNotification. UpdateException turns the SDK item's status error into
 * MonitoredItemException, which in turn sets Operative. Disconnect removes and unhooks the SDK
 * item, and InternalClientSubscription is cleared either at once or later through
 * FinalizeInternalDisconnect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataAccess;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal class UAClientMonitoredItemBase : UAMonitoredItem
    {
        [CanBeNull]
        protected UAClientEngineEventSource EngineEventSource
        {
            // Null whenever the item has no internal subscription or session, so callers such as
            // OnDeleteError use null-conditional calls and skip raising events in that state.
            get { return InternalClientSession?.EngineEventSource; }
        }

        public UAClientMonitoredItemBase([NotNull] UAMonitoringEntry monitoringEntry)
        {
            _monitoringEntry = monitoringEntry;
            // This virtual call runs in the base constructor, before any derived constructor body,
            // so an override must not rely on fields a derived constructor sets.
            _monitoredItemState = CreateClientMonitoredItemState();
            _clientMonitoredItemParameters = UAClientMonitoredItemParameters.Default;
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAClientMonitoredItemParameters ClientMonitoredItemParameters
        {
            [Pure]
            get { return _clientMonitoredItemParameters; }
            // Null is rejected here, so the parameters are never null after construction.
            set { _clientMonitoredItemParameters = Check.PassThroughNonNull(value); }
        }

        [CanBeNull]
        public UAClientSubscription ClientSubscription
        {
            [Pure]
            get { return _clientSubscription; }
            private set
            {
                // Compares references; OnClientSubscriptionChange runs only on an actual change
                // and gets the previous value.
                UAClientSubscription oldValue = _clientSubscription;
                _clientSubscription = value;
                if (_clientSubscription != oldValue)
                    OnClientSubscriptionChange(oldValue);
            }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAMonitoringEntry MonitoringEntry
        {
            get { return _monitoringEntry; }
            set
            {
                // The change hook runs only when a different reference is assigned; by default it
                // informs the owning subscription.
                UAMonitoringEntry oldValue = _monitoringEntry;
                _monitoringEntry = value;
                if (_monitoringEntry != oldValue)
                    OnMonitoringEntryChange(oldValue);
            }
        }

        /// <summary>
        /// Also serves as the lock object in the MonitoredItemException setter.
        /// </summary>
        [NotNull]
        private readonly UAClientMonitoredItemState _monitoredItemState;

        /// <summary>
        /// Tracks whether MonitoredItemException is null; it is changed only through the Operative
        /// setter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _operative;

        [CanBeNull]
        public object SdkHandle
        {
            [Pure]
            get { return _sdkHandle; }
            set { _sdkHandle = value; }
        }

        public double SubscriptionPublishingInterval
        {
            [Pure]
            get { return _subscriptionPublishingInterval; }
            internal set { _subscriptionPublishingInterval = value; }
        }

        /// <inheritdoc cref="UAMonitoringEntry.ForceRetrial"/>
        public void ForceRetrial()
        {
            _monitoredItemState.ForceRetrial();
        }

        protected internal bool HasSdkMonitoredItem
        {
            [Pure]
            get { return SdkMonitoredItem != null; }
        }

        [CanBeNull]
        protected internal MonitoredItem SdkMonitoredItem
        {
            [Pure]
            get { return _sdkMonitoredItem; }
            private set { _sdkMonitoredItem = value; }
        }

        private MonitoredItem _sdkMonitoredItem;


        [ItemNotNull]
        [CanBeNull]
        protected internal OperationResult[] SelectClauseResultArray
        {
            [Pure]
            get { return _selectClauseResultArray; }
            // Accepts a null array but not an array containing null elements.
            set { _selectClauseResultArray = Check.PassThroughNullOrAllNonNull(value); }
        }


        [CanBeNull]
        public UAClientSession InternalClientSession
        {
            // Comes from InternalClientSubscription rather than ClientSubscription, so it stays
            // null until CreateAndAddToSdkSubscription runs and again after the internal
            // disconnect is finalized.
            get { return InternalClientSubscription?.InternalClientSession; }
        }

        /// <summary>
        /// Represents the subscription to which this monitored item is internally connected.
        /// </summary>
        [CanBeNull]
        protected UAClientSubscription InternalClientSubscription { get; private set; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAClientSubscription _clientSubscription;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private UAMonitoringEntry _monitoringEntry;

        [NotNull]
        private UAClientMonitoredItemParameters _clientMonitoredItemParameters;

        private object _sdkHandle;

        private double _subscriptionPublishingInterval;

        private NodeId _sdkNodeId;


        [CanBeNull, ItemNotNull]
        private OperationResult[] _selectClauseResultArray;


        #region Virtual methods

        [NotNull]
        protected virtual UAClientMonitoredItemState CreateClientMonitoredItemState()
        {
            // Overridable so derived items can supply their own retriable state.
            return new UAClientMonitoredItemState(this);
        }

        /// <summary>
        /// Creates a new SDK monitored item based on the given template and current configuration.
        /// </summary>
        /// <param name="sdkMonitoredItemTemplate">SDK Monitored Item used as template.</param>
        /// <returns>New SDK Monitored Item.</returns>
        [NotNull]
        protected virtual MonitoredItem NewSdkMonitoredItem([NotNull] MonitoredItem sdkMonitoredItemTemplate)
        {
            MonitoredItem sdkTempItemTemplate = null;
            // The constructor runs inside PerformSdkAction and writes into the captured local,
            // which is then returned.
            InternalClientSession.ClientEngine.PerformSdkAction(UASdkCallType.Object, "MonitoredItem..ctor",
                () => sdkTempItemTemplate =
                    new MonitoredItem(sdkMonitoredItemTemplate, false, false)
                );
            
            return sdkTempItemTemplate;
        }

        /// <summary>
        /// Called when the <see cref="ClientSubscription"/> property has changed.
        /// </summary>
        /// <param name="oldValue">The value of <see cref="ClientSubscription"/> before it has changed.</param>
        protected virtual void OnClientSubscriptionChange([CanBeNull] UAClientSubscription oldValue)
        {
        }

        /// <summary>
        /// Called when the <see cref="MonitoringEntry"/> property has changed.
        /// </summary>
        /// <param name="oldValue">The value of <see cref="MonitoringEntry"/> before it has changed.</param>
        protected virtual void OnMonitoringEntryChange([NotNull] UAMonitoringEntry oldValue)
        {
            // Only notifies when the item currently belongs to a client subscription.
            ClientSubscription?.MonitoredItemMonitoredEntryChanged(this, oldValue);
        }

        /// <summary>
        /// Called when the <see cref="MonitoredItemException" /> has changed.
        /// </summary>
        /// <param name="oldValue">The value of <see cref="MonitoredItemException" /> before it has changed.</param>
        protected virtual void OnMonitoredItemExceptionChange([CanBeNull] Exception oldValue)
        {
        }

        /// <summary>
        /// Called when the <see cref="Operative" /> property value has changed.
        /// </summary>
        /// <param name="oldValue">The value of <see cref="Operative" /> before it has changed.</param>
        protected virtual void OnOperativeChange(bool oldValue)
        {
        }


        /// <summary>
        /// Called from the SDK event handler, if set up.
        /// </summary>
        /// <param name="sdkMonitoredItem"></param>
        /// <param name="sdkMonitoredItemNotificationEventArgs"></param>
        protected virtual void OnSdkNotification(
            [NotNull] MonitoredItem sdkMonitoredItem,
            [NotNull] MonitoredItemNotificationEventArgs sdkMonitoredItemNotificationEventArgs)
        {
        }

        /// <summary>
        /// Called when the <see cref="Subscription"/> property has changed.
        /// </summary>
        /// <param name="oldValue">The value of <see cref="Subscription"/> before it has changed.</param>
        protected override void OnSubscriptionChange([CanBeNull] UASubscription oldValue)
        {
            base.OnSubscriptionChange(oldValue);
            // Keeps ClientSubscription in step with the base Subscription; a null subscription
            // gives null, but a subscription that is not a UAClientSubscription makes the cast
            // throw.
            ClientSubscription = (UAClientSubscription) Subscription;
        }

        protected virtual void SetupSdkMonitoredItem(
            [NotNull] UAClientSession clientSession,
            [NotNull] MonitoredItem sdkMonitoredItem,
            [NotNull] UAUpdateContextItem updateContextItem)
        {
            // Falls back to NodeId.Null when the monitoring entry has not yet produced an SDK node
            // ID.
            sdkMonitoredItem.StartNodeId = SdkNodeId ?? NodeId.Null;
            MonitoringEntry.SetupSdkMonitoredItem(this, clientSession, updateContextItem, sdkMonitoredItem);
            // The monitoring entry configures the item first, then the handle is overwritten with
            // SdkHandle and the notification handler is attached; DestroySdkMonitoredItem removes
            // this same handler.
            sdkMonitoredItem.Handle = SdkHandle;
            sdkMonitoredItem.AddInternalNotification(MonitoredItem_Notification);
        }

        #endregion

        #region Protected and internal properties

        [CanBeNull]
        protected internal Exception MonitoredItemException
        {
            [Pure]
            get { return _monitoredItemState.Exception; }
            set
            {
                // The lock keeps the exception swap and the Operative update together, so a
                // concurrent setter cannot leave them out of step.
                lock (_monitoredItemState)
                {
                    Exception oldValue = _monitoredItemState.Exception;
                    _monitoredItemState.Exception = value;
                    if (_monitoredItemState.Exception != oldValue)
                        OnMonitoredItemExceptionChange(oldValue);

                    // Setting an exception makes the item not operative and setting null makes it
                    // operative; for example, assigning a service exception to an operative item
                    // flips Operative from true to false and calls OnOperativeChange(true).
                    Operative = value == null;
                }
            }
        }

        protected internal bool Operative
        {
            [Pure]
            get { return _operative; }
            set
            {
                bool oldValue = _operative;
                // OnOperativeChange runs only when the value flips, not on repeated assignments of
                // the same value.
                if (value != oldValue)
                {
                    _operative = value;
                    OnOperativeChange(oldValue);
                }
            }
        }

        /// <summary>
        /// Monitored item's SDK Node ID, determined from the monitoring entry.
        /// </summary>
        [CanBeNull]
        protected internal NodeId SdkNodeId
        {
            [Pure]
            get { return _sdkNodeId; }
            set { _sdkNodeId = value; }
        }

        #endregion

        internal void CreateAndAddToSdkSubscription(
            [NotNull] UAClientSession clientSession,
            [NotNull] Subscription sdkSubscription,
            [NotNull] UAUpdateContextItem updateContextItem)
        {
            // Recorded before the SDK item is created because NewSdkMonitoredItem and Connect
            // reach the engine through InternalClientSession, which depends on this property.
            InternalClientSubscription = ClientSubscription;

            MonitoredItem sdkMonitoredItemTemplate = sdkSubscription.DefaultItem;
            MonitoredItem sdkMonitoredItem = CreateSdkMonitoredItem(sdkMonitoredItemTemplate, clientSession, updateContextItem);

            // Stored only after the item is fully configured, so HasSdkMonitoredItem turns true
            // with a ready item.
            SdkMonitoredItem = sdkMonitoredItem;
        }

        internal void Connect([NotNull] Subscription sdkSubscription)
        {
            // Adds whatever SdkMonitoredItem holds, so CreateAndAddToSdkSubscription must have run
            // first.
            InternalClientSession.ClientEngine.PerformSdkAction(UASdkCallType.Object, "Subscription.AddItem", () =>
                sdkSubscription.AddItem(SdkMonitoredItem));
        }

        [NotNull]
        private MonitoredItem CreateSdkMonitoredItem(
            [NotNull] MonitoredItem sdkMonitoredItemTemplate,
            [NotNull] UAClientSession clientSession,
            [NotNull] UAUpdateContextItem updateContextItem)
        {
            MonitoredItem sdkMonitoredItem = NewSdkMonitoredItem(sdkMonitoredItemTemplate);
            SetupSdkMonitoredItem(clientSession, sdkMonitoredItem, updateContextItem);

            return sdkMonitoredItem;
        }

        internal void Disconnect([CanBeNull] Subscription sdkSubscription, bool affectSdkMonitoredItem)
        {
            // With affectSdkMonitoredItem true the SDK item is removed and unhooked, and
            // InternalClientSubscription stays until FinalizeInternalDisconnect is called; with
            // false the SDK item is just dropped and the internal subscription is cleared at once.
            InternalDisconnect(sdkSubscription, affectSdkMonitoredItem);
        }

        private void DestroySdkMonitoredItem([NotNull] MonitoredItem sdkMonitoredItem)
        {
            sdkMonitoredItem.RemoveInternalNotification(MonitoredItem_Notification);
        }

        internal virtual void ExceptionApplyingChanges([NotNull] UAClientSubscriptionBase clientSubscription, [CanBeNull] Exception subscriptionException)
        {
            // Only a non-null subscription exception is copied; a null one leaves the item's own
            // exception unchanged.
            if (subscriptionException != null)
                MonitoredItemException = subscriptionException;
        }

        internal virtual void SubscriptionExceptionChanged([NotNull] UAClientSubscriptionBase clientSubscription, [CanBeNull] Exception oldValue)
        {
            Exception subscriptionException = clientSubscription.SubscriptionException;
            // Same rule as above: the subscription clearing its exception does not clear the
            // item's exception.
            if (subscriptionException != null)
                MonitoredItemException = subscriptionException;
        }

        internal void FinalizeInternalDisconnect()
        {
            InternalClientSubscription = null;
        }

        private void InternalDisconnect([CanBeNull] Subscription sdkSubscription, bool affectSdkMonitoredItem)
        {
            MonitoredItem sdkMonitoredItem = SdkMonitoredItem;
            // Cleared in every case, so HasSdkMonitoredItem is false after any disconnect.
            SdkMonitoredItem = null;
            if (affectSdkMonitoredItem && (sdkMonitoredItem != null))
                RemoveFromSdkSubscriptionAndDestroy(sdkSubscription, sdkMonitoredItem);

            if (!affectSdkMonitoredItem)
            {
                FinalizeInternalDisconnect();
            }
        }

        private void MonitoredItem_Notification(
            [NotNull] MonitoredItem sdkMonitoredItem,
            [NotNull] MonitoredItemNotificationEventArgs sdkMonitoredItemNotificationEventArgs)
        {
            // If the session or engine is already gone, the notification is dropped without
            // reaching OnSdkNotification.
            InternalClientSession?.ClientEngine?.SdkCallbackEnvelope("MonitoredItem.Notification",
                $"DisplayName = \"{sdkMonitoredItem.DisplayName}\"", () =>
                {
                    OnSdkNotification(sdkMonitoredItem, sdkMonitoredItemNotificationEventArgs);
                });
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void RemoveFromSdkSubscriptionAndDestroy([NotNull] Subscription sdkSubscription, [NotNull] MonitoredItem sdkMonitoredItem)
        {
            // The item leaves the SDK subscription before its notification handler is removed.
            InternalClientSession.ClientEngine.PerformSdkAction(UASdkCallType.Object, "Subscription.RemoveItem",
                () => sdkSubscription.RemoveItem(sdkMonitoredItem));
            DestroySdkMonitoredItem(sdkMonitoredItem);
        }

        internal void Reconnector()
        {
            // Asks the retriable state whether a retry is due now; its delay comes from
            // ClientMonitoredItemParameters.RetrialDelay.
            if (_monitoredItemState.NeedsReconnectNow())
            {
                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "UAClientMonitoredItem \"{0}\" will reconnect now", MonitoringEntry.NodeDescriptor);
                // When subscription was never added to session, ClientSubscription.Session will be null.
                if (ClientSubscription.Session != null)
                    ClientSubscription.ConnectMonitoredItem(this);
            }
        }

        /// <summary>
        /// Refreshes the monitored item.
        /// </summary>
        /// <param name="updateContext"></param>
        internal void Refresh([NotNull] UAUpdateContext updateContext)
        {
            // A ModifyItem entry is added to the context before the monitoring entry updates the
            // SDK item, so the update is recorded against this item.
            var updateContextItem = new UAUpdateContextItem(this, UASubscriptionChange.ModifyItem);
            updateContext.Add(updateContextItem);
            MonitoringEntry.UpdateSdkMonitoredItem(this, updateContext.ClientSession, updateContextItem, SdkMonitoredItem);
        }

        internal void ResetAttributesModified()
        {
            // Does nothing while no SDK item exists.
            if (SdkMonitoredItem == null)
                return;
            SdkMonitoredItem.SetInternalAttributesModified(false);
        }

        internal void UpdateException([NotNull] UAClientEngine clientEngine)
        {
            if (SdkMonitoredItem == null)
            {
                // Without an SDK item there is no status to report, so the exception is cleared,
                // which also makes the item operative.
                MonitoredItemException = null;
                return;
            }

            var monitoredItemStatus = SdkMonitoredItem.Status;
            var serviceResult = monitoredItemStatus.Error;
            // No service error means a null exception, which later marks the item operative.
            var exception = serviceResult == null ? null : clientEngine.CreateServiceException(serviceResult);
            if (exception != null)
            {
                // The stack trace is taken from the current Environment.StackTrace, cut by
                // SubstringFromOccurrence at the second NewLine.
                exception.SetStackTrace(System.Environment.StackTrace.SubstringFromOccurrence(System.Environment.NewLine, 2, StringComparison.Ordinal));

                var details = new List<string>();
                // Only for BadAttributeIdInvalid are the node and attribute added, joined as "Node
                // Id: …; Attribute Id: …".
                if (serviceResult.StatusCode == StatusCodes.BadAttributeIdInvalid)
                {
                    details.Add($"Node Id: {monitoredItemStatus.NodeId}");
                    details.Add($"Attribute Id: {monitoredItemStatus.AttributeId}");
                }
                if (details.Count > 0)
                    exception.AddDetail(string.Join("; ", details));

                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "Monitored item's service exception for \"{0}\" will be: {1}", MonitoringEntry.NodeDescriptor, exception.GetMessageBrief());
            }
            MonitoredItemException = exception;
        }

        protected internal virtual void OnDeleteError(uint monitoredItemId, StatusCode sdkResult)
        {
            uint statusCodeNumber = sdkResult.Code;
            string endpointUrl = InternalClientSession.EndpointDescriptor.UrlString;
            string nodeDescriptorString = MonitoringEntry.NodeDescriptor.ArgumentString;
            // The counter is kept per session and per status code; the event is raised only when
            // the count is at most one, so a third delete failure with the same code gives 3 and
            // is not reported.
            int errorCount = InternalClientSession.Counters.Increment("MonitoredItemDeleteError", statusCodeNumber);
            if (errorCount <= 1)
                EngineEventSource?.MonitoredItemDeleteError(endpointUrl, statusCodeNumber, monitoredItemId, nodeDescriptorString, sdkResult.ToString() ?? "");
        }
    }
}
