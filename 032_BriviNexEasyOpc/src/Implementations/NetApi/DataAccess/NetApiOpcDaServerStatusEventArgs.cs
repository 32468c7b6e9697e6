/*
 * Event payload for a server status notification: it carries the status together with three flags
 * telling handlers whether the status changed, whether the subscription should be restored, and
 * whether the server was disconnected. All properties have private setters, so handlers cannot
 * change them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{

// NOTE: Silence code analysis that we concluded
// to be wrong in this context, or not to worry about right now.
[
    SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local"),
    SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Api"),
    SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="Da")
]
[SecuritySafeCritical]
internal class NetApiOpcDaServerStatusEventArgs : EventArgs
{
    public NetApiOpcDaServerStatusEventArgs([NotNull] NetApiOpcDaServerStatus serverStatus, bool serverStatusChanged,
        bool restoreSubscription, bool serverDisconnected)
    {
        ContractUtils.RequiresNotNull(serverStatus, "serverStatus");
    }

    [NotNull]
    public NetApiOpcDaServerStatus ServerStatus { get; private set; }

    public bool RestoreSubscription { get; private set; }

    public bool ServerDisconnected { get; private set; }

    public bool ServerStatusChanged { get; private set; }

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // Declares that ServerStatus is never null, matching the constructor's non-null
        // requirement on its status argument.
        Contract.Invariant(this.ServerStatus != null);
    }
}
}
