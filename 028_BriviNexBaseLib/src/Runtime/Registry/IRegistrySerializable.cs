/*
 * Declares Code Contracts preconditions for IRegistrySerializable: reading and writing both
 * require a non-null registry key.
 */
using System.Diagnostics.Contracts;
using Microsoft.Win32;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Runtime.Registry
{
#region Helper classes

// ReSharper disable once ClassNamespaceDoesNotMatchFolderNamespace
class NamespaceDoc {}

#endregion

#region Contract Class for Interface IRegistrySerializable

/// <summary>
/// Being abstract, it is not called directly; the contracts tooling applies these checks to
/// implementations of the interface.
/// </summary>
[ContractClassFor(typeof(IRegistrySerializable))]
abstract class IRegistrySerializableContract : IRegistrySerializable
{
    public void ReadRegistry(RegistryKey registryKey)
    {
        ContractUtils.RequiresNotNull(registryKey, "registryKey");
    }

    public void WriteRegistry(RegistryKey registryKey)
    {
        ContractUtils.RequiresNotNull(registryKey, "registryKey");
    }
}

#endregion

}
