/*
 * Keeps one subscriptions object per server, keyed by ServerDescriptor, and tracks which set of
 * subscriptions is current. BeforeUnsubscribeAll replaces the active set ID with a new GUID and
 * reports the SubscriptionId of each stored subscription. IsInActiveSet then lets callers tell
 * subscriptions of the new set from older ones. OnSubscriptionCanceled and UnsubscribeAllObjects
 * remove entries, and DisposeInternal disposes and clears them all. The dictionary itself is the
 * lock for its contents, and each path checks Disposing and Disposed both before and after
 * locking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    internal class NetApiEasyToOpcNetApiWithSubscriptions<TNetApiOpcServer, TNetApiSubscriptions, TChangedEventArgs, TChangedEventHandler>
        : NetApiEasyToOpcNetApi<TNetApiOpcServer>
        where TNetApiOpcServer : INetApiOpcServerForLink<TNetApiOpcServer>
        where TNetApiSubscriptions : class, INetApiSubscriptions, IDisposable
    {
        [NotNull] protected readonly NetApiSubscriptionHandleManager<TNetApiSubscriptions>
            SubscriptionHandleManager;

        [NotNull] protected readonly INetApiEasyClientWithHandler<TChangedEventArgs, TChangedEventHandler>
            NetApiEasyClient;

        [NotNull]
        [ElementsNotNull]
        protected readonly Dictionary<ServerDescriptor, TNetApiSubscriptions> Subscriptions =
            new Dictionary<ServerDescriptor, TNetApiSubscriptions>();

        public NetApiEasyToOpcNetApiWithSubscriptions(
            [NotNull] INetApiEasyClientWithHandler<TChangedEventArgs, TChangedEventHandler> netApiEasyClient,
            [NotNull] NetApiSubscriptionHandleManager<TNetApiSubscriptions> subscriptionHandleManager)
        {
            this.NetApiEasyClient = netApiEasyClient;
            this.SubscriptionHandleManager = subscriptionHandleManager;
        }

        /// <summary>
        /// Starts as a fresh GUID; read and replaced only under its lock, because a Guid is 16
        /// bytes and is not read or written atomically.
        /// </summary>
        private Guid _activeSubscriptionSetId = Guid.NewGuid();

        [NotNull] private readonly object _activeSubscriptionSetIdLock = new object();

        public Guid ActiveSubscriptionSetId
        {
            get
            {
                lock (this._activeSubscriptionSetIdLock)
                {
                    return this._activeSubscriptionSetId;
                }
            }
        }

        [NotNull]
        public Guid[] BeforeUnsubscribeAll()
        {
            if (this.Disposing || this.Disposed)
                return Array.Empty<Guid>();

            lock (this._activeSubscriptionSetIdLock)
            {
                if (this.Disposing || this.Disposed)
                    return Array.Empty<Guid>();

                // The ID changes before the current subscriptions are listed, so from here on
                // IsInActiveSet is false for every subscription that carries the old ID. Locks are
                // taken set-ID lock first, then Subscriptions; code taking both in the reverse
                // order could deadlock with this.
                this._activeSubscriptionSetId = Guid.NewGuid();

                lock (this.Subscriptions)
                {
                    if (this.Disposing || this.Disposed)
                        return Array.Empty<Guid>();

                    // The values are copied to an array so the IDs come from a stable snapshot; an
                    // empty dictionary yields an empty result.
                    TNetApiSubscriptions[] array = this.Subscriptions.Values.ToArray();
                    int count = array.Length;
                    Guid[] result = new Guid[count];

                    for (int i = 0; i < count; i++)
                    {
                        result[i] = array[i].SubscriptionId;
                    }

                    return result;
                }
            }
        }

        protected override void DisposeInternal(bool disposing)
        {
            if (disposing)
            {
                lock (this.Subscriptions)
                {
                    // Dispose each server subscription
                    foreach (KeyValuePair<ServerDescriptor, TNetApiSubscriptions> kvp in this.Subscriptions)
                    {
                        // Each per-server subscriptions object is disposed while the lock blocks
                        // concurrent removal.
                        kvp.Value.Dispose();
                    }

                    this.Subscriptions.Clear();
                }
            }
        }

        protected bool IsInActiveSet([NotNull] TNetApiSubscriptions subscription)
        {
            return subscription.SubscriptionSetId == this.ActiveSubscriptionSetId;
        }

        protected void OnSubscriptionCanceled([NotNull] INetApiSubscriptions subscription)
        {
            if (this.Disposing || this.Disposed)
                return;

            lock (this.Subscriptions)
            {
                if (this.Disposing || this.Disposed)
                    return;

                // Since objects can come and go, and already be removed - at this point, not finding an entry is entirely OK.
                if (this.Subscriptions.TryGetValue(subscription.ServerDescriptor, out TNetApiSubscriptions value))
                {
                    // The entry is removed only if it is the very object that was canceled; if a
                    // newer subscription for the same server has replaced it, the newer one stays.
                    if (subscription.Equals(value))
                    {
                        this.Subscriptions.Remove(subscription.ServerDescriptor);
                    }
                }
            }
        }

        protected void UnsubscribeAllObjects([NotNull] TNetApiSubscriptions subscription)
        {
            if (this.Disposing || this.Disposed)
                return;

            lock (this.Subscriptions)
            {
                if (this.Disposing || this.Disposed)
                    return;

                // The entry is removed without comparing, then canceled outside the lock, so the
                // cancellation does not run while other threads wait on Subscriptions.
                this.Subscriptions.Remove(subscription.ServerDescriptor);
            }

            subscription.CancelSubscription();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
