/*
 * Links one observer to a PointChangedObservable and forwards values to it until disposed.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
{

[Designable(false)]
internal sealed class PointChangedSubscription : FinalizableDisposableObject
{
    public PointChangedSubscription([NotNull] PointChangedObservable observable, [NotNull] IObserver<object> observer)
    {
        Observable = observable;
        Observer = observer;
    }

    [NotNull]
    public PointChangedObservable Observable { get; }

    [NotNull]
    public IObserver<object> Observer { get; }

    [Throws(typeof(ObjectDisposedException))]
    internal void PointChanged([CanBeNull] object value)
    {
        // Delivery goes through the base class's DisposeGuard, and the method is declared to throw
        // ObjectDisposedException.
        DisposeGuard(() => Observer.OnNext(value));
    }

    protected override void FreeUnmanagedObjects()
    {
        // The subscription leaves the observable's set before the observer is told it has
        // completed. Leaving may end the shared subscription if this was the last one.
        Observable.SubscriptionDisposed(this);
        Observer.OnCompleted();
    }
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
