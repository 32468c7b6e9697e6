using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.Forms.Design.TypeConverters;


namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
/// <summary>
/// Displays a dialog box from which the user can select an OPC Data Access item.
/// </summary>
[ComVisible(true)]
[ComDefaultInterface(typeof(_DAItemDialog))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("211F7E5C-0B3D-4535-AB3D-909D2046B772")]
[ToolboxBitmap(typeof(DAItemDialog))]
[System.ComponentModel.Description("Displays a dialog box from which the user can select an OPC Data Access item.")]
[ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[LicenseProvider(typeof(EasyOpcLicenseProvider))]
[Designable]
[CLSCompliant(true)]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public partial class DAItemDialog : SizableCommonDialog, _DAItemDialog
{
    /// <exclude/>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "bool")]
    public const bool DefaultMultiSelect = false;

    /// <summary>
    /// Backing field of MultiSelect. It has no side effects when set.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _multiSelect;

    /// <summary>
    /// Kept non-null. An empty array means no node is selected.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DANodeDescriptor[] _nodeDescriptors;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DANodeElement[] _nodeElements;

    [CanBeNull]
    private IContainer components;

    [NotNull]
    private EasyDAClient easyDAClient1;

    /// <summary>
    /// Created once per dialog instance and kept for its whole lifetime.
    /// </summary>
    [NotNull]
    private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();


    /// <summary>
    /// Instantiates the class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAItemDialog()
    {
        // InitializeComponent must run before ResetArguments, so that components and easyDAClient1
        // exist when the defaults are applied.
        Construct();
    }

    /// <summary>
    /// Instantiates the class.
    /// </summary>
    /// <exclude/>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAItemDialog([NotNull] System.ComponentModel.IContainer container)
    {
        ContractUtils.RequiresNotNull(container, "container");
    }

    /// <summary>
    /// Gets default value for <see cref="NodeDescriptor"/> property.
    /// </summary>
    [NotNull]
    public static DANodeDescriptor DefaultNodeDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            // Each access returns a new instance, so callers can change the result without
            // affecting later defaults.
            return new DANodeDescriptor();
        }
    }

    /// <summary>
    /// Gets default value for <see cref="ServerDescriptor"/> property.
    /// </summary>
    [NotNull]
    public static ServerDescriptor DefaultServerDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            // Each access returns a new instance.
            return new ServerDescriptor();
        }
    }

    /// <summary>
    /// Gets default value for <see cref="NodeElements"/> property.
    /// </summary>
    [NotNull]
    private static DANodeElement[] DefaultNodeElements
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DANodeElement[]>();
            // Each access returns a new empty array.
            return new DANodeElement[0];
        }
    }

    /// <summary>
    /// Determines whether the dialog allows the user to select multiple nodes as output.
    /// </summary>
    [Category("Mode")]
    [DefaultValue(DefaultMultiSelect)]
    [System.ComponentModel.Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "bool")]
    public bool MultiSelect
    {
        get { return _multiSelect; }
        set { _multiSelect = value; }
    }

    /// <summary>
    /// Gets or sets OPC server that is to be browsed for OPC items.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Server that is to be browsed depends also on the <see cref="NodeDescriptors"/> property,
    /// because each <see cref="DANodeDescriptor"/> object can contain its own server descriptor.
    /// If the <see cref="NodeDescriptors"/> property is set to an empty collection,
    /// or no descriptor contains a valid server descriptor, the <see cref="ServerDescriptor"/> property must
    /// contain a valid server descriptor.
    /// </para>
    /// </remarks>
    [Category("Inputs")]
    [DefaultValue(typeof(ServerDescriptor), "")]
    [System.ComponentModel.Description("Gets or sets OPC server that is to be browsed for OPC items.")]
    [RefreshProperties(RefreshProperties.All)]
    [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public ServerDescriptor ServerDescriptor { get; set; }

    /// <summary>
    /// Gets or sets <see cref="DANodeDescriptor"/> object for the currently selected node.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This property provides a way to get or set <see cref="DANodeDescriptor"/> object for the currenty selected node
    /// when the <see cref="MultiSelect"/> property is <c>false</c> (default).
    /// </para>
    /// </remarks>
    [Category("Inputs/Outputs")]
    [System.ComponentModel.Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.All)]
    public DANodeDescriptor NodeDescriptor
    {
        get { return NodeDescriptors.SoloElementOrDefault(); }
        // Setting null clears the selection by storing an empty array, not a null one. Any other
        // value becomes a one-element array.
        set { NodeDescriptors = (value == null) ? new DANodeDescriptor[] { } : new[] { value }; }
    }

    /// <summary>
    /// Gets the information about the OPC item selected in the dialog box.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This property provides a way to  get the information about an selected item when the <see cref="MultiSelect"/> property
    /// is <c>false</c> (default). If this property was used to initialize the dialog, it contains
    /// information about the item that was selected when the user clicked OK.
    /// </para>
    /// </remarks>
    [Category("Outputs")]
    [DefaultValue(null)]
    [System.ComponentModel.Description("Gets the information about the OPC item selected in the dialog box.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DANodeElement NodeElement => NodeElements.SoloElementOrDefault();

    /// <summary>
    /// Reset all properties to default values.
    /// </summary>
    public override void Reset()
    {
        ResetArguments();
    }

    string _DAItemDialog.DisplayString => ToString();

    /// <summary>
    /// COM clients see plain object arrays, so each call copies the contents into a new array.
    /// </summary>
    object[] _DAItemDialog.NodeDescriptors
    {
        get { return NodeDescriptors.Cast<object>().ToArray(); }
        // Every element must be a DANodeDescriptor or Cast throws InvalidCastException. A null
        // array throws ArgumentNullException.
        set { NodeDescriptors = value.Cast<DANodeDescriptor>().ToArray(); }
    }

    /// <summary>
    /// Returns a new array on every call. Changing it does not change the dialog.
    /// </summary>
    object[] _DAItemDialog.NodeElements => NodeElements.Cast<object>().ToArray();

    /// <summary>
    /// The ref parameter is only read. The array reference is stored and the caller's variable is
    /// not reassigned.
    /// </summary>
    void _DAItemDialog.SetNodeDescriptors(ref DANodeDescriptor[] nodeDescriptors)
    {
        NodeDescriptors = nodeDescriptors;
    }

    /// <summary>
    /// Resets <see cref="NodeDescriptor"/> property to default value.
    /// </summary>
    protected void ResetNodeDescriptor()
    {
        // Reset leaves one default descriptor in place, not an empty array.
        NodeDescriptor = DefaultNodeDescriptor;
    }
    /// <summary>
    /// Determines whether <see cref="NodeDescriptor"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializeNodeDescriptor()
    {
        return (NodeDescriptor != DefaultNodeDescriptor);
    }
    /// <summary>
    /// Resets <see cref="NodeDescriptors"/> property to default value.
    /// </summary>
    protected void ResetNodeDescriptors()
    {
        // NodeDescriptors and NodeDescriptor share one storage, so resetting one resets the other.
        ResetNodeDescriptor();
    }
    /// <summary>
    /// Determines whether <see cref="NodeDescriptors"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializeNodeDescriptors()
    {
        // Both properties are persisted or skipped together.
        return ShouldSerializeNodeDescriptor();
    }

    /// <summary>
    /// Resets <see cref="NodeElements"/> property to default value.
    /// </summary>
    protected void ResetNodeElements()
    {
        // After a reset, no elements are reported as selected.
        NodeElements = DefaultNodeElements;
    }
    /// <summary>
    /// Determines whether <see cref="NodeElements"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializeNodeElements()
    {
        return (NodeElements != DefaultNodeElements);
    }

    /// <summary>
    /// Resets <see cref="ServerDescriptor"/> property to default value
    /// </summary>
    protected void ResetServerDescriptor()
    {
        ServerDescriptor = DefaultServerDescriptor;
    }
    /// <summary>
    /// Determines whether the <see cref="ServerDescriptor"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializeServerDescriptor()
    {
        return (ServerDescriptor != DefaultServerDescriptor);
    }

    /// <summary>
    /// This is a constant true, so any filtering that depends on it is always enabled.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private bool Filtering => true;

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Future development.")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private ServerFamilies ServerFamilies => ServerFamilies.Da;

    private void AddNodePath([NotNull] BrowsePath browsePath, [NotNull] List<object> nodePath)
    {
        // Contract section

        ContractUtils.RequiresNotNull(browsePath, "browsePath");
        ContractUtils.RequiresNotNull(nodePath, "nodePath");
    }

    private void Construct()
    {
        InitializeComponent();

        ResetArguments();
    }

    [NotNull]
    private BrowseNodesControlOptions CreateControlOptions()
    {
        ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();

        var result = new BrowseNodesControlOptions();
        // Browse state is stored under the dialog's full type name, so all DAItemDialog instances
        // share the saved layout.
        result.StateSerialization = new BrowseNodesFormStateReaderWriter(typeof(DAItemDialog).FullName);
        return result;
    }

    /// <summary>
    /// Throws for a null node. For any other node it returns false.
    /// </summary>
    private bool SelectableFilter([NotNull] object node)
    {
        // Contract section

        ContractUtils.RequiresNotNull(node, "node");

        return false;
    }

    private class NodeIdentification : INodeIdentification
    {
        public string GetNodeId(object node)
        {
            // The direct cast throws InvalidCastException for nodes that are not
            // IDANodeBrowseNode.
            var daNode = (IDANodeBrowseNode)node;
            var nodeElement = daNode.NodeElement;
            // A node without an element gets an empty id, never null.
            return nodeElement?.ItemId ?? "";
        }

        public bool ValidateNodeId(string nodeId, out string errorMessage)
        {
            // Every node id is accepted, and there is never an error message.
            errorMessage = null;
            return true;
        }
    }

    #region IDisposable Members

    /// <exclude/>
    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on an explicit Dispose. base.Dispose runs in both
        // cases.
        if (disposing)
        {
            if (!(components is null))
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// easyDAClient1 is added to components, so it is disposed together with the container.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.easyDAClient1 = new BriviNex.EasyOpc.DataAccess.EasyDAClient(this.components);
    }
    #endregion

    /// <summary>
    /// Explicit COM member. It returns the runtime type of the dialog.
    /// </summary>
    Type _DAItemDialog.GetType() { return base.GetType(); }

    object _DAItemDialog.Tag { get { return Tag; } set { Tag = value; } }

    /// <summary>
    /// Forwards COM callers to the Windows Forms ShowDialog with the given owner.
    /// </summary>
    DialogResult _DAItemDialog.ShowDialog(IWin32Window owner)
    {
        return ShowDialog(owner);
    }

    string _DAItemDialog.SizeFactorName { get { return SizeFactorName; } set { SizeFactorName = value; } }

    private void ValidateLicense()
    {
        // Checks the "BrowsingDialogs" license option for this dialog instance.
        EasyOpcCapabilities.Current.ValidateLicenseOption<DAItemDialog>(this, "BrowsingDialogs");
    }

    /// <summary>
    /// The new node is tied to the ServerDescriptor current at the time of the call, not one
    /// captured earlier.
    /// </summary>
    private DANodeBrowseNode CreateNodeBrowseNode(DANodeElement element) { return new DANodeBrowseNode(ServerDescriptor, element, element); }
}
}
