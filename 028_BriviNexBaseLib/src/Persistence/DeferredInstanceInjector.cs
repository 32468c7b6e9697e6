using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;

using Contract = System.Diagnostics.Contracts.Contract;

#if BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC
using BriviNex.BaseLib.Diagnostics.Contracts;
#endif // BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC


namespace BriviNex.BaseLib.Persistence
{

// ----------------------------------------------------------------------------
// Class DeferredInstanceInjector
// ----------------------------------------------------------------------------

[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[ComVisible(false)]
public partial class DeferredInstanceInjector : IInstanceStore
{
    #region Constructors and destructor

    //
    // Constructors and destructor
    //

    public DeferredInstanceInjector([NotNull] IInstanceStore baseInstanceStore)
    {
        ContractUtils.RequiresNotNull(baseInstanceStore, "baseInstanceStore");
    }

    #endregion

    #region Private classes

    // ------------------------------------------------------------------------
    // Private class DeferredInstance
    // ------------------------------------------------------------------------

    private class DeferredInstance
    {
        #region Constructors and destructor

        //
        // Constructors and destructor
        //

        public DeferredInstance([NotNull] Type type, [NotNull] Func<object> creator)
        {
            ContractUtils.RequiresNotNull(type, "type");
            ContractUtils.RequiresNotNull(creator, "creator");
        }

        #endregion

        #region Instance properties

        //
        // Instance properties
        //

        [NotNull]
        public Func<object> Creator
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Func<object>>();
                return default(Func<object>);
            }
        }

        [NotNull]
        public Type Type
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
        private readonly Func<object> _creator;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type _type;

        #endregion

        #region ObjectInvariant method

        //
        // ObjectInvariant method
        //

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_creator != null);
            Contract.Invariant(_type != null);
        }

        #endregion
    }

    #endregion

    #region Public methods

    //
    // Public methods
    //

    // ------------------------------------------------------------------------
    // public method AddDeferredInstance
    // ------------------------------------------------------------------------

    [ContractVerification(false)]
    public void AddDeferredInstance(
        [NotNull] string name,
        [NotNull] Type type,
        [NotNull] Func<object> creator)
    {
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.RequiresNotNull(type, "type");
        ContractUtils.RequiresNotNull(creator, "creator");

        Contract.Requires<ArgumentException>(!ContainsDeferredInstance(name));
    }

    #endregion

    #region IInstanceStore Members

    public bool InstanceExists(string instanceName)
    {
        if (_deferredInstanceDictionary.ContainsKey(instanceName))
            return true;

        return BaseInstanceStore.InstanceExists(instanceName);
    }

    public IEnumerable<string> ListInstances()
    {
        return _deferredInstanceDictionary.Keys.Union(BaseInstanceStore.ListInstances());
    }

    public void RemoveInstance(string instanceName)
    {
        _deferredInstanceDictionary.Remove(instanceName);

        if (BaseInstanceStore.InstanceExists(instanceName))
        {
            BaseInstanceStore.RemoveInstance(instanceName);
        }
    }

    public void SaveInstance(string instanceName, object instance)
    {
        _deferredInstanceDictionary.Remove(instanceName);

        BaseInstanceStore.SaveInstance(instanceName, instance);
    }

    #endregion

    #region Instance properties

    //
    // Instance properties
    //

    [NotNull]
    public IInstanceStore BaseInstanceStore
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IInstanceStore>();
            return default(IInstanceStore);
        }
    }

    #endregion

    #region Instance "data member" variables

    //
    // Instance "data member" variables
    //
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IInstanceStore _baseInstanceStore;

    [NotNull]
    private readonly Dictionary<string, DeferredInstance> _deferredInstanceDictionary = new Dictionary<string, DeferredInstance>();

    #endregion

    #region ObjectInvariant method

    //
    // ObjectInvariant method
    //

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_baseInstanceStore != null);
        Contract.Invariant(_deferredInstanceDictionary != null);
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Persistence
