/*
 * Lets a caller show a modal browser in which the user picks OPC-UA Variable nodes, including
 * Properties, and returns the picked nodes together with their endpoints. The caller's inputs are
 * index-paired arrays of endpoint descriptors and node descriptors; the singular properties are
 * only one-element views over those arrays. RunDialog checks the inputs and the licenses, obtains
 * a client, and has SetupForm rebuild the browseable, the node presentation and the control
 * options from the current property values. It then seeds the current and preselected paths and
 * shows the shared BrowseNodesForm. On OK it overwrites EndpointDescriptors, NodeElements and
 * NodeDescriptors with the selection, so a later run opens where the user left off. Reset, which
 * BeginInit and the constructors reach, returns every input and output to its default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Network.Management;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Forms.Browsing.Internal;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.BaseLib.Runtime.InteropServices;
using System.Linq;
using BriviNex.EasyOpc.UA.AddressSpace;
using ComTypes = BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.EasyOpc.Forms.Implementation;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.Internal;
using BriviNex.Easy.Internal;
using BriviNex.BaseLib.Testing;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select an OPC-UA data node
    /// (a Data Variable or a Property).
    /// </summary>
    /// <include file='../../_Common/Browsing/Documentation.xml' path='Documentation/Dialog[@Name="T:UADataDialog"]/*'/>
    [GeneratedTestCategory("OpcUA")]
    [Designable]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Description("Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).")]
    [System.ComponentModel.DisplayName("OPC-UA Data Dialog")]
    [System.Drawing.ToolboxBitmap(typeof(UADataDialog))]
    [System.Runtime.InteropServices.Guid("F444999E-AF8E-4EA8-A425-786B468B1380")]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UADataDialog))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    public sealed class UADataDialog : UADialog, ComTypes._UADataDialog, System.ComponentModel.ISupportInitialize
    {
        #region Public Constants

        /// <summary>
        /// The default value of the <see cref="IncludeProperties"/> property.
        /// </summary>
        public const bool DefaultIncludeProperties = true;

        /// <summary>
        /// The default value of the <see cref="ManualNodes"/> property.
        /// </summary>
        public const bool DefaultManualNodes = true;

        /// <summary>
        /// The default value of the <see cref="MultiSelect"/> property.
        /// </summary>
        public const bool DefaultMultiSelect = false;

        /// <summary>
        /// The default value of the <see cref="UserPickEndpoint"/> property.
        /// </summary>
        public const bool DefaultUserPickEndpoint = false;

        #endregion


        #region Public Properties

        /// <summary>
        /// Backing field for ManualNodes. The field itself starts as false, but Construct assigns
        /// DefaultManualNodes (true) before the instance can be used, so the effective default
        /// matches the DefaultValue attribute.
        /// </summary>
        private bool _manualNodes;

        /// <summary>
        /// Browse following very wide set of reference types, in order to cope with non-compliant servers.
        /// </summary>
        [Category("Advanced")]
        [DefaultValue(true)]
        [Description("Browse following very wide set of reference types, in order to cope with non-compliant servers.")]
        [System.ComponentModel.DisplayName("Loose Reference Types")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool LooseReferenceTypes { get; set; } = true;

        /// <summary>
        /// Determines whether Property nodes will be included in browse results.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultIncludeProperties)]
        [Description("Determines whether Property nodes will be included in browse results.")]
        [System.ComponentModel.DisplayName("Include Properties")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IncludeProperties { get; set; }

        /// <summary>
        /// Determines whether the user will be allowed to add computers and OPC servers manually.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultManualNodes)]
        [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
        [System.ComponentModel.DisplayName("Manual Nodes")]
        public bool ManualNodes
        {
            [Pure]
            get { return _manualNodes; }
            set { _manualNodes = value; }
        }

        /// <summary>
        /// Initialized here from DefaultMultiSelect and assigned the same value again in Construct.
        /// When true, RunDialog builds one preselected path per node descriptor, and
        /// CreateControlOptions shows the selected-nodes list.
        /// </summary>
        private bool _multiSelect = DefaultMultiSelect;

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultMultiSelect)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [System.ComponentModel.DisplayName("Multi-select")]
        public bool MultiSelect
        {
            [Pure]
            get { return _multiSelect; }
            set { _multiSelect = value; }
        }

        /// <summary>
        /// Backing field for UserPickEndpoint. When true, CreateBrowseable, CreateNodePresentation
        /// and CreateStartNodePath build a Hosts → host → endpoint → address-space tree. When
        /// false, browsing starts directly at StartNodeDescriptor under the given endpoint.
        /// </summary>
        private bool _userPickEndpoint;

        /// <summary>
        /// Determines whether the user will be also picking the OPC-UA server endpoint.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultUserPickEndpoint)]
        [Description("Determines whether the user will be also picking the OPC-UA server endpoint.")]
        [System.ComponentModel.DisplayName("User Pick Endpoint")]
        public bool UserPickEndpoint
        {
            [Pure]
            get { return _userPickEndpoint; }
            set { _userPickEndpoint = value; }
        }

        /// <summary>
        /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DisplayName("Endpoint Descriptor")]
        [RefreshProperties(RefreshProperties.All)]
        public UAEndpointDescriptor? EndpointDescriptor
        {
            // The single-value view is derived from the array on every read, so it and
            // EndpointDescriptors never hold separate state.
            [Pure]
            get { return EndpointDescriptors.SoloElementOrDefault(); }
            // Assigning null stores an empty array instead of null, which keeps
            // EndpointDescriptors non-null. Any other value replaces the whole array with a
            // one-element array, discarding any multi-select entries.
            set { EndpointDescriptors = value is null ? Array.Empty<UAEndpointDescriptor>() : new UAEndpointDescriptor[] { value }; }
        }

        /// <summary>
        /// Returns a new instance on every read. ResetEndpointDescriptor uses it as the value to
        /// restore, and ShouldSerializeEndpointDescriptor uses it as the value to compare against.
        /// </summary>
        private static UAEndpointDescriptor DefaultEndpointDescriptor
        {
            [Pure]
            get { return new UAEndpointDescriptor(); }
        }

        /// <summary>
        /// Has no initializer. Construct → ResetArguments → ResetEndpointDescriptor fills it before
        /// the constructor returns.
        /// </summary>
        UAEndpointDescriptor[] _endpointDescriptors;

        /// <summary>
        /// Array of endpoint descriptor objects.
        /// </summary>
        [Category("Inputs/Outputs (MultiSelect)")]
        [Description("Array of endpoint descriptor objects.")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DisplayName("Endpoint Descriptors")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [ItemNotNull]
        [RefreshProperties(RefreshProperties.All)]
        public UAEndpointDescriptor[] EndpointDescriptors
        {
            [Pure]
            get { return _endpointDescriptors; }
            set
            {
                // Rejects a null array or a null element. The reference is stored as given, so
                // later writes into the caller's array are visible through this property.
                Always.RequiresAllNotNull(value);
                _endpointDescriptors = value;
            }
        }


        /// <summary>
        /// Contains information necessary to identify an OPC-UA node, such as its Node Id.
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DisplayName("Node Descriptor")]
        [RefreshProperties(RefreshProperties.All)]
        public UANodeDescriptor? NodeDescriptor
        {
            [Pure]
            get { return NodeDescriptors.SoloElementOrDefault(); }
            set { NodeDescriptors = value is null ? Array.Empty<UANodeDescriptor>() : new UANodeDescriptor[] { value }; }
        }

        private static UANodeDescriptor DefaultNodeDescriptor
        {
            // The default selection is the standard Objects folder, the same node as
            // DefaultStartNodeDescriptor. Each read allocates a fresh descriptor.
            [Pure]
            get { return new UANodeDescriptor(UAObjectIds.ObjectsFolder); }
        }

        UANodeDescriptor[] _nodeDescriptors;

        /// <summary>
        /// Array of node descriptor objects.
        /// </summary>
        [Category("Inputs/Outputs (MultiSelect)")]
        [Description("Array of node descriptor objects.")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DisplayName("Node Descriptors")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [ItemNotNull]
        [RefreshProperties(RefreshProperties.All)]
        public UANodeDescriptor[] NodeDescriptors
        {
            [Pure]
            get { return _nodeDescriptors; }
            set
            {
                Always.RequiresAllNotNull(value);
                _nodeDescriptors = value;
            }
        }

        /// <summary>
        /// Output-only storage. It is replaced with the user's selection when RunDialog ends with
        /// OK, and emptied by ResetNodeElements.
        /// </summary>
        UANodeElement[] _nodeElements;

        /// <summary>
        /// Gets the information about the OPC-UA node selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [Description("Gets the information about the OPC-UA node selected in the dialog box.")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DisplayName("Node Element")]
        [DefaultValue(null)]
        public UANodeElement? NodeElement
        {
            // Like EndpointDescriptor, this is a single-value view computed from NodeElements,
            // with no storage of its own.
            [Pure]
            get { return NodeElements.SoloElementOrDefault(); }
        }

        /// <summary>
        /// Contains information gathered about OPC-UA nodes selected by the user.
        /// </summary>
        [Category("Outputs (MultiSelect)")]
        [Description("Contains information gathered about OPC-UA nodes selected by the user.")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DisplayName("Node Elements")]
        [NotNull]
        [ItemNotNull]
        public UANodeElement[] NodeElements
        {
            [Pure]
            get { return _nodeElements; }
            // The setter is private because the elements are produced by RunDialog; callers can
            // only read them.
            private set { _nodeElements = value; }
        }

        /// <summary>
        /// Root node for browsing inside an endpoint. It is passed to UANodeBrowseable and becomes
        /// the first node of the start path when UserPickEndpoint is false.
        /// </summary>
        UANodeDescriptor _startNodeDescriptor;

        /// <summary>
        /// The start node for an endpoint.
        /// </summary>
        [Category("Misc")]
        [Description("The start node for an endpoint.")]
        [System.ComponentModel.DisplayName("Start Node Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UANodeDescriptor StartNodeDescriptor
        {
            [Pure]
            get { return _startNodeDescriptor; }
            set
            {
                // Null is refused; ResetArguments and ResetStartNodeDescriptor restore the
                // Objects-folder default instead.
                Always.RequiresNotNull(value);
                _startNodeDescriptor = value;
            }
        }

        private static UANodeDescriptor DefaultStartNodeDescriptor
        {
            [Pure]
            get { return new UANodeDescriptor(UAObjectIds.ObjectsFolder); }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Sets the array of endpoint descriptor objects.
        /// </summary>
        /// <param name="endpointDescriptors">The new array of endpoint descriptors.</param>
        [Description("Set the array of endpoint descriptor objects.")]
        public void SetEndpointDescriptors(ref UAEndpointDescriptor[] endpointDescriptors)
        {
            // The ref parameter is only read here. Assignment goes through EndpointDescriptors, so
            // that setter's null-element check also runs.
            Always.RequiresNotNull(endpointDescriptors, nameof(endpointDescriptors));
            EndpointDescriptors = endpointDescriptors;
        }

        /// <summary>
        /// Sets the array of node descriptor objects.
        /// </summary>
        /// <param name="nodeDescriptors">The new array of node descriptors.</param>
        [Description("Set the array of node descriptor objects.")]
        public void SetNodeDescriptors(ref UANodeDescriptor[] nodeDescriptors)
        {
            // As with SetEndpointDescriptors, assignment goes through the NodeDescriptors setter
            // and inherits its element check.
            Always.RequiresNotNull(nodeDescriptors, nameof(nodeDescriptors));
            NodeDescriptors = nodeDescriptors;
        }

        #endregion


        #region Construct + Dispose
        /// <summary>
        /// Constructor. Initializes a new instance of this class.
        /// </summary>
        public UADataDialog()
        {
            // When created through COM, the licensing context is tagged with the COM interface
            // type. CheckLicense looks for this tag to decide whether the COM-interface license
            // must also be validated.
            if (BriviNex.BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._UADataDialog));
            }

            // Construct runs after the licensing context is set, so the reset of arguments sees a
            // fully tagged instance.
            Construct();
        }

        /// <summary>
        /// Constructor. Initializes a new instance of this class, using the specified container.
        /// </summary>
        /// <param name='container'> A container object in which to add this instance. </param>
        /// <remarks>Presence of this constructor is required for instantiation by Visual Studio designers,
        /// please do not remove or modify. </remarks>
        public UADataDialog([NotNull] System.ComponentModel.IContainer container)
        {
            // The container is checked before any initialization, so a null argument throws
            // without building anything.
            Always.RequiresNotNull(container, nameof(container));

            Construct();

            // The dialog is added only after Construct has finished, so the container receives a
            // fully initialized component. This constructor does not tag the licensing context for
            // COM.
            container.Add(this);
        }

        private void Construct()
        {
            // Must run first: it creates the components container that Dispose later releases.
            InitializeComponent();

            IncludeProperties = DefaultIncludeProperties;
            ManualNodes = DefaultManualNodes;
            MultiSelect = DefaultMultiSelect;
            UserPickEndpoint = DefaultUserPickEndpoint;

            // Runs last because the descriptor arrays, the element array and the start node have
            // no field initializers. Until this call they are null.
            ResetArguments();
        }
        #endregion


        #region Private Methods

        static void AddNodePath(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UABrowsePath browsePath,
            [NotNull] [ItemNotNull] List<object?> nodePath
            )
        {
            // Appends one UANodeBrowseNode for each descriptor that MakePathDescriptors yields for
            // the browse path, all paired with the same endpoint. The list therefore grows from
            // the prefix built by CreateStartNodePath down to the target node.
            nodePath.AddRange(
                from nodeDescriptor in UANodeDescriptor.MakePathDescriptors(browsePath)
                select new UANodeBrowseNode(endpointDescriptor, nodeDescriptor)
                );
        }

        /// <summary>
        /// Determines whether a node is browsed as a branch (i.e. it is not a property).
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private static bool DefaultBranchPredicate([NotNull] UANodeElement nodeElement)
        {
            // Any node that is not a Property may be expanded. A Variable that is not a Property
            // passes both this test and DefaultLeafPredicate, so it can be opened as a branch and
            // also picked as a leaf.
            return !nodeElement.IsProperty();
        }

        /// <summary>
        /// Determines whether a node is browsed as a leaf (i.e. it is a variable).
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private static bool DefaultLeafPredicate([NotNull] UANodeElement nodeElement)
        {
            // OPC-UA Properties are Variable nodes too, so they also count as leaves here. Whether
            // they are shown is decided by NodeBrowseFilter.IncludeProperties in
            // CreateNodePresentation.
            return nodeElement.NodeClass == UANodeClass.Variable;
        }

        /// <summary>
        /// Selectable filter that enables user to select only data nodes.
        /// </summary>
        [Pure]
        private bool SelectableFilter([NotNull] object node)
        {
            // Root, domain, host and endpoint nodes do not implement IUANodeBrowseNode, so they
            // are never selectable, even when UserPickEndpoint places them in the tree.
            var uaNodeBrowseNode = node as IUANodeBrowseNode;
            if (uaNodeBrowseNode is null)
                return false;

            var nodeElement = uaNodeBrowseNode.NodeElement;
            // A node whose element is null is refused. Only the Variable node class passes, which
            // admits both Data Variables and Properties.
            return nodeElement is not null && nodeElement.NodeClass == UANodeClass.Variable;
        }

        /// <summary>
        /// Sets up the form.
        /// </summary>
        void SetupForm([NotNull] IEasyUAClient client)
        {
            // When AppearanceNeedsRefresh is set, Windows chooses the location and the size
            // returns to 715×608 scaled by SizeFactor; for example, a factor of 1.5 would give
            // about 1072×912 if Multiply scales each dimension. Otherwise the reused form keeps
            // the position and size it already has.
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
                _browseNodesForm.Size = new System.Drawing.Size(715, 608).Multiply(SizeFactor);
            // The minimum size is not scaled by SizeFactor.
            _browseNodesForm.MinimumSize = new System.Drawing.Size(360, 451);

            // Every strategy object is rebuilt on each run from the current property values, so
            // changing a property between runs takes effect on the next ShowDialog.
            _browseNodesForm.Browseable = CreateBrowseable(client);
            _browseNodesForm.MultiSelect = MultiSelect;
            _browseNodesForm.MinimumLevel = 1;
            _browseNodesForm.Mode = BrowseNodesFormMode.Selectable;
            // The lambda captures the client obtained for this run, so presentations query the
            // same client that the browseable uses.
            _browseNodesForm.NodePresentation = CreateNodePresentation(
                () => client);
            _browseNodesForm.SelectableFilter = SelectableFilter;
            _browseNodesForm.BrowsePresentation = CreateBrowsePresentation();
            _browseNodesForm.Options = CreateControlOptions();
        }

        /// <summary>
        /// Creates the browse presentation.
        /// </summary>
        [Pure]
        [NotNull]
        private UADataBrowsePresentation CreateBrowsePresentation()
        {
            // EndpointDescriptor may be null here only when UserPickEndpoint is true, because
            // RunDialog rejects a null endpoint otherwise.
            var endpointDescriptor = EndpointDescriptor;
            var userPickEndpoint = UserPickEndpoint;
            var browsePresentation = new UADataBrowsePresentation(endpointDescriptor, StartNodeDescriptor,
                userPickEndpoint
                );

            return browsePresentation;
        }

        [NotNull]
        private IEnumerable<object?> GetCurrentPath()
        {
            // Only the first endpoint and the first node are used. With MultiSelect the rest
            // become preselected paths in RunDialog instead. FirstOrDefault gives null for an
            // empty array.
            var endpointDescriptor = EndpointDescriptors.FirstOrDefault();
            List<object?> path = CreateStartNodePath(endpointDescriptor);

            var nodeDescriptor = NodeDescriptors.FirstOrDefault();
            // Without both an endpoint and a node, or when the browse path is null, the path ends
            // at the start prefix.
            if (endpointDescriptor is not null && nodeDescriptor is not null)
            {
                var browsePath = nodeDescriptor.BrowsePath;
                if (!browsePath.IsNull)
                    AddNodePath(endpointDescriptor, browsePath, path);
            }

            // Example: with UserPickEndpoint false and a node whose browse path yields two
            // descriptors, the path is [UANodeBrowseNode(endpoint, StartNodeDescriptor), node1,
            // node2].
            return path;
        }

        /// <summary>
        /// Whether filtering is used by the dialog.
        /// </summary>
        private bool Filtering
        {
            // Always false, so CreateControlOptions hides both filter panels.
            [Pure]
            get { return false; }
        }

        /// <summary>
        /// Normally called after the dialog is run, can be called explicitly to clear the information in the dialog.
        /// </summary>
        public override void Reset()
        {
            // Clears the inputs as well as the outputs, including StartNodeDescriptor, through
            // ResetArguments.
            ResetArguments();
        }

        /// <summary>
        /// Creates the browseable object.
        /// </summary>
        [Pure]
        [NotNull]
        private IBrowseable CreateBrowseable([NotNull] IEasyUAClient client)
        {
            // The address-space browseable is always built. Without endpoint picking it is the
            // whole browseable; with endpoint picking it is reused for endpoints and UA nodes.
            var uaNodeBrowseable = new UANodeBrowseable(
                () => client,
                StartNodeDescriptor, DefaultBranchPredicate, DefaultLeafPredicate, LooseReferenceTypes
                );

            if (UserPickEndpoint)
            {
                // Host discovery uses the process-wide shared network client rather than a
                // per-dialog instance.
                var networkManagementClient = NetworkManagementClient.SharedInstance;

                // Host browsing passes ManualNodes through and is set to list discovery endpoints.
                // LeavesToBranches is applied for UAHostBrowseNode.
                var uaHostBrowseable = new UAHostBrowseable(networkManagementClient, ManualNodes,
                    UAEndpointBrowseType.DiscoveryEndpoints).LeavesToBranches(
                        new HashSet<Type>
                        {
                            typeof(UAHostBrowseNode),
                        }, false, true);

                // Endpoints under a host come from the same client captured for this run, with
                // LeavesToBranches applied for UAEndpointBrowseNode.
                var uaLocalEndpointBrowseable = new UALocalEndpointBrowseable(() => client).LeavesToBranches(
                        new List<Type>
                        {
                            typeof(UAEndpointBrowseNode),
                        }, false, true);

                // Each browseable is associated with the node type it expands. Root and domain
                // nodes go to host browsing, a host goes to its endpoints, and an endpoint or UA
                // node goes to the address-space browseable. TypeMatch receives the concrete node
                // types of that chain.
                IBrowseable browseable =
                    new CompositeBrowseable()
                    .Associate(typeof(RootBrowseNode), uaHostBrowseable)
                    .Associate(typeof(NetworkDomainBrowseNode), uaHostBrowseable)
                    .Associate(typeof(HostBrowseNode), uaLocalEndpointBrowseable)
                    .Associate(typeof(IUAEndpointBrowseNode), uaNodeBrowseable)
                    .Associate(typeof(IUANodeBrowseNode), uaNodeBrowseable)
                    .TypeMatch(
                        new HashSet<Type>
                        {
                            typeof(RootBrowseNode),
                            typeof(NetworkDomainBrowseNode),
                            typeof(UAHostBrowseNode),
                            typeof(UAEndpointBrowseNode),
                            typeof(UANodeBrowseNode),
                        }
                        );

                return browseable;
            }
            else
            {
                return uaNodeBrowseable;
            }
        }

        /// <summary>
        /// Creates and returns a new instance of the BrowseNodesControlOptions object
        /// that the dialog will use to configure the underlying BrowseNodesControl.
        /// </summary>
        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            // Add, delete and new-branch buttons appear only when ManualNodes and UserPickEndpoint
            // are both true, because manual hosts exist only in the endpoint-picking tree.
            // FormInformationBoxHeight uses one line plus 3 when picking endpoints and two lines
            // plus 3 otherwise; NodeInformationBoxHeight is 15 + 8 lines + 3.
            // ShowSelectedNodesList follows MultiSelect.
            var options = new BrowseNodesControlOptions()
            {
                // Top-level layout.
                ShowFormInformationBox = true,
                ShowListWithBranches = true,
                ShowListWithLeaves = true,
                ShowTreeWithBranches = true,
                ShowSelectedNodesList = MultiSelect,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = false,
                // Filter panels.
                ShowBranchesFilter = Filtering,
                ShowLeavesFilter = Filtering,
                // Information box.
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ShowStatusInformation = true,
                // Behavior related.
                ListHeaderStyle = ColumnHeaderStyle.None,
                ListAllowAllViews = true,
                SelectedListBoxOnRight = false,
                // Placement of toolbar and filters.
                ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
                BranchesFilterLocation = BrowseNodesFilterLocation.Bottom,
                LeavesFilterLocation = BrowseNodesFilterLocation.Bottom,
                // Display of (+) and (-) buttons.
                ShowAddNewLeaves = ManualNodes && UserPickEndpoint,
                ShowAddNewBranches = ManualNodes && UserPickEndpoint,
                ShowDeleteButton = ManualNodes && UserPickEndpoint,
                // Dimensions.
                TreeBoxWidth = -60,
                ListBoxWidth = -40,
                BranchesFilterGridHeight = 66,
                LeavesFilterGridHeight = 66,
                TreeBoxMinimumWidth = 100,
                ListBoxMinimumWidth = 50,
                SelectedListBoxMinimumHeight = 96,
                ToolBarVerticalHeight = 56,
                FormInformationBoxHeight = (UserPickEndpoint ? 1 : 2) * BrowseNodesControlOptions.DefaultLineHeight + 3,
                NodeInformationBoxHeight = 15 + 8 * BrowseNodesControlOptions.DefaultLineHeight + 3,
                // Behavior.
                BranchLeafNodeAsLeafInNodesList = true,
            };

            return options;
        }

        /// <summary>
        /// Creates the node presentation.
        /// </summary>
        /// <returns>Node presentation.</returns>
        [Pure]
        [NotNull]
        private INodePresentation CreateNodePresentation(
            [NotNull] Func<IEasyUAClient> getClientFunction)
        {
            // The same presentation object is used in both modes, so the IncludeProperties setting
            // applies whether or not the user picks the endpoint.
            var uaNodeNodePresentation = new UANodeNodePresentation();
            uaNodeNodePresentation.NodeBrowseFilter.IncludeProperties = IncludeProperties;
            INodePresentation nodePresentation = uaNodeNodePresentation;

            // Presentations are added in tree order: the root labelled "Hosts", domains, hosts,
            // endpoints (given the client function), local applications, and finally the UA nodes
            // configured above.
            if (UserPickEndpoint)
            {
                var compositeNodePresentation = new CompositeNodePresentation();
                compositeNodePresentation.Add(new RootNodePresentation(
                    Resources.network_transmit_receive, "Hosts"));
                compositeNodePresentation.Add(new NetworkDomainNodePresentation());
                compositeNodePresentation.Add(new UAHostNodePresentation());
                compositeNodePresentation.Add(new UAEndpointNodePresentation(getClientFunction, true));
                compositeNodePresentation.Add(new UALocalApplicationNodePresentation());
                compositeNodePresentation.Add(uaNodeNodePresentation);
                nodePresentation = compositeNodePresentation;
            }

            // Make the resulting node presentation sensitive to types.
            return new TypeEnhancedNodePresentation(nodePresentation);
        }

        /// <summary>
        /// Creates a node path that represents the starting node (including its branch).
        /// </summary>
        [ItemNotNull]
        [Pure]
        [NotNull]
        private List<object?> CreateStartNodePath([CanBeNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Example: with UserPickEndpoint true and an endpoint whose Host is null, the path is
            // [Root, UAHostBrowseNode("localhost"), UAEndpointBrowseNode(endpoint)]. With a null
            // endpoint it is just [Root]. Without UserPickEndpoint it is a single
            // UANodeBrowseNode, even when the endpoint is null.
            if (UserPickEndpoint)
            {
                var rootBrowseNode = new RootBrowseNode();
                var nodePath = new List<object?> { rootBrowseNode };
                if (endpointDescriptor is not null)
                {
                    // A missing host name falls back to "localhost", so the host level always has
                    // a node to expand.
                    nodePath.Add(new UAHostBrowseNode(endpointDescriptor.Host ?? "localhost"));
                    nodePath.Add(new UAEndpointBrowseNode(endpointDescriptor));
                }
                return nodePath;
            }
            else
            {
                return new List<object?> { new UANodeBrowseNode(endpointDescriptor, StartNodeDescriptor) };
            }
        }

        /// <summary>
        /// Called by CLR to test various object invariants.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Resets all input/output arguments.
        /// </summary>
        private void ResetArguments()
        {
            // The start node is reset first, so later steps see the default start node whatever
            // the previous run left.
            StartNodeDescriptor = DefaultStartNodeDescriptor;

            ResetEndpointDescriptor();
            ResetNodeDescriptor();
            ResetNodeElements();
        }

        /// <summary>
        /// Whether the endpointDescriptor property should be serialized.
        /// </summary>
        [Pure]
        private bool ShouldSerializeEndpointDescriptor()
        {
            // Designer serialization writes the endpoint only when it differs from a freshly built
            // default descriptor.
            return EndpointDescriptor != DefaultEndpointDescriptor;
        }

        /// <summary>
        /// Whether the endpointDescriptors property should be serialized.
        /// </summary>
        [Pure]
        private bool ShouldSerializeEndpointDescriptors()
        {
            // The array form defers to the single-value check, so the designer treats both
            // properties alike.
            return ShouldSerializeEndpointDescriptor();
        }

        /// <summary>
        /// Resets the endpointDescriptor property.
        /// </summary>
        private void ResetEndpointDescriptor()
        {
            // Leaves a one-element array holding a default descriptor, not an empty array.
            EndpointDescriptor = DefaultEndpointDescriptor;
        }

        /// <summary>
        /// Resets the endpointDescriptors property.
        /// </summary>
        private void ResetEndpointDescriptors()
        {
            // The array reset has the same result as the single reset: one default descriptor.
            ResetEndpointDescriptor();
        }

        /// <summary>
        /// Whether the NodeDescriptor property should be serialized.
        /// </summary>
        [Pure]
        private bool ShouldSerializeNodeDescriptor()
        {
            // Designer serialization writes the node only when it differs from a fresh
            // Objects-folder descriptor.
            return NodeDescriptor != DefaultNodeDescriptor;
        }

        /// <summary>
        /// Whether the NodeDescriptors property should be serialized.
        /// </summary>
        [Pure]
        private bool ShouldSerializeNodeDescriptors()
        {
            // The array form defers to the single-value check.
            return ShouldSerializeNodeDescriptor();
        }

        /// <summary>
        /// Resets the NodeDescriptor property.
        /// </summary>
        private void ResetNodeDescriptor()
        {
            // Leaves a one-element array holding the Objects-folder descriptor.
            NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// Resets the NodeDescriptors property.
        /// </summary>
        private void ResetNodeDescriptors()
        {
            // The array reset gives the same one-element default.
            ResetNodeDescriptor();
        }

        /// <summary>
        /// Whether the NodeElements property should be serialized.
        /// </summary>
        [Pure]
        private bool ShouldSerializeNodeElements()
        {
            // Outputs are serialized only when a selection exists.
            return NodeElements.Length != 0;
        }

        /// <summary>
        /// Resets the NodeElements property.
        /// </summary>
        private void ResetNodeElements()
        {
            // Uses an empty array instead of null, so NodeElements, NodeElement and the COM getter
            // can enumerate it without a null check.
            NodeElements = Array.Empty<UANodeElement>();
        }

        /// <summary>
        /// Whether the StartNodeDescriptor property should be serialized.
        /// </summary>
        [Pure]
        private bool ShouldSerializeStartNodeDescriptor()
        {
            // Serialized only when it differs from a fresh Objects-folder descriptor.
            return StartNodeDescriptor != DefaultStartNodeDescriptor;
        }

        /// <summary>
        /// Resets the StartNodeDescriptor property.
        /// </summary>
        private void ResetStartNodeDescriptor()
        {
            // Restores the Objects folder as the browse root.
            StartNodeDescriptor = DefaultStartNodeDescriptor;
        }

        /// <summary>
        /// Validates the licenses needed to run the dialog.
        /// </summary>
        private bool CheckLicense([CanBeNull] IWin32Window owner)
        {
            // This check is only performed if the dialog has been activated by COM. This is done to avoid making the .NET version dependent on the presence of the COM version.
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(ComTypes._UADataDialog)))
            {
                // This COM-interface check runs only when the constructor tagged the context. A
                // failure returns false, and RunDialog then ends without showing the form.
                if (!CommonUtilities.PerformLicensedAction(owner, () =>
                    Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType<UADataDialog>(), this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.", "BriviNex.{526ADDBB}")
                )) {
                    return false;
                }
            }

            // The browsing-dialog license is validated in every case, after any COM check. Both
            // checks must succeed for the dialog to run.
            if (!CommonUtilities.PerformLicensedAction(owner, () =>
                BriviNex.EasyOpc.Forms.Implementation.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)
            )) {
                return false;
            }

            return true;
        }

        #endregion


        #region Implementation of UADialog

        /// <summary>
        /// Runs the dialog.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Check parameters.
            if (EndpointDescriptor is null && !UserPickEndpoint)
            {
                // With endpoint picking off there is no other source of an endpoint, because the
                // start path and the address-space browse both need one.
                throw ExceptionExtension.SetErrorId<InvalidOperationException>(new InvalidOperationException("The endpoint descriptor must be set when the dialog does not allow the user to pick the OPC-UA endpoint."), "BriviNex.{4A831439}");
            }
            if (MultiSelect && UserPickEndpoint && NodeDescriptors.Length != EndpointDescriptors.Length)
            {
                // Node and endpoint arrays are paired by index in the multi-select loop. Example:
                // 3 node descriptors with 2 endpoint descriptors throws here. Without
                // UserPickEndpoint the single EndpointDescriptor serves every node, so the counts
                // may differ.
                throw ExceptionExtension.SetErrorId<InvalidOperationException>(new InvalidOperationException("When multi-select is enabled and the dialog allows the user to pick the OPC-UA endpoint, the count of endpoint descriptors must be the same as the count of node descriptors."), "BriviNex.{69534350}");
            }

            // The licenses are checked before a client is obtained or the form is configured, so a
            // refusal returns false without that setup work.
            var owner = Win32Window.FromIntPtr(hwndOwner);
            if (!CheckLicense(owner))
                return false;

            // The client comes from the base class and is shared by the browseable and the
            // presentation through SetupForm.
            var client = ObtainClient();

            SetupForm(client);

            // Setup start node path.
            var selectedNodePaths = new List<IEnumerable<object?>>();
            // Preselected paths are built only with MultiSelect. Node descriptors whose browse
            // path is null are skipped and are not preselected.
            if (MultiSelect)
            {
                for (int i = 0; i < NodeDescriptors.Length; i++)
                {
                    var uaNodeDescriptor = NodeDescriptors[i];
                    // Indexing EndpointDescriptors with i is within bounds because the count check
                    // above made the lengths equal whenever UserPickEndpoint is true.
                    UAEndpointDescriptor? uaEndpointDescriptor = UserPickEndpoint ? EndpointDescriptors[i] : EndpointDescriptor;

                    var browsePath = uaNodeDescriptor.BrowsePath;
                    if (!browsePath.IsNull)
                    {
                        var nodePath = CreateStartNodePath(uaEndpointDescriptor);
                        AddNodePath(uaEndpointDescriptor, browsePath, nodePath);
                        selectedNodePaths.Add(nodePath);
                    }
                }
            }

            // The focused path comes from the first endpoint and node pair.
            _browseNodesForm.CurrentPath = GetCurrentPath();
            _browseNodesForm.SelectedNodePaths = selectedNodePaths;

            var result = _browseNodesForm.ShowDialog(hwndOwner);
            // Cancel or any other non-OK result leaves all inputs and previous outputs unchanged.
            if (result != DialogResult.OK) return false;

            // Collect all selected nodes.
            var endpointDescriptors = new List<UAEndpointDescriptor?>();
            var nodeElements = new List<UANodeElement>();
            foreach (var nodePath in _browseNodesForm.SelectedNodePaths)
            {
                // The cast relies on SelectableFilter, which admits only IUANodeBrowseNode nodes
                // into a selection. The last non-null entry of each path is the picked node.
                var uaNodeBrowseNode = (IUANodeBrowseNode)nodePath.NonNullLast();
                var nodeElement = uaNodeBrowseNode.NodeElement;
                nodeElements.Add(nodeElement);
                var endpointDescriptor = uaNodeBrowseNode.EndpointDescriptor;
                endpointDescriptors.Add(endpointDescriptor);
            }
            // The selection overwrites the inputs. N picked nodes give N index-paired endpoints
            // and descriptors, which satisfies the count check on a later multi-select,
            // endpoint-picking run.
            EndpointDescriptors = endpointDescriptors.ToArray();
            NodeElements = nodeElements.ToArray();
            // Node descriptors are rebuilt from the chosen elements, so the next run starts from
            // the user's selection.
            NodeDescriptors = nodeElements.Select(nodeElement => new UANodeDescriptor((IUANodeElement)nodeElement)).ToArray();
            return true;
        }

        #endregion


        #region Implementation of the _UADataDialog interface

        /// <summary>
        /// COM clients get the same text as ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataDialog.DisplayString
        {
            [Pure]
            get { return ToString(); }
        }

        [Pure]
        Type ComTypes._UADataDialog.GetType()
        {
            // Exposes the runtime type through the COM interface.
            return base.GetType();
        }

        /// <summary>
        /// Wrapper property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object? ComTypes._UADataDialog.Tag
        {
            // Passes through to the base Tag, so COM and .NET see one value.
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        /// <summary>
        /// Wrapper method.
        /// </summary>
        DialogResult ComTypes._UADataDialog.ShowDialog(IWin32Window? owner)
        {
            // Forwards to the base ShowDialog with the given owner.
            return base.ShowDialog(owner);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] ComTypes._UADataDialog.EndpointDescriptors
        {
            // COM sees a new object[] on each read, so writing to it does not change the dialog.
            // On set, nulls are rejected first, then Cast throws InvalidCastException for any
            // element that is not an endpoint descriptor.
            get { return EndpointDescriptors.Cast<object>().ToArray(); }
            set
            {
                Always.RequiresAllNotNull(value);
                EndpointDescriptors = value.Cast<UAEndpointDescriptor>().ToArray();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] ComTypes._UADataDialog.NodeDescriptors
        {
            // Same conversion as the endpoint array: a copied object[] on read, and a checked cast
            // of each element on write.
            get { return NodeDescriptors.Cast<object>().ToArray(); }
            set
            {
                Always.RequiresAllNotNull(value);
                NodeDescriptors = value.Cast<UANodeDescriptor>().ToArray();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] ComTypes._UADataDialog.NodeElements
        {
            // Read-only for COM, matching the private .NET setter.
            get { return NodeElements.Cast<object>().ToArray(); }
        }

        string ComTypes._UADataDialog.SizeFactorName
        {
            // Passes through to the base SizeFactorName.
            get { return base.SizeFactorName; }
            set { base.SizeFactorName = value; }
        }

        #endregion

        #region Implementation of ISupportInitialize

        public void BeginInit()
        {
            // Resets before designer-serialized values are applied, so properties not written by
            // the designer keep their defaults.
            Reset();
        }

        /// <summary>
        /// Empty, since BeginInit has already reset the state.
        /// </summary>
        public void EndInit()
        {
            // Nothing to do here.
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// One form instance is reused on every run, which is why SetupForm reconfigures it each
        /// time. NonSerialized keeps it out of serialization of the Serializable dialog.
        /// </summary>
        [NonSerialized] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        [CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.ComponentModel.IContainer components;
        #endregion

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components is not null)
                    components.Dispose();
            }
            // The base cleanup runs in both cases, after the dialog's own components.
            base.Dispose(disposing);
        }

        #endregion
    }
}
