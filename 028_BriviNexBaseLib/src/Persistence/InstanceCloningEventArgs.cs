using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Contract = System.Diagnostics.Contracts.Contract;

#if BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC
using BriviNex.BaseLib.Diagnostics.Contracts;
#endif // BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC


namespace BriviNex.BaseLib.Persistence
{

// ----------------------------------------------------------------------------
// Class InstanceCloningEventArgs
// ----------------------------------------------------------------------------

[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[ComVisible(false)]
public class InstanceCloningEventArgs : EventArgs
{
    #region Constructors and destructor

    //
    // Constructors and destructor
    //

    public InstanceCloningEventArgs(CloneInstanceMethod method, [NotNull] Type instanceType)
    {
        ContractUtils.RequiresNotNull(instanceType, "instanceType");
    }

    #endregion

    #region Instance properties

    //
    // Instance properties
    //

    public CloneInstanceMethod Method
    {
        get;
        private set;
    }

    [NotNull]
    public Type InstanceType
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<Type>();
            return default(Type);
        }
    }

    #endregion

    #region Instance "data member" variables

    //
    // Instance "data member" variables
    //
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Type _instanceType;

    #endregion

    #region ObjectInvariant method

    //
    // ObjectInvariant method
    //

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_instanceType != null);
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Persistence
