using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Collects per-item changes for one session, then applies them to an SDK subscription in one
    /// pass.
    /// </summary>
    internal class UAUpdateContext
    {
        public UAUpdateContext([NotNull] UAClientSession clientSession)
        {
            ClientSession = clientSession;
        }

        [NotNull]
        public UAClientSession ClientSession { get; }

        [NotNull, ItemNotNull]
        public IReadOnlyList<UAUpdateContextItem> UpdateContextItemList => _updateContextItemList;

        public void Add([NotNull] UAUpdateContextItem contextItem)
        {
            _updateContextItemList.Add(contextItem);
        }

        /// <summary>
        /// Perform the modifications on the SDK subscription indicated by each monitored item in this instance.
        /// </summary>
        /// <returns>
        /// <para>Exception occurred in the last operation. If no exception occurs, null is returned.</para>
        /// <para>This exception is used as an "overall result" of the operation and is not added to the list of exceptions
        /// indicated by the monitored item.</para>
        /// </returns>
        [CanBeNull]
        public Exception? PerformChanges([NotNull] UAClientSubscriptionBase clientSubscription, [NotNull] Subscription sdkSubscription)
        {
            var anyChange = false;
            foreach (UAUpdateContextItem updateContextItem in UpdateContextItemList)
            {
                // Get the monitored item.
                UAClientMonitoredItemBase monitoredItem = updateContextItem.MonitoredItem;

                // Apply the necessary change to the corresponding SDK subscription's monitored item.
                switch (updateContextItem.SubscriptionChange)
                {
                    case UASubscriptionChange.DeleteItem:
                        // For create and delete, the item is attached to or detached from the SDK
                        // subscription here; a modify needs no per-item call but still makes the
                        // subscription apply its changes.
                        monitoredItem.Disconnect(sdkSubscription, true);
                        anyChange = true;
                        break;
                    case UASubscriptionChange.ModifyItem:
                        anyChange = true;
                        break;
                    case UASubscriptionChange.CreateItem:
                        monitoredItem.Connect(sdkSubscription);
                        anyChange = true;
                        break;
                    case UASubscriptionChange.None:
                        break;
                }
                // Every item's exception is replaced, even for None, so an item whose update
                // failed ends up carrying the collected errors, and one without errors is cleared.
                monitoredItem.MonitoredItemException = ExceptionUtilities.NoneOrSingleOrAggregate(updateContextItem.Exceptions);
            }

            // When no item changed, nothing is sent and null means success.
            return anyChange ? clientSubscription.ApplySdkSubscriptionChanges(sdkSubscription) : null;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private readonly List<UAUpdateContextItem> _updateContextItemList = new List<UAUpdateContextItem>();

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once PublicMethodWithoutTestCoverage
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
