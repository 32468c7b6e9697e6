using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive;

/// <summary>
/// Represents a subscription to change of point value.
/// </summary>
[Designable(false)]
internal sealed class PointChangedSubscription : FinalizableDisposableObject
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PointChangedSubscription" /> class.
    /// </summary>
    /// <param name="observable">The observable.</param>
    /// <param name="observer">The observer to be notified about subscription changes.</param>
    public PointChangedSubscription([NotNull] PointChangedObservable observable, [NotNull] IObserver<object> observer)
    {
        Observable = observable;
        Observer = observer;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the observable.
    /// </summary>
    /// <value>
    /// The observable.
    /// </value>
    [NotNull]
    public PointChangedObservable Observable { get; }

    /// <summary>
    /// Gets the observer.
    /// </summary>
    /// <value>
    /// The observer.
    /// </value>
    [NotNull]
    public IObserver<object> Observer { get; }
    #endregion

    #region Package Methods

    /// <summary>
    /// Signals a changed value to the subscribed observer.
    /// </summary>
    /// <param name="value">Opaque value provided by the subscriber.</param>
    /// <exception cref="ObjectDisposedException"><b>This instance</b> has been disposed.</exception>
    [Throws(typeof(ObjectDisposedException))]
    internal void PointChanged([CanBeNull] object? value)
    {
        // Delivery goes through DisposeGuard, so a value that arrives after disposal is not passed
        // to the observer as a normal notification.
        DisposeGuard(() => Observer.OnNext(value));
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Called upon explicit disposal only, not from the finalizer - performs cleanup of managed objects.
    /// </summary>
    protected override void FreeManagedObjects()
    {
        // The observable is detached first and only then is OnCompleted raised, so a completion
        // callback that subscribes again starts from a state where this subscription is already
        // gone. Disposing the last subscription also triggers the unsubscribe request at this
        // point.
        Observable.SubscriptionDisposed(this);
        Observer.OnCompleted();
    }
    #endregion
}
