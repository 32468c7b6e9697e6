using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;
using Contract = System.Diagnostics.Contracts.Contract;

#if BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC
using BriviNex.BaseLib.Diagnostics.Contracts;
#endif // BRIVINEX_BASELIB_CONTRACTS_NONPUBLIC


namespace BriviNex.BaseLib.Persistence
{

// ----------------------------------------------------------------------------
// Class DictionaryInstanceStore
// ----------------------------------------------------------------------------

[SuppressMessage("BriviNex.Debugger", "CX5401:SoleCollectionRootHidden")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, " +
    "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public partial class DictionaryInstanceStore : IInstanceStore
{
    #region Public methods

    [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    protected void RaiseInstanceCloning([NotNull] InstanceCloningEventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
    }

    #endregion

    #region IInstanceStore Members

    public Type GetInstanceType(string instanceName)
    {
        object instance = GetInstance(instanceName);
        if (instance != null)
            return instance.GetType();
        else
            return null;
    }

    public bool InstanceExists(string instanceName)
    {
        return _instanceDictionary.ContainsKey(instanceName);
    }

    public object LoadInstance(string instanceName)
    {
        return CloneInstance(GetInstance(instanceName));
    }

    public System.Collections.Generic.IEnumerable<string> ListInstances()
    {
        return _instanceDictionary.Keys;
    }

    public void RemoveInstance(string instanceName)
    {
        _instanceDictionary.RemoveExisting(instanceName);
    }

    public void SaveInstance(string instanceName, object instance)
    {
        _instanceDictionary[instanceName] = CloneInstance(instance);
    }

    #endregion

    #region Instance events

    //
    // Instance events
    //

    [field: NonSerialized]
    public event EventHandler<InstanceCloningEventArgs> InstanceCloning;

    #endregion

    #region Private methods

    [CanBeNull]
    private object GetInstance([NotNull] string instanceName)
    {
        ContractUtils.RequiresNotNull(instanceName, "instanceName");
        Contract.Requires<ArgumentException>((instanceName == null) || !String.IsNullOrEmpty(instanceName));

        return default(object);
    }

    #endregion

    #region Instance "data member" variables

    //
    // Instance "data member" variables
    //
    [NotNull] private readonly StringObjectDictionary _instanceDictionary = new StringObjectDictionary();

    #endregion
}

} // namespace BriviNex.BaseLib.Persistence
