using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Tasks;
using JetBrains.Annotations;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    /// <summary>
    /// Base class for implementing message generators.
    /// </summary>
    /// <remarks>
    /// A descendant class can invoke <see cref="Emit"/> in any thread context.
    /// </remarks>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public class ObservableMessageGenerator<T> : MessageGenerator, IObservable<T>
    {
        #region Private fields

        /// <summary>
        /// Snapshot of _observers that Emit enumerates without taking the lock. It is replaced
        /// wholesale, never mutated, so an Emit in progress keeps working on the list it started
        /// with.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private IReadOnlyList<IObserver<T>> _observerListForEmit;

        /// <summary>
        /// Compared by reference, so two distinct observers that are Equal are still both kept.
        /// Also serves as the lock for all subscription changes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private readonly HashSet<IObserver<T>> _observers;

        #endregion

        #region Events

        /// <summary>
        /// Informs about an error that occurred while executing an observer.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler? ObserverFailure;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ObservableMessageGenerator()
        {
            _observers = new HashSet<IObserver<T>>(ReferenceEqualityComparer<IObserver<T>>.Default);
            // Initializes the snapshot to an empty list so Emit works before anyone subscribes.
            UpdateObserverListForEmit();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Subscribes an observer to the messages.
        /// </summary>
        public IDisposable Subscribe(IObserver<T> observer)
        {
            Always.RequiresNotNull(observer, nameof(observer));
            lock (_observers)
            {
                // Checked before adding so OnFirstSubscribe runs on the transition from zero
                // observers, while still under the lock.
                if (_observers.Count == 0)
                    OnFirstSubscribe();
                // Subscribing the same observer twice adds it once and gives no second replay, but
                // each returned disposable tries to remove it, and the second removal does
                // nothing.
                if (_observers.Add(observer))
                    OnObserverAdded(observer);
            }
            // Disposing the result removes the observer; disposing it again finds nothing to
            // remove and changes nothing.
            return new ActionDefinedDisposable((Action)delegate
            {
                Unsubscribe(observer);
            });
        }

        #endregion

        #region Protected methods

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        // ReSharper disable once UnusedMember.Global - part of API
        /// <summary>
        /// Emits a message.
        /// </summary>
        /// <param name="messageData">The message data to emit.</param>
        protected virtual void Emit([NotNull] T messageData)
        {
            Always.RequiresNotNull(messageData, nameof(messageData));
            // Runs without the lock on the current snapshot, so it may be called from any thread
            // concurrently with Subscribe and Unsubscribe.
            _observerListForEmit.OptimizedForEach(observer =>
            {
                // Each observer is isolated: an exception in one is reported through
                // ObserverFailure and the rest still receive the message.
                ObserverOnNext(messageData, observer);
            }
            );
        }

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Called when subscriber count goes from zero to non-zero.
        /// </summary>
        protected virtual void OnFirstSubscribe()
        {
        }

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Called when subscriber count goes from non-zero to zero.
        /// </summary>
        protected virtual void OnLastUnsubscribe()
        {
        }

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Called when an observer was added.
        /// </summary>
        /// <param name="observer">The observer that was added.</param>
        protected virtual void OnObserverAdded([NotNull] IObserver<T> observer)
        {
            Always.RequiresNotNull(observer, nameof(observer));
            // Every change to the set publishes a new snapshot; an override must call the base
            // method or Emit keeps using a stale list.
            UpdateObserverListForEmit();
        }

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Called when an observer was removed.
        /// </summary>
        /// <param name="observer">The observer that was removed.</param>
        protected virtual void OnObserverRemoved([NotNull] IObserver<T> observer)
        {
            Always.RequiresNotNull(observer, nameof(observer));
            UpdateObserverListForEmit();
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion Protected methods

        #region Private methods

        private void ObserverFailed([NotNull] Exception exception)
        {
            OnObserverFailure(new FailureEventArgs(exception));
        }

        // ReSharper disable once InconsistentNaming
        private void ObserverOnNext([NotNull] T value, [NotNull] IObserver<T> observer)
        {
            try
            {
                // Errors are raised as events rather than passed to OnError, so a failing observer
                // stays subscribed.
                observer.OnNext(value);
            }
            catch (Exception exception)
            {
                ObserverFailed(exception);
            }
        }

        private void OnObserverFailure([NotNull] FailureEventArgs failureEventArgs)
        {
            // Runs on the emitting thread; an exception from a handler here propagates out of Emit
            // and stops delivery to the remaining observers.
            ObserverFailure?.Invoke(this, failureEventArgs);
        }

        // ReSharper disable once ParameterTypeCanBeEnumerable.Local
        private void Unsubscribe([NotNull] IObserver<T> observer)
        {
            lock (this._observers)
            {
                // Unknown or already removed observers are ignored, which makes disposal
                // idempotent.
                if (!this._observers.Remove(observer))
                    return;
                OnObserverRemoved(observer);
                // OnLastUnsubscribe runs after OnObserverRemoved, so the snapshot is already empty
                // when it runs.
                if (_observers.Count == 0)
                    OnLastUnsubscribe();
            }
        }

        private void UpdateObserverListForEmit()
        {
            // The lock is re-entrant, so this is also safe when called from Subscribe and
            // Unsubscribe, which already hold it.
            lock (_observers)
            {
                // Optimization to speed up _observers enumeration in Emit
                _observerListForEmit = _observers.ToList(); // work on copy, since Emit works asynchronously
            }
        }
        #endregion Private methods
    }
}
