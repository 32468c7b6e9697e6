using System;
using System.Collections.Generic;
using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.Generic;

namespace BriviNex.EasyOpc.DataAccess.Reactive
{
    /// <summary>
    /// One item subscription.
    /// </summary>
    internal class DAItemSubscription<TValue> : IDisposable
    {
        /// <summary>
        /// Holds the client and handles so that disposing can unsubscribe exactly the items this
        /// subscription created, then complete the observer.
        /// </summary>
        public DAItemSubscription([NotNull] DAClientReactive reactive, [NotNull] IEasyDAClient client,
            [NotNull] IObserver<EasyDAItemChangedEventArgs<TValue>> observer, [NotNull] IEnumerable<int> handles)
        {
            Reactive = reactive;
            Client = client;
            Observer = observer;
            Handles = handles;
        }

        [NotNull]
        public IEasyDAClient Client { get; }

        [NotNull]
        public IEnumerable<int> Handles { get; }

        [NotNull]
        public IObserver<EasyDAItemChangedEventArgs<TValue>> Observer { get; }

        [NotNull]
        public DAClientReactive Reactive { get; }

        protected virtual void Dispose(bool disposing)
        {
            // Guards against a second unsubscribe and a second OnCompleted when Dispose is called
            // more than once.
            if (!_disposed && disposing)
            {
                Client.UnsubscribeMultipleItems(Handles);
                Observer.OnCompleted();
                _disposed = true;
            }
        }

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer: managed objects must not be touched from one, so only explicit
            // disposal unsubscribes the items. The call follows the standard dispose pattern.
            GC.SuppressFinalize(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
