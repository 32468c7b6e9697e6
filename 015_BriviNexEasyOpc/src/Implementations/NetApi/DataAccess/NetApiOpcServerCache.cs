using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NetApiSupport;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using Interlocked = System.Threading.Interlocked;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// One shared server object per key of server descriptor and client isolation GUID; clients get
    /// disposable links to it instead of their own connection.
    /// </summary>
    internal class NetApiOpcServerCache : IDisposable
    {
        [JetBrains.Annotations.NotNull]
        private readonly Dictionary<NetApiOpcServerKey, NetApiOpcDaServer> _servers = new Dictionary<NetApiOpcServerKey, NetApiOpcDaServer>();

        /// <summary>
        /// Global instance of this class.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        public static NetApiOpcServerCache GlobalNetApiOpcServerCache = new NetApiOpcServerCache();

        [JetBrains.Annotations.CanBeNull]
        private readonly System.Net.WebProxy _proxy;

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~NetApiOpcServerCache()
        {
            // Disposes this instance, and only its finalization-safe part, since Dispose(false)
            // skips the server cleanup.
            Dispose(false);
        }

        /// <summary>
        /// Creates a new data access OPC server link that aggregates all unique OPC server instantiations across the entire application.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="netApiEasyDaClient">The EasyDAClient on behalf of which the operation is performed (if supplied).</param>
        /// <returns>NetApiOpcDaServerLink instance.</returns>
        [JetBrains.Annotations.NotNull]
        public NetApiOpcDaServerLink CreateOpcServerLink(
            [JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
            [JetBrains.Annotations.NotNull] NetApiEasyDAClient netApiEasyDaClient)
        {
            return CreateOpcServerLink(serverDescriptor, netApiEasyDaClient, null);
        }

        /// <summary>
        /// Creates a new data access OPC server link that aggregates all unique OPC server instantiations across the entire application.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="netApiEasyDaClient">The EasyDAClient on behalf of which the operation is performed (if supplied).</param>
        /// <param name="serverStatusChanged">Action to take when a server status is changed.</param>
        /// <returns>NetApiOpcDaServerLink instance.</returns>
        [JetBrains.Annotations.NotNull]
        public NetApiOpcDaServerLink CreateOpcServerLink(
            [JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
            [JetBrains.Annotations.NotNull] NetApiEasyDAClient netApiEasyDaClient,
            [JetBrains.Annotations.CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
        {
            // A cheap check outside the lock; it is repeated inside because disposal can happen
            // between the two.
            if (this._disposed)
                throw new ObjectDisposedException(GetType().FullName);
            lock (this._servers)
            {
                // Recheck after entering the lock.
                if (this._disposed)
                    throw new ObjectDisposedException(GetType().FullName);
                // The client's IsolatedGuid is part of the key, so isolated clients never share a
                // server with others.
                var serverKey = new NetApiOpcServerKey(serverDescriptor, netApiEasyDaClient.IsolatedGuid);
                NetApiOpcDaServer server;
                if (!this._servers.TryGetValue(serverKey, out server))
                {
                    // The server gets a callback into this cache so that it can ask to be removed
                    // when its last link goes away.
                    server = new NetApiOpcDaServer(this._proxy, serverKey, new Action<NetApiOpcDaServer>(DestroyOpcServer));
                    this._servers.Add(server.ServerKey, server);
                }
                return server.CreateServerLink(netApiEasyDaClient, serverStatusChanged);
            }
        }

        /// <summary>
        /// Dispose of the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destroys (if possible) the specified OPC server and all its links. Should only be called by the server itself.
        /// </summary>
        /// <param name="server">The OPC server to destroy.</param>
        private void DestroyOpcServer([JetBrains.Annotations.NotNull] NetApiOpcDaServer server)
        {
            if (this._disposed)
                return;
            lock (this._servers)
            {
                // Recheck after entering the lock.
                if (this._disposed)
                    return;
                // The server is removed and disposed only if it reports it can be destroyed now;
                // otherwise it stays cached for new links.
                if (server.CanBeDestroyed(false))
                {
                    this._servers.Remove(server.ServerKey);
                    server.Dispose();
                }
            }
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Dispose of resources.
        /// </summary>
        /// <param name="disposing">
        /// True if called from Dispose method, false if called from destructor.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first caller, from Dispose or the finalizer, proceeds; later calls return
            // immediately.
            if (Interlocked.Exchange(ref this._disposeEntered, 1) != 0)
                return;
            // Set before taking the lock so that new link creations and destroy callbacks bail out
            // early.
            this._disposed = true;
            if (disposing)
            {
                // Dispose of all objects in the cache of servers.
                lock (this._servers)
                {
                    for (var i = 0; i < this._servers.Count; i++)
                    {
                        // ElementAt re-enumerates the dictionary for each index, and disposing a
                        // server must not change _servers here or the loop would skip entries.
                        this._servers.ElementAt(i).Value.Dispose();
                    }
                    this._servers.Clear();
                }
            }
        }

        private int _disposeEntered = 0;
        private volatile bool _disposed = false;
    }
}
