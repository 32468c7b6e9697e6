using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Network.Management;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Forms.Browsing.Internal;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    #region Type UAHostAndEndpointDialog

    /// <summary>
    ///  Represents a common dialog box that allows the user to select a host and an endpoint.
    /// </summary>
    /// <seealso cref="UAHostAndEndpointDialogDocumentation#Overview">class UAHostAndEndpointDialog (overview)</seealso>

    [
        Description("Displays a dialog box from which the user can select a host (computer) and an endpoint of an OPC-UA server residing on it."),
            #region Class attributes
            DisplayName("OPC-UA Host And Endpoint Dialog"),
            ComVisible(true),
            CLSCompliant(true),
            // [ComDefaultInterface] must refer to dual interface (not dispatch-only one) to make #enum work within VBScript
            ComDefaultInterface(typeof(ComTypes._UAHostAndEndpointDialog)),
            Guid("0612DEF8-C143-45F4-A58F-C9C6A2B4AAA6"),
            ClassInterface(ClassInterfaceType.None),
            Serializable,
            Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
            ToolboxBitmap(typeof(UAHostAndEndpointDialog)),
            GeneratedTestCategory("OpcUA"),
            Designable,
            TypeConverter(typeof(ExpandableObjectConverter)),
            #endregion
    ]
    public sealed class UAHostAndEndpointDialog : UADialog, ComTypes._UAHostAndEndpointDialog
    {
        #region Public constructors

        /// <summary>
        ///  Initializes a new instance of the <see cref="UAHostAndEndpointDialog" /> class.
        /// </summary>
        /// <remarks>
        ///  <para>
        ///   When the instance is activated through COM, the licensing context is marked accordingly.
        ///  </para>
        /// </remarks>
        public UAHostAndEndpointDialog()
        {
            // A COM activation is recorded by tagging the licensing context with the COM interface
            // type. RunDialog looks for this tag to decide whether the separate COM interface
            // license must also be validated.
            if (BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._UAHostAndEndpointDialog));

            // Construct also sets ManualNodes to its default and resets the inputs and outputs, so
            // both constructors start from the same state.
            Construct();
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="UAHostAndEndpointDialog" /> class,
        ///  using the provided <paramref name="container" />.
        /// </summary>
        /// <param name="container">
        ///  The container to put this component to.
        /// </param>
        /// <remarks>
        ///  <para>
        ///   Instances of components are normally created by the Visual Studio.NET
        ///   designer and similar tools. The instance created by this constructor is
        ///   suitable for use as a designer component, e.g. to be dragged to a Form
        ///   in Visual Studio.NET designer.
        ///  </para>
        /// </remarks>
        /// <seealso cref="EasyUAClient" />
        public UAHostAndEndpointDialog([NotNull] IContainer container)
        {
            // This is checked before Construct, so a null container throws before any component is
            // built.
            Always.RequiresNotNull(container, nameof(container));

            Construct();
            // The component is added to the container only after Construct, so the container
            // always receives a fully initialized component.
            container.Add(this);
        }

        #endregion

        #region Public properties

        // === Mode ===

        /// <summary>
        ///  Gets or sets the value of the <see cref="Caption" /> property.
        /// </summary>
        [
            DefaultValue(""),
            Description("The text to display in the title bar of the dialog."),
            DisplayName("Caption"),
            InvalidValue(null, typeof(ArgumentNullException))
        ]
        [NotNull]
        public string Caption { get { return _caption; } set { _caption = value.PassThroughNonNull(nameof(value)); } }

        /// <summary>
        ///  Determines whether the user will be allowed to add computers and OPC servers manually.
        /// </summary>
        [
            Category("Mode"), DefaultValue(true),
            Description("Determines whether the user will be allowed to add computers and OPC servers manually."),
            DisplayName("Manual Nodes")
        ]
        public bool ManualNodes { [Pure] get; set; }

        /// <summary>
        /// This must match the DefaultValue(true) on ManualNodes. The designer compares against
        /// that attribute to decide whether to serialize or reset the property.
        /// </summary>
        public const bool DefaultManualNodes = true;

        // === Inputs/Outputs ===

        /// <summary>
        ///  Gets or sets the value of the <see cref="EndpointDescriptor" /> property.
        /// </summary>
        /// <remarks>
        ///  When the dialog box is closed with OK, the selected host
        ///  and server is available in <paramref name="value" />.
        ///  The <see cref="UAEndpointDescriptorBuilder.ClientType" /> and <see cref="UAEndpointDescriptorBuilder.Host" /> subproperties of it
        ///  are set ("callback properties") to represent the selected host and client type,
        ///  in the correct formats.
        /// </remarks>
        [
            Category("Inputs/Outputs"), DefaultValue(typeof(UAEndpointDescriptor), ""),
            Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string)."),
            DisplayName("Endpoint Descriptor")
        ]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAEndpointDescriptor EndpointDescriptor { [Pure] get { return _endpointDescriptor; } set { value.RequiresNotNull(nameof(value)); _endpointDescriptor = value; } }

        // === Outputs ===

        /// <summary>
        ///  Gets or sets the value of the <see cref="HostElement" /> property.
        /// </summary>
        /// <remarks>
        ///  When the dialog box is closed with OK, the selected host
        ///  is available in <paramref name="value" />.
        /// </remarks>
        [
            Category("Outputs"), DefaultValue(null),
            Description("Information about the host (computer) selected in the dialog box."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            DisplayName("Host Element")
        ]
        public HostElement HostElement { [Pure] get { return _hostElement; } private set { _hostElement = value; } }

        /// <summary>
        ///  Gets or sets the value of the <see cref="DiscoveryElement" /> property.
        /// </summary>
        /// <remarks>
        ///  When the dialog box is closed with OK, the information about the selected OPC server
        ///  is available in <paramref name="value" />.
        /// </remarks>
        [
            Category("Outputs"), DefaultValue(null),
            Description("Information about the OPC-UA application (server) selected in the dialog box."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            DisplayName("Discovery Element")
        ]
        public UADiscoveryElement DiscoveryElement { [Pure] get { return _discoveryElement; } private set { _discoveryElement = value; } }

        #endregion

        #region Public members

        /// <summary>
        /// This restores a new, empty endpoint descriptor and clears both outputs. ManualNodes and
        /// Caption keep their values.
        /// </summary>
        public override void Reset()
        {
            ResetArguments();
        }

        #endregion

        #region Private and protected members

        private void Construct()
        {
            // Call designer-generated code
            InitializeComponent();

            // Initializations
            ManualNodes = DefaultManualNodes;

            ResetArguments();
        }

        /// <summary>
        /// The options are rebuilt on every RunDialog, so a change to ManualNodes made after
        /// construction shows up in the add and delete buttons.
        /// </summary>
        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            return new BrowseNodesControlOptions
            {
                ShowTreeWithBranches = true,
                ShowTreeWithLeaves = true,
                ShowUpButton = false,
                ListAllowViewDetails = true,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = false,  // Only single node can be obtained
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ShowNumberOfChildrenInNodesTree = false,  // Just to limit the number of concurrent UA connections
                ShowStatusInformation = true,
                ShowAddNewLeaves = ManualNodes,
                ShowAddNewBranches = ManualNodes,
                ShowDeleteButton = ManualNodes,
                UpdateNodeInformationFromNodesTree = true,
                UpdateNodeInformationFromNodesList = true,
                FormInformationBoxHeight = BrowseNodesControlOptions.DefaultLineHeight + 3,
                NodeInformationBoxHeight = 8 * BrowseNodesControlOptions.DefaultLineHeight + 3,
            };
        }

        /// <summary>
        /// Hosts and network domains are browsed by the host browseable, with UAHostBrowseNode
        /// entries wrapped so they can be expanded. A host, its endpoints and local application
        /// nodes are then browsed through the given client. The composite matches only from the
        /// root node type downward.
        /// </summary>
        [NotNull]
        private IBrowseable CreateBrowseable([NotNull] IEasyUAClient easyUAClient)
        {
            var optionsBrowseType = UAEndpointBrowseType.DiscoveryEndpoints;

            var uaHostBrowseable = new UAHostBrowseable(NetworkManagementClient.SharedInstance, ManualNodes, optionsBrowseType);

            var leavesHostBrowseable = uaHostBrowseable.LeavesToBranches(new HashSet<Type>() { typeof(UAHostBrowseNode) }, false, true);
            // The lambda returns the same client that RunDialog passes to
            // UAEndpointNodePresentation, so browsing and presentation share one client instance.
            var uaLocalEndpointBrowseable = new UALocalEndpointBrowseable(() => easyUAClient);

            return new CompositeBrowseable()
                .Associate(typeof(RootBrowseNode), leavesHostBrowseable)
                .Associate(typeof(NetworkDomainBrowseNode), leavesHostBrowseable)
                .Associate(typeof(UAHostBrowseNode), uaLocalEndpointBrowseable)
                .Associate(typeof(IUAEndpointBrowseNode), uaLocalEndpointBrowseable)
                .Associate(typeof(UALocalApplicationBrowseNode), uaLocalEndpointBrowseable)
                    .TypeMatch(new HashSet<Type>() { typeof(RootBrowseNode) });
        }

        /// <summary>
        /// EndpointDescriptor gets a new instance instead of null because its setter rejects null.
        /// </summary>
        private void ResetArguments()
        {
            EndpointDescriptor = new UAEndpointDescriptor();
            HostElement = null;
            DiscoveryElement = null;
        }

        #region Runtime

        /// <summary>
        /// This returns false when either license check fails or the user does not confirm with OK.
        /// The outputs are written only after OK, so after a cancel they keep their previous
        /// values.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            var ownerWin32Window = Win32Window.FromIntPtr(hwndOwner);

            // Does user have appropriate license?
            if (!CommonUtilities.PerformLicensedAction(ownerWin32Window,
                () => EasyOpc.Forms.Implementation.Globals.LicensingForBrowsingDialogs.ValidateLicense(
                    this, ((ILicensingContextHolder)this).Context)))
                return false;

            // The constructor records a COM activation in the licensing context. Only in that case
            // is the extra "ComInterface" license option required.
            bool isComServer = ((ILicensingContextHolder) this).Context.ContextTypes.Contains(typeof(ComTypes._UAHostAndEndpointDialog));
            if (isComServer)
            {
                if (!CommonUtilities.PerformLicensedAction(ownerWin32Window,
                    () => Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface",
                        "License for COM interface is not granted. Obtain and install proper license to resolve this error.",
                        "BriviNex.{137845CC}")))
                    return false;
            }

            // The client is obtained from the client selector, behind the licence checks above.
            return RunDialog(hwndOwner, ObtainClient());
        }

        /// <summary>
        /// Shows the dialog that browses with the given OPC UA client, and takes over the choice.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyUAClient client)
        {
            // Set up the form
            {
                // The initial path is the root, then the host, then optionally the endpoint, so
                // the dialog reopens at the previous choice. When EndpointDescriptor.Host is null,
                // the host defaults to "localhost".
                var rootNode = new RootBrowseNode();
                var controlPath = new List<object>
                {
                    rootNode,
                    new UAHostBrowseNode((EndpointDescriptor.Host == null) ? "localhost" : EndpointDescriptor.Host)
                };

                // An empty URL, one whose scheme is "void", or the null descriptor (the bare default
                // scheme, "opc.tcp:") adds no endpoint node, so the path then stops at the host.
                if (!EndpointDescriptor.UrlString.IsEmpty() && !UriUtilities.SchemesEqual(EndpointDescriptor.Scheme, "void") &&
                    !EndpointDescriptor.IsNull)
                    controlPath.Add(new UAEndpointBrowseNode(EndpointDescriptor));

                // On a refresh, Windows picks the position and the size is 640x528 scaled by
                // SizeFactor; for example, a factor of 1.5 gives 960x792. Otherwise the form keeps
                // its earlier position and size.
                _form.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
                if (AppearanceNeedsRefresh)
                    _form.Size = new Size(640, 528).Multiply(SizeFactor);
                // The minimum size is not scaled by SizeFactor.
                _form.MinimumSize = new Size(445, 375);

                _form.Browseable = CreateBrowseable(client);

                _form.MultiSelect = false;
                // Only endpoint nodes can be selected, and MultiSelect is off. The result handling
                // after OK relies on this: it expects exactly one selected path ending in a
                // UAEndpointBrowseNode.
                _form.SelectableFilter = (obj) => obj is UAEndpointBrowseNode;
                _form.CurrentPath = controlPath;
                _form.MinimumLevel = 1;
                _form.NodePresentation = new CompositeNodePresentation
                {
                    new RootNodePresentation(Resources.network_transmit_receive, "Hosts"),
                    new NetworkDomainNodePresentation(),
                    new UAHostNodePresentation(),
                    new UAEndpointNodePresentation(() => client),
                    new UALocalApplicationNodePresentation(),
                };
                // The selection is cleared before showing, so nothing selected in an earlier run
                // carries over.
                _form.SelectedNodePaths = Array.Empty<IEnumerable<object>>();
                _form.BrowsePresentation = new UAHostAndEndpointBrowsePresentation { Title = Caption };
                _form.Options = CreateControlOptions();
            }

            if (_form.ShowDialog(hwndOwner) != System.Windows.Forms.DialogResult.OK)
                return false;

            {
                // The single selected path is reversed so that element 0 is the chosen endpoint
                // node and the rest are its ancestors. The loop keeps the last HostBrowseNode it
                // meets, which is the one nearest the root.
                object[] selectedPath = _form.SelectedNodePaths.NonNullSingle().Reverse().ToArray();
                var selectedDiscoveryNode = (UAEndpointBrowseNode) selectedPath[0];
                HostBrowseNode selectedHostNode = null;
                for (int i = 1; i < selectedPath.Length; i++)
                {
                    if (selectedPath[i] is HostBrowseNode node)
                        selectedHostNode = node;
                }

                // The outputs are assigned only here, after the user confirms with OK.
                HostElement = selectedHostNode.HostElement;
                DiscoveryElement = selectedDiscoveryNode.DiscoveryElement;
                EndpointDescriptor = selectedDiscoveryNode.EndpointDescriptor;
            }

            return true;
        }

        #endregion

        #region Design-by-Contract

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Standard use

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer-generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #endregion

        private HostElement _hostElement;
        private UADiscoveryElement _discoveryElement;
        [NotNull] private UAEndpointDescriptor _endpointDescriptor;

        [NonSerialized]
        [NotNull] private readonly BrowseNodesForm _form = new BrowseNodesForm();
        [NotNull] private string _caption = "";

        [CanBeNull]
        private System.ComponentModel.IContainer components;  // Event and component recoverer

        #endregion

        #region COM support

        string ComTypes._UAHostAndEndpointDialog.DisplayString => ToString();

        DialogResult ComTypes._UAHostAndEndpointDialog.ShowDialog(IWin32Window owner) => ShowDialog(owner);

        /// <summary>
        /// A COM caller may pass null, which is mapped to an empty string because the Caption
        /// setter rejects null.
        /// </summary>
        string ComTypes._UAHostAndEndpointDialog.Caption { get => Caption; set => Caption = value ?? ""; }

        Type ComTypes._UAHostAndEndpointDialog.GetType() => GetType();

        object ComTypes._UAHostAndEndpointDialog.Tag { get => Tag; set => Tag = value; }

        string ComTypes._UAHostAndEndpointDialog.SizeFactorName { get => base.SizeFactorName; set => base.SizeFactorName = value; }

        #endregion
    }

    #endregion
}
