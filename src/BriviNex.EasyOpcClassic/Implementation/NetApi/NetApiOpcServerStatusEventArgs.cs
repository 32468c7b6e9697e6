/*
 * Carries a server status and three flags (status changed, restore subscription, server
 * disconnected) to handlers of a server status change. The status is copied on construction, and
 * every value is set once and then only read.
 */
using System;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The network API OPC server status event arguments.
    /// </summary>
    internal class NetApiOpcServerStatusEventArgs : EventArgs
    {
        [NotNull] private readonly NetApiOpcServerStatus _serverStatus;

        public NetApiOpcServerStatusEventArgs([NotNull] NetApiOpcServerStatus serverStatus, bool serverStatusChanged, bool restoreSubscription, bool serverDisconnected)
        {
            // The copy constructor gives these arguments their own status instance with the same
            // state, info string and exception reference as the caller's.
            _serverStatus = new NetApiOpcServerStatus(serverStatus);
            ServerStatusChanged = serverStatusChanged;
            RestoreSubscription = restoreSubscription;
            ServerDisconnected = serverDisconnected;
        }

        [NotNull]
        public NetApiOpcServerStatus ServerStatus
        {
            get { return _serverStatus; }
        }

        public bool RestoreSubscription { get; }

        public bool ServerDisconnected { get; }

        public bool ServerStatusChanged { get; }

        // --------------------------------------------------------------------
        // Class invariant
        // --------------------------------------------------------------------

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once UnusedParameter.Local
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }
    }
}
