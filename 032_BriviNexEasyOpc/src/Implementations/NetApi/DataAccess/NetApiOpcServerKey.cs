/*
 * Identifies a cache entry by pairing a server descriptor with an IsolatedGuid, so the same
 * descriptor under different Guids yields distinct keys. The hash code combines both values. The
 * copy constructor builds a new ServerDescriptor from the source key's descriptor instead of
 * sharing that instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{

// NOTE: Silence code analysis that we concluded
// to be wrong in this context, or not to worry about right now.
[
    SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")
]
internal class NetApiOpcServerKey
{
    public NetApiOpcServerKey([NotNull] NetApiOpcServerKey key)
        : this(new ServerDescriptor(key.ServerDescriptor), key.IsolatedGuid)
    {
        ContractUtils.RequiresNotNull(key, "key");
    }

    public NetApiOpcServerKey([NotNull] ServerDescriptor serverDescriptor, Guid isolatedGuid)
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
    }

    public Guid IsolatedGuid { get; private set; }

    [NotNull]
    public ServerDescriptor ServerDescriptor { get; private set; }

    public override bool Equals([CanBeNull] object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact same runtime type before delegating to the typed overload.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((NetApiOpcServerKey) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked, so the multiply by 397 wraps on overflow. The result depends on
            // ServerDescriptor.GetHashCode, so changing a descriptor after the key is stored would
            // change the key's hash.
            return (this.IsolatedGuid.GetHashCode()*397) ^ (this.ServerDescriptor.GetHashCode());
        }
    }

    public override string ToString()
    {
        ContractUtils.EnsuresNotNullResult<string>();

        return null;
    }

    protected bool Equals([NotNull] NetApiOpcServerKey other)
    {
        ContractUtils.RequiresNotNull(other, "other");

        return false;
    }

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // Declares that the descriptor is never null, matching the constructor precondition.
        Contract.Invariant(this.ServerDescriptor != null);
    }
}
}
