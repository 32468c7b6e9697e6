using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// UA update context item.
    /// </summary>
    internal class UAUpdateContextItem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAUpdateContextItem([NotNull] UAClientMonitoredItemBase monitoredItem, UASubscriptionChange subscriptionChange)
        {
            MonitoredItem = monitoredItem;
            SubscriptionChange = subscriptionChange;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private readonly List<UACheckDataTypeOperation> _checkDataTypeOperations = new List<UACheckDataTypeOperation>();

        [NotNull]
        [ElementsNotNull]
        public IReadOnlyList<UACheckDataTypeOperation> CheckDataTypeOperations => _checkDataTypeOperations;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private readonly List<Exception> _exceptions = new List<Exception>();

        [NotNull]
        [ElementsNotNull]
        public IReadOnlyList<Exception> Exceptions => _exceptions;

        public bool HasExceptions => _exceptions.Count != 0;

        [NotNull]
        public UAClientMonitoredItemBase MonitoredItem { get; }

        /// <summary>
        /// Adds an exception.
        /// </summary>
        public void AddException([NotNull] Exception exception)
        {
            // See if this is going to be the first exception
            var wasHasExceptions = HasExceptions;
            _exceptions.Add(exception);
            // Only the first exception rewrites the pending change; later ones are just recorded,
            // so a Delete produced here is never turned into None.
            if (!wasHasExceptions)
            {
                // Prevent from the subscription change occur, and also prevent any other operations from being queued
                _checkDataTypeOperations.Clear();
                // Clearing both queues together with the AddOperation checks keeps a failed item
                // from running further operations.
                _resolveNodeDescriptorOperations.Clear();
                switch (SubscriptionChange)
                {
                    // A modified item may already be in the subscription, so its failure becomes a
                    // removal.
                    case UASubscriptionChange.ModifyItem:
                        // Maybe we already added the monitored item to the subscription; attempt to remove it
                        SubscriptionChange = UASubscriptionChange.DeleteItem;
                        break;
                    // A created item is not yet in the subscription, so its failure just drops the
                    // pending change.
                    case UASubscriptionChange.CreateItem:
                        // We did not add the monitored item to the subscription yet; just forget the adding
                        SubscriptionChange = UASubscriptionChange.None;
                        break;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private readonly List<UAResolveNodeDescriptorOperation> _resolveNodeDescriptorOperations = new List<UAResolveNodeDescriptorOperation>();

        [NotNull]
        [ElementsNotNull]
        public IReadOnlyList<UAResolveNodeDescriptorOperation> ResolveNodeDescriptorOperations => _resolveNodeDescriptorOperations;

        /// <summary>
        /// The requested subscription change.
        /// </summary>
        public UASubscriptionChange SubscriptionChange { get; private set; }

        /// <summary>
        /// Adds a CheckDataTypeOperation.
        /// </summary>
        public void AddOperation([NotNull] UACheckDataTypeOperation checkDataTypeOperation)
        {
            // Operations added after the first exception are silently ignored.
            if (_exceptions.Count == 0)
            {
                _checkDataTypeOperations.Add(checkDataTypeOperation);
            }
        }

        /// <summary>
        /// Adds a ResolveNodeDescriptorOperation.
        /// </summary>
        public void AddOperation([NotNull] UAResolveNodeDescriptorOperation resolveNodeDescriptorOperation)
        {
            if (_exceptions.Count == 0)
            {
                _resolveNodeDescriptorOperations.Add(resolveNodeDescriptorOperation);
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
