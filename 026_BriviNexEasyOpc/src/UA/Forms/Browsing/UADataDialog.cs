/*
 * A Windows Forms component lets a caller, either .NET code or a COM client, select OPC-UA data
 * nodes in a dialog and read the chosen endpoints, node descriptors and node elements back. Each
 * constructor runs Construct, which creates the components container, applies the Default* mode
 * flags and then calls ResetArguments, so every instance starts from the same state. Endpoint and
 * node choices are held as arrays, and the singular properties are one-element views over them.
 * The explicit ComTypes._UADataDialog members convert between typed arrays and object[] for COM
 * callers. CheckLicense uses the licensing context that the parameterless constructor sets under
 * COM to decide which license options to validate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Contracts = System.Diagnostics.Contracts;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Forms.Internal;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Forms.Browsing.Internal;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Subscription;


namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    #region Using directives

    #endregion

    /// <summary>
    /// Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADataDialog))]
    [System.CLSCompliant(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).")]
    [Designable]
    [Guid("F444999E-AF8E-4EA8-A425-786B468B1380")]
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ToolboxBitmap(typeof(UADataDialog))]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true)]
    [GeneratedTestCategory("OpcUA")]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public sealed partial class UADataDialog : SizableCommonDialog, ComTypes._UADataDialog, ISupportInitialize
    {

        #region Constants

        /// <summary>
        /// Mode defaults. Construct assigns these to the matching properties, and the DefaultValue
        /// attributes repeat them so the designer can tell a changed value from the default.
        /// </summary>
        public const bool DefaultIncludeProperties = true;
        public const bool DefaultManualNodes = true;
        /// <summary>
        /// Multiple selection is off by default, so callers normally get one node back through the
        /// singular properties.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = false;
        /// <summary>
        /// The endpoint is not picked by the user by default, so the caller supplies
        /// EndpointDescriptor.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultUserPickEndpoint = false;

        #endregion

        #region Instance initialization

        /// <summary>
        /// Parameterless constructor used by the designer, by plain code and by COM activation.
        /// Under COM it also marks the licensing context.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataDialog()
        {
            // Adding the COM interface type to the licensing context is what later makes
            // CheckLicense also require the "ComInterface" license option. The container
            // constructor never sets this, so dialogs created that way skip that first check.
            if (BaseLib.Runtime.InteropServices.Globals.ActivatedByCom(1))
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._UADataDialog));

            // Construct must run last here, after the licensing context is set.
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataDialog([NotNull] IContainer container)
        {
            // The argument is checked, the dialog joins the container, and Construct applies
            // its defaults and resets.
            ContractUtils.RequiresNotNull(container, "container");
            // The dialog joins the container before Construct runs, so the container holds it even
            // while its state is still being initialized.
            container.Add(this);
            Construct();
        }

        /// <summary>
        /// Reference to the form.
        /// </summary>
        [NonSerialized]
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #endregion

        #region Defaults

        [NotNull]
        private static UAEndpointDescriptor DefaultEndpointDescriptor
        {
            [JetBrains.Annotations.Pure]
            [Contracts.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();

                return default(UAEndpointDescriptor);
            }
        }

        [NotNull]
        private static UANodeDescriptor DefaultStartNodeDescriptor
        {
            [JetBrains.Annotations.Pure]
            [Contracts.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

                return default(UANodeDescriptor);
            }
        }

        [NotNull]
        private static UANodeDescriptor DefaultNodeDescriptor
        {
            [JetBrains.Annotations.Pure]
            [Contracts.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

                return default(UANodeDescriptor);
            }
        }

        #endregion

        #region Static methods

        private static void AddNodePath([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UABrowsePath browsePath, [NotNull] List<object> nodePath)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(browsePath, "browsePath");
            ContractUtils.RequiresNotNull(nodePath, "nodePath");
            Contract.Requires<ArgumentException>(!browsePath.IsNull);
        }


        [JetBrains.Annotations.Pure]
        [Contracts.Pure]
        private static bool DefaultBranchPredicate([NotNull] AddressSpace.UANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");

            return default(bool);
        }


        [JetBrains.Annotations.Pure]
        [Contracts.Pure]
        private static bool DefaultLeafPredicate([NotNull] AddressSpace.UANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");

            return default(bool);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Determines whether Property nodes will be included in browse results.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultIncludeProperties)]
        [Description("Determines whether Property nodes will be included in browse results.")]
        [DisplayName("Include Properties")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IncludeProperties { get; set; }

        /// <summary>
        /// Determines whether the user will be allowed to add computers and OPC servers manually.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultManualNodes)]
        [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
        public bool ManualNodes
        {
            // A plain backing-field property with no validation. Construct sets it to
            // DefaultManualNodes.
            [Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _manualNodes; }
            set { _manualNodes = value; }
        }
        private bool _manualNodes;

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultMultiSelect)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool MultiSelect
        {
            // Stored only. Construct starts it at DefaultMultiSelect, which is false.
            [Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _multiSelect; }
            set { _multiSelect = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect;

        /// <summary>
        /// Determines whether the user will be also picking the OPC-UA server endpoint.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultUserPickEndpoint)]
        [Description("Determines whether the user will be also picking the OPC-UA server endpoint.")]
        public bool UserPickEndpoint
        {
            // When false, callers are expected to set EndpointDescriptor themselves. The contract
            // in CreateStartNodePath needs either a non-null endpoint or this flag set.
            [Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _userPickEndpoint; }
            set { _userPickEndpoint = value; }
        }
        private bool _userPickEndpoint;

        /// <summary>
        /// Gets the information about the OPC-UA endpoint (OPC-UA server) selected in the dialog box.
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public UAEndpointDescriptor EndpointDescriptor
        {
            // Reads the plural EndpointDescriptors through SoloElementOrDefault, so the
            // single-value view and the array are always the same data.
            [Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return EndpointDescriptors.SoloElementOrDefault(); }
            // Writes through to the array. Setting X makes EndpointDescriptors {X}, and setting
            // null makes it an empty array instead of storing null.
            set { EndpointDescriptors = (value == null) ? (new UAEndpointDescriptor[0]) : (new UAEndpointDescriptor[] { value }); }
        }

        /// <summary>
        /// Gets the information about the OPC-UA node (e.g. a Server, an Argument, a Method or a Variable) selected in the dialog box.
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Contains information necessary to identify an OPC-UA node, such as its Node Id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public UANodeDescriptor NodeDescriptor
        {
            // Same single-value view as EndpointDescriptor, here over NodeDescriptors.
            [Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return NodeDescriptors.SoloElementOrDefault(); }
            // Setting null leaves an empty NodeDescriptors array, and any other value replaces the
            // array with exactly one element.
            set { NodeDescriptors = (value == null) ? (new UANodeDescriptor[0]) : (new UANodeDescriptor[] { value }); }
        }

        /// <summary>
        /// Gets the information about the OPC-UA node selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue((string)null)]
        [Description("Gets the information about the OPC-UA node selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BriviNex.EasyOpc.UA.AddressSpace.UANodeElement NodeElement
        {
            // Read-only, because node elements are dialog output. The value comes from
            // NodeElements through SoloElementOrDefault.
            [Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return NodeElements.SoloElementOrDefault(); }
        }

        /// <summary>
        /// The start node for an endpoint.
        /// </summary>
        [Category("Misc")]
        [Description("The start node for an endpoint.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public UANodeDescriptor StartNodeDescriptor
        {
            // Held in its own field rather than an array. ResetStartNodeDescriptor and
            // ShouldSerializeStartNodeDescriptor compare it against DefaultStartNodeDescriptor.
            [Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _startNodeDescriptor; }
            set { _startNodeDescriptor = value; }
        }
        private UANodeDescriptor _startNodeDescriptor;

        /// <summary>
        /// Backing store behind EndpointDescriptors. The singular setter always assigns a real
        /// array, even for null, which keeps the NotNull annotation true.
        /// </summary>
        [NotNull]
        private UAEndpointDescriptor[] _endpointDescriptors;

        /// <summary>
        /// Backing store behind NodeDescriptors. It follows the same never-null rule through the
        /// NodeDescriptor setter.
        /// </summary>
        [NotNull]
        private UANodeDescriptor[] _nodeDescriptors;

        /// <summary>
        /// Backing store behind NodeElements. ResetNodeElements sets it to a zero-length array, and
        /// ShouldSerializeNodeElements tests its length, so it must not be left null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AddressSpace.UANodeElement[] _nodeElements;

        #endregion

        #region Methods

        /// <summary>
        /// A designer or caller reset only clears the arguments through ResetArguments. The mode
        /// flags such as MultiSelect keep their current values.
        /// </summary>
        public override void Reset()
        {
            ResetArguments();
        }


        /// <summary>
        /// In ISupportInitialize, designer-generated code calls BeginInit before assigning
        /// properties, so the arguments are cleared before the serialized values are applied.
        /// </summary>
        public void BeginInit()
        {
            Reset();
        }


        /// <summary>
        /// Properties need no validation or cross-checking after batch initialization, so this part
        /// of the ISupportInitialize pair does nothing.
        /// </summary>
        public void EndInit()
        {
            // Nothing needed here
        }


        /// <summary>
        /// COM clients get the same text as ToString.
        /// </summary>
        string ComTypes._UADataDialog.DisplayString
        {
            get { return ToString(); }
        }


        /// <summary>
        /// COM sees the array as object[]. The getter boxes each element into a new array, and the
        /// setter casts back. An element that is not a UAEndpointDescriptor fails with
        /// InvalidCastException when ToArray runs, and a null array fails in Cast.
        /// </summary>
        object[] ComTypes._UADataDialog.EndpointDescriptors
        {
            get { return EndpointDescriptors.Cast<object>().ToArray(); }
            // The whole array is replaced, and the contents go through the same
            // EndpointDescriptors setter that .NET callers use.
            set { EndpointDescriptors = value.Cast<UAEndpointDescriptor>().ToArray(); }
        }


        /// <summary>
        /// Same object[] conversion as EndpointDescriptors, here for UANodeDescriptor elements.
        /// </summary>
        object[] ComTypes._UADataDialog.NodeDescriptors
        {
            get { return NodeDescriptors.Cast<object>().ToArray(); }
            set { NodeDescriptors = value.Cast<UANodeDescriptor>().ToArray(); }
        }


        /// <summary>
        /// Read-only for COM, matching the read-only NodeElement output. Each call builds a new
        /// object[] copy of the current elements.
        /// </summary>
        object[] ComTypes._UADataDialog.NodeElements
        {
            get { return NodeElements.Cast<object>().ToArray(); }
        }


        /// <summary>
        /// The array arrives by ref for COM marshaling, but it is only read. The caller's variable
        /// is never reassigned.
        /// </summary>
        void ComTypes._UADataDialog.SetEndpointDescriptors(ref UAEndpointDescriptor[] endpointDescriptors)
        {
            EndpointDescriptors = endpointDescriptors;
        }


        /// <summary>
        /// Like SetEndpointDescriptors, this assigns the typed array directly and writes nothing
        /// back through the ref parameter.
        /// </summary>
        void ComTypes._UADataDialog.SetNodeDescriptors(ref UANodeDescriptor[] nodeDescriptors)
        {
            NodeDescriptors = nodeDescriptors;
        }


        /// <summary>
        /// Validates licensing in two stages and returns false at the first failure, so true means
        /// both checks passed. The first stage runs only when the licensing context contains the
        /// COM interface type, and it requires the "ComInterface" license option. The second stage
        /// always runs and validates the browsing-dialogs license against this instance's licensing
        /// context.
        /// </summary>
        private bool CheckLicense()
        {
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(ComTypes._UADataDialog)))
            {
                // PerformLicensedAction reports the outcome as a bool, and a failed COM-interface
                // check ends the method before the general license is checked.
                var success = Utilities.PerformLicensedAction(
                    () => EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface",
                        "License for COM interface is not granted. Obtain and install proper license to resolve this error."));
                if (!success)
                    return false;
            }

            {
                // The general browsing-dialog license receives the same licensing context, so a
                // context marked for COM is what this validation sees.
                var success = Utilities.PerformLicensedAction(
                    () => EasyOpc.Forms.Internal.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context));
                if (!success)
                    return false;
            }

            // Reached only when every applicable check returned success.
            return true;
        }


        private void SetupForm([NotNull] EasyUAClient easyUAClient)
        {
            ContractUtils.RequiresNotNull(easyUAClient, "easyUAClient");
        }


        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        [NotNull]
        private BriviNex.EasyOpc.UA.Forms.Browsing.Internal.UADataBrowsePresentation CreateBrowsePresentation()
        {
            ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Forms.Browsing.Internal.UADataBrowsePresentation>();

            Contract.Requires((EndpointDescriptor != null) || UserPickEndpoint);

            return default(BriviNex.EasyOpc.UA.Forms.Browsing.Internal.UADataBrowsePresentation);
        }


        [NotNull]
        private IEnumerable<object> GetCurrentPath()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            return default(IEnumerable<object>);
        }


        /// <summary>
        /// Always false. No instance state is read, which is why the static-member warning is
        /// suppressed.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private bool Filtering
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return false; }
        }


        /// <summary>
        /// The order matters. InitializeComponent first creates the components container that
        /// Dispose later releases, then the four mode flags get their Default* constants, and
        /// ResetArguments runs last to clear the input and output arguments.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();
            IncludeProperties = DefaultIncludeProperties;
            ManualNodes = DefaultManualNodes;
            MultiSelect = DefaultMultiSelect;
            UserPickEndpoint = DefaultUserPickEndpoint;
            ResetArguments();
        }


        [NotNull]
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private IBrowseable CreateBrowseable([NotNull] IEasyUAClient easyUAClient)
        {
            ContractUtils.RequiresNotNull(easyUAClient, "easyUAClient");
            ContractUtils.EnsuresNotNullResult<IBrowseable>();

            return default(IBrowseable);
        }


        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();

            return default(BrowseNodesControlOptions);
        }


        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private INodePresentation CreateNodePresentation()
        {
            ContractUtils.EnsuresNotNullResult<INodePresentation>();

            return default(INodePresentation);
        }


        [NotNull]
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private List<object> CreateStartNodePath([CanBeNull] UAEndpointDescriptor endpointDescriptor)
        {
            Contract.Requires<InvalidOperationException>((endpointDescriptor != null) || UserPickEndpoint);
            ContractUtils.EnsuresNotNullResult<List<object>>();

            return default(List<object>);
        }


        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private bool SelectableFilter([NotNull] object node)
        {
            ContractUtils.RequiresNotNull(node, "node");

            return default(bool);
        }


        /// <summary>
        /// Assigning through the singular EndpointDescriptor setter means the plural array ends up
        /// with either one element or none, never null.
        /// </summary>
        private void ResetEndpointDescriptor()
        {
            EndpointDescriptor = DefaultEndpointDescriptor;
        }


        /// <summary>
        /// The plural reset delegates to the singular one, because both views share one array.
        /// </summary>
        private void ResetEndpointDescriptors()
        {
            ResetEndpointDescriptor();
        }


        /// <summary>
        /// Goes through the NodeDescriptor setter, so NodeDescriptors becomes an empty or
        /// one-element array.
        /// </summary>
        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }


        /// <summary>
        /// Resetting the single view resets the whole NodeDescriptors array.
        /// </summary>
        private void ResetNodeDescriptors()
        {
            ResetNodeDescriptor();
        }


        /// <summary>
        /// Output elements are cleared to a zero-length array rather than null, so NodeElement then
        /// reads through SoloElementOrDefault with no elements.
        /// </summary>
        private void ResetNodeElements()
        {
            NodeElements = new AddressSpace.UANodeElement[0];
        }


        /// <summary>
        /// Restores the start node to DefaultStartNodeDescriptor, the value
        /// ShouldSerializeStartNodeDescriptor treats as unchanged.
        /// </summary>
        private void ResetStartNodeDescriptor()
        {
            StartNodeDescriptor = DefaultStartNodeDescriptor;
        }


        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private bool ShouldSerializeEndpointDescriptor()
        {
            return EndpointDescriptor != DefaultEndpointDescriptor;
        }


        /// <summary>
        /// The plural form follows the singular result, because both describe the same array.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private bool ShouldSerializeEndpointDescriptors()
        {
            return ShouldSerializeEndpointDescriptor();
        }


        /// <summary>
        /// Compares the single-node view with DefaultNodeDescriptor. The designer writes
        /// NodeDescriptor only when this returns true.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private bool ShouldSerializeNodeDescriptor()
        {
            return NodeDescriptor != DefaultNodeDescriptor;
        }


        /// <summary>
        /// Mirrors ShouldSerializeNodeDescriptor, because NodeDescriptors and NodeDescriptor share
        /// one array.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private bool ShouldSerializeNodeDescriptors()
        {
            return ShouldSerializeNodeDescriptor();
        }


        /// <summary>
        /// Node elements count as default when the array is empty, which is the state
        /// ResetNodeElements leaves.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private bool ShouldSerializeNodeElements()
        {
            return NodeElements.Length != 0;
        }


        /// <summary>
        /// The start node is serialized only when it differs from DefaultStartNodeDescriptor.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private bool ShouldSerializeStartNodeDescriptor()
        {
            return StartNodeDescriptor != DefaultStartNodeDescriptor;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// <para>Clean up any resources being used.</para>
        /// </summary>
        /// <param name="disposing">Specifies whether managed resources should be released.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, when disposing is true,
            // not from a finalizer. The null check covers a dialog whose InitializeComponent never
            // ran.
            if (disposing)
                if (components != null)
                    components.Dispose();

            // The base class always gets its Dispose call, whichever branch ran above.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the container that the components field holds and that Dispose later releases.
        /// Construct calls this first.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }


        /// <summary>
        /// COM clients get the runtime type of this dialog, the same as Object.GetType.
        /// </summary>
        Type ComTypes._UADataDialog.GetType()
        {
            return GetType();
        }


        /// <summary>
        /// Forwards to the inherited Tag, so COM and .NET callers share one value.
        /// </summary>
        object ComTypes._UADataDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }


        /// <summary>
        /// Forwards to the inherited ShowDialog with the given owner window and returns its
        /// DialogResult unchanged.
        /// </summary>
        DialogResult ComTypes._UADataDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }


        /// <summary>
        /// Forwards to the inherited SizeFactorName property in both directions.
        /// </summary>
        string ComTypes._UADataDialog.SizeFactorName
        {
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }

        #endregion

        /// <summary>
        /// Null until InitializeComponent runs. Dispose checks for null before disposing it.
        /// </summary>
        [CanBeNull]
        private IContainer components;
    }
}
