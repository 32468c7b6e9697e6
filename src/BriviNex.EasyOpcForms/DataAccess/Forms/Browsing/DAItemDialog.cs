using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.DataAccess.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Forms.Implementation;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using InteropGlobals = BriviNex.BaseLib.Runtime.InteropServices.Internal.Globals;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    /// <summary>
    /// Represents an OPC Data Access item dialog box.
    /// </summary>
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_DAItemDialog))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Displays a dialog box from which the user can select an OPC Data Access item.")]
    [DisplayName("OPC-DA Item Dialog")]
    [ToolboxBitmap(typeof(DAItemDialog))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("211F7E5C-0B3D-4535-AB3D-909D2046B772")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [GeneratedTestCategory("OpcDataAccess")]
    [GeneratedTestCategory("OpcClassic")]
    public sealed class DAItemDialog : DADialog, _DAItemDialog
    {
        #region Public defaults

        /// <summary>
        /// Represents the default value for the <see cref="MultiSelect"/> property.
        /// </summary>
        public const bool DefaultMultiSelect = false;

        /// <summary>
        /// Represents the default value for the <see cref="ServerDescriptor"/> property.
        /// </summary>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get { return ServerDescriptor.Null; }
        }

        /// <summary>
        /// Represents the default value for the <see cref="NodeDescriptor"/> property.
        /// </summary>
        [NotNull]
        public static DANodeDescriptor DefaultNodeDescriptor
        {
            get { return DANodeDescriptor.Null; }
        }

        #endregion

        #region Private defaults

        [NotNull]
        [ItemNotNull]
        private static DANodeElement[] DefaultNodeElements
        {
            get { return Array.Empty<DANodeElement>(); }
        }

        #endregion

        #region Fields

        private bool _multiSelect;

        [ItemNotNull]
        [NotNull]
        private DANodeDescriptor[] _nodeDescriptors;

        [ItemNotNull]
        [NotNull]
        private DANodeElement[] _nodeElements;

        [NotNull]
        private ServerDescriptor _serverDescriptor;

        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// One browse form lives as long as the dialog and is reconfigured on every run. This is
        /// why its size and position carry over between runs.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the dialog.
        /// </summary>
        public DAItemDialog()
        {
            // Only COM activation adds _DAItemDialog to the licensing context. CheckLicense uses
            // that marker to also require the COM interface license option. The container
            // constructor never adds it.
            if (InteropGlobals.ActivatedByCom(1))
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_DAItemDialog));
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the dialog, and adds it to the specified container.
        /// </summary>
        public DAItemDialog([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));
            // The components container and default arguments are set up before the dialog is
            // registered with the container.
            Construct();
            container.Add(this);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple nodes.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultMultiSelect)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [DisplayName("Multi-select")]
        public bool MultiSelect
        {
            [Pure]
            get { return _multiSelect; }
            set { _multiSelect = value; }
        }

        /// <summary>
        /// Gets or sets OPC server that is to be browsed for OPC items.
        /// </summary>
        [Category("Inputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Gets or sets OPC server that is to be browsed for OPC items.")]
        [DisplayName("Server Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public ServerDescriptor ServerDescriptor
        {
            [Pure]
            get { return _serverDescriptor; }
            set
            {
                // Null is rejected. Use ServerDescriptor.Null, which is the default, to mean no
                // server.
                Always.RequiresNotNull(value, nameof(value));
                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Gets or sets descriptor of a node to preselect or to be returned by the dialog as a result.
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Node Descriptor")]
        [RefreshProperties(RefreshProperties.All)]
        public DANodeDescriptor NodeDescriptor
        {
            [Pure]
            get { return NodeDescriptors.SoloElementOrDefault(); }
            // Only null becomes an empty array; any other value, including DANodeDescriptor.Null,
            // becomes a one-element array. Both this property and NodeDescriptors share the single
            // backing array.
            set { NodeDescriptors = (object)value == null ? Array.Empty<DANodeDescriptor>() : new DANodeDescriptor[] { value }; }
        }

        /// <summary>
        /// Gets or sets the elements of array of node descriptors.
        /// </summary>
        [Category("Inputs/Outputs (MultiSelect)")]
        [Description("Array of node descriptor objects.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Node Descriptors")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        public DANodeDescriptor[] NodeDescriptors
        {
            [Pure]
            get { return _nodeDescriptors; }
            set
            {
                // Rejects a null array or any null element. An empty array is accepted and means
                // no preselection.
                Always.RequiresAllNotNull(value, nameof(value));
                _nodeDescriptors = value;
            }
        }

        /// <summary>
        /// Gets the information about the OPC item selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue(null)]
        [Description("Gets the information about the OPC item selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Node Element")]
        public DANodeElement NodeElement
        {
            [Pure]
            get { return NodeElements.SoloElementOrDefault(); }
        }

        /// <summary>
        /// Gets the information about the OPC items selected in the dialog box.
        /// </summary>
        [Category("Outputs (MultiSelect)")]
        [Description("Contains information gathered about OPC nodes selected by the user.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Node Elements")]
        [ItemNotNull]
        [NotNull]
        public DANodeElement[] NodeElements
        {
            [Pure]
            get { return _nodeElements; }
            private set { _nodeElements = value; }
        }

        #endregion

        #region COM object properties

        /// <summary>
        /// COM clients see the same text as ToString().
        /// </summary>
        string _DAItemDialog.DisplayString
        {
            get { return ToString(); }
        }

        DialogResult _DAItemDialog.ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }

        Object[] _DAItemDialog.NodeDescriptors
        {
            // Each get returns a new object array, so changes COM callers make to it do not reach
            // the dialog.
            get { return NodeDescriptors.Cast<object>().ToArray(); }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                // Elements that are not DANodeDescriptor make Cast throw InvalidCastException. The
                // null checks run first.
                NodeDescriptors = value.Cast<DANodeDescriptor>().ToArray();
            }
        }

        Object[] _DAItemDialog.NodeElements
        {
            get { return NodeElements.Cast<object>().ToArray(); }
        }

        Type _DAItemDialog.GetType()
        {
            return base.GetType();
        }

        object _DAItemDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        string _DAItemDialog.SizeFactorName
        {
            get { return base.SizeFactorName; }
            set { base.SizeFactorName = value; }
        }

        #endregion

        /// <summary>
        /// Resets all public properties of this dialog to their default values.
        /// </summary>
        public override void Reset()
        {
            ResetArguments();
        }

        /// <summary>
        /// Set the array of node descriptor objects.
        /// </summary>
        [Description("Set the array of node descriptor objects.")]
        public void SetNodeDescriptors(ref DANodeDescriptor[] nodeDescriptors)
        {
            // Only the reference is checked here. The NodeDescriptors setter then also checks the
            // elements.
            Always.RequiresNotNull(nodeDescriptors, nameof(nodeDescriptors));
            NodeDescriptors = nodeDescriptors;
        }

        #region Dialog execution

        /// <summary>
        /// Runs the dialog box.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Check the license
            if (!CheckLicense(Win32Window.FromIntPtr(hwndOwner)))
                return false;

            // The client is obtained from the client selector, behind the licence checks above.
            return RunDialog(hwndOwner, ObtainClient());
        }

        /// <summary>
        /// Shows the dialog that browses with the given OPC-DA client, and takes over the choice.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyDAClient client)
        {

            bool singleSelect = !MultiSelect;

            // Prepare the current path
            var currentPath = new List<object>
            {
                new DANodeBrowseNode(ServerDescriptor, DANodeElement.Root, DANodeElement.Root),
            };
            // Only the first descriptor decides where the tree opens, in both single- and
            // multi-select mode. A descriptor without a BrowsePath leaves the form at the server
            // root.
            var firstNodeDescriptor = NodeDescriptors.FirstOrDefault();
            if (firstNodeDescriptor != null)
            {
                if (firstNodeDescriptor.BrowsePath != null)
                    AddNodePath(firstNodeDescriptor.BrowsePath, currentPath);
            }

            // Prepare the selected paths
            var selectedNodePaths = new List<IEnumerable<object>>();
            // Preselected paths are built only in multi-select mode. Descriptors without a
            // BrowsePath are skipped, so they are not preselected.
            if (MultiSelect)
            {
                foreach (var nodeDescriptor in NodeDescriptors)
                {
                    if (nodeDescriptor.BrowsePath != null)
                    {
                        // Each selected path must start at the server root, like currentPath, and
                        // then follow the element chain from AddNodePath.
                        var selectedPath = new List<object>
                        {
                            new DANodeBrowseNode(ServerDescriptor, DANodeElement.Root),
                        };
                        AddNodePath(nodeDescriptor.BrowsePath, selectedPath);
                        selectedNodePaths.Add(selectedPath);
                    }
                }
            }

            // If appearance being refreshed (initial call), reset the properties according to appearance size. 
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.CenterParent : FormStartPosition.Manual;
            // Size and centering are applied only when the appearance needs a refresh. Otherwise
            // the reused form keeps the size and position it had when last closed, because
            // StartPosition is Manual.
            if (AppearanceNeedsRefresh)
                _browseNodesForm.Size = new Size(715, 568).Multiply(SizeFactor);

            _browseNodesForm.MinimumSize = new Size(360, 463);
            // The client is obtained once per run. The lambda captures it, so every browse during
            // this run goes through the same client.
            _browseNodesForm.Browseable = new DANodeBrowseable(() => client);
            _browseNodesForm.MultiSelect = MultiSelect;
            _browseNodesForm.CurrentPath = currentPath;
            _browseNodesForm.MinimumLevel = 1;
            // Single-select gets an identification box that works through NodeIdentification.
            // Multi-select has none and uses Collecting mode, where choices accumulate in the
            // selected-nodes list.
            _browseNodesForm.NodeIdentification = singleSelect ? new NodeIdentification() : null;
            _browseNodesForm.Mode = singleSelect ? BrowseNodesFormMode.NodeIdentification : BrowseNodesFormMode.Selectable;
            _browseNodesForm.NodePresentation = new DAItemNodePresentation();
            // Only leaf items can be chosen, as decided by SelectableFilter.
            _browseNodesForm.SelectableFilter = SelectableFilter;
            _browseNodesForm.SelectedNodePaths = selectedNodePaths;
            _browseNodesForm.BrowsePresentation = new DAItemBrowsePresentation(ServerDescriptor);
            _browseNodesForm.Options = CreateControlOptions();
            // On cancel, NodeElements and NodeDescriptors keep their previous values.
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;

            // Fill in the outputs
            var nodeElements = new List<DANodeElement>();
            if (singleSelect)
            {
                DANodeElement nodeElement = null;
                // Single() throws if the form returns more than one path, so single-select mode
                // relies on the form returning at most one. The last non-null node of the path is
                // the chosen node.
                if (_browseNodesForm.SelectedNodePaths.Any())
                    nodeElement = ((IDANodeBrowseNode)_browseNodesForm.SelectedNodePaths.Single().NonNullLast()).NodeElement;
                // The user can type an ID that differs from the selected node. In that case the
                // typed ID wins and becomes a new leaf element with no node path. If they match,
                // the element from the tree is kept with its path intact.
                var selectedNodeId = _browseNodesForm.SelectedNodeId;
                // Avoid creating a DANodeElement instance for the selected node ID if it is not necessary
                if (nodeElement == null || nodeElement.ItemId != selectedNodeId)
                    nodeElement = new DANodeElement {IsLeaf = true, NodePath = null, ItemId = selectedNodeId};
                nodeElements.Add(nodeElement);
            }
            else
            {
                foreach (var path in _browseNodesForm.SelectedNodePaths)
                {
                    var nodeElement = ((IDANodeBrowseNode)path.NonNullLast()).NodeElement;
                    nodeElements.Add(nodeElement);
                }
            }

            // Outputs are written only after OK. The chosen nodes are also written back as
            // NodeDescriptors, so the next run opens on and preselects what was picked last time.
            NodeElements = nodeElements.ToArray();
            NodeDescriptors = nodeElements.Select(nodeElement => new DANodeDescriptor(nodeElement)).ToArray();

            return true;
        }

        #endregion

        /// <summary>
        /// Gets the parts of the browse form that will be used (with filtering or not).
        /// </summary>
        private bool Filtering
        {
            // Always true, so the branch and leaf filters are always shown.
            [Pure]
            get { return true; }
        }

        /// <summary>
        /// Gets the server families the dialog works with.
        /// </summary>
        private ServerFamilies ServerFamilies
        {
            // Custom availability: OPC-DA only
            [Pure]
            get { return ServerFamilies.OpcDataAccess; }
        }

        /// <summary>
        /// Appends one browse node per browse name after whatever path is already in the list. The
        /// caller must put the server root node first.
        /// </summary>
        private void AddNodePath([NotNull] BrowsePath browsePath, [NotNull] [ItemNotNull] List<object> nodePath)
        {
            var nodePathElements = DANodeElement.MakePathElements(browsePath.BrowseNames)
                .Select(element => new DANodeBrowseNode(ServerDescriptor, element, element));
            nodePath.AddRange(nodePathElements);
        }

        private bool CheckLicense([CanBeNull] IWin32Window owner)
        {
            // The context is read once for the COM check. The general validation below reads it
            // again from the holder.
            var context = ((ILicensingContextHolder)this).Context;

            // This check runs only for COM-activated instances, before the general browsing-dialog
            // license. Failing either one makes RunDialog return false without showing the form.
            if (context.ContextTypes.Contains(typeof(_DAItemDialog)))
            {
                if (!CommonUtilities.PerformLicensedAction(owner, () =>
                    EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface",
                        "License for COM interface is not granted. Obtain and install proper license to resolve this error.",
                        "BriviNex.{E872B04F}")))
                    return false;
            }

            // Validate the license
            if (!CommonUtilities.PerformLicensedAction(owner, () => Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
                return false;

            return true;
        }

        /// <summary>
        /// Performs construction of this object (only called from constructors, to not run FxCop on them).
        /// </summary>
        private void Construct()
        {
            // Runs before ResetArguments so that components exists even if a reset fails.
            InitializeComponent();

            ResetArguments();
        }

        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            // The selected-nodes list is shown only in multi-select mode, where it holds the
            // collected choices. The information boxes are sized as one text line plus 3, and five
            // text lines plus 3.
            return new BrowseNodesControlOptions
            {
                ShowFormInformationBox = true,
                ShowListWithLeaves = true,
                ShowTreeWithBranches = true,
                ShowSelectedNodesList = MultiSelect,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = false,
                ShowBranchesFilter = Filtering,
                ShowLeavesFilter = Filtering,
                ShowNodeIdentificationLabel = true,
                ShowNodeIdentificationBox = true,
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ShowStatusInformation = true,
                ListHeaderStyle = ColumnHeaderStyle.None,
                ListAllowAllViews = true,
                SelectedListBoxOnRight = false,
                ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
                BranchesFilterLocation = BrowseNodesFilterLocation.Bottom,
                LeavesFilterLocation = BrowseNodesFilterLocation.Bottom,
                TreeBoxWidth = -60,
                ListBoxWidth = -40,
                BranchesFilterGridHeight = 66,
                LeavesFilterGridHeight = 66,
                TreeBoxMinimumWidth = 100,
                ListBoxMinimumWidth = 50,
                SelectedListBoxMinimumHeight = 96,
                ToolBarVerticalHeight = 56,
                FormInformationBoxHeight = BrowseNodesControlOptions.DefaultLineHeight + 3,
                NodeInformationBoxHeight = 5 * BrowseNodesControlOptions.DefaultLineHeight + 3,
                BranchLeafNodeAsLeafInNodesList = true
            };
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetArguments()
        {
            ResetServerDescriptor();
            // ResetNodeDescriptor stores a one-element array holding DANodeDescriptor.Null, not an
            // empty array. A freshly reset dialog therefore has one descriptor, and RunDialog
            // still reaches its BrowsePath check.
            ResetNodeDescriptor();
            ResetNodeElements();
        }

        /// <summary>
        /// Filter for selectable items. Returns true if the object node/item can be selected.
        /// </summary>
        private bool SelectableFilter([NotNull] object node)
        {
            if (!(node is IDANodeBrowseNode daNode))
                return false;
            var nodeElement = daNode.NodeElement;
            if (nodeElement == null)
                return false;
            return nodeElement.IsLeaf;
        }

        #region NodeDescriptor property implementation

        /// <summary>
        /// Resets <see cref="NodeDescriptor"/> to its default value.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// Returns <c>true</c> if <see cref="NodeDescriptor"/> should be serialized.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        private bool ShouldSerializeNodeDescriptor()
        {
            // Compared with DefaultNodeDescriptor, which is DANodeDescriptor.Null. Any other
            // single descriptor, or zero or several, counts as non-default.
            return NodeDescriptor != DefaultNodeDescriptor;
        }

        #endregion

        #region NodeDescriptors property implementation

        /// <summary>
        /// Resets <see cref="NodeDescriptors"/> to its default value.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void ResetNodeDescriptors()
        {
            // NodeDescriptors has no separate default. Resetting it is the same as resetting
            // NodeDescriptor.
            ResetNodeDescriptor();
        }

        /// <summary>
        /// Returns <c>true</c> if <see cref="NodeDescriptors"/> should be serialized.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private bool ShouldSerializeNodeDescriptors()
        {
            // Uses the NodeDescriptor rule, so the two properties always agree on whether to
            // serialize.
            return ShouldSerializeNodeDescriptor();
        }

        #endregion

        /// <summary>
        /// Resets <see cref="NodeElements"/> to its default value.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        private void ResetNodeElements()
        {
            // NodeElements are outputs only. Resetting clears any earlier result.
            NodeElements = DefaultNodeElements;
        }

        /// <summary>
        /// Returns <c>true</c> if <see cref="NodeElements"/> should be serialized.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        private bool ShouldSerializeNodeElements()
        {
            // The default is an empty array, so this is true exactly when there is at least one
            // element.
            return !NodeElements.SequenceEqual(DefaultNodeElements);
        }

        /// <summary>
        /// Resets <see cref="ServerDescriptor"/> to its default value.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        /// <summary>
        /// Returns <c>true</c> if <see cref="ServerDescriptor"/> should be serialized.
        /// </summary>
        /// <remarks>
        /// This function is used through reflection by the Visual Studio designer. Do not delete it.
        /// <list type="bullet">
        /// <item>
        /// <description>Do not decorate it with .NET attributes.</description>
        /// </item>
        /// <item>
        /// <description>Do not change its visibility to public.</description>
        /// </item>
        /// </list>
        /// </remarks>
        private bool ShouldSerializeServerDescriptor()
        {
            return ServerDescriptor != DefaultServerDescriptor;
        }

        #region Dispose

        /// <summary>
        /// Overridden. See base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is null only if Construct never got as far as InitializeComponent.
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

        #region Additional

        /// <summary>
        /// Class NodeIdentification.
        /// </summary>
        private class NodeIdentification : INodeIdentification
        {
            /// <summary>
            /// Gets a logical node identification.
            /// </summary>
            public string GetNodeId(object node)
            {
                // Casts without checking, so a node that is not a DA node throws
                // InvalidCastException. A node without an element yields an empty ID.
                return ((IDANodeBrowseNode) node).NodeElement?.ItemId ?? "";
            }

            /// <summary>
            /// Validates a logical node identification.
            /// </summary>
            public bool ValidateNodeId(string nodeId, out string errorMessage)
            {
                // Every typed ID is accepted. The output code then wraps it in a new leaf element
                // if it does not match the selected node.
                errorMessage = null;
                return true;
            }
        }

        #endregion
    }
}
