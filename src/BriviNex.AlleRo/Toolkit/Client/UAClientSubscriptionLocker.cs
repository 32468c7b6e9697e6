/*
 * Collects monitored-item changes for one client subscription while it is locked and applies them
 * to the SDK subscription in one batch when the lock is released. Connect, disconnect and
 * after-change calls either record the item in one of three pending sets (create, destroy, modify)
 * or, when no lock is held, apply that single change at once and trace a warning. Connect and
 * disconnect take the item out of the other pending sets, so the later call for an item decides
 * its fate. OnLastUnlock hands all three sets to TryManipulateSdkSubscription and then empties
 * them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua.Client;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    [InheritTesters(false)]
    internal class UAClientSubscriptionLocker : Locker
    {
        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        public UAClientSubscriptionLocker([NotNull] UAClientSubscriptionBase clientSubscription)
        {
            _clientSubscription = clientSubscription;
        }

        /// <summary>
        /// Items that carry a MonitoredItemException are ignored here; others are queued for
        /// modification, or applied immediately as the only item to modify when no lock is held.
        /// </summary>
        public void AfterMonitoredItemChanged([NotNull] Subscription sdkSubscription, [NotNull] UAClientMonitoredItem clientMonitoredItem)
        {
            if (clientMonitoredItem.MonitoredItemException is null)
            {
                if (IsLocked)
                {
                    // The pending sets compare items by reference, so two distinct item objects
                    // that are equal by value are tracked separately, while adding the same object
                    // twice keeps one entry.
                    _clientMonitoredItemsToModify.Add(clientMonitoredItem);
                }
                else
                {
                    UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                        "Warning: Possibly sub-optimal change to a monitored item, client subscription is not locked.");
                    UAClientMonitoredItem[] addedItemList = {clientMonitoredItem};
                    // The single item goes in the modify position; the destroy and create
                    // arguments are null.
                    _clientSubscription.ManipulateSdkSubscription(sdkSubscription, null, addedItemList, null);
                }
            }
        }

        public void ConnectMonitoredItem([NotNull] Subscription sdkSubscription, [NotNull] UAClientMonitoredItem clientMonitoredItem)
        {
            if (IsLocked)
            {
                // A disconnect followed by a connect under the same lock leaves the item only in
                // the create set, e.g. destroy {A} becomes create {A}.
                _clientMonitoredItemsToDestroy.Remove(clientMonitoredItem);
                _clientMonitoredItemsToModify.Remove(clientMonitoredItem);
                _clientMonitoredItemsToCreate.AddNew(clientMonitoredItem);
            }
            else
            {
                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                    "Warning: Possibly sub-optimal connection of a monitored item, client subscription is not locked.");
                UAClientMonitoredItem[] addedItemList = {clientMonitoredItem};
                _clientSubscription.ManipulateSdkSubscription(sdkSubscription, null, null, addedItemList);
            }
        }

        public void DisconnectMonitoredItem([NotNull] Subscription sdkSubscription, [NotNull] UAClientMonitoredItem clientMonitoredItem)
        {
            if (IsLocked)
            {
                // The reverse of ConnectMonitoredItem: a pending create or modify for the item is
                // dropped, so connect-then-disconnect under one lock ends with the item only in
                // the destroy set.
                _clientMonitoredItemsToCreate.Remove(clientMonitoredItem);
                _clientMonitoredItemsToModify.Remove(clientMonitoredItem);
                _clientMonitoredItemsToDestroy.AddNew(clientMonitoredItem);
            }
            else
            {
                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                    "Warning: Possibly sub-optimal disconnection of a monitored item, client subscription is not locked.");
                UAClientMonitoredItem[] removedItemList = {clientMonitoredItem};
                // The single item goes in the destroy position; the modify and create arguments
                // are null.
                _clientSubscription.ManipulateSdkSubscription(sdkSubscription, removedItemList, null, null);
            }
        }

        protected override void OnFirstLock()
        {
            base.OnFirstLock();
        }

        protected override void OnLastUnlock()
        {
            base.OnLastUnlock();
            // When nothing was queued during the locked period, no SDK call is made at all.
            if (_clientMonitoredItemsToDestroy.Count == 0 && _clientMonitoredItemsToModify.Count == 0 && _clientMonitoredItemsToCreate.Count == 0)
            {
                return;
            }
            try
            {
                // False means the SDK subscription no longer exists; the queued changes are then
                // dropped with only a warning.
                if (!_clientSubscription.TryManipulateSdkSubscription(_clientMonitoredItemsToDestroy, _clientMonitoredItemsToModify, _clientMonitoredItemsToCreate))
                {
                    UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                        "SDK subscription changes not applied, the SDK subscription is already gone.");
                }
            }
            finally
            {
                // Cleared in finally so the next locked period starts empty even if the SDK
                // manipulation throws.
                _clientMonitoredItemsToDestroy.Clear();
                _clientMonitoredItemsToModify.Clear();
                _clientMonitoredItemsToCreate.Clear();
            }
        }

        /// <summary>
        /// Target of every change this locker makes, whether immediate or batched.
        /// </summary>
        [NotNull]
        private readonly UAClientSubscriptionBase _clientSubscription;

        // We use this collection temporarily during locked state.
        [NotNull, ItemNotNull]
        private readonly HashSet<UAClientMonitoredItem> _clientMonitoredItemsToCreate =
            new HashSet<UAClientMonitoredItem>(BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<UAClientMonitoredItem>.Default);

        // We use this collection temporarily during locked state.
        [NotNull, ItemNotNull]
        private readonly HashSet<UAClientMonitoredItem> _clientMonitoredItemsToDestroy =
            new HashSet<UAClientMonitoredItem>(BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<UAClientMonitoredItem>.Default);

        // We use this collection temporarily during locked state.
        [NotNull, ItemNotNull]
        private readonly HashSet<UAClientMonitoredItem> _clientMonitoredItemsToModify =
            new HashSet<UAClientMonitoredItem>(BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<UAClientMonitoredItem>.Default);
    }
}
