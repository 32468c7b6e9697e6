using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Timing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Represents a generic OPC-UA session.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class UASession
{
    /// <summary>
    /// Represents a property backing variable for <see cref="Engine"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private UAClientServerEngineBase _engineValue;

    /// <summary>
    /// Represents a property backing variable for <see cref="EndpointDescriptor"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAEndpointDescriptor _endpointDescriptor;

    /// <summary>
    /// Represents a property backing variable for <see cref="GuaranteedSerializationLevel"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _guaranteedSerializationLevel;

    /// <summary>
    /// Represents a property backing variable for <see cref="Timing"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<ITiming> _lazyTiming;

    /// <summary>
    /// Represents a set of subscriptions.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private readonly ThreadSafeSet<UASubscription> _subscriptions = new(ReferenceEqualityComparer<UASubscription>.Default);

    /// <summary>
    /// Initializes a new instance of the <see cref="UASession"/> class.
    /// </summary>
    /// <param name="serviceProvider">A service provider.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor that will be used when connecting.</param>
    public UASession([NotNull] IServiceProvider serviceProvider, [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
// ReSharper disable AssignNullToNotNullAttribute
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
// ReSharper restore AssignNullToNotNullAttribute

        _endpointDescriptor = endpointDescriptor;
        // The engine is read only on first access to Timing, so Timing must not be used before
        // Engine is set; later engine changes do not change the cached timing service.
        _lazyTiming = new Lazy<ITiming>(() => Engine.Timing);
        ServiceProvider = serviceProvider;
        // Serialize is a fresh private object, so locking it never contends with locks taken on
        // the session itself or on other sessions.
        Serialize = new object();
    }

    /// <summary>
    /// Gets the endpoint descriptor that will be used when connecting.
    /// </summary>
    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor
    {
        [Pure]
        get { return _endpointDescriptor; }
    }

    /// <summary>
    /// Gets the OPC-UA client engine this session is communicating with.
    /// </summary>
    [CanBeNull]
    public UAClientServerEngineBase Engine
    {
        [Pure]
        get { return _engineValue; }

        internal set
        {
            // The change hook fires only when the reference actually differs, so setting the same
            // engine twice calls OnEngineChange once.
            var oldValue = _engineValue;
            _engineValue = value;
            if (_engineValue != oldValue)
                OnEngineChange(oldValue);
        }
    }

    /// <summary>
    /// Adds the specified subscription to this session.
    /// </summary>
    /// <param name="subscription">The subscription to be added.</param>
    /// <AppliesTo>Reading.SubscribeRead, Reading.ReadSubscription</AppliesTo>
    public void AddSubscription([NotNull] UASubscription subscription)
    {
        Always.RequiresNotNull(subscription, nameof(subscription));
        lock (Serialize)
        {
            // A subscription belongs to at most one session; this check under the lock keeps the
            // set membership and the Session back-reference in agreement.
            if (subscription.Session is not null)
                throw new ArgumentException("Cannot add OPC-UA subscription that is already in some session.",
                    nameof(subscription)).SetErrorId("BriviNex.{7774B12D}");

            // Added to the set before the back-reference is set, and the hook runs last, so
            // AfterSubscriptionAdded sees a fully registered subscription while still holding the
            // lock.
            _subscriptions.AddNew(subscription);
            subscription.Session = this;
            AfterSubscriptionAdded(subscription);
        }
    }

    /// <summary>
    /// Returns a subscription in the collection, for which the predicate function returns <c>true</c>.
    /// </summary>
    /// <param name="predicate">The predicate function.</param>
    /// <returns>The subscription, or <c>null</c> if no subscription was found for which the predicate function returns <c>true</c>.</returns> 
    /// <remarks>The subscriptions are enumerated in unspecified order.</remarks>
    [CanBeNull]
    public UASubscription FindSubscription([NotNull] Func<UASubscription, bool> predicate)
    {
        Always.RequiresNotNull(predicate, nameof(predicate));
        // The predicate runs on a snapshot copy outside the lock, so it may call back into this
        // session, but it can miss subscriptions added or removed meanwhile.
        return _subscriptions.ToArray().FirstOrDefault(predicate);
    }

    /// <summary>
    /// Removes the specified subscription from this session.
    /// </summary>
    /// <param name="subscription">The subscription to be removed.</param>
    /// <AppliesTo>Reading.SubscribeRead, Reading.ReadSubscription</AppliesTo>
    public void RemoveSubscription([NotNull] UASubscription subscription)
    {
        Always.RequiresNotNull(subscription, nameof(subscription));
        lock (Serialize)
        {
            // Reference comparison with this session, so a subscription with a null Session, or
            // one in another session, is rejected.
            if (subscription.Session != this)
                throw new ArgumentException("Cannot remove OPC-UA subscription that is not in this session.",
                    nameof(subscription)).SetErrorId("BriviNex.{471F2BF4}");

            try
            {
                // The removal in the finally block runs even if the hook throws, so a failing
                // override cannot leave the subscription half-attached; the exception still
                // propagates to the caller.
                BeforeSubscriptionRemoved(subscription);
            }
            finally
            {
                _subscriptions.RemoveExisting(subscription);
                subscription.Session = null;
            }
        }
    }

    /// <summary>
    /// Gets or sets the value of the "guaranteed serialization level" property of the receiving object.
    /// </summary>
    protected int GuaranteedSerializationLevel
    {
        get { return _guaranteedSerializationLevel; }

        set
        {
            // Zero means no guaranteed serialization; any positive value makes IsSerialized report
            // true without checking the lock.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _guaranteedSerializationLevel = value;
        }
    }

    /// <summary>
    /// Gets an instance of <see cref="IServiceProvider"/> used by this object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    protected IServiceProvider ServiceProvider { get; }

    /// <summary>
    /// Gets a collection containing all subscriptions of this session.
    /// </summary>
    [NotNull, ItemNotNull]
    protected ReadOnlyCollection<UASubscription> SubscriptionSet { get { return new(_subscriptions.ToList()); } }

    /// <summary>
    /// Called after a subscription has been added to this session.
    /// </summary>
    /// <param name="subscription">The subscription that has been added.</param>
    protected virtual void AfterSubscriptionAdded([NotNull] UASubscription subscription)
    {
        Always.RequiresNotNull(subscription, nameof(subscription));
    }

    /// <summary>
    /// Called before a subscription is removed from this session.
    /// </summary>
    /// <param name="subscription">The subscription that will be removed.</param>
    protected virtual void BeforeSubscriptionRemoved([NotNull] UASubscription subscription)
    {
        Always.RequiresNotNull(subscription, nameof(subscription));
    }

    /// <summary>
    /// Called after the value of the <see cref="Engine"/> property has changed.
    /// </summary>
    /// <param name="oldValue">The old value of the <see cref="Engine"/> property.</param>
    protected virtual void OnEngineChange([CanBeNull] UAClientServerEngineBase oldValue)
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
    protected internal object Serialize { get; }


    #region Timing

    /// <summary>
    /// Gets the timing service (an object that provides access to the engine's timing queue).
    /// </summary>
    [NotNull]
    protected internal ITiming Timing
    {
        get { return _lazyTiming.Value; }
    }

    #endregion


    /// <summary>
    /// Called by the <see cref="UAClientServerEngineBase.AddSession(UASession)"/> method after
    /// this session has been added to the engine.
    /// </summary>
    protected internal virtual void AddedToEngine() { }

    /// <summary>
    /// Called by the <see cref="UAClientServerEngineBase.AddSession(UASession)"/> method prior to
    /// adding this session to the engine.
    /// </summary>
    protected internal virtual void AddingToEngine() { }

    /// <summary>
    /// Called by the <see cref="UAClientServerEngineBase.RemoveSession"/> method after
    /// this session has been removed from the engine.
    /// </summary>
    protected internal virtual void RemovedFromEngine() { }

    /// <summary>
    /// Called by the <see cref="UAClientServerEngineBase.RemoveSession"/> method prior to
    /// removing this session from the engine.
    /// </summary>
    protected internal virtual void RemovingFromEngine() { }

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
        // A nonzero level short-circuits the monitor check, letting a caller that already ensures
        // exclusive access pass serialization assertions without holding Serialize.
        return GuaranteedSerializationLevel != 0 ||
            System.Threading.Monitor.IsEntered(Serialize);
    }

    #region Invariant Assertion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion Invariant Assertion
}
