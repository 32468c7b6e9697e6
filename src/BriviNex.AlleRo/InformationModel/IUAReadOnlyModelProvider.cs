using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationModel;

/// <summary>
/// Handles a read-only OPC UA information model.
/// </summary>
[ComVisible(false)]
public interface IUAReadOnlyModelProvider
{
    /// <summary>
    /// Browses.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    UANodeElementCollectionResult Browse([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters);

    /// <summary>
    /// Gets data type ID by reading the "DataType" attribute (on request basis) of the node defined by given descriptor.
    /// </summary>
    /// <param name="modelNodeDescriptor">The node descriptor.</param>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    ValueResult<UANodeId> GetDataTypeId([NotNull] UAModelNodeDescriptor modelNodeDescriptor);

    /// <summary>
    /// Gets value rank by reading the "ValueRank" attribute (on request basis) of the node defined by given descriptor.
    /// </summary>
    /// <param name="modelNodeDescriptor">The node descriptor.</param>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    ValueResult<int> GetValueRank([NotNull] UAModelNodeDescriptor modelNodeDescriptor);

    /// <summary>
    /// Determines whether given descriptor is within the known model.
    /// </summary>
    /// <param name="modelNodeDescriptor">The model node descriptor.</param>
    [Throws(typeof(ArgumentNullException))]
    bool IsModelNode([NotNull] UAModelNodeDescriptor modelNodeDescriptor);

    /// <summary>
    /// Handles model change events for the endpoint.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">If set to <c>true</c>, do a weak subscription, i.e. don't insist on server support.</param>
    [Throws(typeof(ArgumentNullException))]
    void SubscribeEndpoint([NotNull] UAEndpointDescriptor endpointDescriptor, bool weak);

    /// <summary>
    /// Handles unsubscribing the model change events for the endpoint.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">If set to <c>true</c>, do a weak unsubscription, i.e. don't insist on server support, just perform if possible.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    void UnsubscribeEndpoint([NotNull] UAEndpointDescriptor endpointDescriptor, bool weak);

    /// <summary>
    /// Raised when the model changes (either became known, or went offline).
    /// </summary>
    event EventHandler<UAModelUpdateEventArgs> ModelUpdate;
}
