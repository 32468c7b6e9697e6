/*
 * Keeps one shared server object per key (a server descriptor plus the client's isolated GUID) and
 * hands out links to it, so clients that ask for an equal key share a single server. The first
 * request for a key builds the server by reflection; later requests reuse it, all under a lock on
 * the server dictionary. Each server gets DestroyOpcServer as its callback, and that callback
 * removes and disposes the server once the server reports it can be destroyed. Dispose disposes
 * every cached server and makes further link requests throw. The constructor is private, so
 * outside code reaches the cache through the static GlobalNetApiOpcServerCache field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// A cache of OPC servers.
    /// </summary>
    internal class NetApiOpcServerCache<TNetApiOpcServer> : IDisposable
        where TNetApiOpcServer : INetApiOpcServerForLink<TNetApiOpcServer>
    {
        // --------------------------------------------------------------------
        // Lifetime
        // --------------------------------------------------------------------

        private NetApiOpcServerCache()
        {
        }

        /// <summary>
        /// Explicit class destructor.
        /// </summary>
        ~NetApiOpcServerCache()
        {
            // Only the finalization-safe part runs here; Dispose(false) skips the server cleanup,
            // because the servers may already be finalized.
            Dispose(false);
        }

        // --------------------------------------------------------------------
        // Private methods
        // --------------------------------------------------------------------

        [NotNull]
        protected virtual TNetApiOpcServer CreateNetApiOpcServer([CanBeNull] WebProxy proxy,
            [NotNull] NetApiOpcServerKey serverKey, [NotNull] Action<INetApiOpcServerForLink<TNetApiOpcServer>, bool> destroyOpcServer,
            [NotNull] EasyClientConnectDataParameters easyClientConnectDataParameters)
        {
            // TNetApiOpcServer needs a public constructor taking (WebProxy, NetApiOpcServerKey,
            // Action, EasyClientConnectDataParameters) in this order, or Activator throws at run
            // time; derived caches can override this to build servers directly.
            return (TNetApiOpcServer) Activator.CreateInstance(typeof(TNetApiOpcServer), proxy,
                serverKey, destroyOpcServer, easyClientConnectDataParameters);
        }

        // --------------------------------------------------------------------
        // Public methods
        // --------------------------------------------------------------------

        /// <summary>
        /// Creates a link the <see cref="TNetApiOpcServer"/> instance identified by
        /// the specified <see cref="ServerDescriptor"/>.
        /// </summary>
        [NotNull]
        public NetApiOpcServerLink<TNetApiOpcServer> CreateOpcServerLink([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] INetApiEasyClient netApiEasyClient)
        {
            // Passing null as the status callback means links from this overload forward no status
            // changes, since the link only invokes a non-null callback.
            return CreateOpcServerLink(serverDescriptor, netApiEasyClient, null);
        }

        /// <summary>
        /// Creates a link the <see cref="TNetApiOpcServer"/> instance identified by
        /// the specified <see cref="ServerDescriptor"/>.
        /// </summary>
        [NotNull]
        public NetApiOpcServerLink<TNetApiOpcServer> CreateOpcServerLink([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] INetApiEasyClient netApiEasyClient,
            [CanBeNull] Action<object, NetApiOpcServerStatusEventArgs> serverStatusChanged)
        {
            // Unlocked fast-fail; the check is repeated inside the lock because Dispose can set
            // the flag between the two.
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{4CBE19E6}");

            // The lock makes lookup and insertion atomic, so two callers with equal keys get the
            // same server, and it serializes with DestroyOpcServer and Dispose.
            lock (_servers)
            {
                // Do the check once again, we are in a multithreaded situation
                if (_disposed)
                    throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{B32BD527}");

                // The isolated GUID is part of equality, so the same descriptor requested by
                // clients with different isolated GUIDs yields separate servers.
                NetApiOpcServerKey serverKey = new NetApiOpcServerKey(serverDescriptor,
                    netApiEasyClient.IsolatedGuid);
                TNetApiOpcServer netApiOpcServer;
                if (!_servers.TryGetValue(serverKey, out netApiOpcServer))
                {
                    netApiOpcServer = CreateNetApiOpcServer(_proxy,
                        serverKey,
                        DestroyOpcServer,
                        netApiEasyClient.EasyClientConnectDataParameters);
                    // The entry is stored under the key the server reports, so later lookups hit
                    // only if that key equals the one built above.
                    _servers.Add(netApiOpcServer.ServerKey, netApiOpcServer);
                }
                // The link is created while still holding the lock, so DestroyOpcServer cannot
                // remove the server between lookup and link creation. The lambda defers reading
                // ServerDetach until the link is disposed.
                return netApiOpcServer.CreateServerLink(() => netApiEasyClient.ServerDetach, serverStatusChanged);
            }
        }

        /// <summary>
        /// Releases the resources used by this <see cref="NetApiOpcServerCache{TNetApiOpcServer}" />.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs first, then finalization is suppressed because the finalizer
            // would only repeat the flag work.
            Dispose(true);

            // Take out of the finalization queue
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The destroy OPC server.
        /// </summary>
        private void DestroyOpcServer([NotNull] INetApiOpcServerForLink<TNetApiOpcServer> server, bool testOnlyLinks)
        {
            // After Dispose the servers are already disposed and the dictionary cleared, so
            // callbacks arriving later do nothing.
            if (_disposed)
                return;

            lock (_servers)
            {
                // Do the check once again, we are in a multithreaded situation
                if (_disposed)
                    return;

                // The server decides whether it is unused; testOnlyLinks is passed through
                // unchanged.
                if (server.CanBeDestroyed(testOnlyLinks))
                {
                    // Removal comes before disposal, so a concurrent CreateOpcServerLink waiting
                    // on the lock cannot obtain the server being disposed.
                    _servers.Remove(server.ServerKey);
                    server.Dispose();
                }
            }
        }

        // --------------------------------------------------------------------
        // Class invariant
        // --------------------------------------------------------------------

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        // --------------------------------------------------------------------
        // Implementation of standard interface IDisposable
        // --------------------------------------------------------------------
        protected virtual void Dispose(bool disposing)
        {
            // Double-dispose protection
            if (Interlocked.Exchange(ref _disposeEntered, 1) != 0)
                return;

            // Set before taking the lock, so new CreateOpcServerLink calls fail fast instead of
            // waiting for the server disposal below.
            _disposed = true;

            // Only an explicit Dispose touches the servers; the finalizer path sets the flags and
            // stops.
            if (disposing)
            {
                lock (_servers)
                {
                    // A server disposed here that calls back into DestroyOpcServer returns at its
                    // _disposed check, so the dictionary is not changed while this loop walks it.
                    for (int index = 0; index < _servers.Count; index++)
                    {
                        TNetApiOpcServer netApiOpcServer = _servers.ElementAt(index).Value;
                        netApiOpcServer.Dispose();
                    }
                    // Clearing drops the references so the disposed servers are no longer
                    // reachable through the cache.
                    _servers.Clear();
                }
            }
        }

        // --------------------------------------------------------------------
        // Private data
        // --------------------------------------------------------------------

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static NetApiOpcServerCache<TNetApiOpcServer> GlobalNetApiOpcServerCache =
            new NetApiOpcServerCache<TNetApiOpcServer>();

        [CanBeNull]
        private readonly WebProxy _proxy;

        /// <summary>
        /// Every read and write of this dictionary in the class happens under a lock on the
        /// dictionary itself.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<NetApiOpcServerKey, TNetApiOpcServer> _servers = new Dictionary<NetApiOpcServerKey, TNetApiOpcServer>();

        // Dispose support
        private int _disposeEntered;
        /// <summary>
        /// Volatile so the unlocked checks see a Dispose from another thread; _disposeEntered with
        /// Interlocked.Exchange lets only the first Dispose call run its body.
        /// </summary>
        private volatile bool _disposed;
    }
}
