/*
 * Links one observer to a PointChangedObservable and later ends that link. PointChanged passes a
 * value, which may be null, straight to the observer's OnNext. An explicit Dispose first reports
 * the subscription to the observable through SubscriptionDisposed and then calls OnCompleted on
 * the observer. The finalizer path does neither, and the _disposed flag turns any later Dispose
 * into a no-op.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal sealed class PointChangedSubscription : IDisposable
    {
        public PointChangedSubscription([NotNull] PointChangedObservable observable, [NotNull] IObserver<object> observer)
        {
            ContractUtils.RequiresNotNull(observable, "observable");
            ContractUtils.RequiresNotNull(observer, "observer");
            Observable = observable;
            Observer = observer;
        }

        [NotNull]
        public PointChangedObservable Observable { get; private set; }

        [NotNull]
        public IObserver<object> Observer { get; private set; }

        #region IDisposable Members

        ~PointChangedSubscription()
        {
            // The finalizer path passes false. Dispose(bool) then leaves the observable and observer
            // untouched, since they must not be used from the finalizer thread.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion

        internal void PointChanged([CanBeNull] object value)
        {
            Observer.OnNext(value);
        }

        private bool _disposed;

        private void Dispose(bool disposing)
        {
            // Guards against repeated calls, so SubscriptionDisposed and OnCompleted each run at
            // most once per subscription.
            if (!_disposed)
            {
                if (disposing)
                {
                    // The observable is notified before the observer receives OnCompleted.
                    Observable.SubscriptionDisposed(this);
                    Observer.OnCompleted();
                }
                _disposed = true;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(Observable != null);
            Contract.Invariant(Observer != null);
        }
    }
}
