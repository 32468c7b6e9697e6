using System;
using System.Diagnostics;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The network API OPC server link.
    /// </summary>
    internal class NetApiOpcServerLink<TNetApiOpcServer> : IDisposable
        where TNetApiOpcServer : INetApiOpcServerForLink<TNetApiOpcServer>
    {
        /// <summary>
        /// Holds the shared server rather than owning it; disposing the link asks the server to
        /// release itself, not this link.
        /// </summary>
        public NetApiOpcServerLink([NotNull] TNetApiOpcServer netApiOpcServer, [NotNull] Func<int> getServerDetach,
            [CanBeNull] Action<object, NetApiOpcServerStatusEventArgs> serverStatusChanged)
        {
            _netApiOpcServer = netApiOpcServer;
            _getServerDetach = getServerDetach;
            _serverStatusChanged = serverStatusChanged;
        }

        [NotNull]
        public TNetApiOpcServer Server => _netApiOpcServer;

        /// <summary>
        /// Determines whether the specified <see cref="Object"/>, is equal to this instance.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Each link is a distinct handle, so two links to the same server are never equal.
            return ReferenceEquals(this, obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyFieldInGetHashCode
            Guid hash = _hash;
            // A random GUID per link gives a stable hash that fits the reference-based Equals.
            return hash.GetHashCode();
        }

        /// <summary>
        /// Releases the resources used by this <see cref="NetApiOpcServerLink{TNetApiOpcServer}"/>.
        /// </summary>
        public void Dispose()
        {
            // Set first so status changes arriving during release are no longer forwarded to the
            // caller.
            _disposed = true;
            TNetApiOpcServer server = _netApiOpcServer;
            // The detach value is read at dispose time; the server then decides whether it can be
            // released.
            server.ServerLinkDisposed(this, _getServerDetach());
        }

        /// <summary>
        /// May be called on any thread by the server; it does nothing once the link is disposed.
        /// </summary>
        internal void OnServerStatusChanged([NotNull] object sender, [NotNull] NetApiOpcServerStatusEventArgs e)
        {
            if (_disposed)
                return;

            _serverStatusChanged?.Invoke(sender, e);
        }

        // --------------------------------------------------------------------
        // Class invariant
        // --------------------------------------------------------------------

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once UnusedParameter.Local
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        // --------------------------------------------------------------------
        // Private data and constants
        // --------------------------------------------------------------------

        private readonly Guid _hash = Guid.NewGuid();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly TNetApiOpcServer _netApiOpcServer;

        [NotNull]
        private readonly Func<int> _getServerDetach;

        [CanBeNull]
        private readonly Action<object, NetApiOpcServerStatusEventArgs> _serverStatusChanged;

        private volatile bool _disposed;
    }
}
