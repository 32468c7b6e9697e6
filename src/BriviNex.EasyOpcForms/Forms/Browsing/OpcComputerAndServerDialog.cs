using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Network.Management;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Forms;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.Forms.Browsing.Internal;
using BriviNex.EasyOpc.Forms.Implementation;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select a computer and an OPC server residing on it.
    /// </summary>
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    // Contract test(s)
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [GeneratedTestCategory("OpcClassic")]
    // Class attributes
    [ToolboxBitmap(typeof(OpcComputerAndServerDialog))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Displays a dialog box from which the user can select a computer and an OPC server residing on it.")]
    [Guid("D3D40A97-847B-4E86-84C3-1AE9DB949218")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_OpcComputerAndServerDialog))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public sealed partial class OpcComputerAndServerDialog
        : SizableCommonDialog, _OpcComputerAndServerDialog
    {
        #region Public constants

        /// <summary>
        /// The default value of the <see cref="ManualNodes"/> property.
        /// </summary>
        public const bool DefaultManualNodes = true;
        /// <summary>
        /// The default value of the <see cref="ServerFamilies"/> property.
        /// </summary>
        public const ServerFamilies DefaultServerFamilies = (ServerFamilies.OpcDataAccess | ServerFamilies.OpcAlarmsAndEvents);

        #endregion

        #region Construction and disposal

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcComputerAndServerDialog"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcComputerAndServerDialog()
        {
            // When the dialog is created from COM, the licensing context is tagged with the COM
            // interface type before Construct runs, so later licence checks can tell a COM client
            // from a .NET one.
            if (BriviNex.BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof (_OpcComputerAndServerDialog));
            }

            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcComputerAndServerDialog"/> class.
        /// </summary>
        /// <param name="container">A <see cref="IContainer"/> that represents the container for the dialog.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcComputerAndServerDialog([NotNull] IContainer container)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(container, "container");

            // Construct runs before container.Add, so the container only sees a fully initialized component.
            Construct();
            container.Add(this);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The selector of the OPC-A&amp;E client object that is used for the dialog operations.
        /// </summary>
        [Category("Mode")]
        [Description("The selector of the OPC-A&E client object that is used for the dialog operations.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public EasyAEClientSelector AEClientSelector
        {
            get { return aeClientSelector; }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                aeClientSelector = value;
            }
        }

        /// <summary>
        /// The selector of the OPC-DA client object that is used for the dialog operations.
        /// </summary>
        [Category("Mode")]
        [Description("The selector of the OPC-DA client object that is used for the dialog operations.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public EasyDAClientSelector DAClientSelector
        {
            get { return daClientSelector; }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                daClientSelector = value;
            }
        }

        /// <summary>
        /// Determines whether the user will be allowed to add computers
        /// and OPC servers manually.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultManualNodes)]
        [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
        public bool ManualNodes
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return manualNodes; }
            set
            {
                manualNodes = value;
            }
        }

        /// <summary>
        /// The server family or families.
        /// </summary>
        [Category("Inputs")]
        [DefaultValue(DefaultServerFamilies)]
        [Description("The server family or families.")]
        public ServerFamilies ServerFamilies
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return serverFamilies; }
            set { serverFamilies = value; }
        }

        /// <summary>
        /// Identifies the computer and the OPC server.
        /// </summary>
        [Category("Inputs/Outputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Identifies the computer and the OPC server.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return serverDescriptor; }
            set
            {
                serverDescriptor = value;
            }
        }

        /// <summary>
        /// Information about the computer selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue((string) null)]
        [Description("Information about the computer selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ComputerElement ComputerElement
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return computerElement; }
            private set { computerElement = value; }
        }

        /// <summary>
        /// Information about the OPC server selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue((string) null)]
        [Description("Information about the OPC server selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ServerElement ServerElement
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return serverElement; }
            private set { serverElement = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets the properties of a dialog to their default values.
        /// </summary>
        public override void Reset()
        {
            // Reset restores only the arguments; ManualNodes and ServerFamilies are not touched
            // here.
            ResetArguments();
        }

        #endregion

        #region _OpcComputerAndServerDialog properties

        /// <summary>
        /// <see cref="ComTypes._OpcComputerAndServerDialog.DisplayString"/>
        /// </summary>
        string _OpcComputerAndServerDialog.DisplayString
        {
            // COM clients cannot call the overridden ToString, so the display string exposes it as
            // a property.
            get { return ToString(); }
        }

        #endregion

        #region Private properties

        private bool ShowAnyComputer
        {
            // Showing arbitrary computers is tied to ManualNodes, so turning off manual entry also
            // hides that option.
            get { return ManualNodes; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Fully constructs the dialog.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();
            // ManualNodes
            ManualNodes = true;
            ServerFamilies = DefaultServerFamilies;
            ResetArguments();
        }

        /// <summary>
        /// Validates the licenses and displays the dialog, with the OPC clients obtained from the client selectors.
        /// </summary>
        /// <param name="hwndOwner">The window handle (HWND) that owns the dialog.</param>
        /// <returns>Whether the user has chosen a server.</returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            IWin32Window owner = Win32Window.FromIntPtr(hwndOwner);

            // The COM interface option is required only from instances activated by COM.
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_OpcComputerAndServerDialog)))
            {
                if (!CommonUtilities.PerformLicensedAction(owner, ValidateComInterfaceLicense))
                    return false;
            }

            if (!CommonUtilities.PerformLicensedAction(owner, ValidateBrowsingDialogsLicense))
                return false;

            LicensingContext licensingContext = this.GetLicensingContext();
            IEasyDAClient easyDAClient = EasyDAClientCoreProvider.Instance.ProvideObject(
                (DAClientSelector, licensingContext, DAForms.AliasProvider));
            IEasyAEClient easyAEClient = EasyAEClientCoreProvider.Instance.ProvideObject(
                (AEClientSelector, licensingContext, AEForms.AliasProvider));
            return RunDialog(hwndOwner, easyDAClient, easyAEClient);
        }

        /// <summary>
        /// Displays the dialog that browses with the given OPC clients, and takes over the chosen computer and server.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyDAClient easyDAClient, [NotNull] IEasyAEClient easyAEClient)
        {
            SetupForm(easyDAClient, easyAEClient);

            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;

            // The selectable filter admits server nodes only, and the dialog is single-select, so the one selected
            // path ends with the chosen server under its computer.
            var currentPath = _browseNodesForm.SelectedNodePaths.NonNullSingle().ToList();
            var serverBrowseNode = currentPath.OfType<IServerBrowseNode>().LastOrDefault();
            if (serverBrowseNode is null)
                return false;
            var computerBrowseNode = currentPath.OfType<ComputerBrowseNode>().LastOrDefault();

            ServerElement = serverBrowseNode.ServerElement;
            ServerDescriptor = new ServerDescriptor(serverBrowseNode.ServerDescriptor);
            ComputerElement = (computerBrowseNode is null) ? null : new ComputerElement(computerBrowseNode.MachineName);
            return true;
        }

        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
            return new BrowseNodesControlOptions
            {
                ShowTreeWithBranches = true,
                ShowListWithLeaves = true,
                ShowListWithBranches = false,
                ShowSelectedNodesList = false,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowNodeInformationBox = true,
                ShowAddNewLeaves = ManualNodes,
                ShowAddNewBranches = ManualNodes,
                ShowDeleteButton = ManualNodes,
                ShowStatusInformation = true,
                ShowNodePathInToolTip = true,
                ToolBarLocation = BrowseNodesToolBarLocation.LeftOnTree,
                ExpandFirstLevelAfterShowForm = true,
                UpdateNodeInformationFromNodesTree = true,
                UpdateNodeInformationFromNodesList = true,
                BranchLeafNodeAsLeafInNodesList = true
            };
        }

        [NotNull]
        private IBrowseable CreateBrowseable([NotNull] IEasyDAClient easyDAClient, [NotNull] IEasyAEClient easyAEClient)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(easyDAClient, "easyDAClient");
            ContractUtils.RequiresNotNull(easyAEClient, "easyAEClient");
            // Postcondition(s)
            ContractUtils.EnsuresNotNullResult<IBrowseable>();

            // Computers are listed under the root and under network domain nodes, and are entered for their servers.
            IBrowseable computerBrowseable = new OpcComputerBrowseable(NetworkManagementClient.SharedInstance);
            if (ShowAnyComputer)
                computerBrowseable = new AddAnyComputerBrowseable(computerBrowseable);
            computerBrowseable = computerBrowseable.LeavesToBranches(new List<Type> { typeof(ComputerBrowseNode) }, false, true);

            IBrowseable serverBrowseable = new ServerBrowseable(ServerFamilies, () => easyDAClient, () => easyAEClient);

            var compositeBrowseable = new CompositeBrowseable();
            compositeBrowseable.AddAssociation(typeof(RootBrowseNode), computerBrowseable);
            compositeBrowseable.AddAssociation(typeof(NetworkDomainBrowseNode), computerBrowseable);
            compositeBrowseable.AddAssociation(typeof(ComputerBrowseNode), serverBrowseable);
            return compositeBrowseable.TypeMatch(new HashSet<Type> { typeof(RootBrowseNode) });
        }

        [NotNull]
        private static INodePresentation CreateNodePresentation()
        {
            var compositeNodePresentation = new CompositeNodePresentation();
            compositeNodePresentation.Add(new RootNodePresentation(Resources.network_transmit_receive, Resource1.ComputersNodeName));
            compositeNodePresentation.Add(new ComputerNodePresentation());
            compositeNodePresentation.Add(new NetworkDomainNodePresentation());
            compositeNodePresentation.Add(new ServerNodePresentation());
            return new TypeEnhancedNodePresentation(compositeNodePresentation);
        }

        /// <summary>
        /// The path to the server given by <see cref="ServerDescriptor"/> (its computer, and the server when one is
        /// named), so the tree opens on it.
        /// </summary>
        [NotNull]
        private List<object> MakeCurrentPath()
        {
            var currentPath = new List<object> { new RootBrowseNode() };
            if (ServerDescriptor.IsNull)
                return currentPath;
            currentPath.Add(new OpcComputerBrowseNode(ServerDescriptor));
            currentPath.Add(new ServerBrowseNode(ServerDescriptor));
            return currentPath;
        }

        /// <summary>
        /// Only servers can be chosen.
        /// </summary>
        private static bool SelectableFilter([NotNull] object node)
        {
            return node is IServerBrowseNode;
        }

        /// <summary>Resets all arguments of the dialog to default.</summary>
        private void ResetArguments()
        {
            ServerDescriptor = new ServerDescriptor();
            ComputerElement = null;
            ServerElement = null;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browseNodesForm != null);
        }

        private void SetupForm([NotNull] IEasyDAClient easyDAClient, [NotNull] IEasyAEClient easyAEClient)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(easyDAClient, "easyDAClient");
            ContractUtils.RequiresNotNull(easyAEClient, "easyAEClient");

            // A fresh appearance lets Windows place the form; otherwise the position from an earlier run is kept.
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
                _browseNodesForm.Size = new Size(640, 480).Multiply(SizeFactor);
            _browseNodesForm.MinimumSize = new Size(400, 375);

            _browseNodesForm.Browseable = CreateBrowseable(easyDAClient, easyAEClient);
            _browseNodesForm.MultiSelect = false;
            _browseNodesForm.MinimumLevel = 1;
            _browseNodesForm.CurrentPath = MakeCurrentPath();
            _browseNodesForm.SelectedNodePaths = Enumerable.Empty<IEnumerable<object>>();
            _browseNodesForm.NodePresentation = CreateNodePresentation();
            _browseNodesForm.BrowsePresentation = new ComputerAndServerBrowsePresentation(ServerFamilies);
            _browseNodesForm.SelectableFilter = SelectableFilter;
            _browseNodesForm.Options = CreateControlOptions();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #endregion

        #region _OpcComputerAndServerDialog implementation

        /// <summary>
        /// Gets the <see cref="Type"/> of the current instance.<br/>
        /// <see cref="ComTypes._OpcComputerAndServerDialog.GetType"/>
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "type",
            Justification = "Required by COM interface.")]
        Type _OpcComputerAndServerDialog.GetType()
        {
            // Explicit interface implementation gives COM a callable GetType; inside it, GetType
            // resolves to Object.GetType, so the call does not recurse.
            return GetType();
        }

        /// <summary>
        /// <see cref="ComTypes._OpcComputerAndServerDialog.Tag"/>
        /// </summary>
        object _OpcComputerAndServerDialog.Tag
        {
            // The casts to CommonDialog route the call to the base implementation instead of back
            // into this explicit interface member.
            get { return ((CommonDialog)this).Tag; }
            set { ((CommonDialog)this).Tag = value; }
        }

        /// <summary>
        /// <see cref="ComTypes._OpcComputerAndServerDialog.ShowDialog(IWin32Window)"/>
        /// </summary>
        /// <param name="owner">The top-level window that will own the dialog box.</param>
        DialogResult _OpcComputerAndServerDialog.ShowDialog(IWin32Window owner)
        {
            // The owner window is passed straight to the base CommonDialog, which shows the dialog
            // modally.
            return ((CommonDialog)this).ShowDialog(owner);
        }

        /// <summary>
        /// <see cref="ComTypes._OpcComputerAndServerDialog.SizeFactorName"/>
        /// </summary>
        string _OpcComputerAndServerDialog.SizeFactorName
        {
            // base is used so the call goes to SizableCommonDialog's member and not back into this
            // explicit implementation.
            get { return base.SizeFactorName; }
            set { base.SizeFactorName = value; }
        }

        #endregion

        #region COM interface support

        private void ValidateComInterfaceLicense()
        {
            // The error text is shown to users when the "ComInterface" licence option is not
            // granted.
            Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.", "BriviNex.{6E1D3B7A}");
        }

        private void ValidateBrowsingDialogsLicense()
        {
            // Validation uses the licensing context, which the constructor tags with the COM
            // interface type when the dialog is activated from COM.
            BriviNex.EasyOpc.Forms.Implementation.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context);
        }

        #endregion

        #region Private variables

        [NotNull]
        private EasyAEClientSelector aeClientSelector = EasyAEClientSelector.Default;
        [NotNull]
        private EasyDAClientSelector daClientSelector = EasyDAClientSelector.Default;
        private bool manualNodes;

        private ServerFamilies serverFamilies;

        private ServerDescriptor serverDescriptor;

        private ComputerElement computerElement;

        private ServerElement serverElement;

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #endregion
    }
}
