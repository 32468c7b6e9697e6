/*
 * Process-wide cache of OPC DA server objects, keyed by NetApiOpcServerKey, from which callers
 * obtain server links, optionally with a callback for server status changes. A static instance
 * serves as the global cache. Dispose follows the usual pattern of calling Dispose(true) and then
 * suppressing finalization. The finalizer disposes an instance only when it is still the current
 * global cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// NOTE: Silence code analysis that we concluded
// to be wrong in this context, or not to worry about right now.
#pragma warning disable 1591

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{

[SecuritySafeCritical]
internal partial class NetApiOpcServerCache : IDisposable
{
    [NotNull, SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public static NetApiOpcServerCache GlobalNetApiOpcServerCache = new NetApiOpcServerCache();

    [NotNull]
    private readonly Dictionary<NetApiOpcServerKey, NetApiOpcDaServer> _servers =
        new Dictionary<NetApiOpcServerKey, NetApiOpcDaServer>();

    [CanBeNull]
    private readonly System.Net.WebProxy _proxy;

    private int _disposeEntered;
    /// <summary>
    /// Volatile so a disposal made on one thread is visible to checks on other threads.
    /// </summary>
    private volatile bool _disposed;

    public NetApiOpcServerCache()
    {
        // The ObjectInvariant must be satisfied now.
    }

    /// <summary>
    /// Finalizing the instance that is currently the global cache disposes it. Finalizing any other
    /// instance, or when that field has been set to null, does nothing.
    /// </summary>
    ~NetApiOpcServerCache()
    {
        // The field is read once into a local so that the null check, the identity check and the
        // Dispose call all see the same instance, even if the field is reassigned concurrently.
        NetApiOpcServerCache globalCache = GlobalNetApiOpcServerCache;
        if (globalCache == null || !ReferenceEquals(globalCache, this))
            return;
        globalCache.Dispose();
    }

    [NotNull]
    public NetApiOpcDaServerLink CreateOpcServerLink([NotNull] ServerDescriptor serverDescriptor, [NotNull] NetApiEasyDAClient netApiEasyDaClient)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(netApiEasyDaClient, "netApiEasyDaClient");
        ContractUtils.EnsuresNotNullResult<NetApiOpcDaServerLink>();

        return null;
    }

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public NetApiOpcDaServerLink CreateOpcServerLink([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] NetApiEasyDAClient netApiEasyDaClient, [CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(netApiEasyDaClient, "netApiEasyDaClient");
        ContractUtils.EnsuresNotNullResult<NetApiOpcDaServerLink>();

        return null;
    }

    public void Dispose()
    {
        Dispose(true);
        // Called after Dispose(true) so the finalizer does not run again for an instance that has
        // already been cleaned up.
        GC.SuppressFinalize(this);
    }

    private void DestroyOpcServer([NotNull] NetApiOpcDaServer server)
    {
        ContractUtils.RequiresNotNull(server, "server");
    }

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // The dictionary field is readonly and initialized inline, so it holds from construction
        // on.
        Contract.Invariant(_servers != null);
    }

    [ContractInvariantMethod, UsedImplicitly]
    private static void ClassInvariant()
    {
    }
}
}
