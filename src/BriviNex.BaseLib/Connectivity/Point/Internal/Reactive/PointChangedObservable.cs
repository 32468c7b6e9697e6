using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive;

/// <summary>
/// Provides a push-based notification for the method <see cref="SubscribePoint"/>.
/// </summary>
/// <remarks>
/// This class implements the IObservable (Push) pattern of the reactive extensions (Rx), using the
/// <b>PointChangedSubscription</b> class.
/// </remarks>
[ComVisible(false)]
public sealed class PointChangedObservable : IObservable<object>
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PointChangedObservable" /> class.
    /// </summary>
    /// <param name="reactive">The associated subscribe point reactive object.</param>
    /// <param name="point">The point.</param>
    /// <param name="parameters">The parameters.</param>
    /// <param name="arguments">The arguments.</param>
    /// <param name="successSelector">The success selector.</param>
    /// <param name="failureSelector">The failure selector.</param>
    public PointChangedObservable([NotNull] SubscribePointReactive reactive, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments,
        [NotNull] Func<object, object?> successSelector, [NotNull] Func<object, object?> failureSelector)
    {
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

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the arguments.
    /// </summary>
    [NotNull]
    public object Arguments
    {
        get { return _arguments; }
    }

    /// <summary>
    /// Gets the failure selector delegate.
    /// </summary>
    /// <value>
    /// The failure selector.
    /// </value>
    [NotNull]
    public Func<object, object?> FailureSelector
    {
        get { return _failureSelector; }
    }

    /// <summary>
    /// Gets the subscribe point reactive object for this instance.
    /// </summary>
    [NotNull]
    public SubscribePointReactive Reactive
    {
        get { return _reactive; }
    }

    /// <summary>
    /// Gets the parameters.
    /// </summary>
    [NotNull]
    public object Parameters
    {
        get { return _parameters; }
    }

    /// <summary>
    /// Gets the point.
    /// </summary>
    [NotNull]
    public object Point
    {
        get { return _point; }
    }

    /// <summary>
    /// Gets the success selector delegate.
    /// </summary>
    /// <value>
    /// The success selector.
    /// </value>
    [NotNull]
    public Func<object, object?> SuccessSelector
    {
        get { return _successSelector; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Notifies the provider that an observer is to receive notifications.
    /// </summary>
    /// <param name="observer">The object that is to receive notifications.</param>
    /// <returns>
    /// A reference to an interface that allows observers to stop receiving notifications before the provider has finished sending them.
    /// </returns>
    public IDisposable Subscribe(IObserver<object> observer)
    {
        Always.RequiresNotNull(observer, nameof(observer));

        // One lock covers adding and removing subscriptions and raising notifications, so the
        // count check and the first subscribe request cannot interleave with an unsubscribe.
        lock (_subscriptions!)
        {
            // Only the first observer causes a subscribe request, and later observers share it.
            // For example, three Subscribe calls produce a single RequestSubscribe.
            if (_subscriptions.Count == 0)
                _subscribeId = _reactive.RequestSubscribe(this, _point, _parameters, _arguments);

            var subscription = new PointChangedSubscription(this, observer);
            // The set compares by reference, so two subscriptions for the same observer are still
            // kept as separate entries.
            _subscriptions.AddNew(subscription);
            return subscription;
        }
    }

    #endregion

    #region Package Methods

    /// <summary>
    /// Signals a changed value to each subscribed observer.
    /// </summary>
    /// <param name="arguments">The opaque point state.</param>
    /// <param name="success">Success or failure.</param>
    internal void PointChanged([NotNull] object arguments, bool success)
    {
        // The selector runs once, outside the lock, and every observer receives the same selected
        // value.
        var value = (success ? _successSelector : _failureSelector)(arguments);
        lock (_subscriptions!)
        {
            // Copy to array is required to allow subscribers be disposed from within the callbacks
            foreach (var subscription in _subscriptions.ToArray())
                subscription.PointChanged(value);
        }
    }

    /// <summary>
    /// Notifies the instance that the observer has unsubscribed.
    /// This method is invoked by the <see cref="PointChangedSubscription"/> instance.
    /// </summary>
    /// <param name="subscription">The subscription.</param>
    internal void SubscriptionDisposed([NotNull] PointChangedSubscription subscription)
    {
        lock (_subscriptions!)
        {
            // Removing the last subscription ends the underlying subscription, so a later
            // Subscribe call starts a new one.
            _subscriptions.RemoveExisting(subscription);
            if (_subscriptions.Count == 0)
                _reactive.RequestUnsubscribe(_subscribeId);
        }
    }
    #endregion

#region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _arguments;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<object, object?> _failureSelector;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _parameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _point;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly SubscribePointReactive _reactive;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private object? _subscribeId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<object, object?> _successSelector;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private readonly HashSet<PointChangedSubscription> _subscriptions = new(ReferenceEqualityComparer<PointChangedSubscription>.Default);
#endregion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_subscriptions is not null);
    }
}
