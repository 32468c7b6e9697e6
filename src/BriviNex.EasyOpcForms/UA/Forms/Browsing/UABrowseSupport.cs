/*
 * Configures an OPC UA browse dialog: it builds the browseable and node presentation that the
 * dialog walks, converts stored descriptors into node paths for the initial position and
 * selection, and turns paths chosen by the user back into descriptor and element pairs. Mode
 * decides which levels appear: GetDepth ranks None (the root) 1, Host 2, Endpoint 3, Node 4 and
 * Attribute 5. The anchor element type fixes the root depth, and the select element type fixes the
 * deepest level browsed. The UA client and the network client are read through properties that
 * switch to simulated instances while Simulated is set. The real UA client is created lazily on
 * first use.
 */
namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Browsing;
    using BriviNex.BaseLib.Browsing.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Forms.Browsing.Generalized;
    using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
    using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
    using BriviNex.BaseLib.Licensing;
    using BriviNex.BaseLib.Forms.Browsing.Parts;
    using BriviNex.BaseLib.Network.Management;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
    using BriviNex.EasyOpc.UA.Browsing;
    using BriviNex.EasyOpc.UA.Browsing.Internal;
    using BriviNex.EasyOpc.UA.Forms.Browsing.Internal;
    using BriviNex.EasyOpc.UA.Internal;

    /// <summary>
    /// Provides implementation of a browse tree option support for OPC UA.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not critical to have lower coupling.")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal partial class UABrowseSupport : IBrowseSupport, IDisposable
    {
        /// <summary>
        /// Lets Dispose(bool) run its body once, whether it is called from Dispose or from the
        /// finalizer.
        /// </summary>
        private bool _disposed;

        // Fields connected to the Client-side UA API alternatives
        [NotNull]
        private readonly Lazy<IEasyUAClient> _lazyClient;
        /// <summary>
        /// The shared network management instance is used for host browsing unless Simulated is
        /// set. This class does not dispose it.
        /// </summary>
        [NotNull]
        private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;
        /// <summary>
        /// Created only when Client is read while Simulated is true, which lets Dispose(bool) skip
        /// it through IsValueCreated.
        /// </summary>
        [NotNull]
        private readonly Lazy<SimulatedEasyUAClient> _simulatedEasyUAClient = new Lazy<SimulatedEasyUAClient>(() => new SimulatedEasyUAClient());
        /// <summary>
        /// A shared sample instance, used in place of the network client while Simulated is set. It
        /// is not disposed here.
        /// </summary>
        [NotNull]
        private readonly SimulatedNetworkManagementClient _simulatedNetworkManagementClient = SimulatedNetworkManagementClient.Sample;

        /// <summary>
        /// The licensing context is not stored in a field. Only the lazy client factory below
        /// captures it, so it is used only when the client is first created.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseSupport([NotNull] LicensingContext licensingContext, [NotNull] EasyUAClientSelector clientSelector,
            [NotNull] UABrowseMode mode, [NotNull] UABrowseInputs inputs,
            [NotNull] UABrowseInputsOutputs inputsOutputs)
        {
            ContractUtils.RequiresNotNull(licensingContext, nameof(licensingContext));
            ContractUtils.RequiresNotNull(clientSelector, nameof(clientSelector));
            ContractUtils.RequiresNotNull(mode, nameof(mode));
            ContractUtils.RequiresNotNull(inputs, nameof(inputs));
            ContractUtils.RequiresNotNull(inputsOutputs, nameof(inputsOutputs));

            ClientSelector = clientSelector;
            Mode = mode;
            Inputs = inputs;
            InputsOutputs = inputsOutputs;

            // The client is obtained when first used, from the client selector of that moment.
            _lazyClient = new Lazy<IEasyUAClient>(
                () => EasyUAClientCoreProvider.Instance.ProvideObject((ClientSelector, licensingContext, UAForms.AliasProvider)));
        }

        /// <summary>
        /// Constructor with a function that gives the client to browse with (the client is then not obtained from a
        /// client selector).
        /// </summary>
        internal UABrowseSupport([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] UABrowseMode mode, [NotNull] UABrowseInputs inputs,
            [NotNull] UABrowseInputsOutputs inputsOutputs)
        {
            ContractUtils.RequiresNotNull(getClientFunction, nameof(getClientFunction));
            ContractUtils.RequiresNotNull(mode, nameof(mode));
            ContractUtils.RequiresNotNull(inputs, nameof(inputs));
            ContractUtils.RequiresNotNull(inputsOutputs, nameof(inputsOutputs));

            // The lazy client here comes from getClientFunction and never reads ClientSelector, so
            // this value and any later change to it do not affect which client is used.
            ClientSelector = EasyUAClientSelector.Default;
            Mode = mode;
            Inputs = inputs;
            InputsOutputs = inputsOutputs;
            // The function runs at most once, on the first read of Client with Simulated false.
            // Lazy keeps its result for every later read.
            _lazyClient = new Lazy<IEasyUAClient>(getClientFunction);
        }

        /// <summary>
        /// The selector of the client object that is used for browsing.
        /// </summary>
        [NotNull]
        public EasyUAClientSelector ClientSelector { get; set; }

        /// <summary>
        /// Passes false so that managed objects, such as the simulated client, are not touched
        /// during finalization.
        /// </summary>
        ~UABrowseSupport()
        {
            Dispose(false);
        }

        #region Default Predicates

        /// <summary>
        /// The cast requires the concrete UANodeElement, so any other IUANodeElement implementation
        /// throws InvalidCastException here.
        /// </summary>
        public static bool DefaultBranchPredicate([NotNull] IUANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));
            // Any node that is not a property can be expanded.
            return !((UANodeElement)nodeElement).IsProperty();
        }

        /// <summary>
        /// Together with the branch predicate: an object node is only a branch, a property variable
        /// is only a leaf, and a non-property data variable is both, so it can be expanded and also
        /// selected.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool DefaultLeafPredicate([NotNull] IUANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));
            // Variables (data and properties) are the leaves.
            return nodeElement.NodeClass == UANodeClass.Variable;
        }

        #endregion

        #region GetDisplayName, GetTitle Static Methods

        [NotNull]
        [LocalizationRequired(true)]
        public static string GetTitle(UAElementType elementType, bool multiSelect)
        {
            // The resource format receives one argument, the element type display name, and the
            // multi-select flag picks which format string is used.
            ContractUtils.EnsuresNotNullResult<string>();
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                multiSelect ? Resource1.UABrowseDialog_TitleFormat_MultiSelect : Resource1.UABrowseDialog_TitleFormat,
                GetDisplayName(elementType));
        }

        [NotNull]
        [LocalizationRequired(true)]
        private static string GetDisplayName(UAElementType elementType)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // The display name declared on the enumeration member, or a fallback made of the member name.
            var memberInfo = typeof(UAElementType).GetField(elementType.ToString());
            // GetField returns null when ToString gives no single member name, for example for an
            // undefined numeric value. The attribute lookup can also yield null. Either way the
            // fallback format is used.
            var displayName = (memberInfo is null) ? null
                : ((BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute)Attribute.GetCustomAttribute(memberInfo,
                    typeof(BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute)))?.DisplayName;
            return displayName ?? string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Resource1.UABrowseDialog_ElementTypeFallbackDisplayNameFormat, elementType);
        }

        #endregion

        #region IBrowseSupport Implementation

        /// <summary>
        /// Always false, so CreateControlOptions hides both filter grids.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool Filtering => false;

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public UABrowseInputs Inputs { get; private set; }

        [NotNull]
        public UABrowseInputsOutputs InputsOutputs { get; private set; }

        [NotNull]
        public UABrowseMode Mode { get; private set; }

        public bool Simulated { get; set; }

        /// <summary>
        /// True when elementType is the select type or one of its ancestors. With select type
        /// Endpoint, the walk visits Endpoint and then Host, so Host is browseable and Node is not.
        /// The walk ends when the value reaches zero.
        /// </summary>
        public bool IsBrowseable(UAElementType elementType)
        {
            for (var e = Mode.SelectElementType;
                e != 0;
                e = GetParentElementType(e))
            {
                if (elementType == e)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Both output collections are cleared first and then receive one entry per path in the
        /// same order, so index i of each refers to the same selected node.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RetrieveNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths,
            [NotNull] ICollection<UABrowseNodeDescriptor> browseNodeDescriptors,
            [NotNull] ICollection<UABrowseNodeElement> browseNodeElements)
        {
            ContractUtils.RequiresNotNull(selectedNodePaths, nameof(selectedNodePaths));
            ContractUtils.RequiresNotNull(browseNodeDescriptors, nameof(browseNodeDescriptors));
            ContractUtils.RequiresNotNull(browseNodeElements, nameof(browseNodeElements));

            browseNodeDescriptors.Clear();
            browseNodeElements.Clear();
            foreach (var selectedNodePath in selectedNodePaths)
            {
                RetrieveNode(selectedNodePath, out var browseNodeDescriptor, out var browseNodeElement);
                browseNodeDescriptors.Add(browseNodeDescriptor);
                browseNodeElements.Add(browseNodeElement);
            }
        }

        /// <summary>
        /// Retrieves the browse node descriptor and element of the node at the end of the given path.
        /// </summary>
        public void RetrieveNode([NotNull] IEnumerable<object> nodePath,
            [NotNull] out UABrowseNodeDescriptor browseNodeDescriptor,
            [NotNull] out UABrowseNodeElement browseNodeElement)
        {
            ContractUtils.RequiresNotNull(nodePath, nameof(nodePath));

            browseNodeDescriptor = new UABrowseNodeDescriptor();
            browseNodeElement = new UABrowseNodeElement();
            // Nodes are applied from the root downward, so a deeper endpoint or node overwrites
            // the endpoint descriptor set by a host node. Node types not matched, such as the
            // root, leave both outputs unchanged. A path that has only a host therefore yields a
            // descriptor that carries just the host name.
            foreach (var node in nodePath)
            {
                switch (node)
                {
                    case HostBrowseNode hostBrowseNode:
                        browseNodeDescriptor.EndpointDescriptor = new UAEndpointDescriptor { Host = hostBrowseNode.HostName };
                        browseNodeElement.HostElement = hostBrowseNode.HostElement;
                        break;
                    case IUAEndpointBrowseNode endpointBrowseNode:
                        browseNodeDescriptor.EndpointDescriptor = new UAEndpointDescriptor(endpointBrowseNode.EndpointDescriptor);
                        browseNodeElement.DiscoveryElement = endpointBrowseNode.DiscoveryElement;
                        break;
                    case IUANodeBrowseNode nodeBrowseNode:
                        browseNodeDescriptor.EndpointDescriptor = new UAEndpointDescriptor(nodeBrowseNode.EndpointDescriptor);
                        browseNodeDescriptor.NodeDescriptor = new UANodeDescriptor(nodeBrowseNode.NodeDescriptor);
                        browseNodeElement.NodeElement = nodeBrowseNode.NodeElement;
                        break;
                }
            }
        }

        /// <summary>
        /// Built from the current node descriptor using RootDepth, which gives the same shape as a
        /// path the browse tree produces.
        /// </summary>
        public IEnumerable<object> CurrentPath => MakeNodePath(InputsOutputs.CurrentNodeDescriptor);

        /// <summary>
        /// The anchor is capped at the select depth. With anchor Endpoint (3) and select Node (4),
        /// RootDepth is 2, so the result is 3 - 2 + 1 = 2. With anchor Node (4) and select Host
        /// (2), the result is 2 - 2 + 1 = 1.
        /// </summary>
        public int MinimumLevel => SafeAnchorDepth - RootDepth + 1;

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool MultiSelect => Mode.MultiSelect;

        /// <summary>
        /// In single-select mode no initial selection is passed, even when SelectionDescriptors
        /// holds entries.
        /// </summary>
        public IEnumerable<IEnumerable<object>> SelectedNodePaths => MultiSelect
            ? MakeNodePaths(InputsOutputs.SelectionDescriptors)
            : Enumerable.Empty<IEnumerable<object>>();

        public BrowseTerminalNodePlace TerminalNodePlace => BrowseTerminalNodePlace.PreferList;

        /// <summary>
        /// The browseable tree starts at RootDepth, so the anchor decides whether the root level or
        /// the host level is its top.
        /// </summary>
        public IBrowseable CreateBrowseable()
        {
            return CreateBrowseable(RootDepth);
        }

        public IBrowsePresentation CreateBrowsePresentation()
        {
            // The title is derived from the select element type and the multi-select flag, by way
            // of GetTitle.
            return new UABrowsePresentation(GetTitle(Mode.SelectElementType, Mode.MultiSelect));
        }

        public BrowseNodesControlOptions CreateControlOptions()
        {
            // Most options are fixed. Only the branch tree, the selected-nodes list, the filters
            // and the manual add and delete buttons vary, following Mode, MultiSelect and
            // Filtering.
            var result = new BrowseNodesControlOptions
            {
                ShowListWithLeaves = true,
                ShowListWithBranches = true,
                ShowTreeWithBranches = Mode.ShowListBranches,
                ShowSelectedNodesList = MultiSelect,
                ShowBranchesFilter = Filtering,
                ShowLeavesFilter = Filtering,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = true,
                SelectedListBoxOnRight = false,
                ShowNodeInformationBox = true,
                ShowAddNewLeaves = Mode.ManualNodes,
                ShowAddNewBranches = Mode.ManualNodes,
                ShowDeleteButton = Mode.ManualNodes,
                ShowStatusInformation = true,
                ShowNodePathInToolTip = true,
                ToolBarLocation = BrowseNodesToolBarLocation.RightOnForm,
                BranchesFilterLocation = BrowseNodesFilterLocation.Bottom,
                LeavesFilterLocation = BrowseNodesFilterLocation.Bottom,
                ListAllowAllViews = true,
                SelectedListAllowAllViews = true,
                SelectedHeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None,
                ExpandFirstLevelAfterShowForm = false,
                UpdateNodeInformationFromNodesTree = true,
                UpdateNodeInformationFromNodesList = true,
                UpdateNodeInformationFromSelectedList = true,
                BranchesFilterGridHeight = 66,
                LeavesFilterGridHeight = 66,
                TreeBoxWidth = -50,
                ListBoxWidth = -50,
                TreeBoxMinimumWidth = 70,
                ListBoxMinimumWidth = 50,
                SelectedListBoxMinimumHeight = 96,
                NodeInformationBoxHeight = 107,
            };

            return result;
        }

        public INodePresentation CreateNodePresentation()
        {
            return CreateNodePresentation(RootDepth);
        }

        /// <summary>
        /// Suppressing finalization after the managed dispose keeps the finalizer from running
        /// Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IFilteringSorting Members

        /// <summary>
        /// Node types other than host, endpoint and UA node are never selectable. A null node fails
        /// the contract check in AllowSelect.
        /// </summary>
        public bool SelectableFilter(object node)
        {
            return AllowSelect(node);
        }

        #endregion

        #region Protected Properties

        protected int AnchorDepth => GetDepth(Mode.AnchorElementType);

        /// <summary>
        /// Only an anchor of None (depth 1) roots the tree at the network root. Every other anchor,
        /// including values that GetDepth does not know, roots it at the host level (depth 2).
        /// </summary>
        protected int RootDepth => AnchorDepth == 1 ? 1 : 2;

        /// <summary>
        /// Keeps the anchor from lying below the selected level when the two depths are combined in
        /// MinimumLevel.
        /// </summary>
        protected int SafeAnchorDepth => Math.Min(AnchorDepth, SelectDepth);

        protected int SelectDepth => GetDepth(Mode.SelectElementType);

        /// <summary>
        /// Manual node entry also allows hosts that are not discovered to be shown.
        /// </summary>
        public bool ShowAnyHost => Mode.ManualNodes;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Only the simulated client is disposed, and only when it was created, so disposing never
        /// forces it into existence. The network clients are shared instances and are not disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing && _simulatedEasyUAClient.IsValueCreated)
                    _simulatedEasyUAClient.Value.Dispose();
                _disposed = true;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The node class test is a flag intersection. If SelectableNodeClasses holds Variable and
        /// Object, a Variable node passes and a Method node gives zero and fails. A null node
        /// element is accepted while Node is selectable.
        /// </summary>
        private bool AllowSelect([NotNull] object node)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            switch (node)
            {
                case HostBrowseNode _: return Mode.IsSelectable(UAElementType.Host);
                case IUAEndpointBrowseNode _: return Mode.IsSelectable(UAElementType.Endpoint);
                case IUANodeBrowseNode nodeBrowseNode:
                    // A node is selectable when its class is among the selectable ones (an unknown element counts as a
                    // match).
                    var nodeElement = nodeBrowseNode.NodeElement;
                    return Mode.IsSelectable(UAElementType.Node) &&
                           ((nodeElement is null) || ((Mode.SelectableNodeClasses & nodeElement.NodeClass) != 0));
                default: return false;
            }
        }

        /// <summary>
        /// Returns the depth associated with an element type.
        /// </summary>
        private static int GetDepth(UAElementType elementType)
        {
            // None (the root) is 1, and each element type is one deeper than its parent.
            switch (elementType)
            {
                // Unknown element types get int.MaxValue. In the depth comparisons that places
                // them below every known level, so they are always greater than rootDepth.
                case UAElementType.None: return 1;
                case UAElementType.Host: return 2;
                case UAElementType.Endpoint: return 3;
                case UAElementType.Node: return 4;
                case UAElementType.Attribute: return 5;
                default: return int.MaxValue;
            }
        }

        /// <summary>
        /// Returns the element type that the given element type is browsed under.
        /// </summary>
        private static UAElementType GetParentElementType(UAElementType elementType)
        {
            // Defines the chain Attribute, Node, Endpoint, Host, None that IsBrowseable and
            // MakeNodePath walk upward. Host, None and unknown types all map to None.
            switch (elementType)
            {
                case UAElementType.Attribute: return UAElementType.Node;
                case UAElementType.Node: return UAElementType.Endpoint;
                case UAElementType.Endpoint: return UAElementType.Host;
                default: return UAElementType.None;
            }
        }

        /// <summary>
        /// Simulated is read on every access. The browseables and presentations hold lambdas that
        /// call this property, so toggling Simulated later changes the client they use.
        /// </summary>
        [NotNull]
        private IEasyUAClient Client => Simulated ? _simulatedEasyUAClient.Value : _lazyClient.Value;

        /// <summary>
        /// Unlike Client, this property is passed to UAHostBrowseable by value at creation. A
        /// browseable that is already built keeps the network client chosen at that moment.
        /// </summary>
        [NotNull]
        private INetworkManagementClient NetworkClient => Simulated ? _simulatedNetworkManagementClient : _networkManagementClient;

        /// <summary>
        /// Creates a Browseable.
        /// </summary>
        [NotNull]
        private IBrowseable CreateBrowseable(int rootDepth)
        {
            ContractUtils.EnsuresNotNullResult<IBrowseable>();

            var compositeBrowseable = new CompositeBrowseable();
            // Each block below replaces this set, so the last block that runs, the topmost level
            // browsed, sets the starting node types. If no block runs, TypeMatch receives an empty
            // set.
            var browseTypes = new HashSet<Type>();

            // Each level that is browsed is associated with the node types of its parent level, from the deepest up;
            // browsing starts at the types of the topmost browsed level.
            if (NeedBrowseElementType(rootDepth, UAElementType.Node))
            {
                // Endpoint nodes and UA nodes both expand through the same node browseable,
                // because an endpoint is browsed for its top-level nodes.
                IBrowseable nodeBrowseable = new UANodeBrowseable(() => Client,
                    nodeElement => DefaultBranchPredicate(nodeElement), nodeElement => DefaultLeafPredicate(nodeElement));
                compositeBrowseable.AddAssociation(typeof(IUAEndpointBrowseNode), nodeBrowseable);
                compositeBrowseable.AddAssociation(typeof(IUANodeBrowseNode), nodeBrowseable);
                browseTypes = new HashSet<Type> { typeof(IUAEndpointBrowseNode), typeof(IUANodeBrowseNode) };
            }

            if (NeedBrowseElementType(rootDepth, UAElementType.Endpoint))
            {
                IBrowseable endpointBrowseable = new UALocalEndpointBrowseable(() => Client);
                // Endpoints are entered for their address space when nodes are to be chosen.
                if (NeedBrowseElementType(rootDepth, UAElementType.Node))
                    endpointBrowseable = endpointBrowseable.LeavesToBranches(new List<Type> { typeof(IUAEndpointBrowseNode) }, false, true);
                // Hosts are expanded into their endpoints. With rootDepth 2 the host block below
                // does not run, so browsing starts from host nodes.
                compositeBrowseable.AddAssociation(typeof(HostBrowseNode), endpointBrowseable);
                browseTypes = new HashSet<Type> { typeof(HostBrowseNode) };
            }

            if (NeedBrowseElementType(rootDepth, UAElementType.Host))
            {
                // The network client is evaluated here, once, which is the value the host
                // browseable keeps.
                IBrowseable hostBrowseable = new UAHostBrowseable(NetworkClient, ShowAnyHost, UAEndpointBrowseType.SessionEndpoints);
                // Hosts are turned from leaves into branches only when the endpoint level follows
                // them, so that they can be expanded.
                if (NeedBrowseElementType(rootDepth, UAElementType.Endpoint))
                    hostBrowseable = hostBrowseable.LeavesToBranches(new List<Type> { typeof(UAHostBrowseNode) }, false, true);
                compositeBrowseable.AddAssociation(typeof(RootBrowseNode), hostBrowseable);
                compositeBrowseable.AddAssociation(typeof(NetworkDomainBrowseNode), hostBrowseable);
                browseTypes = new HashSet<Type> { typeof(RootBrowseNode) };
            }

            // With rootDepth 1 and select Node, all three blocks run and browsing starts at
            // RootBrowseNode. With rootDepth 2, it starts at HostBrowseNode.
            return compositeBrowseable.TypeMatch(browseTypes);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private INodePresentation CreateNodePresentation(int rootDepth)
        {
            ContractUtils.EnsuresNotNullResult<INodePresentation>();

            var compositeNodePresentation = new CompositeNodePresentation();
            // The root presentation is added on every call, whatever the root depth.
            compositeNodePresentation.Add(new RootNodePresentation(BriviNex.EasyOpc.Properties.Resources.network_transmit_receive,
                Resource1.HostsNodeName));
            if (NeedPresentElementType(rootDepth, UAElementType.Host))
            {
                compositeNodePresentation.Add(new UAHostNodePresentation());
                compositeNodePresentation.Add(new NetworkDomainNodePresentation());
            }
            if (NeedPresentElementType(rootDepth, UAElementType.Endpoint))
            {
                // Endpoint presentation receives the Client lambda, so it follows Simulated at the
                // time it is used.
                compositeNodePresentation.Add(new UAEndpointNodePresentation(() => Client));
                compositeNodePresentation.Add(new UALocalApplicationNodePresentation());
            }
            if (NeedPresentElementType(rootDepth, UAElementType.Node))
                compositeNodePresentation.Add(new UANodeNodePresentation());
            return new TypeEnhancedNodePresentation(compositeNodePresentation);
        }

        [NotNull]
        private IEnumerable<object> MakeNodePath([NotNull] UABrowseNodeDescriptor browseNodeDescriptor)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
            return MakeNodePath(browseNodeDescriptor, RootDepth);
        }

        /// <summary>
        /// Example with anchor Endpoint, select Node and rootDepth 2. Node (4) is omitted if its
        /// descriptor is null, and the Endpoint segment is added. The loop stops at Host (2), and
        /// Host is added after it. Reversing [Endpoint, Host] gives [Host, Endpoint].
        /// </summary>
        [NotNull]
        private IEnumerable<object> MakeNodePath([NotNull] UABrowseNodeDescriptor browseNodeDescriptor, int rootDepth)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            Contract.Requires(rootDepth >= 1);
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            // Segments are collected from the selected element type up to the root; an omitted level throws away the
            // deeper segments, so the path ends at the nearest level above it that has data.
            var resultList = new List<object>();
            var elementType = Mode.SelectElementType;
            // Levels are visited from the select type upward, so the list is built deepest first
            // and is reversed at the end.
            while (GetDepth(elementType) > rootDepth)
            {
                var segment = MakeNodePathSegment(browseNodeDescriptor, elementType);
                // Clearing drops the deeper segments already collected. With anchor None, an empty
                // host and a set node, the node and endpoint are collected and then discarded at
                // Host, leaving only the root.
                if (segment is null)
                    resultList.Clear();
                else
                    resultList.AddRange(segment.Reverse());
                elementType = GetParentElementType(elementType);
            }
            // Adds the segment of the level at root depth. It is also the only segment when the
            // select depth is not below rootDepth, in which case the loop never runs.
            resultList.AddRange((MakeNodePathSegment(browseNodeDescriptor, elementType) ?? Enumerable.Empty<object>()).Reverse());
            resultList.Reverse();
            return resultList;
        }

        [NotNull]
        private IEnumerable<IEnumerable<object>> MakeNodePaths([NotNull] IEnumerable<UABrowseNodeDescriptor> browseNodeDescriptors)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptors, nameof(browseNodeDescriptors));
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();
            // ToList builds every path once, at the moment the property is read, rather than again
            // on each enumeration.
            return browseNodeDescriptors.Select(MakeNodePathFromDescriptor).ToList();
        }

        [CanBeNull]
        private IEnumerable<object> MakeNodePathSegment([NotNull] UABrowseNodeDescriptor browseNodeDescriptor,
            UAElementType elementType)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            // An omitted level returns null, unlike an empty segment, and MakeNodePath uses that
            // to clear deeper segments.
            if (OmitNodePathSegment(browseNodeDescriptor, elementType))
                return null;
            switch (elementType)
            {
                case UAElementType.None:
                    // Every path shares the single root node instance held by this object.
                    return new object[] { _rootBrowseNode };
                case UAElementType.Host:
                    return new object[] { new UAHostBrowseNode(browseNodeDescriptor.EndpointDescriptor.Host) };
                case UAElementType.Endpoint:
                    return new object[] { new UAEndpointBrowseNode(browseNodeDescriptor.EndpointDescriptor) };
                case UAElementType.Node:
                    return new object[] { new UANodeBrowseNode(browseNodeDescriptor.EndpointDescriptor, browseNodeDescriptor.NodeDescriptor) };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The level at root depth is excluded because it is the starting point rather than
        /// something to expand into. NeedPresentElementType includes it because its nodes are still
        /// shown.
        /// </summary>
        private bool NeedBrowseElementType(int rootDepth, UAElementType elementType)
        {
            return GetDepth(elementType) > rootDepth && IsBrowseable(elementType);
        }

        private bool NeedPresentElementType(int rootDepth, UAElementType elementType)
        {
            return GetDepth(elementType) >= rootDepth && IsBrowseable(elementType);
        }

        /// <summary>
        /// Code Contracts checks these invariants after public members when runtime contract
        /// checking is enabled.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_lazyClient != null);
            Contract.Invariant(_networkManagementClient != null);
            Contract.Invariant(_simulatedEasyUAClient != null);
            Contract.Invariant(_simulatedNetworkManagementClient != null);
            Contract.Invariant(Inputs != null);
            Contract.Invariant(InputsOutputs != null);
            Contract.Invariant(Mode != null);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private bool OmitNodePathSegment([NotNull] UABrowseNodeDescriptor browseNodeDescriptor,
            UAElementType elementType)
        {
            // Only levels strictly below the anchor depth can be omitted, so the anchor and every
            // level above it always contribute a segment.
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            // Levels at or above the anchor are never omitted.
            if (!(GetDepth(elementType) > GetDepth(Mode.AnchorElementType)))
                return false;
            switch (elementType)
            {
                case UAElementType.Host:
                    return string.IsNullOrEmpty(browseNodeDescriptor.EndpointDescriptor.Host);
                case UAElementType.Endpoint:
                    return browseNodeDescriptor.EndpointDescriptor.IsNull;
                case UAElementType.Node:
                    return browseNodeDescriptor.NodeDescriptor.IsNull;
                default:
                    // None never reaches this point, because its depth 1 is not below any anchor.
                    // Attribute and unknown types below the anchor are always omitted.
                    return true;
            }
        }

        #endregion

        /// <summary>
        /// A single root instance, so the paths produced by this object start with the same root
        /// object.
        /// </summary>
        [NotNull]
        private readonly RootBrowseNode _rootBrowseNode = new RootBrowseNode();

        #region Private LINQ Query Methods

        /// <summary>
        /// Passing MakeNodePath straight to Select could also fit Select's indexed overload through
        /// the (descriptor, int) form. This wrapper offers only the one-argument signature.
        /// </summary>
        private IEnumerable<object> MakeNodePathFromDescriptor(UABrowseNodeDescriptor descriptor)
        {
            return MakeNodePath(descriptor);
        }

        #endregion
    }
}
