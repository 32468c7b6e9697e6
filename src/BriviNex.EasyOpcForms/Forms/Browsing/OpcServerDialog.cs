/*
 * A common dialog that lets the user pick one OPC Classic server on a computer, using a browse
 * form that is created once and reconfigured on every run. Location, ServerClass, ServerProgram
 * and UrlString all read and write one private ServerDescriptor, and ResetArguments replaces that
 * descriptor with a fresh default one. The public RunDialog override first checks the license,
 * then obtains DA and AE client objects from their providers using the two selectors. It then
 * calls the internal RunDialog, which starts the browse path at the computer node and adds a
 * server node when the descriptor names a server. On OK, the selected server's element and URL are
 * stored back. The COM interface members map null strings to empty strings before they reach the
 * null-rejecting properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.DataAccess.Forms;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Forms.Browsing.Internal;
using BriviNex.EasyOpc.Forms.Implementation;
using BriviNex.EasyOpc.Internal;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.Forms.Browsing
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Displays a dialog box from which the user can select an OPC "Classic" server.
    /// </summary>
    /// <remarks>
    /// <para><b>Breaking:</b> The default location has changed. See <see cref="Location"/> property.</para>
    /// </remarks>
    /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Class/*' />
    /// <example><include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Examples/Example[@name="Server"]/Code' /></example>
    [Designable]
    [Description("Displays a dialog box from which the user can select an OPC \"Classic\" server.")]
    [ToolboxBitmap(typeof(OpcServerDialog))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_OpcServerDialog))]
    [ComVisible(true)]
    [Guid("DF678162-A326-4BDF-9427-914A44C51FD2")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    // 'OpcServerDialog' is 'ComVisible(true)', but derives from 'SizableCommonDialog' which is not 'ComVisible(true)'. (CA1405)
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class OpcServerDialog : SizableCommonDialog, _OpcServerDialog
    {
        #region Private Fields

        /// <summary>
        /// One instance serves every call to RunDialog; all its inputs are assigned again on each
        /// run, while its size and position carry over between runs.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #endregion

        #region Public Constants

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Fields/Field[@name="DefaultLocation"]/*' />
        public const string DefaultLocation = "";

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Fields/Field[@name="DefaultServerClass"]/*' />
        public const string DefaultServerClass = "";

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Fields/Field[@name="DefaultServerFamilies"]/*' />
        public const ServerFamilies DefaultServerFamilies = ServerFamilies.OpcDataAccess | ServerFamilies.OpcAlarmsAndEvents;

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Fields/Field[@name="DefaultTechnologies"]/*' />
        public const OpcTechnologies DefaultTechnologies = OpcTechnologies.Da | OpcTechnologies.OpcAlarmsAndEvents;

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Fields/Field[@name="DefaultUrlString"]/*' />
        public const string DefaultUrlString = "opcda:";

        #endregion

        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose(bool) when it is non-null.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Both selectors start at their Default instances and their setters reject null, so
        /// RunDialog always has a selector to pass to the client providers.
        /// </summary>
        [NotNull]
        private EasyAEClientSelector _aeClientSelector = EasyAEClientSelector.Default;
        [NotNull]
        private EasyDAClientSelector _daClientSelector = EasyDAClientSelector.Default;

        #region Constructors and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcServerDialog()
        {
            // Sets defaults and a fresh ServerDescriptor before any property can be read.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">The container where this component will be added.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcServerDialog([NotNull] IContainer container)
        {
            // Fails before anything is built, so a null container leaves no half-constructed
            // component behind.
            ContractUtils.RequiresNotNull(container, nameof(container));

            // Construct runs before container.Add, so the container only sees a fully initialized component.
            Construct();
            container.Add(this);
        }

        #endregion

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Properties/Property[@name="ServerFamilies"]/*' />
        [Category("Inputs")]
        [Description("The server family or families.")]
        [DefaultValue(DefaultServerFamilies)]
        public ServerFamilies ServerFamilies { get; set; }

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
            get { return _aeClientSelector; }
            set
            {
                // Null is rejected, so the field keeps its previous selector when the argument is
                // invalid.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _aeClientSelector = value;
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
            get { return _daClientSelector; }
            set
            {
                // Null is rejected here as well, keeping the DA selector usable by RunDialog.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _daClientSelector = value;
            }
        }

        /// <summary>
        /// Each read builds a new descriptor, so ResetArguments never shares one default instance
        /// between dialogs or between resets. With the constants above, it has an empty location,
        /// an empty server class and the URL "opcda:".
        /// </summary>
        [NotNull]
        private static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return new ServerDescriptor(DefaultLocation, DefaultServerClass) { UrlString = DefaultUrlString };
            }
        }

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Properties/Property[@name="Location"]/*' />
        [Category("Inputs")]
        [Description("The name of computer that is to be browsed for OPC servers.")]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DefaultLocation)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Location
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Location is kept in the descriptor itself, so setting Location and then
                // ServerClass edits one object, which RunDialog then reads.
                return ((ObjectDescriptor)ServerDescriptor).Location;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                ((ObjectDescriptor)ServerDescriptor).Location = value;
            }
        }

        /// <summary>
        /// The ProgID or {CLSID} of the OPC server.
        /// </summary>
        /// <value>A ProgID or {CLSID} string</value>
        /// <remarks>
        /// <para>On input, the browsing dialog will be positioned inside of the specified
        /// server's namespace.</para>
        /// <para><b>Breaking:</b> The name of this property has changed from <c>Server</c> to <c>ServerClass</c>.</para>
        /// </remarks>
        [Category("Inputs/Outputs")]
        [Description("Contains ProgID or {CLSID} of the OPC server.")]
        [Editor("BriviNex.EasyOpc.Design.ServerClassEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DefaultServerClass)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ServerClass
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Reads the same descriptor that RunDialog uses to decide whether the browse path
                // starts at a server node.
                return ServerDescriptor.ServerClass;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                ServerDescriptor.ServerClass = value;
            }
        }

        /// <summary>
        /// Contains the ProgID or {CLSID} of the OPC server (the server program of its descriptor).
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Contains ProgID or {CLSID} of the OPC server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DefaultServerClass)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ServerProgram
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Shares the descriptor with ServerClass and UrlString; nothing here copies it
                // into other fields.
                return ServerDescriptor.ServerProgram;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                ServerDescriptor.ServerProgram = value;
            }
        }

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Properties/Property[@name="UriString"]/*' />
        [Category("Inputs/Outputs")]
        [Description("A URL string of the resource.")]
        [DefaultValue(DefaultUrlString)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // After an OK in RunDialog, this returns the URL of the server the user chose.
                return ServerDescriptor.UrlString;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                ServerDescriptor.UrlString = value;
            }
        }

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Properties/Property[@name="ServerElement"]/*' />
        [Category("Outputs")]
        [Description("Information about the OPC server selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        public ServerElement ServerElement { get; private set; }

        /// <include file='Include/OpcServerDialog.xml' path='OpcServerDialog/Documentation/Properties/Property[@name="Technologies"]/*' />
        [Category("Inputs")]
        [Description("The OPC technology or technologies.")]
        [DefaultValue(DefaultTechnologies)]
        public OpcTechnologies Technologies { get; set; }

        /// <summary>
        /// Only the descriptor and ServerElement are reset; ServerFamilies, Technologies and both
        /// client selectors keep their current values.
        /// </summary>
        public override void Reset()
        {
            ResetArguments();
        }

        #region Implementation of _OpcServerDialog

        string _OpcServerDialog.DisplayString
        {
            get { return this.ToString(); }
        }

        string _OpcServerDialog.Location
        {
            get { return Location; }
            // COM callers may pass null, which the .NET setter would reject; it is stored as an
            // empty string instead.
            set { Location = value ?? ""; }
        }

        string _OpcServerDialog.ServerClass
        {
            get { return ServerClass; }
            // The same null-to-empty mapping as Location, for the server class.
            set { ServerClass = value ?? ""; }
        }

        string _OpcServerDialog.UrlString
        {
            get { return UrlString; }
            // A null URL from COM becomes an empty string. An empty URL differs from the default
            // "opcda:", so it does not count as the dialog's own default in RunDialog.
            set { UrlString = value ?? ""; }
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // The license check runs first; if it fails, false is returned without creating
            // clients or showing any form.
            var dialogOpened = CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner),
                            () => Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)
                            );
            if (!dialogOpened)
            {
                return false;
            }

            // The same licensing context goes to both providers, each together with its selector
            // and its alias provider.
            LicensingContext licensingContext = this.GetLicensingContext();
            IEasyDAClient easyDAClient = EasyDAClientCoreProvider.Instance.ProvideObject(
                (DAClientSelector, licensingContext, DAForms.AliasProvider));
            IEasyAEClient easyAEClient = EasyAEClientCoreProvider.Instance.ProvideObject(
                (AEClientSelector, licensingContext, AEForms.AliasProvider));
            // The overload below is internal, so callers can supply their own client objects
            // instead of provided ones.
            return RunDialog(hwndOwner, easyDAClient, easyAEClient);
        }

        /// <summary>
        /// Displays the dialog that browses the servers of <see cref="Location"/> with the given OPC clients, and takes
        /// over the chosen server.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyDAClient easyDAClient, [NotNull] IEasyAEClient easyAEClient)
        {

            // Input args
            // Current path with computer
            var currentPath = new List<object> { new OpcComputerBrowseNode(Location, Technologies) };
            // If we have a topmost node, add it too - the tree view will jump to that node
            // The dialog's own default URL ("opcda:", a scheme with no server) names no server either.
            if (!ServerDescriptor.IsNull && (ServerDescriptor.UrlString != DefaultUrlString))
            {
                // The server node becomes the second element of the path, right under the computer
                // node, which matches the single-level layout below.
                currentPath.Add(new ServerBrowseNode(ServerDescriptor));
            }
            // When the appearance needs a refresh, Windows picks the position and the size is
            // reset; otherwise the reused form keeps its previous position and size.
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
            {
                // The base size is scaled by SizeFactor, so a larger factor gives a larger form.
                _browseNodesForm.Size = (new Size(545, 448)).Multiply(base.SizeFactor);
            }
            _browseNodesForm.MinimumSize = new Size(305, 375); // Cannot go much lower because Browse Dialog does not display in a reasonable way if smaller than this.
            // The lambdas return the clients that were already obtained, so browsing reuses the DA
            // and AE objects from RunDialog and creates none of its own. The result is filtered
            // with TypeMatch against the ComputerBrowseNode type.
            _browseNodesForm.Browseable = new ServerBrowseable(ServerFamilies, () => easyDAClient, () => easyAEClient).TypeMatch(new HashSet<Type> { typeof(ComputerBrowseNode) });
            // Single selection is what lets the result code below take exactly one selected path.
            _browseNodesForm.MultiSelect = false;
            _browseNodesForm.CurrentPath = currentPath;
            _browseNodesForm.MinimumLevel = 1; // This cannot be changed in this dialog - it must stay 1.
            _browseNodesForm.NodePresentation = new ServerNodePresentation();
            // Clears any selection left from an earlier run, so the result reflects only this run.
            _browseNodesForm.SelectedNodePaths = Enumerable.Empty<IEnumerable<object>>();
            // The presentation receives the current Location and ServerFamilies, so changes made
            // between runs take effect on the next run.
            _browseNodesForm.BrowsePresentation = new ServerBrowsePresentation(Location, ServerFamilies);
            _browseNodesForm.Options = CreateControlOptions();

            // Execute the dialog
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
            {
                // On Cancel or any result other than OK, ServerElement and the descriptor keep
                // their previous values.
                return false;
            }

            // OK, get the values.
            var serverBrowseNode = (ServerBrowseNode)_browseNodesForm.SelectedNodePaths.NonNullSingle().NonNullLast();
            ServerElement = serverBrowseNode.ServerElement;
            // Only the URL is copied into the existing descriptor; Location and ServerClass keep
            // the values they had before the dialog ran.
            ServerDescriptor.UrlString = serverBrowseNode.ServerDescriptor.UrlString;
            return true;
        }

        /// <summary>Resets all arguments of the dialog to default.</summary>
        private void ResetArguments()
        {
            // Uses a fresh default descriptor and clears the previous output, so a reset dialog
            // starts at the computer level with no server chosen.
            ServerDescriptor = DefaultServerDescriptor;
            ServerElement = null;
        }

        /// <summary>
        /// The single backing object behind Location, ServerClass, ServerProgram and UrlString; the
        /// invariant requires it to be non-null.
        /// </summary>
        [NotNull]
        private ServerDescriptor ServerDescriptor { get; set; }

        #endregion

        private void Construct()
        {
            // The order matters: components are created first, then the inputs get their defaults,
            // then ResetArguments sets the descriptor, so no property reads a null descriptor.
            InitializeComponent();
            ServerFamilies = DefaultServerFamilies;
            Technologies = DefaultTechnologies;
            ResetArguments();
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
            // A flat list of leaf nodes without a tree, with an information box, status text and
            // path tool tips. Branch-leaf nodes are listed as leaves, and the information box
            // follows the list selection.
            return new BrowseNodesControlOptions
            {
                ShowTreeWithBranches = false,
                ShowListWithLeaves = true,
                ShowListWithBranches = false,
                ShowSelectedNodesList = false,
                ShowImagesInNodesList = true,
                ShowNodeInformationBox = true,
                ShowStatusInformation = true,
                ShowNodePathInToolTip = true,
                ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
                UpdateNodeInformationFromNodesList = true,
                BranchLeafNodeAsLeafInNodesList = true
            };
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The reused form and the shared descriptor must both exist whenever a public member
            // runs.
            Contract.Invariant(this._browseNodesForm != null);
            Contract.Invariant(this.ServerDescriptor != null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">If true, disposes of managed objects</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; everything else is left to the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Implementation of _OpcServerDialog

        Type _OpcServerDialog.GetType()
        {
            return GetType();
        }

        object _OpcServerDialog.Tag
        {
            get { return Tag; }
            set { Tag = value;}
        }

        DialogResult _OpcServerDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        #endregion

        /// <summary>
        /// Passes SizeFactorName straight through to the base property, which supplies the
        /// SizeFactor used to scale the form size.
        /// </summary>
        string _OpcServerDialog.SizeFactorName
        {
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }
    }
}
