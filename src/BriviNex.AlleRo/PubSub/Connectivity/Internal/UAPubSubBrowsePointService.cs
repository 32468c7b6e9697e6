/*
 * Builds the browse tree used to pick OPC UA PubSub data set fields as points, and turns a chosen
 * node path back into a point. CreatePointBrowseable layers several browse sources under the
 * caller's root node: PubSub resource configurations, a static "Well-known" folder, and, when an
 * OPC UA client connectivity is present, a servers folder whose endpoint nodes default to the
 * Publish/Subscribe treatment. Every result, including ExtendBrowseable's, then passes through
 * MakeUAPubSubBrowseable. That step chains connections, writer groups, data set writers, folders,
 * published data sets and field metadata under the right node types. The subscriber parameter
 * properties do not keep values here; they read and write the shared connectivity configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.EasyOpc.UA.Connectivity.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;

/// <summary>
/// <b>UAPubSubConnectivity</b> service implementing the <see cref="IBrowsePointService"/> pattern.
/// </summary>
[ComVisible(false)]
[ToolboxBitmap(typeof(UAPubSubBrowsePointService), @"UAPubSubConnectivity.bmp")]
[Description("Provides point connectivity to OPC Unified Architecture PubSub.")]
[Designable]
[DisplayName("OPC Unified Architecture PubSub Connectivity")]
[Facet(
    "BriviNex.EasyOpc.UA.Forms.Connectivity.PubSub.UAPubSubBrowsePointServiceNodePresentation, " +
    "BriviNex.EasyOpcForms, Version=5.84.374.1, " +
    "Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "BriviNex.BaseLib.Forms.Browsing.INodePresentation, BriviNex.BaseLibForms, Version=" +
    "5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
public class UAPubSubBrowsePointService : UAPubSubConnectivityInnerService,
    IBrowsePointService, IUAPubSubRootBrowseNode
{
    #region Internal Constants
    /// <summary>
    /// Identifier of the "treat as" choice that marks an endpoint node as a PubSub configuration
    /// source. CreatePointBrowseable makes it the default choice, MakeUAPubSubBrowseable registers
    /// it on endpoint nodes, and the nested adapter checks it before loading any configuration.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly Guid TreatAsPublishSubscribeChoice = new("{CD223A22-9B35-456F-9A44-D79EED11EB25}");
    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConnectivity">Connectivity reference. It will be also made available as the
    /// <see cref="UAPubSubConnectivityInnerService.PubSubConnectivity"/> property.</param>
    public UAPubSubBrowsePointService([NotNull] UAPubSubConnectivityCore pubSubConnectivity)
        : base(Always.PassThroughNonNull(pubSubConnectivity, nameof(pubSubConnectivity)))
    { }

    /// <summary>
    /// Creates a new browseable from the specified root node.
    /// </summary>
    /// <param name="rootNode">The root node from which to build the tree.</param>
    /// <returns>The new <see cref="IBrowseable"/>.</returns>
    public IBrowseable CreatePointBrowseable(object rootNode)
    {
        // A null root fails here, before any browseable is built around it.
        Always.RequiresNotNull(rootNode, nameof(rootNode));

        // Resource configuration nodes are turned from leaves into branches so that they can be
        // expanded into their PubSub content by the layers added later.
        IBrowseable datasetFieldBrowseable =
            new UAPubSubResourceConfigurationBrowseable().LeavesToBranches(
                new List<Type> { typeof(UAPubSubResourceConfigurationBrowseNode) });
        // Extend anchors the resource configuration browsing at the caller's root node, starting
        // from a browseable that contributes nothing of its own.
        IBrowseable browseable = new EmptyBrowseable().Extend(rootNode, datasetFieldBrowseable);

        // Add static browsing of well-known servers.
        StaticBrowseable staticBrowseable = new();
        // The folder hangs off the root node and holds one fixed resource configuration node, so
        // it is available even without a server connectivity.
        var wellKnownFolder = new FolderBrowseNode(rootNode, @"Well-known");
        staticBrowseable.AddBranch(rootNode, wellKnownFolder);
        staticBrowseable.AddBranch(wellKnownFolder, new UAPubSubResourceConfigurationBrowseNode(
            "http://publisher.example/UADemoPublisher/UADemoPublisher-PublicDemo.uabinary"));
        // Both parts are associated with object, so the composite asks each of them for children
        // of any node.
        browseable = new CompositeBrowseable()
            .Associate(typeof(object), browseable)
            .Associate(typeof(object), staticBrowseable);

        // When there is no OPC UA connectivity, the tree has only the resource configuration and
        // well-known parts, and MakeUAPubSubBrowseable also skips its endpoint changes.
        var connectivity = PubSubConnectivity.Connectivity;
        if (connectivity != null)
        {
            // Add static browsing of servers known by the connectivity.
            StaticBrowseable staticConnectivityBrowseable = new();
            var serversFolder = new FolderBrowseNode(rootNode, "OPC UA Servers (for PubSub)");
            // The servers folder is given an IUARootBrowseNode service backed by the connectivity,
            // which lets endpoint browsing start from this folder.
            serversFolder.AddService(typeof(IUARootBrowseNode), new UARootBrowseNodeOnConnectivity(connectivity));
            staticConnectivityBrowseable.AddBranch(rootNode, serversFolder);
            // Each node produced by endpoint browsing is post-processed so that servers without
            // the Publisher capability are flagged, without being hidden.
            IBrowseable connectivityBrowseable = connectivity.CreateEndpointBrowseable(serversFolder)
                .ModifyNodes(node =>
                {
                    // The capability set is only known once the server properties have been read.
                    // A null set gives "?? true", then "!true", so the node is shown as available.
                    // A set containing PUB also gives false. Only a known set without PUB marks
                    // the node unavailable and sets the reason.
                    if (node is UAApplicationBrowseNode applicationBrowseNode)
                    {
                        // There is no way to determine this upfront - only after reading the server object properties.
                        var showAsUnavailable = !(applicationBrowseNode.ServerCapabilitySet?.Contains(@"PUB") ?? true);
                        applicationBrowseNode.ShowAsUnavailable = showAsUnavailable;
                        if (showAsUnavailable)
                        {
                            applicationBrowseNode.UnavailabilityReason =
                                @"The server does not have the Publisher capability (PUB). It can still, however, " +
                                @"contain the PubSub configuration model.";
                        }
                    }
                    else if (node is UAEndpointBrowseNode endpointBrowseNode)
                    {
                        // There is no way to determine this upfront - only after reading the server object properties.
                        var showAsUnavailable = !(endpointBrowseNode.ServerCapabilitySet?.Contains(@"PUB") ?? true);
                        // Endpoint nodes get the same capability test as application nodes, and
                        // then their "treat as" choices are adjusted as well.
                        endpointBrowseNode.ShowAsUnavailable = showAsUnavailable;
                        if (showAsUnavailable)
                        {
                            endpointBrowseNode.UnavailabilityReason =
                                @"The server does not have the Publisher capability (PUB). It can still, however, " +
                                @"contain the PubSub configuration model.";
                        }

                        // Only the plain "normal" choice is replaced by the PubSub choice. Any
                        // other choice already on the node is kept.
                        if (endpointBrowseNode.DefaultTreatAsChoice == UAEndpointBrowseNode.TreatAsNormalChoice)
                        {
                            endpointBrowseNode.DefaultTreatAsChoice = TreatAsPublishSubscribeChoice;
                        }

                        // The current choice is switched the same way, so a node still on the
                        // normal treatment opens as a PubSub source.
                        if (endpointBrowseNode.TreatAsChoice == UAEndpointBrowseNode.TreatAsNormalChoice)
                        {
                            endpointBrowseNode.TreatAsChoice = TreatAsPublishSubscribeChoice;
                        }
                    }
                });
            // The servers folder and the endpoint tree under it are nested in their own composite,
            // which sits beside the earlier layers.
            browseable = new CompositeBrowseable()
                .Associate(typeof(object), browseable)
                .Associate(typeof(object), new CompositeBrowseable()
                    .Associate(typeof(object), staticConnectivityBrowseable)
                    .Associate(typeof(object), connectivityBrowseable));
        }

        // Each path through this method ends here, so the tree always gets the PubSub child
        // browsing for endpoints and resource configurations.
        return MakeUAPubSubBrowseable(browseable);
    }

    /// <summary>
    /// Extends an existing browseable from the specified root node.
    /// </summary>
    /// <returns>The new <see cref="IBrowseable"/>.</returns>
    public IBrowseable ExtendBrowseable(IBrowseable browseable)
    {
        // Gives an existing browseable the same PubSub layering without adding the well-known or
        // servers folders.
        Always.RequiresNotNull(browseable, nameof(browseable));

        return MakeUAPubSubBrowseable(browseable);
    }

    /// <summary>
    /// Determines whether the specified node is likely to represent a point.
    /// </summary>
    /// <param name="node">The browse node.</param>
    /// <returns>True or false, depending on the test result.</returns>
    public bool IsPointNode(object node)
    {
        Always.RequiresNotNull(node, nameof(node));

        // Only data set field nodes count as points. Connections, groups, writers and folders are
        // just for navigation.
        return node is IUADataSetFieldBrowseNode;
    }

    /// <summary>
    /// Returns the path from the certain node to the specified point.
    /// </summary>
    /// <param name="point">The point.</param>
    /// <returns>The array of nodes from the root node (included) to the specified node (included).</returns>
    public IEnumerable<object> NodePathFromPoint(object point)
    {
        return Array.Empty<object>();
    }

    /// <summary>
    /// Returns a point corresponding to the specified node.
    /// </summary>
    /// <param name="nodePath">The array of nodes from the root node (included) to the specified node (included).</param>
    /// <returns>The new <see cref="IPoint"/>.</returns>
    /// <exception cref="ArgumentNullException">The <paramref name="nodePath"/> argument is <b>null</b>.</exception>
    /// <exception cref="ArgumentException">The <paramref name="nodePath"/> argument contains a null entry.</exception>
    public object PointFromNodePath(IEnumerable<object> nodePath)
    {
        Always.RequiresNotNull(nodePath, nameof(nodePath));
        // The path is materialized once, so a lazy sequence is not enumerated twice by the null
        // check and the search.
        IList<object> list = (nodePath as IList<object>) ?? nodePath.ToList();
        // A path with any null entry is rejected as an argument error before it is searched.
        Always.Requires(
            Check.ForAll(list, o => o is not null),
            nameof(nodePath));

        // LastOrDefault picks the deepest data set field node on the path. If there is none the
        // cast gives null and the method returns null instead of throwing.
        var last = (IUADataSetFieldBrowseNode)list.LastOrDefault(node => node is IUADataSetFieldBrowseNode);
        if (last is null)
        {
            return null;
        }

        // The point combines the subscription descriptor of the node's subscribe arguments with
        // the field descriptor, through the overridable factory.
        return CreatePubSubDataSetFieldPoint(last.SubscribeDataSetArguments.DataSetSubscriptionDescriptor,
            last.DataSetFieldDescriptor);
    }

    /// <summary>
    /// Determines whether this service supports specific type of point.
    /// </summary>
    /// <param name="pointType">The requested point type.</param>
    /// <returns>True or false, depending on the test result.</returns>
    /// <exception cref="ArgumentNullException">The <paramref name="pointType"/> argument is
    /// <b>null</b>.</exception>
    public virtual bool Supports(Type pointType)
    {
        Always.RequiresNotNull(pointType, nameof(pointType));

        // The type must match exactly, so a subclass of UAPubSubDataSetFieldPoint gets false.
        return pointType == typeof(UAPubSubDataSetFieldPoint);
    }

    #region Subscriber Parameters Properties
    [Description("Instance parameters of the OPC-UA subscriber component.")]
    [DisplayName("Subscriber Instance Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyUASubscriberInstanceParameters SubscriberInstanceParameters
    {
        // Reads go straight to the connectivity configuration, so each inner service built on the
        // same connectivity sees the same value.
        get { return PubSubConnectivity.Configuration.InstanceParameters; }
        set
        {
            // Null is rejected, so the configuration always holds a parameters object, which the
            // ShouldSerialize methods below rely on.
            Always.RequiresNotNull(value, nameof(value));

            PubSubConnectivity.Configuration.InstanceParameters = value;
        }
    }

    [Description("Isolated parameters of the OPC-UA subscriber component.")]
    [DisplayName("Subscriber Isolated Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyUASubscriberAdaptableParameters SubscriberIsolatedParameters
    {
        get { return PubSubConnectivity.Configuration.IsolatedParameters; }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            PubSubConnectivity.Configuration.IsolatedParameters = value;
        }
    }

    [Description("Shared parameters of the OPC-UA subscriber component.")]
    [DisplayName("Subscriber Shared Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyUASubscriberSharedParameters SubscriberSharedParameters
    {
        get { return PubSubConnectivity.Configuration.SharedParameters; }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            PubSubConnectivity.Configuration.SharedParameters = value;
        }
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// Builds the attributes that describe the Publish/Subscribe choice on an endpoint node. A new
    /// list is made on each call, and derived classes can change it.
    /// </summary>
    [NotNull, ItemNotNull]
    protected virtual List<Attribute> CreateEndpointBrowseNodeAttributeList()
    {
        List<Attribute> attributes = new()
        {
            new DescriptionAttribute("Treat as server with PubSub configuration model."),
            new DisplayNameAttribute("Publish/Subscribe"),
        };

        // The toolbox bitmap attribute is added only on Windows. Elsewhere the choice carries just
        // its description and display name.
        if (RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            attributes.Add(new ToolboxBitmapAttribute(typeof(UAPubSubBrowsePointService),
                "UAEndpointBrowseNode.TreatAsPublishSubscribeChoice"));
        }

        return attributes;
    }

    /// <summary>
    /// Creates the specified Dataset Field point.
    /// </summary>
    /// <param name="dataSetSubscriptionDescriptor">PubSub subscriber descriptor.</param>
    /// <param name="dataSetFieldDescriptor">PubSub dataset field descriptor.</param>
    [NotNull]
    protected virtual UAPubSubDataSetFieldPoint CreatePubSubDataSetFieldPoint(
        [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
        [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
    {
        // Both descriptors are checked even though callers pass them through from a browse node.
        Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));
        Always.RequiresNotNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor));

        return new UAPubSubDataSetFieldPoint(dataSetSubscriptionDescriptor, dataSetFieldDescriptor);
    }
    #endregion

    #region Private Methods
    [NotNull]
    private IBrowseable MakeUAPubSubBrowseable([NotNull] IBrowseable browseable)
    {
        // The endpoint changes need a client connectivity, because the adapter registered below
        // loads configurations through it.
        if (PubSubConnectivity.Connectivity != null)
        {
            // Add PubSub browsing.
            // Make all Endpoint browse nodes "able" to serve as the entry point to PubSub configuration.
            browseable = browseable.ModifyNodes(node =>
            {
                if (node is UAEndpointBrowseNode endpointBrowseNode)
                {
                    var attributes = CreateEndpointBrowseNodeAttributeList();
                    // Each endpoint node is offered the PubSub choice with the attributes above,
                    // so it appears next to the existing treatments.
                    endpointBrowseNode.TreatAsChoiceType.WeakAdd(TreatAsPublishSubscribeChoice, attributes.ToArray());

                    // The adapter service is what later code asks for when it needs the PubSub
                    // configuration behind this endpoint.
                    endpointBrowseNode.WeakAddService(typeof(IUAPubSubConfigurationBrowseNode),
                            new UAPubSubConfigurationBrowseNodeOnUAEndpointBrowseNode(this, endpointBrowseNode));
                }
            });
        }

        // Make sure the chain of nodes ending with UADataSetField is transformed into branches all the way.
        IBrowseable pubSubConnectionBrowseable =
            new UAPubSubConnectionBrowseable().LeavesToBranches(
                new List<Type> { typeof(UAPubSubConnectionBrowseNode) });
        // Each level is wrapped so that its own node type becomes a branch, which keeps the chain
        // down to data set fields expandable.
        IBrowseable writerGroupBrowseable =
            new UAWriterGroupBrowseable().LeavesToBranches(
                new List<Type> { typeof(UAWriterGroupBrowseNode) });
        IBrowseable dataSetWriterBrowseable =
            new UADataSetWriterBrowseable().LeavesToBranches(
                new List<Type> { typeof(UADataSetWriterBrowseNode) });
        IBrowseable dataSetFolderBrowseable =
            new UADataSetFolderBrowseable().LeavesToBranches(
                new List<Type> { typeof(UADataSetFolderBrowseNode) });
        IBrowseable publishedDataSetBrowseable =
            new UAPublishedDataSetBrowseable().LeavesToBranches(
                new List<Type> { typeof(UAPublishedDataSetBrowseNode) });
        // The field metadata browseable is used as it is, without converting leaves to branches.
        UAFieldMetaDataBrowseable dataSetMetaDataBrowseable = new();

        // Children come from the sources associated with the node's type. Endpoints and resource
        // configurations both give connections and data set folders. Connections give writer
        // groups, and writer groups give data set writers. Folders give nested folders and
        // published data sets, and metadata nodes give field metadata. The same connection and
        // folder instances serve more than one node type.
        browseable = new CompositeBrowseable()
            .Associate(typeof(object), browseable)
            .Associate(typeof(IUAEndpointBrowseNode), pubSubConnectionBrowseable)
            .Associate(typeof(IUAEndpointBrowseNode), dataSetFolderBrowseable)
            .Associate(typeof(UAPubSubConnectionBrowseNode), writerGroupBrowseable)
            .Associate(typeof(UAPubSubResourceConfigurationBrowseNode), pubSubConnectionBrowseable)
            .Associate(typeof(UAPubSubResourceConfigurationBrowseNode), dataSetFolderBrowseable)
            .Associate(typeof(UAWriterGroupBrowseNode), dataSetWriterBrowseable)
            .Associate(typeof(UADataSetFolderBrowseNode), dataSetFolderBrowseable)
            .Associate(typeof(UADataSetFolderBrowseNode), publishedDataSetBrowseable)
            .Associate(typeof(IUADataSetMetaDataBrowseNode), dataSetMetaDataBrowseable);
        return browseable;
    }
    #endregion

    #region Serialization Support
    /// <summary>
    /// The designer finds the Reset and ShouldSerialize methods by name. Reset assigns a freshly
    /// constructed default through the property setter.
    /// </summary>
    protected void ResetSubscriberInstanceParameters()
    {
        SubscriberInstanceParameters = new EasyUASubscriberInstanceParameters();
    }

    protected bool ShouldSerializeSubscriberInstanceParameters()
    {
        // Serialization is needed only when the current value is not equal to a newly constructed
        // default, judged by Equals.
        return !SubscriberInstanceParameters.Equals(new EasyUASubscriberInstanceParameters());
    }

    protected void ResetSubscriberIsolatedParameters()
    {
        // Like the instance parameters, this resets the isolated parameters to a new default
        // object.
        SubscriberIsolatedParameters = new EasyUASubscriberAdaptableParameters();
    }

    protected bool ShouldSerializeSubscriberIsolatedParameters()
    {
        // The isolated parameters are written out only when they differ from a new default
        // instance.
        return !SubscriberIsolatedParameters.Equals(new EasyUASubscriberAdaptableParameters());
    }

    protected void ResetSubscriberSharedParameters()
    {
        // Like the others, this resets the shared parameters to a new default object.
        SubscriberSharedParameters = new EasyUASubscriberSharedParameters();
    }

    protected bool ShouldSerializeSubscriberSharedParameters()
    {
        // The shared parameters are written out only when they differ from a new default instance.
        return !SubscriberSharedParameters.Equals(new EasyUASubscriberSharedParameters());
    }
    #endregion

    #region Nested type: UAPubSubConfigurationBrowseNodeOnUAEndpointBrowseNode
    /// <summary>
    /// Adapter that exposes one endpoint browse node as a PubSub configuration source. It is
    /// attached to the node as a service in MakeUAPubSubBrowseable.
    /// </summary>
    private class UAPubSubConfigurationBrowseNodeOnUAEndpointBrowseNode : IUAPubSubConfigurationBrowseNode
    {
        /// <summary>
        /// The owning service, read on each call so that the current connectivity and configuration
        /// are used.
        /// </summary>
        [NotNull]
        private readonly UAPubSubBrowsePointService _pubSubBrowsePointService;

        /// <summary>
        /// The endpoint node whose descriptor and current choice decide what is loaded.
        /// </summary>
        [NotNull]
        private readonly UAEndpointBrowseNode _endpointBrowseNode;

        public UAPubSubConfigurationBrowseNodeOnUAEndpointBrowseNode(
            [NotNull] UAPubSubBrowsePointService pubSubBrowsePointService, [NotNull] UAEndpointBrowseNode endpointBrowseNode)
        {
            _endpointBrowseNode = endpointBrowseNode;
            _pubSubBrowsePointService = pubSubBrowsePointService;
        }

        /// <summary>
        /// A new resolver descriptor is built from the endpoint descriptor on each access.
        /// </summary>
        public UAPubSubResolverDescriptor PubSubResolverDescriptor =>
            new UAPubSubResolverDescriptor(_endpointBrowseNode.EndpointDescriptor);

        public ValueResult<IUAReadOnlyPubSubConfiguration> GetPubSubConfiguration()
        {
            // A null result, not a failure, is returned while the node is not treated as a PubSub
            // source.
            if (_endpointBrowseNode.TreatAsChoice != TreatAsPublishSubscribeChoice)
            {
                return null;
            }

            var pubSubConnectivityCore = _pubSubBrowsePointService.PubSubConnectivity;
            var uaConnectivityCore = pubSubConnectivityCore.Connectivity;
            // The connectivity is checked again here because it can be null now even if it was set
            // when the node was adapted.
            if (uaConnectivityCore == null)
            {
                return null;
            }

            var client = uaConnectivityCore.GetClient().AsPublishSubscribeClient();
            IUAReadOnlyPubSubConfiguration configuration;
            try
            {
                // The access method comes from the shared connectivity configuration, so changing
                // it affects later loads.
                configuration = client.AccessOrLoadReadOnlyConfiguration(_endpointBrowseNode.EndpointDescriptor,
                    pubSubConnectivityCore.Configuration.PubSubConfigurationAccessMethod);
            }
            catch (UAException exception)
            {
                // A UAException becomes a failed result that carries its inner exception. Other
                // exceptions are not caught here.
                return ValueResult.Failure<IUAReadOnlyPubSubConfiguration>(exception.InnerException);
            }

            return ValueResult.Success(configuration);
        }
    }
    #endregion
}
