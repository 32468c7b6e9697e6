/*
 * Collects the per-item subscription changes queued for one client session as UAUpdateContextItem
 * entries, then applies them to an SDK subscription in one pass. Items are processed in the order
 * Add received them. PerformChanges disconnects deleted items and connects created ones, and it
 * records each item's exceptions on its monitored item. It asks the client subscription to apply
 * SDK changes only when at least one item requested a change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Shims;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// UA update context.
    /// </summary>
    internal class UAUpdateContext
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAUpdateContext([NotNull] UAClientSession clientSession)
        {
            ClientSession = clientSession;
        }

        [NotNull]
        public UAClientSession ClientSession { get; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private readonly List<UAUpdateContextItem> _updateContextItemList = new List<UAUpdateContextItem>();

        [NotNull]
        [ElementsNotNull]
        public IReadOnlyList<UAUpdateContextItem> UpdateContextItemList => _updateContextItemList;

        public void Add([NotNull] UAUpdateContextItem contextItem)
        {
            _updateContextItemList.Add(contextItem);
        }

        /// <summary>
        /// Performs the requested changes.
        /// </summary>
        [CanBeNull]
        public Exception PerformChanges([NotNull] UAClientSubscriptionBase clientSubscription,
            [NotNull] SubscriptionShim sdkSubscription)
        {
            bool changes = false;

            foreach (var updateContextItem in UpdateContextItemList)
            {
                var clientMonitoredItem = updateContextItem.MonitoredItem;
                // ModifyItem touches nothing here but still counts as a change. None falls through
                // untouched, which is what AddException leaves behind for a failed create.
                switch (updateContextItem.SubscriptionChange)
                {
                    case UASubscriptionChange.DeleteItem:
                        clientMonitoredItem.Disconnect(sdkSubscription, true);
                        changes = true;
                        break;
                    case UASubscriptionChange.ModifyItem:
                        changes = true;
                        break;
                    case UASubscriptionChange.CreateItem:
                        clientMonitoredItem.Connect(sdkSubscription);
                        changes = true;
                        break;
                }

                // Written for every item, whatever its change, so any earlier exception on the
                // monitored item is replaced.
                clientMonitoredItem.MonitoredItemException = updateContextItem.Exceptions.NoneOrSingleOrAggregate();
            }

            // With no delete, modify or create among the items, the SDK subscription is left alone
            // and null is returned.
            if (!changes)
                return null;

            var exception = clientSubscription.ApplySdkSubscriptionChanges(sdkSubscription);
            return exception;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
