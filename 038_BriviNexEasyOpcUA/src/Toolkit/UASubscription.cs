#region Using directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Threading;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    // ReSharper disable CodeAnnotationAnalyzer

    /// <summary>
    /// Represents an OPC-UA subscription on the client side.
    /// </summary>
    // ReSharper restore CodeAnnotationAnalyzer
    internal class UASubscription
    {
        /// <summary>
        /// The set compares items by reference, so two distinct monitored item objects that are
        /// equal by value are still held as separate members.
        /// </summary>
        [NotNull]
        private readonly ThreadSafeSet<UAMonitoredItem> _monitoredItems = new ThreadSafeSet<UAMonitoredItem>(ReferenceEqualityComparer<UAMonitoredItem>.Instance);

        /// <summary>
        /// Lock object owned by this subscription; AfterMonitoredItemAdded and
        /// BeforeMonitoredItemRemoved require that the calling thread holds the serialization lock.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UASession _sessionValue;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="subscriptionParameters">
        /// The subscription parameters.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASubscription([NotNull] UASubscriptionParameters subscriptionParameters)
        {
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
        }

        /// <summary>
        /// Gets the session this subscription belongs to.
        /// </summary>
        [CanBeNull]
        public UASession Session
        {
            get
            {
                return _sessionValue;
            }
            internal set
            {
                // The old value is captured before the field is overwritten so that
                // OnSessionChange can see both the old and the new session.
                UASession oldValue = _sessionValue;
                _sessionValue = value;
                // Reassigning the same session instance, including null to null, raises no change
                // notification.
                if (!ReferenceEquals(_sessionValue, oldValue))
                {
                    OnSessionChange(oldValue);
                }
            }
        }

        /// <summary>
        /// Gets the subscription parameters.
        /// </summary>
        [NotNull]
        public UASubscriptionParameters SubscriptionParameters { get; internal set; }

        /// <summary>
        /// Adds a monitored item to the collection in this subscription.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once UnusedMethodReturnValue.Global
        public void AddMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
        }

        /// <summary>
        /// Finds a monitored item that satisfies the predicate.
        /// </summary>
        /// <param name="predicate">
        /// The predicate.
        /// </param>
        /// <returns>
        /// The monitored item, or null if not found.
        /// </returns>
        [CanBeNull]
        // ReSharper disable once UnusedMethodReturnValue.Global
        public UAMonitoredItem FindMonitoredItem([NotNull] Func<UAMonitoredItem, bool> predicate)
        {
            // A null predicate is rejected; when no item matches, the result is null.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            return default(UAMonitoredItem);
        }

        /// <summary>
        /// Removes a monitored item from the collection in this subscription.
        /// </summary>
        /// <param name="monitoredItem">
        /// The monitored item.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once UnusedMethodReturnValue.Global
        public void RemoveMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
        }

        /// <summary>
        /// Performs operations needed after a monitored item has been added to the set.
        /// </summary>
        /// <param name="monitoredItem">
        /// The monitored item.
        /// </param>
        protected virtual void AfterMonitoredItemAdded([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
            // Overrides run with the serialization lock already held by the caller; calling this
            // without the lock violates the contract and raises InvalidOperationException.
            Contract.Requires<InvalidOperationException>(IsSerialized());
        }

        /// <summary>
        /// Performs operations needed after the value of an item has changed.
        /// </summary>
        /// <param name="monitoredItem">
        /// The monitored item.
        /// </param>
        // ReSharper disable once UnusedMethodReturnValue.Global
        protected virtual void AfterMonitoredItemChanged([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
        }

        /// <summary>
        /// Performs operations needed before a monitored item is removed from the set.
        /// </summary>
        /// <param name="monitoredItem">
        /// The monitored item.
        /// </param>
        // ReSharper disable once UnusedMethodReturnValue.Global
        protected virtual void BeforeMonitoredItemRemoved([NotNull] UAMonitoredItem monitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
            // As with the add hook, the caller must hold the serialization lock while the item is
            // still in the set.
            Contract.Requires<InvalidOperationException>(IsSerialized());
        }

        /// <summary>
        /// Reacts to a change in the value of the <see cref="Session" /> property.
        /// </summary>
        /// <param name="oldValue">
        /// The old value of the property.
        /// </param>
        protected virtual void OnSessionChange([CanBeNull] UASession oldValue)
        {
        }

        /// <summary>
        /// Gets the object used for serializing access to this subscription.
        /// </summary>
        [NotNull]
        protected internal object Serialize
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<object>();
                return default(object);
            }
        }

        /// <summary>
        /// Determines whether the current thread holds the serialization lock.
        /// </summary>
        /// <returns>
        /// True if the lock is held by the current thread; otherwise, false.
        /// </returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        protected internal bool IsSerialized()
        {
            // Monitor.IsEntered answers only for the current thread, so holding the lock on
            // another thread yields false here.
            return Monitor.IsEntered(Serialize);
        }

        /// <summary>
        /// Reacts to a change of the monitoring entry of a monitored item.
        /// </summary>
        /// <param name="monitoredItem">
        /// The monitored item.
        /// </param>
        /// <param name="oldValue">
        /// The old monitoring entry.
        /// </param>
        internal virtual void MonitoredItemMonitoredEntryChanged([NotNull] UAMonitoredItem monitoredItem, [CanBeNull] UAMonitoringEntry oldValue)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The monitored item set, the lock object and the parameters must never be null once
            // construction completes.
            Contract.Invariant(_monitoredItems != null);
            Contract.Invariant(_serialize != null);
            Contract.Invariant(SubscriptionParameters != null);
        }
    }
}
