using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.DataAccess.Forms.Browsing.ComTypes;
using SroNodeIdentification = BriviNex.BaseLib.Browsing.INodeIdentification;
using LicensingForms = BriviNex.EasyOpc.Forms.Internal.Globals.LicensingForBrowsingDialogs;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select an OPC Data Access item.
    /// </summary>
    /// <preliminary/>
    /// <remarks>
    /// <para><b>Using the dialog</b></para>
    /// <para>
    /// To use the dialog from a .NET Framework application, instantiate <see cref="DAItemDialog"/>,
    /// set its <see cref="SizableCommonDialog.DesktopLocation"/> and <see cref="ServerDescriptor"/> properties,
    /// call the <see cref="SizableCommonDialog.ShowDialog()"/> method and inspect
    /// the <see cref="NodeElement"/> property, which will be populated if the user pressed
    /// the &quot;OK&quot; button.
    /// </para>
    /// <para>
    /// For additional information, see
    /// <a href="~/html/180f7719-85f3-499f-9e15-4ef631d46446.htm">General remarks about Browsing dialogs</a>.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof (_DAItemDialog))]
    [ComVisible(true)]
    [Description("Displays a dialog box from which the user can select an OPC Data Access item.")]
    [Designable]
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcDataAccess")]
    [Guid("211F7E5C-0B3D-4535-AB3D-909D2046B772")]
    [LicenseProvider(typeof (EasyOpcLicenseProvider))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof (DAItemDialog))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class DAItemDialog : SizableCommonDialog, _DAItemDialog
    {
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        private ServerDescriptor _serverDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DANodeDescriptor[] _nodeDescriptors;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DANodeElement[] _nodeElements;

        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDialog()
        {
            // When created through COM, the licensing context is marked with the COM interface
            // type so that CheckLicense also requires the COM interface license option.
            if (Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof (_DAItemDialog));
            }

            // Components are created first, and then every argument is reset, so a new dialog
            // starts with its designer defaults.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">The IContainer to which the component adds itself.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemDialog([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);

            Construct();
        }

        private bool Filtering { [Pure] get { return true; } }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private ServerFamilies ServerFamilies { [Pure] get { return ServerFamilies.OpcDataAccess; } }

        /// <summary>
        /// Indicates whether the dialog should allow the user to select multiple nodes as output.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultMultiSelect)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool MultiSelect { [Pure] get { return _multiSelect; } set { _multiSelect = value; } }

        /// <summary>
        /// The default value of the <see cref="MultiSelect"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect;

        /// <summary>
        /// Gets or sets OPC server that is to be browsed for OPC items.
        /// </summary>
        [Category("Inputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Gets or sets OPC server that is to be browsed for OPC items.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public ServerDescriptor ServerDescriptor { [Pure] get { return _serverDescriptor; } set { _serverDescriptor = value; } }

        ///<summary>Gets or sets the descriptor of the single OPC Data Access node.</summary>
        [Category("Inputs/Outputs")]
        [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public DANodeDescriptor NodeDescriptor
        {
            // There is no separate field for the single descriptor; it is read from
            // NodeDescriptors, so the single and multiple forms always agree.
            [Pure]
            get { return NodeDescriptors.SoloElementOrDefault(); }

            set
            {
                // A null value is stored as an empty array, so the backing array is never null,
                // and any other value becomes a one-element array. Setting this property replaces
                // every descriptor, including any set through NodeDescriptors.
                NodeDescriptors = value == null ? new DANodeDescriptor[] {} : new DANodeDescriptor[] {value};
            }
        }

        /// <summary>
        /// Gets the information about the OPC item selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue(null)]
        [Description(
            "Gets the information about the OPC item selected in the dialog box."
            )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DANodeElement NodeElement
        {
            // Read from NodeElements, like NodeDescriptor, so the single and multiple outputs
            // cannot diverge.
            [Pure]
            get { return NodeElements.SoloElementOrDefault(); }
        }

        /// <summary>
        /// Resets all arguments that were set using Set... methods back to their default state.
        /// </summary>
        public override void Reset()
        {
            ResetArguments();
        }

        #region _DAItemDialog Members

        string _DAItemDialog.DisplayString
        {
            get { return ToString(); }
        }

        object[] _DAItemDialog.NodeDescriptors
        {
            // COM clients get a new object array, so changes they make to it do not affect the
            // dialog.
            get { return NodeDescriptors.Cast<object>().ToArray(); }

            // Each element is cast, so an element that is not a DANodeDescriptor throws
            // InvalidCastException, and a null array throws ArgumentNullException from Cast.
            set { NodeDescriptors = value.Cast<DANodeDescriptor>().ToArray(); }
        }

        object[] _DAItemDialog.NodeElements
        {
            get { return NodeElements.Cast<object>().ToArray(); }
        }

        /// <summary>
        /// The array is stored but the ref parameter is never reassigned, so the caller's variable
        /// is left as it was.
        /// </summary>
        void _DAItemDialog.SetNodeDescriptors(ref DANodeDescriptor[] nodeDescriptors)
        {
            NodeDescriptors = nodeDescriptors;
        }

        /// <summary>
        /// Gives COM clients the runtime type through the explicit interface.
        /// </summary>
        Type _DAItemDialog.GetType()
        {
            return base.GetType();
        }

        object _DAItemDialog.Tag
        {
            // The cast routes the call to the CommonDialog member instead of to this explicit
            // interface member.
            get { return ((CommonDialog)this).Tag; }

            set { ((CommonDialog)this).Tag = value; }
        }

        DialogResult _DAItemDialog.ShowDialog(IWin32Window owner)
        {
            // Shows the dialog through the CommonDialog implementation, with the given owner
            // window.
            return ((CommonDialog)this).ShowDialog(owner);
        }

        string _DAItemDialog.SizeFactorName
        {
            get { return base.SizeFactorName; }

            set { base.SizeFactorName = value; }
        }

        #endregion

        private void AddNodePath([NotNull] BrowsePath browsePath, [NotNull] List<object> nodePath)
        {
            ContractUtils.RequiresNotNull(browsePath, "browsePath");
            ContractUtils.RequiresNotNull(nodePath, "nodePath");
        }

        /// <summary>
        /// The COM license is checked first and returns early, so the browsing dialog license is
        /// checked only when the COM check passes or does not apply. Returns false rather than
        /// throwing when either license is not granted.
        /// </summary>
        private bool CheckLicense()
        {
            // If we have been activated via COM, require license for the COM interface.
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof (_DAItemDialog)))
            {
                // PerformLicensedAction reports the outcome of the validation delegate as a bool,
                // which lets this method return false instead of propagating the failure.
                bool licensedCom = Utilities.PerformLicensedAction(delegate
                {
                    EasyOpcCapabilities.Current.ValidateLicenseOption(
                        this.GetStaticType(), this,
                        "ComInterface",
                        "License for COM interface is not granted. Obtain and install proper license to resolve this error.");
                });
                if (!licensedCom)
                    return false;
            }

            // Validate license for browsing dialogs.
            bool licensed = Utilities.PerformLicensedAction(delegate { LicensingForms.ValidateLicense(this, ((ILicensingContextHolder)this).Context); });
            if (!licensed)
                return false;

            return true;
        }

        private void Construct()
        {
            // Creates the components container that Dispose releases later.
            InitializeComponent();

            ResetArguments();
        }

        private DANodeBrowseNode CreateBrowseNode(DANodeElement element)
        {
            return new DANodeBrowseNode(this.ServerDescriptor, element, element);
        }

        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// The designer finds Reset and ShouldSerialize methods by name for each property, so these
        /// private methods must keep their names to keep working.
        /// </summary>
        private bool ShouldSerializeNodeDescriptor()
        {
            return NodeDescriptor != DefaultNodeDescriptor;
        }

        /// <summary>
        /// Resets the <see cref="NodeDescriptors"/> property (as required by CodeX design conventions).
        /// </summary>
        private void ResetNodeDescriptors()
        {
            // NodeDescriptors and NodeDescriptor share one storage, so resetting the single
            // descriptor also resets the whole array.
            ResetNodeDescriptor();
        }

        /// <summary>
        /// Determines whether the <see cref="NodeDescriptors"/> property should be serialized (as required by CodeX design conventions).
        /// </summary>
        private bool ShouldSerializeNodeDescriptors()
        {
            // Follows the single descriptor for the same reason: both forms hold the same value.
            return ShouldSerializeNodeDescriptor();
        }

        /// <summary>
        /// Resets the <see cref="NodeElements"/> property (as required by CodeX design conventions).
        /// </summary>
        private void ResetNodeElements()
        {
            NodeElements = DefaultNodeElements;
        }

        /// <summary>
        /// Determines whether the <see cref="NodeElements"/> property should be serialized (as required by CodeX design conventions).
        /// </summary>
        private bool ShouldSerializeNodeElements()
        {
            // Compares the elements one by one, so an array with the same contents as the default
            // is not serialized even when it is a different array instance.
            return !NodeElements.SequenceEqual(DefaultNodeElements);
        }

        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        private bool ShouldSerializeServerDescriptor()
        {
            return ServerDescriptor != DefaultServerDescriptor;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose and never from the
            // finalizer path. The null check covers the case where InitializeComponent has not
            // run.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dialog is always disposed, whatever the value of disposing.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        private class NodeIdentification : SroNodeIdentification
        {
            public string GetNodeId([CanBeNull] object node)
            {
                // A node that is not an IDANodeBrowseNode throws InvalidCastException. A missing
                // element or item ID gives an empty string instead of null.
                return ((IDANodeBrowseNode) node).NodeElement?.ItemId ?? "";
            }

            public bool ValidateNodeId(string nodeId, out string errorMessage)
            {
                // No node ID is ever rejected; validation always succeeds and never reports an
                // error message.
                errorMessage = null;
                return true;
            }
        }
    }
}
