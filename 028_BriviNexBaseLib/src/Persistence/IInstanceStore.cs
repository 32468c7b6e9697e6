using System;
using System.Collections.Generic;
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
// interface IInstanceStore
// ----------------------------------------------------------------------------

[SuppressMessage("BriviNex.Debugger", "CX5401:SoleCollectionRootHidden")]
[SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
[ContractClass(typeof(IInstanceStoreContract))]
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
[ComVisible(false)]
public interface IInstanceStore
{
    #region Public methods

    Type GetInstanceType(
        string instanceName);

    bool InstanceExists(
        string instanceName);

    object LoadInstance(
        string instanceName);

    IEnumerable<string> ListInstances();

    void RemoveInstance(
        string instanceName);

    void SaveInstance(
        string instanceName,
        object instance);

    #endregion
}

// ----------------------------------------------------------------------------
// interface IInstanceStore contract class
// ----------------------------------------------------------------------------

[ContractClassFor(typeof(IInstanceStore))]
internal abstract partial class IInstanceStoreContract : IInstanceStore
{
    #region IInstanceStore members

    public Type GetInstanceType(string instanceName)
    {
        ContractUtils.RequiresNotNull(instanceName, "instanceName");
        Contract.Requires<ArgumentException>((instanceName == null) || !String.IsNullOrEmpty(instanceName),
              "Name of an instance (in an instance store) must not be empty.");

        return default(Type);
    }

    public bool InstanceExists(string instanceName)
    {
        ContractUtils.RequiresNotNull(instanceName, "instanceName");
        Contract.Requires<ArgumentException>((instanceName == null) || !String.IsNullOrEmpty(instanceName),
              "Name of an instance (in an instance store) must not be empty.");

        return default(bool);
    }

    public object LoadInstance(string instanceName)
    {
        ContractUtils.RequiresNotNull(instanceName, "instanceName");
        Contract.Requires<ArgumentException>((instanceName == null) || !String.IsNullOrEmpty(instanceName),
              "Name of an instance (in an instance store) must not be empty.");

        return default(object);
    }

    public void RemoveInstance(string instanceName)
    {
        ContractUtils.RequiresNotNull(instanceName, "instanceName");
        Contract.Requires<ArgumentException>((instanceName == null) || !String.IsNullOrEmpty(instanceName),
              "Name of an instance (in an instance store) must not be empty.");
    }

    public void SaveInstance(string instanceName, object instance)
    {
        ContractUtils.RequiresNotNull(instanceName, "instanceName");
        Contract.Requires<ArgumentException>((instanceName == null) || !String.IsNullOrEmpty(instanceName),
              "Name of an instance (in an instance store) must not be empty.");
    }

    #endregion
}

} // namespace BriviNex.BaseLib.Persistence
