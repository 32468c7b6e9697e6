using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Threading;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// Proxy class for a data access OPC server.
    /// </summary>
    /// <remarks>
    /// This is a proxy class for OPC classic data access server, containing suitable wrapper helper methods
    /// for the server. The proxy has been designed so the underlying is OPC
    /// server can be accessed safely from multiple threads.
    /// </remarks>
    internal class NetApiOpcDaServerLink : IDisposable
    {
        /// <summary>
        /// Encapsulated server instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NetApiOpcDaServer _netApiOpcDaServer;

        /// <summary>
        /// Kept so that on Dispose the release uses this client's hold period for server detach.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private readonly NetApiEasyDAClient _netApiEasyDaClient;

        [JetBrains.Annotations.CanBeNull]
        private readonly Action<object, NetApiOpcDaServerStatusEventArgs> _serverStatusChanged;

        /// <summary>
        /// Each link hashes uniquely, consistent with its reference equality, so the server can
        /// track links in sets or dictionaries.
        /// </summary>
        private readonly Guid _hash = Guid.NewGuid();

        /// <summary>
        /// Constructor.
        /// </summary>
        public NetApiOpcDaServerLink(
            [JetBrains.Annotations.NotNull] NetApiOpcDaServer netApiOpcDaServer,
            [JetBrains.Annotations.NotNull] NetApiEasyDAClient netApiEasyDaClient,
            [JetBrains.Annotations.CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
        {
            this._netApiOpcDaServer = netApiOpcDaServer;
            this._netApiEasyDaClient = netApiEasyDaClient;
            this._serverStatusChanged = serverStatusChanged;
        }

        /// <summary>
        /// Encapsulated server instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public NetApiOpcDaServer Server
        {
            get { return this._netApiOpcDaServer; }
        }

        /// <summary>
        /// Converts locale id into a string.
        /// </summary>
        /// <param name="locale">Locale Id.</param>
        /// <param name="exception">Receives the exception that occurred, if any.</param>
        /// <returns>String that contains the locale identifier and the locale name, separated by a space.</returns>
        [JetBrains.Annotations.CanBeNull]
        public string ToLocale(long locale, [JetBrains.Annotations.CanBeNull] out Exception exception)
        {
            // Delegates to the shared server; concurrent use through several links reaches the
            // same instance.
            return this._netApiOpcDaServer.ToLocale(locale, out exception);
        }

        /// <summary>
        /// Returns locale id with a given string representation.
        /// </summary>
        /// <param name="input">String to get locale from.</param>
        /// <returns>Locale Id.</returns>
        public int GetLocale([JetBrains.Annotations.CanBeNull] string input)
        {
            // A static call, so the result does not depend on which server this link wraps.
            return NetApiOpcDaServer.GetLocale(input);
        }

        /// <summary>
        /// Connects to the data source.
        /// </summary>
        /// <param name="exception">Receives the exception that occurred, if any.</param>
        public void Connect([JetBrains.Annotations.CanBeNull] out Exception exception)
        {
            // Connects the shared server, so every other link to the same server sees the
            // connection too.
            this._netApiOpcDaServer.Connect(out exception);
        }

        /// <summary>
        /// Test for reference equality with given object.
        /// </summary>
        /// <param name="obj">Object to test against.</param>
        public override bool Equals([JetBrains.Annotations.CanBeNull] object obj)
        {
            return ReferenceEquals(this, obj);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return this._hash.GetHashCode();
        }

        /// <summary>
        /// Disposes of the link resources.
        /// </summary>
        public void Dispose()
        {
            // The server is not torn down here; it is told the link is gone and given the client's
            // ServerDetach hold period, so the connection can outlive the link.
            this._netApiOpcDaServer.ServerLinkDisposed(this, this._netApiEasyDaClient.InstanceParameters.HoldPeriods.ServerDetach);
        }

        /// <summary>
        /// Raise the ServerStatusChanged event.
        /// </summary>
        internal void OnServerStatusChanged([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] NetApiOpcDaServerStatusEventArgs e)
        {
            // Links created without a handler ignore status changes.
            if (this._serverStatusChanged != null)
                this._serverStatusChanged(sender, e);
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
