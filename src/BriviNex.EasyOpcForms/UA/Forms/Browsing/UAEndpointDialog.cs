using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.UA.Forms.Browsing.Internal;
using BriviNex.EasyOpc.UA.Internal;
using FormsGlobals = BriviNex.EasyOpc.Forms.Implementation.Globals;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    ///   Displays a dialog box from which the user can select an OPC-UA server endpoint.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAEndpointDialog))]
    [ComVisible(true)]
    [Description("Displays a dialog box from which the user can select an OPC-UA server endpoint.")]
    [ToolboxBitmap(typeof(UAEndpointDialog))]
    [Designable]
    [DisplayName("OPC-UA Endpoint Dialog")]
    [GeneratedTestCategory("OpcUA")]
    [Guid("E4858B41-DFE7-4A53-A875-3F0865FC23F4")]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAEndpointDialog : UADialog, _UAEndpointDialog
    {
        /// <summary>
        ///   Default value for the <see cref="DiscoveryHost"/> property.
        /// </summary>
        public const string DefaultDiscoveryHost = "localhost";

        /// <summary>
        ///   Information about the OPC-UA application (usually a server) selected in the dialog box.
        /// </summary>
        /// <value>
        ///   The OPC-UA application (usually a server) selected in the dialog box,
        ///   or <c>null</c> if no server is selected.
        /// </value>
        [Category("Outputs")]
        [Description("Information about the OPC-UA application (usually a server) selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Discovery Element")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        public UADiscoveryElement DiscoveryElement { [Pure] get; private set; }

        /// <summary>
        /// Created once per dialog and reused by every RunDialog call. It is not serialized with
        /// the dialog.
        /// </summary>
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        ///   Component designer variable.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IContainer components;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryHost;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _endpointDescriptor;

        /// <summary>
        ///   Constructor.
        /// </summary>
        public UAEndpointDialog()
        {
            // COM activation can only be detected here. Marking the licensing context with
            // _UAEndpointDialog makes CheckLicense also require the COM interface licence option.
            // The container constructor does not mark the context.
            if (Globals.ActivatedByCom(1)) // This is the earliest place where "ActivatedByCom" can be detected.
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_UAEndpointDialog));

            Construct();
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="container">
        ///   <see cref="IContainer"/> to which the component will be added.
        /// </param>
        public UAEndpointDialog([NotNull] IContainer container)
        {
            // Construct runs before container.Add, so the component is fully initialized when the
            // container receives it.
            Always.RequiresNotNull(container);

            Construct();
            container.Add(this);
        }

        /// <summary>
        ///   The name of the machine that runs the discovery server that will be used
        ///   for discovery tasks.
        /// </summary>
        /// <remarks>
        ///   <para><b>Localhost.</b> This is the default value. The machine referred by the string
        ///   <c>"localhost"</c> (and some others proximate
        ///   in meaning, such as IP address <c>"127.0.0.1"</c>) is the local computer.</para>
        /// </remarks>
        [Category("Inputs")]
        [DefaultValue(DefaultDiscoveryHost)]
        [Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")]
        [DisplayName("Discovery Host")]
        [Editor("BriviNex.BaseLib.Forms.Design.ComputerNameEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DiscoveryHost
        {
            [Pure]
            get => _discoveryHost;
            set
            {
                // Null is rejected; InvalidValue records ArgumentNullException as the expected
                // result.
                Always.RequiresNotNull(value);
                _discoveryHost = value;
            }
        }

        /// <summary>
        ///   Data defining a connection to the OPC-UA server (mainly, its URL string).
        /// </summary>
        /// <value>
        ///   This property contains data defining a connection to the OPC-UA server
        ///   (mainly, its URL string).
        /// </value>
        [Category("Inputs/Outputs")]
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Endpoint Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAEndpointDescriptor EndpointDescriptor
        {
            [Pure]
            get => _endpointDescriptor;
            set
            {
                Always.RequiresNotNull(value);
                _endpointDescriptor = value;
            }
        }

        /// <summary>
        ///   Resets the dialog settings to default values.
        /// </summary>
        public override void Reset()
        {
            // Resets only the arguments of this dialog; ClientSelector keeps its value.
            ResetArguments();
        }

        #region ComTypes._UAEndpointDialog Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEndpointDialog.DisplayString => ToString();

        DialogResult _UAEndpointDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEndpointDialog.DiscoveryHost
        {
            get => DiscoveryHost;
            // A null from COM becomes an empty string, so COM callers never hit the null check of
            // DiscoveryHost.
            set => DiscoveryHost = value ?? "";
        }

        Type _UAEndpointDialog.GetType()
        {
            return GetType();
        }

        object _UAEndpointDialog.Tag
        {
            get => Tag;
            set => Tag = value;
        }

        string _UAEndpointDialog.SizeFactorName
        {
            get => SizeFactorName;
            set => SizeFactorName = value;
        }

        #endregion ComTypes._UAEndpointDialog Members

        #region CommonDialog Members

        /// <summary>
        ///   When overridden in a derived class, specifies a common dialog box.
        /// </summary>
        /// <param name="hwndOwner">
        ///   Any object that implements <see cref="IWin32Window"/> that represents the top-level
        ///   window that will own the modal dialog box.
        /// </param>
        /// <returns>
        ///   <c>True</c> if the dialog box was successfully run; otherwise, <c>false</c>.
        /// </returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Licensing is checked before any UI or client is created. Returning false makes
            // ShowDialog report Cancel.
            if (!CheckLicense(Win32Window.FromIntPtr(hwndOwner)))
                return false;

            // The client is obtained from the client selector, behind the licence checks above.
            return RunDialog(hwndOwner, ObtainClient());
        }

        /// <summary>
        /// Shows the dialog that browses with the given OPC UA client, and takes over the choice.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyUAClient client)
        {
            // The form opens at the discovery host, and also at the previously chosen endpoint
            // when the descriptor is not null, so a reopened dialog shows the last selection.
            var path = new List<object> { new UAHostBrowseNode(DiscoveryHost) };
            if (!EndpointDescriptor.IsNull)
                path.Add(new UAEndpointBrowseNode(EndpointDescriptor));
            // The browse form is reused across runs. When the appearance needs a refresh, it gets
            // the Windows default location and a base size scaled by SizeFactor; for example, a
            // factor of 1.5 gives 960 x 672. Otherwise its previous position and size are kept.
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
            {
                int baseWidth = 640;
                int baseHeight = 448;
                _browseNodesForm.Size = new Size(baseWidth, baseHeight).Multiply(SizeFactor);
            }
            // The minimum size applies on every run, whatever the size factor.
            _browseNodesForm.MinimumSize = new Size(305, 375);

            // One client per run. The lambdas capture it, so browsing and endpoint presentation
            // share the same client.
            var browseable = new UALocalEndpointBrowseable(() => client)
                .TypeMatch(new HashSet<Type> { typeof(UAHostBrowseNode) });

            _browseNodesForm.Browseable = browseable;
            _browseNodesForm.MultiSelect = false;
            _browseNodesForm.CurrentPath = path;
            _browseNodesForm.MinimumLevel = 1;
            _browseNodesForm.NodePresentation = new CompositeNodePresentation
                {
                    new UAHostNodePresentation(),
                    new UAEndpointNodePresentation(() => client),
                    new UALocalApplicationNodePresentation(),
                };
            // Clears any selection left from an earlier run, so only what the user picks now is
            // read back.
            _browseNodesForm.SelectedNodePaths = Array.Empty<IEnumerable<object>>();
            _browseNodesForm.BrowsePresentation = new UAEndpointBrowsePresentation { DiscoveryHost = DiscoveryHost };
            _browseNodesForm.Options = CreateControlOptions();
            // On anything but OK, DiscoveryElement and EndpointDescriptor keep their earlier
            // values.
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;
            // MultiSelect is off, so a single path is expected. Its last node must be an endpoint
            // node, or the cast throws InvalidCastException.
            var discoveryElement = (UAEndpointBrowseNode)_browseNodesForm.SelectedNodePaths.NonNullSingle().NonNullLast();
            DiscoveryElement = discoveryElement.DiscoveryElement;
            EndpointDescriptor = discoveryElement.EndpointDescriptor;
            return true;
        }

        #endregion CommonDialog Members

        /// <summary>
        /// Two checks, in this order: the browsing-dialog licence always, then the COM interface
        /// option only when the context was marked at COM activation. Any failure is reported
        /// through PerformLicensedAction against owner and stops the dialog.
        /// </summary>
        private bool CheckLicense([CanBeNull] IWin32Window owner)
        {
            if (!CommonUtilities.PerformLicensedAction(owner, () => FormsGlobals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
                return false;

            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_UAEndpointDialog)))
            {
                if (!CommonUtilities.PerformLicensedAction(owner, () => EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.", "BriviNex.{24D27C15}")))
                    return false;
            }
            return true;
        }

        private void Construct()
        {
            InitializeComponent();
            ResetArguments();
        }

        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            // This dialog uses a fixed set of options: no navigation buttons or search box, and
            // images in both tree and list. Information box heights are whole lines plus 3 pixels.
            // With a line height of 13, the form box is 2*13+3 = 29 and the node box is 8*13+3 =
            // 107.
            var controlOptions = new BrowseNodesControlOptions
            {
                ShowBackwardButton = false,
                ShowForwardButton = false,
                ShowFormInformationBox = true,
                ShowTreeWithBranches = true,
                ShowTreeWithLeaves = true,
                ShowUpButton = false,
                ListAllowViewDetails = true,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = false,
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
                ShowStatusInformation = true,
                ShowListViewButton = true,
                ShowListViewViewMenuItemsInToolBar = false,
                ShowNumberOfChildrenInNodesTree = false,
                ShowSearchBox = false,
                TurnErrorsPaneOnOff = null,
                TurnNodeInformationPaneOnOff = null,
                UpdateNodeInformationFromNodesTree = true,
                UpdateNodeInformationFromNodesList = true,
                ToolBarVerticalHeight = 33,
                FormInformationBoxHeight = 2 * BrowseNodesControlOptions.DefaultLineHeight + 3,
                NodeInformationBoxHeight = 8 * BrowseNodesControlOptions.DefaultLineHeight + 3
            };
            return controlOptions;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Restores the defaults: localhost, an empty endpoint descriptor, and no selected
        /// discovery element.
        /// </summary>
        private void ResetArguments()
        {
            DiscoveryHost = DefaultDiscoveryHost;
            ResetEndpointDescriptor();
            DiscoveryElement = null;
        }

        private void ResetEndpointDescriptor()
        {
            EndpointDescriptor = new UAEndpointDescriptor();
        }

        /// <summary>
        /// Serialized only when it differs from a newly constructed descriptor, which is the value
        /// ResetEndpointDescriptor restores.
        /// </summary>
        private bool ShouldSerializeEndpointDescriptor()
        {
            return EndpointDescriptor != new UAEndpointDescriptor();
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify the contents of this method with
        ///   the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion Component Designer generated code
    }
} // namespace BriviNex.EasyOpc.UA.Forms.Browsing
