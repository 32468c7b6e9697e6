/*
 * Shares one live point subscription among any number of observers. When the first observer
 * subscribes, the observable asks its SubscribePointReactive to subscribe to the point with the
 * stored parameters and arguments, and keeps the returned id. Later observers only join the set.
 * Each change delivered to PointChanged becomes one value through the success or failure selector,
 * which is passed to every current subscription. When the last subscription is disposed, the id is
 * handed back through RequestUnsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
{

[ComVisible(false)]
public sealed class PointChangedObservable : IObservable<object>
{
    public PointChangedObservable([NotNull] SubscribePointReactive reactive, [NotNull] object point,
        [NotNull] object parameters, [NotNull] object arguments,
        [NotNull] Func<object, object> successSelector, [NotNull] Func<object, object> failureSelector)
    {
        // Code Contracts
        Always.RequiresNotNull(reactive, nameof(reactive));
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));
        Always.RequiresNotNull(successSelector, nameof(successSelector));
        Always.RequiresNotNull(failureSelector, nameof(failureSelector));

        _reactive = reactive;
        _point = point;
        _parameters = parameters;
        _arguments = arguments;
        _successSelector = successSelector;
        _failureSelector = failureSelector;
    }

    [NotNull]
    public object Arguments
    {
        get => _arguments;
    }

    [NotNull]
    public Func<object, object> FailureSelector
    {
        get => _failureSelector;
    }

    [NotNull]
    public SubscribePointReactive Reactive
    {
        get => _reactive;
    }

    [NotNull]
    public object Parameters
    {
        get => _parameters;
    }

    [NotNull]
    public object Point
    {
        get => _point;
    }

    [NotNull]
    public Func<object, object> SuccessSelector
    {
        get => _successSelector;
    }

    #region IObservable<TValue> Members

    /// <summary>
    /// Example: A subscribes to an empty set, so RequestSubscribe runs and A is added, while a
    /// later B only joins. If a third observer arrives after both have disposed, it finds the set
    /// empty again, starts a new subscription and replaces the stored id.
    /// </summary>
    public IDisposable Subscribe(IObserver<object> observer)
    {
        // Code Contracts
        Always.RequiresNotNull(observer, nameof(observer));

        lock (_subscriptions)
        {
            if (_subscriptions.Count == 0)
                _subscribeId = _reactive.RequestSubscribe(this, _point, _parameters, _arguments);

            var subscription = new PointChangedSubscription(this, observer);
            _subscriptions.AddNew(subscription);
            return subscription;
        }
    }

    #endregion

    internal void PointChanged([NotNull] object arguments, bool success)
    {
        // The selector runs once per change, before the lock is taken. It is therefore not
        // serialized with Subscribe or disposal, and every observer receives the same value.
        object value = (success ? _successSelector : _failureSelector)(arguments);
        // OnNext runs under the lock, so an observer that disposes from inside OnNext re-enters
        // this lock on the same thread; a copy of the set is enumerated so that removal is safe.
        lock (_subscriptions)
            foreach (PointChangedSubscription subscription in new List<PointChangedSubscription>(_subscriptions))
                subscription.PointChanged(value);
    }

    internal void SubscriptionDisposed([NotNull] PointChangedSubscription subscription)
    {
        lock (_subscriptions)
        {
            _subscriptions.RemoveExisting(subscription);
            // Unsubscribe is requested only when this removal empties the set. It runs under the
            // same lock as Subscribe, so a concurrent first subscribe cannot slip between the
            // count check and the request.
            if (_subscriptions.Count == 0)
                _reactive.RequestUnsubscribe(_subscribeId);
        }
    }

    #region Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _arguments;

    /// <summary>
    /// Subscriptions are compared by reference, so two of them are never merged even if the type
    /// defines equality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly HashSet<PointChangedSubscription> _subscriptions =
        new HashSet<PointChangedSubscription>(ReferenceEqualityComparer<PointChangedSubscription>.Default);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<object, object> _failureSelector;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _parameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _point;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly SubscribePointReactive _reactive;

    /// <summary>
    /// Null until the first subscription. After that it holds the id from the latest
    /// RequestSubscribe, kept for the matching RequestUnsubscribe.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private object _subscribeId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<object, object> _successSelector;

    #endregion

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

} // class PointChangedObservable
} // namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
