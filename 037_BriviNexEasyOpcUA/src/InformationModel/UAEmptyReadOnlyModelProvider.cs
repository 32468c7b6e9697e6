#nullable enable

using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.InformationModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationModel;

/// <summary>
/// An OPC-UA read-only model provider that provides an empty model, i.e. a model with no information.
/// </summary>
[ComVisible(false)]
[Description("An OPC-UA read-only model provider that provides an empty model, i.e. a model with no information.")]
[Designable]
[DisplayName("OPC-UA Empty Read-Only Model Provider")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAEmptyReadOnlyModelProvider : IUAReadOnlyModelProvider
{
    /// <summary>
    /// Browses a model node directly downward, using the specified criteria.
    /// </summary>
    /// <param name="modelNodeDescriptor">Descriptor of the model node to browse.</param>
    /// <param name="browseParameters">The parameters of the browse operation.</param>
    /// <returns>Information about the performed operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic)
    /// or
    /// <paramref name="browseParameters"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public UANodeElementCollectionResult Browse(UAModelNodeDescriptor modelNodeDescriptor, UABrowseParameters browseParameters)
    {
        // Arguments are still validated, so a null argument raises ArgumentNullException before
        // the InvalidOperationException below.
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        // This provider has no nodes, so every browse attempt throws rather than returning an
        // empty collection.
        throw new InvalidOperationException("OPC UA empty model provider cannot be used to browse.")
            .SetErrorId("BriviNex.{38A4CB2C}");
    }

    /// <summary>
    /// Attempts to get the data type NodeId associated with the specified model node.
    /// </summary>
    /// <param name="modelNodeDescriptor">Descriptor of the model node of interest.</param>
    /// <returns>Information about the performed operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

        // Unlike the client provider, this throws directly instead of returning a failed
        // ValueResult.
        throw new InvalidOperationException("OPC UA empty model provider cannot be used to get data type Id.")
            .SetErrorId("BriviNex.{20706A10}");
    }

    /// <summary>
    /// Attempts to get the value rank of node (which indicates whether the value
    /// attribute of the variable is an array) associated with...
    /// </summary>
    /// <param name="modelNodeDescriptor">Descriptor of the model node of interest.</param>
    /// <returns>Information about the performed operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

        // Callers are expected to check IsModelNode first. For this provider that check is always
        // false.
        throw new InvalidOperationException("OPC UA empty model provider cannot be used to get value rank.")
            .SetErrorId("BriviNex.{60ECF126}");
    }

    /// <summary>
    /// Determines whether the specified node descriptor describes a node in this model.
    /// </summary>
    /// <param name="modelNodeDescriptor">The model node descriptor to check.</param>
    /// <returns>
    /// <see langword="true"/> if the node descriptor describes a node in this model,
    /// <see langword="false"/> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

        // No descriptor belongs to the empty model. Callers that test this first never reach the
        // throwing methods.
        return false;
    }

    /// <summary>
    /// Configures the provider so the <see cref="ModelUpdate" /> event is firing notifications on the
    /// endpoint-descriptor level.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">If true, uses a weak instance of a subscription.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> is a <see langword="null" /> reference.</exception>
    public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        // Subscribing does nothing and keeps no count, so ModelUpdate is never raised by this
        // provider.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
    }

    /// <summary>
    /// Configures the provider so the <see cref="ModelUpdate" /> event is no longer firing notifications on the
    /// endpoint-descriptor level.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">If true, uses a weak instance of a subscription.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> is a <see langword="null" /> reference.</exception>
    public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        // Unlike the client provider, unsubscribing without a matching subscribe does not throw.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
    }

    /// <summary>
    /// Fires when a model underwent a change.
    /// </summary>
    [Description("Indicates a change in address space structure or its accessibility.")]
    [DisplayName("Model Update")]
    [field: NonSerialized]
    public event EventHandler<UAModelUpdateEventArgs>? ModelUpdate;
}
