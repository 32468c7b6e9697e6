using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// One monitored item's pending change plus the operations and errors gathered while preparing
    /// it.
    /// </summary>
    internal class UAUpdateContextItem
    {
        public UAUpdateContextItem([NotNull] UAClientMonitoredItemBase monitoredItem, UASubscriptionChange subscriptionChange)
        {
            MonitoredItem = monitoredItem;
            SubscriptionChange = subscriptionChange;
        }

        [NotNull, ItemNotNull]
        public IReadOnlyList<UACheckDataTypeOperation> CheckDataTypeOperations => _checkDataTypeOperations;

        [NotNull, ItemNotNull]
        public IReadOnlyList<Exception> Exceptions => _exceptions;

        public bool HasExceptions => _exceptions.Count != 0;

        [NotNull]
        public UAClientMonitoredItemBase MonitoredItem { get; }

        [NotNull, ItemNotNull]
        public IReadOnlyList<UAResolveNodeDescriptorOperation> ResolveNodeDescriptorOperations => _resolveNodeDescriptorOperations;

        public UASubscriptionChange SubscriptionChange { get; private set; }

        /// <summary>
        /// On the first error the pending operations are dropped and the change is downgraded: a
        /// create becomes None because the item does not exist yet, and a modify becomes a delete
        /// so the existing item is removed. Later errors are only appended.
        /// </summary>
        public void AddException([NotNull] Exception exception)
        {
            // Remember whether we had any exceptions before.
            var hadExceptionsBefore = (_exceptions.Count != 0);

            // Add the exception to our list.
            _exceptions.Add(exception);

            // If we indeed transitioned from non-exceptional to exceptional...
            if (!hadExceptionsBefore)
            {
                // We will not be needing execution of any operations anymore.
                _checkDataTypeOperations.Clear();
                _resolveNodeDescriptorOperations.Clear();

                // If we were going to create a new monitored item...
                if (SubscriptionChange == UASubscriptionChange.CreateItem)
                {
                    // Since the monitored item is NOT there, we need to ensure the change is not going to happen.
                    SubscriptionChange = UASubscriptionChange.None;
                }
                else if (SubscriptionChange == UASubscriptionChange.ModifyItem)
                {
                    // Otherwise, since the monitored item is there, we need to ensure it will get removed.
                    SubscriptionChange = UASubscriptionChange.DeleteItem;
                }
            }
        }

        /// <summary>
        /// Once an error is recorded, new operations are ignored, since the item will not be
        /// created or modified.
        /// </summary>
        public void AddOperation([NotNull] UACheckDataTypeOperation checkDataTypeOperation)
        {
            if (_exceptions.Count == 0)
            {
                _checkDataTypeOperations.Add(checkDataTypeOperation);
            }
        }

        public void AddOperation([NotNull] UAResolveNodeDescriptorOperation resolveNodeDescriptorOperation)
        {
            if (_exceptions.Count == 0)
            {
                _resolveNodeDescriptorOperations.Add(resolveNodeDescriptorOperation);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private readonly List<UACheckDataTypeOperation> _checkDataTypeOperations = new List<UACheckDataTypeOperation>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private readonly List<Exception> _exceptions = new List<Exception>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private readonly List<UAResolveNodeDescriptorOperation> _resolveNodeDescriptorOperations = new List<UAResolveNodeDescriptorOperation>();

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once PublicMethodWithoutTestCoverage
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
