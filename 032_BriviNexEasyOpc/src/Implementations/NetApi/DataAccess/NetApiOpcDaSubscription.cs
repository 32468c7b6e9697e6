/*
 * Wraps an OPC library subscription together with its global parameters, a validity flag and a
 * per-instance Guid. The Guid gives each wrapper its own identity for hashing.
 * InvalidateSubscription clears the flag, and callers read it through IsValid.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using Opc.Da;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{

// NOTE: Silence code analysis that we concluded
// to be wrong in this context, or not to worry about right now.
[
    SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")
]
[SecuritySafeCritical]
internal class NetApiOpcDaSubscription
{
    /// <summary>
    /// Volatile so that a write made by InvalidateSubscription on one thread is seen by IsValid
    /// readers on other threads without locking.
    /// </summary>
    private volatile bool _isValid;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly System.Guid _subscriptionId = System.Guid.NewGuid();

    public NetApiOpcDaSubscription([NotNull] NetApiSubscriptionGlobalParameters parameters, [NotNull] ISubscription subscription)
    {
        ContractUtils.RequiresNotNull(parameters, "parameters");
        ContractUtils.RequiresNotNull(subscription, "subscription");
    }

    [NotNull]
    public NetApiSubscriptionGlobalParameters Parameters { get; private set; }

    [NotNull]
    public ISubscription Subscription { get; private set; }

    public bool IsValid
    {
        get { return _isValid; }
    }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public System.Guid SubscriptionId
    {
        get { return _subscriptionId; }
    }

    public override bool Equals([CanBeNull] object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact same runtime type before delegating to the typed overload.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((NetApiOpcDaSubscription)obj);
    }
    
    public override int GetHashCode()
    {
        // Readonly Guid, so the hash does not change over the object's lifetime even if Parameters
        // is replaced through SetParameters.
        return _subscriptionId.GetHashCode();
    }

    public void SetParameters([NotNull] NetApiSubscriptionGlobalParameters parameters)
    {
        ContractUtils.RequiresNotNull(parameters, "parameters");
        
    }

    public void InvalidateSubscription()
    {
        // Only clears the flag; the wrapped subscription object itself is left untouched.
        _isValid = false;
    }

    protected bool Equals([NotNull] NetApiOpcDaSubscription other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        
        return false;
    }

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both wrapped references are declared never null, matching the constructor's
        // preconditions.
        Contract.Invariant(this.Parameters != null);
        Contract.Invariant(this.Subscription != null);
    }
}
}
