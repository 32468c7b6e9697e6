using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Implements OPC UA read-only address space structure provider that fails
/// by raising exceptions.
/// </summary>
[ComVisible(false)]
[DisplayName("OPC-UA Failing Read-Only Model Provider")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAFailingReadOnlyModelProvider :
    // This interface is not directly used here, but it is publicly visible (via composition methods); IT MUST BE READ-ONLY.
    IUAReadOnlyModelProvider
{
    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UAFailingReadOnlyModelProvider"/> class.
    /// </summary>
    public UAFailingReadOnlyModelProvider()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAFailingReadOnlyModelProvider"/> class while specifying
    /// an inner exception.
    /// </summary>
    /// <param name="innerException">Inner exception.</param>
    public UAFailingReadOnlyModelProvider([CanBeNull] Exception? innerException)
    {
        // May be null; every failure then carries no inner exception.
        _innerException = innerException;
    }

    #endregion

    #region Implementation of IUAReadOnlyModelProvider

    /// <summary>
    /// Called when browsing OPC UA address space.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <param name="browseParameters">OPC UA browse parameters.</param>
    /// <returns>The result of the operation, containing a collection of elements corresponding to the target nodes.</returns>
    public UANodeElementCollectionResult Browse(
        UAModelNodeDescriptor modelNodeDescriptor, UABrowseParameters browseParameters)
    {
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        browseParameters.RequiresNotNull("browseParameters");
        // The failure is returned inside the result rather than thrown; the null first argument
        // means no elements.
        return new UANodeElementCollectionResult(null, new CustomException(
            "Browsing OPC UA failing model provider.", _innerException).SetErrorId("BriviNex.{0DC2B133}"));
    }

    /// <summary>
    /// Retrieves the value of the <see cref="IUAModelProvider.DataTypeId"/> property.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <returns>The result of the operation, containing a data type Node Id.</returns>
    public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
    {
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        // Each failing operation has its own error id, so callers can tell which call failed.
        return ValueResult.Failure<UANodeId>(new CustomException(
            "Getting data type Id from OPC UA failing model provider.", _innerException).SetErrorId("BriviNex.{BE3D210B}"));
    }

    /// <summary>
    /// Retrieves the value of the <see cref="IUAModelProvider.ValueRank"/> property.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <returns>The result of the operation, containing a value rank.</returns>
    public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
    {
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        return ValueResult.Failure<int>(new CustomException(
            "Getting value rank from OPC UA failing model provider.", _innerException).SetErrorId("BriviNex.{0ADD06B2}"));
    }

    /// <summary>
    /// Called by <see cref="IUAModelProvider.IsModelNode"/> method.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <returns><b>True</b> if the Model Node Descriptor is applicable, <b>false</b> otherwise.</returns>
    public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
    {
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        // Every descriptor is accepted, so callers that check IsModelNode first still reach the
        // failing operations and get their error results.
        return true;
    }

    /// <summary>
    /// Called by <see cref="IUAModelProviderComponent.SubscribeEndpoint"/> method.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">Indicates whether the event handler should be weak.</param>
    public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        // Nothing to subscribe to; ModelUpdate is never raised by this provider, only the argument
        // is validated.
        endpointDescriptor.RequiresNotNull("endpointDescriptor");
    }

    /// <summary>
    /// Called by <see cref="IUAModelProviderComponent.UnsubscribeEndpoint"/> method.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">Indicates whether the event handler should be weak.</param>
    public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        endpointDescriptor.RequiresNotNull("endpointDescriptor");
    }

    /// <summary>
    /// Occurs when content or structure of the model changes.
    /// </summary>
    [Description("Indicates a change in address space structure or its accessibility.")]
    [DisplayName("Model Update")]
    [field: NonSerialized]
    public event EventHandler<UAModelUpdateEventArgs>? ModelUpdate;

    #endregion

    /// <summary>
    /// Failing exception (or <b>null</b>).
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Exception? _innerException;
}
