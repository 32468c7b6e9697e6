/*
 * Implements IUAModelProvider as a provider that holds no model. Every lookup fails in the same
 * quiet way: it returns false, sets the result to null (or 0 for the value rank) and leaves the
 * exception null. Callers therefore see "no answer" rather than an error and can try another
 * source.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.Modelling
{
#region Class UAEmptyModelProvider

/// <summary>
/// UA model provider that contains no model.
/// </summary>
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[System.Runtime.InteropServices.ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAEmptyModelProvider : IUAModelProvider
{

    /// <summary>
    /// The arguments are never read, so null descriptors also give false instead of throwing.
    /// </summary>
    public bool GetDataTypeId(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, [CanBeNull] out BriviNex.EasyOpc.UA.AddressSpace.UANodeId dataTypeId, [CanBeNull] out Exception exception)
    {
        dataTypeId = null;
        exception = null;
        return false;
    }
    public bool GetTypeDefinitionId(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, [CanBeNull] out BriviNex.EasyOpc.UA.AddressSpace.UANodeId typeDefinitionId, [CanBeNull] out Exception exception)
    {
        typeDefinitionId = null;
        exception = null;
        return false;
    }
    public bool GetValueRank(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, out int valueRank, [CanBeNull] out Exception exception)
    {
        // A valueRank of 0 means nothing here, so callers must check the false return before using
        // it.
        valueRank = 0;
        exception = null;
        return false;
    }
}

#endregion
}
