/*
 * Ties one client to a shared NetApiOpcDaServer. It forwards locale and connect calls to that
 * server and passes status-change notices on to an optional callback. On Dispose it reports itself
 * back to the server together with the client's server-detach hold period. Identity is by
 * reference, with a per-instance GUID hash, so two links to the same server stay distinct in
 * collections.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    [System.Security.SecuritySafeCritical]
    internal class NetApiOpcDaServerLink : IDisposable
    {
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NetApiOpcDaServer _netApiOpcDaServer;

        [NotNull]
        private readonly NetApiEasyDAClient _netApiEasyDaClient;

        [CanBeNull]
        private readonly Action<object, NetApiOpcDaServerStatusEventArgs> _serverStatusChanged;

        /// <summary>
        /// Per-instance random hash; combined with reference Equals, each link is a distinct key
        /// even when several links share one server and client.
        /// </summary>
        private readonly Guid _hash = Guid.NewGuid();

        public NetApiOpcDaServerLink(
            [NotNull] NetApiOpcDaServer netApiOpcDaServer,
            [NotNull] NetApiEasyDAClient netApiEasyDaClient,
            [CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
        {
            ContractUtils.RequiresNotNull(netApiOpcDaServer, "netApiOpcDaServer");
            ContractUtils.RequiresNotNull(netApiEasyDaClient, "netApiEasyDaClient");
            _netApiOpcDaServer = netApiOpcDaServer;
            _netApiEasyDaClient = netApiEasyDaClient;
            _serverStatusChanged = serverStatusChanged;
        }

        [NotNull]
        public NetApiOpcDaServer Server
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<NetApiOpcDaServer>();
                return _netApiOpcDaServer;
            }
        }

        [CanBeNull]
        public string ToLocale(long locale, [CanBeNull] out Exception exception)
        {
            return _netApiOpcDaServer.ToLocale(locale, out exception);
        }

        /// <summary>
        /// Static helper exposed per link; the result does not depend on the linked server.
        /// </summary>
        public int GetLocale([CanBeNull] string input)
        {
            return NetApiOpcDaServer.GetLocale(input);
        }

        public void Connect([CanBeNull] out Exception exception)
        {
            _netApiOpcDaServer.Connect(out exception);
        }

        public override bool Equals([CanBeNull] object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return _hash.GetHashCode();
        }

        /// <summary>
        /// Hands this link back to the server together with the hold period that the client's
        /// instance parameters configure for server detach.
        /// </summary>
        public void Dispose()
        {
            _netApiOpcDaServer.ServerLinkDisposed(this, _netApiEasyDaClient.InstanceParameters.HoldPeriods.ServerDetach);
        }

        /// <summary>
        /// Forwards a status change to the callback given at construction; with no callback the
        /// notice is dropped. In the calls shown, sender is the NetApiOpcDaServer.
        /// </summary>
        internal void OnServerStatusChanged(
            [NotNull] object sender, [NotNull] NetApiOpcDaServerStatusEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            if (_serverStatusChanged != null)
                _serverStatusChanged(sender, e);
        }

        /// <summary>
        /// Code Contracts invariant; Server only returns the readonly field, so all three checks
        /// hold once the constructor has run.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(Server != null);
            System.Diagnostics.Contracts.Contract.Invariant(_netApiOpcDaServer != null);
            System.Diagnostics.Contracts.Contract.Invariant(_netApiEasyDaClient != null);
        }
    }
}
