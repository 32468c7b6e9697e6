using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation;
using BriviNex.EasyOpc.Forms.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Represents a dialog box from which the user selects OPC-A&amp;E event areas or sources.
    /// </summary>
    [CLSCompliant(true)]
    [Description("Displays a dialog box from which the user can select OPC-A&E event areas or sources.")]
    [Designable]
    [DisplayName("OPC-A&E Area Or Source Dialog")]
    [ToolboxBitmap(typeof(AEAreaOrSourceDialog))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2A807383-2668-4CBD-9662-345168250431")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_AEAreaOrSourceDialog))]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class AEAreaOrSourceDialog :
       AEDialog, _AEAreaOrSourceDialog
    {
        /// <summary>
        /// Default value of MultiSelect
        /// </summary>
        /// <seealso cref="MultiSelect"/>
        public const bool DefaultMultiSelect = true;

        /// <summary>
        /// Reference to cached value.
        /// </summary>
        /// <seealso cref="AreaElements"/>
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AENodeElement[] _areaElements;

        /// <summary>
        /// Cached collection of output elements.
        /// </summary>
        /// <seealso cref="NodeElements"/>
        [NotNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AENodeElement[] _nodeElements;

        /// <summary>
        /// Local copy of the <see cref="ServerDescriptor"/> argument.
        /// </summary>
        /// <seealso cref="ServerDescriptor"/>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerDescriptor _serverDescriptor;

        /// <summary>
        /// Reference to cached value.
        /// </summary>
        /// <seealso cref="SourceElements"/>
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AENodeElement[] _sourceElements;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IContainer components = null;

        // Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = DefaultMultiSelect;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private Collection<AENodeDescriptor> _nodeDescriptors;

        /// <summary>
        /// One form instance serves every run of the dialog. RunDialog sets all of its inputs again
        /// before each show.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAreaOrSourceDialog"/> class.
        /// </summary>
        /// <seealso cref="System.ComponentModel.Component.Component">Component Constructor (Base Class Documentation)</seealso>
        // CA1502: Avoid excessive complexity
#pragma warning disable CA1502
        public AEAreaOrSourceDialog()
#pragma warning restore CA1502
        {
            // Invoked immediately when activated by COM, so that the licensing context
            // is assigned as early as possible.
            if (BriviNex.BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_AEAreaOrSourceDialog));
            }

            // Rest is initialized in the common construction code
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAreaOrSourceDialog"/> class with the specified container.
        /// </summary>
        /// <param name="container">Container for the new dialog.</param>
        /// <seealso cref="System.ComponentModel.Component.Component">Component Constructor (Base Class Documentation)</seealso>
        // CA1502: Avoid excessive complexity
#pragma warning disable CA1502
        public AEAreaOrSourceDialog([NotNull] IContainer container)
#pragma warning restore CA1502
        {
            // The argument is checked before construction, so a null container fails before any
            // initialization.
            Always.RequiresNotNull(container, nameof(container));

            // Rest is initialized in the common construction code
            Construct();

            // The dialog joins the container only after Construct has fully initialized it.
            container.Add(this);
        }

        /// <summary>
        /// Gets the default value of the node elements.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private static AENodeElement[] DefaultNodeElements
        {
            // Any empty array counts as the default here, because ShouldSerializeNodeElements
            // compares by sequence, not by reference.
            get { return Array.Empty<AENodeElement>(); }
        }

        /// <summary>
        /// Gets the default value of the NodeDescriptor property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static AENodeDescriptor DefaultNodeDescriptor
        {
            get { return new AENodeDescriptor(); }
        }

        #region Public Properties

        /// <summary>
        /// Determines whether the dialog allows to select multiple nodes as output.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultMultiSelect)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [DisplayName("Multi-select")]
        public bool MultiSelect
        {
            [Pure] get { return _multiSelect; }
            set { _multiSelect = value; }
        }

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
        /// </summary>
        [Category("Inputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [DisplayName("Server Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor
        {
            [Pure] get { return _serverDescriptor; }
            set
            {
                // Null is rejected. ResetArguments uses ServerDescriptor.Null for the empty state
                // instead.
                Always.RequiresNotNull(value, nameof(value));
                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Contains information necessary to identify an OPC Alarms&amp;Events node (area or source), such as its QualifiedName.
        /// </summary>
        [Browsable(false)]
        [Category("Inputs/Outputs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public AENodeDescriptor NodeDescriptor
        {
            [Pure]
            get
            {
                // This is a single-node view over NodeDescriptors, which is also what the setter
                // below writes to.
                return NodeDescriptors.SoloElementOrValue(DefaultNodeDescriptor);
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Setting a single descriptor replaces the whole collection, discarding any other
                // nodes it held.
                NodeDescriptors = new Collection<AENodeDescriptor> { value };
            }
        }

        /// <summary>
        /// Contains information gathered about OPC event areas (in OPC event server's area space).
        /// </summary>
        [Category("Outputs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Contains information gathered about OPC event areas (in OPC event server's area space).")]
        [DisplayName("Area Elements")]
        [ItemNotNull]
        [NotNull]
        public AENodeElement[] AreaElements
        {
            [Pure]
            get
            {
                // The filtered array is built once per NodeElements value. The NodeElements setter
                // resets this field to null whenever the output changes.
                if (_areaElements == null)
                {
                    _areaElements = CalculateAreaElements().ToArray();
                }
                return _areaElements;
            }
        }

        /// <summary>
        /// Contains information gathered about OPC nodes (areas or sources in OPC event server's area space).
        /// </summary>
        [Category("Outputs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Contains information gathered about OPC nodes (areas or sources in OPC event server's area space).")]
        [DisplayName("Node Elements")]
        [ItemNotNull]
        [NotNull]
        public AENodeElement[] NodeElements
        {
            [Pure]
            get { return _nodeElements; }
            private set
            {
                // Reference comparison only. Assigning the same array again keeps the cached area
                // and source arrays, and assigning a new array always clears them.
                if (value == _nodeElements)
                {
                    return;
                }
                _nodeElements = value;
                // Clearing both caches makes AreaElements and SourceElements recompute from the
                // new node elements on their next read, so they never lag behind NodeElements.
                _areaElements = null;
                _sourceElements = null;
            }
        }

        /// <summary>
        /// Contains information gathered about OPC event sources (in OPC event server's area space).
        /// </summary>
        [Category("Outputs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Contains information gathered about OPC event sources (in OPC event server's area space).")]
        [DisplayName("Source Elements")]
        [ItemNotNull]
        [NotNull]
        public AENodeElement[] SourceElements
        {
            [Pure]
            get
            {
                // Built lazily like AreaElements, and invalidated by the same NodeElements setter.
                if (_sourceElements == null)
                {
                    _sourceElements = CalculateSourceElements().ToArray();
                }
                return _sourceElements;
            }
        }

        #endregion Public Properties

        #region ComVisible Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEAreaOrSourceDialog.DisplayString { get { return ToString(); } }

        /// <summary>
        /// COM callers go through the same ShowDialog path, and so through RunDialog and its
        /// license check.
        /// </summary>
        DialogResult _AEAreaOrSourceDialog.ShowDialog(IWin32Window owner) { return ShowDialog(owner); }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _AEAreaOrSourceDialog.AreaElements { get { return AreaElements.Cast<object>().ToArray(); } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _AEAreaOrSourceDialog.NodeElements { get { return NodeElements.Cast<object>().ToArray(); } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _AEAreaOrSourceDialog.SourceElements { get { return SourceElements.Cast<object>().ToArray(); } }

        #endregion ComVisible Members

        /// <summary>
        /// Writes passed arguments to any of the properties that specify an argument
        /// over which the dialog is applied.
        /// </summary>
        /// <param name="hwndOwner">Window handle of the owner window that will be owning the dialog during
        /// its execution.</param>
        /// <returns>true if the box was successfully executed, false if it was canceled by the user.</returns>
        /// <seealso cref="AEDialog.RunDialog"/>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Licensing is checked before any browsing UI is set up. A refused license returns
            // false, which callers see the same way as a user cancel.
            if (!CheckLicense(Win32Window.FromIntPtr(hwndOwner)))
            {
                return false;
            }

            // The client is obtained from the client selector, behind the licence checks above.
            return RunDialog(hwndOwner, ObtainClient());
        }

        /// <summary>
        /// Shows the dialog that browses with the given OPC-A&amp;E client, and takes over the choice.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyAEClient client)
        {

            // When the appearance needs no refresh, Manual keeps the location the reused form
            // already has instead of re-centering it.
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.CenterParent : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
            {
                // The default size scales with SizeFactor; with a factor of 2 the form opens at
                // 1430 x 1120. Without a refresh, the size from the previous run is kept.
                _browseNodesForm.Size = new Size(715, 560).Multiply(SizeFactor);
            }
            // The minimum size is not scaled by SizeFactor.
            _browseNodesForm.MinimumSize = new Size(440, 520);

            // Each run obtains a client and wraps it in a new browseable, so a changed
            // ServerDescriptor or client takes effect on the next run.
            _browseNodesForm.Browseable = new AENodeBrowseable(client);
            _browseNodesForm.MultiSelect = MultiSelect;
            // Browsing always starts at the root of the server given by ServerDescriptor.
            _browseNodesForm.CurrentPath = new List<object> { new AENodeBrowseNode(
                ServerDescriptor, (AENodeDescriptor)AENodeElement.Root, AENodeElement.Root) };
            _browseNodesForm.MinimumLevel = 1;
            _browseNodesForm.NodePresentation = new AEAreaOrSourceNodePresentation();
            // The selection is cleared on every run, so nodes chosen in an earlier run are not
            // preselected.
            _browseNodesForm.SelectedNodePaths = Array.Empty<IEnumerable<object>>();
            _browseNodesForm.BrowsePresentation = new AEAreaOrSourceBrowsePresentation(ServerDescriptor);
            // Options are rebuilt each run, so ShowSelectedNodesList follows the current
            // MultiSelect value.
            _browseNodesForm.Options = CreateControlOptions();

            // show dialog and check the result
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
            {
                // On cancel, NodeElements and NodeDescriptors keep the values from the previous
                // successful run.
                return false;
            }

            List<AENodeElement> elements = new List<AENodeElement>();
            foreach (IEnumerable<object> path in _browseNodesForm.SelectedNodePaths)
            {
                // The chosen node is the last non-null entry of each selected path. The cast
                // requires every path to end in an AENodeBrowseNode.
                AENodeElement nodeElement = ((AENodeBrowseNode)path.NonNullLast()).NodeElement;
                elements.Add(nodeElement);
            }

            // NodeElements is assigned first because the descriptors on the next line are built
            // from it. This keeps both outputs in the same order and count.
            NodeElements = elements.ToArray();
            // One descriptor per element, in selection order. An empty selection gives an empty
            // collection.
            NodeDescriptors = new Collection<AENodeDescriptor>(NodeElements.Select((nodeElement) => new AENodeDescriptor(nodeElement)).ToList());

            return true;
        }

        #region Local Properties

        /// <summary>
        /// Gets or sets the output nodes.
        /// </summary>
        [Category("Inputs/Outputs")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        internal Collection<AENodeDescriptor> NodeDescriptors
        {
            get { return _nodeDescriptors; }
            set
            {
                _nodeDescriptors = Check.PassThroughAllNonNull(value, nameof(value));
            }
        }

        #endregion Local Properties

        #region Private Properties

        /// <summary>
        /// Returns true if <see cref="BrowseNodesControlOptions.ShowBranchesFilter"/> or <see cref="BrowseNodesControlOptions.ShowLeavesFilter"/>
        /// should be true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool Filtering
        {
            [Pure]
            get
            {
                // Always true, so CreateControlOptions always shows both the branches filter and
                // the leaves filter.
                return true;
            }
        }

        /// <summary>
        /// Gets the OPC server families setting for the registry filter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerFamilies ServerFamilies
        {
            [Pure]
            get
            {
                return ServerFamilies.OpcAlarmsAndEvents;
            }
        }

        #endregion Private Properties

        #region Private Methods

        /// <summary>
        /// Calculates local cache item.
        /// </summary>
        /// <seealso cref="AreaElements"/>
        [NotNull]
        private IEnumerable<AENodeElement> CalculateAreaElements()
        {
            // The query is lazy; the AreaElements getter materializes it with ToArray.
            return NodeElements.Where((nodeElement) => nodeElement.IsArea);
        }

        /// <summary>
        /// Calculates local cache item.
        /// </summary>
        /// <seealso cref="SourceElements"/>
        [NotNull]
        private IEnumerable<AENodeElement> CalculateSourceElements()
        {
            // The query is lazy; the SourceElements getter materializes it with ToArray.
            return NodeElements.Where((nodeElement) => nodeElement.IsSource);
        }

        private bool CheckLicense([CanBeNull] IWin32Window owner)
        {
            // For COM interface
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_AEAreaOrSourceDialog)))
            {
                if (!CommonUtilities.PerformLicensedAction(owner, () =>
                    Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this,
                    "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.",
                    "BriviNex.{092FBC00}")))
                {
                    return false;
                }
            }

            // For main .NET-Forms
            if (!CommonUtilities.PerformLicensedAction(owner, () =>
                BriviNex.EasyOpc.Forms.Implementation.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
            {
                return false;
            }

            // Otherwise it is OK
            return true;
        }

        /// <summary>
        /// Common code to be executed by all constructors.
        /// </summary>
        private void Construct()
        {
            // Components must exist before ResetArguments sets the properties.
            InitializeComponent();
            ResetArguments();
        }

        /// <summary>
        /// ShowTreeWithLeaves is false, so the tree shows only branches and leaves are listed only
        /// in the nodes list.
        /// </summary>
        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            BrowseNodesControlOptions result = new BrowseNodesControlOptions
            {
                ShowFormInformationBox = true,
                ShowListWithLeaves = true,
                ShowListWithBranches = true,
                ShowTreeWithBranches = true,
                ShowTreeWithLeaves = false,
                ShowSelectedNodesList = MultiSelect,
                ShowBranchesFilter = Filtering,
                ShowLeavesFilter = Filtering,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = true,
                ShowNodeInformationBox = true,
                ShowStatusInformation = true,
                ListAllowAllViews = true,
                SelectedListAllowAllViews = true,
                ListHeaderStyle = ColumnHeaderStyle.None,
                SelectedHeaderStyle = ColumnHeaderStyle.None,
                UpdateNodeInformationFromNodesTree = true,
                UpdateNodeInformationFromNodesList = true,
                UpdateNodeInformationFromSelectedList = true,
                ShowNodePathInToolTip = true,
                SelectedListBoxOnRight = false,
                ToolBarLocation = BrowseNodesToolBarLocation.LeftOnForm,
                BranchesFilterLocation = BrowseNodesFilterLocation.Bottom,
                LeavesFilterLocation = BrowseNodesFilterLocation.Bottom,
                TreeBoxWidth = -60,
                ListBoxWidth = -40,
                TreeBoxMinimumWidth = 70,
                ListBoxMinimumWidth = 50,
                SelectedListBoxMinimumHeight = 96,
                BranchesFilterGridHeight = 18,
                LeavesFilterGridHeight = 18,
                ToolBarVerticalHeight = 56,
                FormInformationBoxHeight = (2 * BrowseNodesControlOptions.DefaultLineHeight) + 3,
                NodeInformationBoxHeight = (2 * BrowseNodesControlOptions.DefaultLineHeight) + 3,
                BranchLeafNodeAsLeafInNodesList = true,
            };
            return result;
        }

        // Invariant section is, for now, not enabled for Forms classes (including components and controls).
        // Constructor and destructor are not fit for invariant, because after the constructor throws, the destructor
        // is not called.
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        private void ResetArguments()
        {
            // This goes through the property setter, which rejects null, so the reset value must
            // be a non-null descriptor.
            ServerDescriptor = ServerDescriptor.Null;
            NodeDescriptors = new Collection<AENodeDescriptor>();
            // This also clears the cached area and source arrays through the NodeElements setter.
            ResetNodeElements();
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeAreaElements()
        {
            // Reading AreaElements here fills its cache as a side effect.
            return AreaElements.Length > 0;
        }

        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeNodeDescriptor()
        {
            return NodeDescriptor != DefaultNodeDescriptor;
        }

        private void ResetNodeElements()
        {
            // If NodeElements already holds this shared empty array, the setter returns early and
            // the caches are kept.
            NodeElements = DefaultNodeElements;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeNodeElements()
        {
            return !(NodeElements.SequenceEqual(DefaultNodeElements));
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeSourceElements()
        {
            // Reading SourceElements here fills its cache as a side effect.
            return SourceElements.Length > 0;
        }

        /// <summary>
        /// Free the object's unmanaged resources, and optionally, also managed resources.
        /// </summary>
        /// <param name="disposing"><c>false</c> if method is called from finalizer and managed objects should not be accessed;
        /// otherwise, <c>true</c> if managed resources should also be freed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                _browseNodesForm.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion Component Designer generated code

        /// <summary>
        /// COM callers get the runtime type of this object through base.GetType.
        /// </summary>
        Type _AEAreaOrSourceDialog.GetType() { return base.GetType(); }

        object _AEAreaOrSourceDialog.Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        string _AEAreaOrSourceDialog.SizeFactorName
        {
            get { return base.SizeFactorName; }
            set { base.SizeFactorName = value; }
        }
    }
}
