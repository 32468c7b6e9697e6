using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;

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
        public const ServerFamilies DefaultServerFamilies = (ServerFamilies.DataAccess | ServerFamilies.AlarmsAndEvents);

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
            if (Globals.ActivatedByCom(NetMode.CallableFromCom))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof (_OpcComputerAndServerDialog));
            }

            // Only this parameterless constructor calls Construct; the container overload shown
            // here only validates its argument.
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
        }

        #endregion

        #region Public properties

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
            ResetArguments();
        }

        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
            BrowseNodesControlOptions i = default(BrowseNodesControlOptions); return i;
        }

        [NotNull]
        private IBrowseable CreateBrowseable([NotNull] IEasyDAClient easyDAClient, [NotNull] IEasyAEClient easyAEClient)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(easyDAClient, "easyDAClient");
            ContractUtils.RequiresNotNull(easyAEClient, "easyAEClient");
            // Postcondition(s)
            ContractUtils.EnsuresNotNullResult<IBrowseable>();
            IBrowseable i = default(IBrowseable); return i;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browseNodesForm != null);
        }

        private void SetupForm([NotNull] EasyDAClient easyDAClient, [NotNull] EasyAEClient easyAEClient)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(easyDAClient, "easyDAClient");
            ContractUtils.RequiresNotNull(easyAEClient, "easyAEClient");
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
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.");
        }

        private void ValidateBrowsingDialogsLicense()
        {
            // Validation uses the licensing context, which the constructor tags with the COM
            // interface type when the dialog is activated from COM.
            BriviNex.EasyOpc.Forms.Internal.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context);
        }

        #endregion

        #region Private variables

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
