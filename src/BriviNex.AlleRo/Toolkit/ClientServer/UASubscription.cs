using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Represents a generic OPC-UA read subscription.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class UASubscription
{
    /// <summary>
    /// Represents a property backing variable for <see cref="Session"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private UASession _sessionValue;

    /// <summary>
    /// Represents a property backing variable for <see cref="SubscriptionParameters"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UASubscriptionParameters _subscriptionParameters;

    /// <summary>
    /// Represents a set of monitored items in this subscription.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private readonly ThreadSafeSet<UAMonitoredItem> _monitoredItems = new(ReferenceEqualityComparer<UAMonitoredItem>.Default);

    /// <summary>
    /// The object used for the <see cref="Serialize"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscription"/> class.
    /// </summary>
    /// <param name="subscriptionParameters">
    /// The parameters used when creating the OPC-UA subscription.
    /// The object is not explicitly localized. When the parameters are needed,
    /// they are passed to the associated operation.
    /// </param>
    public UASubscription([NotNull] UASubscriptionParameters subscriptionParameters)
    {
        Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
        _subscriptionParameters = subscriptionParameters;
    }

    /// <summary>
    /// Gets the number of monitored items in this subscription.
    /// </summary>
    public int MonitoredItemCount
    {
        get
        {
            // The count is read under the same lock used by add and remove, so it never reflects a
            // half-finished membership change.
            lock (Serialize)
                return _monitoredItems.Count;
        }
    }

    /// <summary>
    /// Gets the OPC-UA session where this subscription resides.
    /// </summary>
    [CanBeNull]
    public UASession Session
    {
        get { return _sessionValue; }

        // Please note that for synchronization reasons, this cannot be called directly from the application.
        // UASession.AddSubscription and UASession.RemoveSubscription should be used instead.
        internal set
        {
            // Only UASession.AddSubscription and RemoveSubscription set this, under the session
            // lock, which keeps it consistent with the session's subscription set.
            var oldValue = _sessionValue;
            _sessionValue = value;
            // The change hook fires only when the session reference actually differs.
            if (_sessionValue != oldValue)
                OnSessionChange(oldValue);
        }
    }

    /// <summary>
    /// Gets or sets the parameters used when creating the OPC-UA subscription.
    /// </summary>
    [NotNull]
    public UASubscriptionParameters SubscriptionParameters
    {
        get
        {
            return _subscriptionParameters;
        }
        // Null is rejected here as well, keeping the NotNull contract the getter promises.
        internal set { _subscriptionParameters = Check.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Adds the specified monitored item to this subscription.
    /// </summary>
    /// <param name="monitoredItem">The monitored item to be added.</param>
    public void AddMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
    {
        Always.RequiresNotNull(monitoredItem, nameof(monitoredItem));
        lock (Serialize)
        {
            // A monitored item belongs to at most one subscription; checking under the lock keeps
            // the item set and the Subscription back-reference in agreement.
            if (monitoredItem.Subscription is not null)
                throw new ArgumentException("Cannot add OPC-UA monitored item that is already in some subscription.",
                    nameof(monitoredItem)).SetErrorId("BriviNex.{3970CD08}");

            // Set membership and the back-reference are both done before the hook, and the hook
            // runs while the lock is held, which its IsSerialized assertion relies on.
            _monitoredItems.AddNew(monitoredItem);
            monitoredItem.Subscription = this;
            AfterMonitoredItemAdded(monitoredItem);
        }
    }

    /// <summary>
    /// Returns a monitored item in this subscription, for which the predicate function returns <c>true</c>.
    /// </summary>
    /// <param name="predicate">The predicate function.</param>
    /// <returns>The monitored item, or <c>null</c> if no monitored item was found for which the predicate function returns <c>true</c>.</returns> 
    /// <remarks>The monitored items are enumerated in unspecified order.</remarks>
    [CanBeNull]
    public UAMonitoredItem FindMonitoredItem([NotNull] Func<UAMonitoredItem, bool> predicate)
    {
        Always.RequiresNotNull(predicate, nameof(predicate));
        // The predicate runs on a snapshot copy outside the lock; changes made concurrently may
        // not be seen.
        return _monitoredItems.ToArray().FirstOrDefault(predicate);
    }

    /// <summary>
    /// Removes the specified monitored item from this subscription.
    /// </summary>
    /// <param name="monitoredItem">The monitored item to be removed.</param>
    public void RemoveMonitoredItem([NotNull] UAMonitoredItem monitoredItem)
    {
        Always.RequiresNotNull(monitoredItem, nameof(monitoredItem));
        lock (Serialize)
        {
            if (monitoredItem.Subscription != this)
                throw new ArgumentException("Cannot remove OPC-UA monitored item that is not in this subscription.",
                    nameof(monitoredItem)).SetErrorId("BriviNex.{0E1DC74B}");

            try
            {
                // The removal in the finally block always runs, so an exception from the hook
                // still detaches the item before it propagates.
                BeforeMonitoredItemRemoved(monitoredItem);
            }
            finally
            {
                _monitoredItems.RemoveExisting(monitoredItem);
                monitoredItem.Subscription = null;
            }
        }
    }

    /// <summary>
    /// Gets a collection containing all monitored items of this subscription.
    /// </summary>
    [NotNull, ItemNotNull]
    protected ReadOnlyCollection<TMonitoredItem> GetMonitoredItemSet<TMonitoredItem>()
    {
        // Cast throws InvalidCastException if any item is not a TMonitoredItem; the set is
        // enumerated without taking Serialize.
        return new(_monitoredItems.Cast<TMonitoredItem>().ToList());
    }

    /// <summary>
    /// Called after a monitored item has been added to this subscription.
    /// </summary>
    /// <param name="monitoredItem">The monitored item that has been added.</param>
    protected virtual void AfterMonitoredItemAdded([NotNull] UAMonitoredItem monitoredItem)
    {
        Always.RequiresNotNull(monitoredItem, nameof(monitoredItem));
        // Overrides are only valid while the calling thread holds Serialize, which
        // AddMonitoredItem guarantees.
        Always.RequiresState(IsSerialized());
    }

    /// <summary>
    /// Called after a monitored item has been changed.
    /// </summary>
    /// <param name="monitoredItem">The monitored item that has been changed.</param>
    protected virtual void AfterMonitoredItemChanged([NotNull] UAMonitoredItem monitoredItem)
    {
        Always.RequiresNotNull(monitoredItem, nameof(monitoredItem));
    }

    /// <summary>
    /// Called before a monitored item is removed from this subscription.
    /// </summary>
    /// <param name="monitoredItem">The monitored item that will be removed.</param>
    protected virtual void BeforeMonitoredItemRemoved([NotNull] UAMonitoredItem monitoredItem)
    {
        Always.RequiresNotNull(monitoredItem, nameof(monitoredItem));
        // RemoveMonitoredItem calls this while holding Serialize; calling it from elsewhere
        // without the lock fails this check.
        Always.RequiresState(IsSerialized());
    }

    /// <summary>
    /// Called after the value of the <see cref="Session"/> property has changed.
    /// </summary>
    /// <param name="oldValue">The old value of the <see cref="Session"/> property.</param>
    protected virtual void OnSessionChange([CanBeNull] UASession oldValue)
    {
    }

    /// <summary>
    /// Gets an object used for serialization access to the receiving object.
    /// </summary>
    /// <value>An object used for serialization access to the receiving object.</value>
    /// <remarks>
    /// To ensure serialized access, the implementation of public methods of derived classes
    /// should always lock the object obtained from this property while performing their tasks.
    /// </remarks>
    [NotNull]
    protected internal object Serialize { get { return _serialize; } }

    /// <summary>
    /// Determines whether the calling thread has the receiving object serialized.
    /// </summary>
    /// <returns>
    /// True if the calling thread has the receiving object serialized; otherwise, false
    /// (the thread does not have the receiving object serialized or the state was not determined).
    /// </returns>
    [Pure]
    [MustUseReturnValue]
    protected internal bool IsSerialized()
    {
        // Unlike the session, there is no guaranteed-level shortcut; only actually holding the
        // Serialize lock counts.
        return System.Threading.Monitor.IsEntered(Serialize);
    }

    #region Invariant Assertion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion Invariant Assertion
}
