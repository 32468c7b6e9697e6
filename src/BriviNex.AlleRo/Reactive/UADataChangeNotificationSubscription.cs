/*
 * Holds one active subscription created by the data change observable: the client that subscribed,
 * the handles that client returned, the observer receiving notifications, and the owning reactive
 * object. Disposing it, either explicitly or through the finalizer, unsubscribes those handles on
 * the same client and then calls OnCompleted on the observer. A flag keeps that teardown from
 * running twice.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Generic;

namespace BriviNex.EasyOpc.UA.Reactive
{
    /// <summary>
    /// Contains information related to a subscription of the <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/>.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    sealed class UADataChangeNotificationSubscription<TValue>: IDisposable
    {
        /// <summary>
        /// Set only after both the unsubscribe and OnCompleted calls return, so if either throws,
        /// the flag stays false and a later Dispose or the finalizer repeats the teardown.
        /// </summary>
        bool _disposed;

        public UADataChangeNotificationSubscription([NotNull] UAClientReactive reactive, [NotNull] IEasyUAClient client,
            [NotNull] IObserver<EasyUADataChangeNotificationEventArgs<TValue>> observer,
            [NotNull] IEnumerable<int> handles)
        {
            ContractUtils.RequiresNotNull(reactive, nameof(reactive));
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(observer, nameof(observer));
            ContractUtils.RequiresNotNull(handles, nameof(handles));

            Reactive = reactive;
            Client = client;
            Observer = observer;
            Handles = handles;
        }

        [NotNull]
        public IEasyUAClient Client { get; private set; }

        [NotNull]
        public IEnumerable<int> Handles { get; private set; }

        [NotNull]
        public IObserver<EasyUADataChangeNotificationEventArgs<TValue>> Observer { get; private set; }

        [NotNull]
        public UAClientReactive Reactive { get; private set; }

        /// <summary>
        /// The finalizer runs the same teardown, so an undisposed subscription still unsubscribes
        /// and completes its observer.
        /// </summary>
        ~UADataChangeNotificationSubscription()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Once teardown has run explicitly, the finalizer is skipped, so collection does not
            // repeat it.
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The handles must come from this same client's SubscribeMultipleMonitoredItems
                // call. Items are unsubscribed first, and only then is the observer told that the
                // sequence has ended.
                Client.UnsubscribeMultipleMonitoredItems(Handles);
                Observer.OnCompleted();
                _disposed = true;
            }
        }

        [ContractInvariantMethod, UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(Client != null);
            Contract.Invariant(Handles != null);
            Contract.Invariant(Observer != null);
            Contract.Invariant(Reactive != null);
        }
    }
}
