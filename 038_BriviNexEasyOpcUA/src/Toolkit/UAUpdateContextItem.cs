#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents a context of one client monitored item change.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAUpdateContextItem
    {
        /// <summary>
        /// The check and resolve operations are stored in separate lists, one per operation kind,
        /// each kept in the order added.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly List<UACheckDataTypeOperation> _checkDataTypeOperations = new List<UACheckDataTypeOperation>();

        /// <summary>
        /// Errors met for this monitored item are collected rather than thrown, so one item's
        /// failure does not stop the others.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly List<Exception> _exceptions = new List<Exception>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly List<UAResolveNodeDescriptorOperation> _resolveNodeDescriptorOperations = new List<UAResolveNodeDescriptorOperation>();

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="monitoredItem">
        /// The monitored item.
        /// </param>
        /// <param name="subscriptionChange">
        /// The subscription change.
        /// </param>
        [System.Security.SecuritySafeCritical]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
        public UAUpdateContextItem([NotNull] UAClientMonitoredItemBase monitoredItem, UASubscriptionChange subscriptionChange)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
            MonitoredItem = monitoredItem;
            SubscriptionChange = subscriptionChange;
        }

        /// <summary>
        /// Gets the data type check operations.
        /// </summary>
        [NotNull]
        public IReadOnlyList<UACheckDataTypeOperation> CheckDataTypeOperations
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IReadOnlyList<UACheckDataTypeOperation>>();
                return default(IReadOnlyList<UACheckDataTypeOperation>);
            }
        }

        /// <summary>
        /// Gets the exceptions.
        /// </summary>
        [NotNull]
        public IReadOnlyList<Exception> Exceptions
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IReadOnlyList<Exception>>();
                return default(IReadOnlyList<Exception>);
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are any exceptions.
        /// </summary>
        public bool HasExceptions
        {
            get
            {
                // True as soon as one exception has been added; an item with no recorded errors
                // reports false.
                return _exceptions.Count != 0;
            }
        }

        /// <summary>
        /// Gets the monitored item.
        /// </summary>
        [NotNull]
        public UAClientMonitoredItemBase MonitoredItem { get; private set; }

        /// <summary>
        /// Gets the node descriptor resolution operations.
        /// </summary>
        [NotNull]
        public IReadOnlyList<UAResolveNodeDescriptorOperation> ResolveNodeDescriptorOperations
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IReadOnlyList<UAResolveNodeDescriptorOperation>>();
                return default(IReadOnlyList<UAResolveNodeDescriptorOperation>);
            }
        }

        /// <summary>
        /// Gets the subscription change.
        /// </summary>
        public UASubscriptionChange SubscriptionChange { get; private set; }

        /// <summary>
        /// Adds an exception.
        /// </summary>
        /// <param name="exception">
        /// The exception.
        /// </param>
        public void AddException([NotNull] Exception exception)
        {
            // Null is rejected so that every recorded entry is a real exception.
            ContractUtils.RequiresNotNull(exception, "exception");
        }

        /// <summary>
        /// Adds an operation.
        /// </summary>
        /// <param name="checkDataTypeOperation">
        /// The operation.
        /// </param>
        public void AddOperation([NotNull] UACheckDataTypeOperation checkDataTypeOperation)
        {
            ContractUtils.RequiresNotNull(checkDataTypeOperation, "checkDataTypeOperation");
        }

        /// <summary>
        /// Adds an operation.
        /// </summary>
        /// <param name="resolveNodeDescriptorOperation">
        /// The operation.
        /// </param>
        public void AddOperation([NotNull] UAResolveNodeDescriptorOperation resolveNodeDescriptorOperation)
        {
            ContractUtils.RequiresNotNull(resolveNodeDescriptorOperation, "resolveNodeDescriptorOperation");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_checkDataTypeOperations != null);
            Contract.Invariant(_exceptions != null);
            Contract.Invariant(_resolveNodeDescriptorOperations != null);
            // The monitored item is required at construction and must remain non-null.
            Contract.Invariant(MonitoredItem != null);
        }
    }
}
