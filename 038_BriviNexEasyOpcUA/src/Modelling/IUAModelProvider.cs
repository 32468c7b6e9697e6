#pragma warning disable 1591

using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Modelling
{

#region Interface IUAModelProvider

/// <summary>
/// Provides an interface for a particular model of types of the OPC UA server's address space.
/// </summary>
[ContractClass(typeof(IUAModelProviderContract))]
public interface IUAModelProvider
{
    /// <summary>
    /// Returns true when found. Exception carries a failure; both outs may be null when the lookup
    /// returns false.
    /// </summary>
    bool GetDataTypeId(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, [CanBeNull] out UANodeId dataTypeId, [CanBeNull] out Exception exception);
    bool GetTypeDefinitionId(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, [CanBeNull] out UANodeId typeDefinitionId, [CanBeNull] out Exception exception);
    /// <summary>
    /// On false, valueRank is meaningless.
    /// </summary>
    bool GetValueRank(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, out int valueRank, [CanBeNull] out Exception exception);
}

#endregion
}
