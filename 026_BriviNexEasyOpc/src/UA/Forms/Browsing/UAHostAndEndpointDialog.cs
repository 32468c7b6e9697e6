using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.UA.Forms.Browsing.Internal;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// A dialog box from which the user can select a host (computer) and an endpoint of an OPC-UA server residing on it.
    /// </summary>
    // __________ ATTENTION __________
    // Changes in signature of this class and of its properties and methods can cause incompatibility with
    // languages like VBA, that are based on IDispatch late binding... They must be managed carefully...
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAHostAndEndpointDialog))]
    [Guid("0612DEF8-C143-45F4-A58F-C9C6A2B4AAA6")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [Description("Displays a dialog box from which the user can select a host (computer) and an endpoint of an OPC-UA server residing on it.")]
    [GeneratedTestCategory("OpcUA")]
    [Designable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ToolboxBitmap(typeof(UAHostAndEndpointDialog))]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ReSharper disable once RedundantNameQualifier
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class UAHostAndEndpointDialog: SizableCommonDialog, _UAHostAndEndpointDialog
    {
        #region Public Constants

        /// <summary>
        /// Specifies the value of the <see cref="ManualNodes"/> property.
        /// </summary>
        public const bool DefaultManualNodes = true;
        #endregion

        #region Private Fields
        private bool _manualNodes;

        private UAEndpointDescriptor _endpointDescriptor;

        private HostElement _hostElement;

        private UAApplicationElement _applicationElement;

        [CanBeNull]
        private IContainer components;

        [NonSerialized]
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAHostAndEndpointDialog()
        {
            // Only COM activation sets a licensing context here, tagged with the COM interface
            // type so it can be told apart from other callers.
            if (Globals.ActivatedByCom())
            {
                // COM default constructor doesn't put license context on it because it has no opportunity to do so, given the program flow... so we force it manually here:
                ((ILicensingContextHolder) this).Context = LicensingContext.Empty.AddContextType(typeof(_UAHostAndEndpointDialog));
            }

            // Construct sets ManualNodes before ResetArguments, so the defaults are in place
            // before any later use.
            Construct();
        }

        /// <summary>
        /// Creates a new instance of the class with the specified container.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAHostAndEndpointDialog([NotNull] IContainer container)
        {
            // The dialog joins the container, and Construct applies the same defaults as the
            // default constructor.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Determines whether the user will be allowed to add computers and OPC servers manually.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultManualNodes)]
        [Description("Determines whether the user will be allowed to add computers and OPC servers manually.")]
        public bool ManualNodes
        {
            get { return _manualNodes; }
            set { _manualNodes = value; }
        }

        /// <summary>
        /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the property is being set to <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [Category("Inputs/Outputs")]
        [DefaultValue(typeof(UAEndpointDescriptor), "")]
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get { return _endpointDescriptor; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                _endpointDescriptor = value;
            }
        }

        /// <summary>
        /// Information about the host (computer) selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue((string)null)]
        [Description("Information about the host (computer) selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HostElement HostElement
        {
            get { return _hostElement; }
            private set { _hostElement = value; }
        }

        /// <summary>
        /// Information about the OPC-UA application (server) selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue((string)null)]
        [Description("Information about the OPC-UA application (server) selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UAApplicationElement ApplicationElement
        {
            get { return _applicationElement; }
            private set { _applicationElement = value; }
        }

        /// <summary>
        /// Resets the dialog to default state.
        /// </summary>
        public override void Reset()
        {
            ResetArguments();
        }

        string _UAHostAndEndpointDialog.DisplayString
        {
            get { return ToString(); }
        }
        #endregion

        #region Private Methods
        private void Construct()
        {
            InitializeComponent();

            // The field starts false, so the declared default has to be applied explicitly to
            // match DefaultValue.
            ManualNodes = DefaultManualNodes;
            ResetArguments();
        }

        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();

            BrowseNodesControlOptions controlOptions = new BrowseNodesControlOptions();
            // Editing the tree is tied to ManualNodes and read on each call, so a change takes
            // effect the next time options are built.
            controlOptions.CanEditNodes = ManualNodes;
            controlOptions.CanSelectMoreNodes = false;
            controlOptions.CanFilterWithWildcards = false;
            controlOptions.CanFilterByTypes = true;

            return controlOptions;
        }

        /// <summary>
        /// The browseable keeps the given client through a closure, so the client must stay valid
        /// for as long as the browseable is in use.
        /// </summary>
        [NotNull]
        private IBrowseable CreateBrowseable([NotNull] IEasyUAClient easyUAClient)
        {
            ContractUtils.RequiresNotNull(easyUAClient, "easyUAClient");
            ContractUtils.EnsuresNotNullResult<IBrowseable>();

            return new UAEndpointBrowseable(() => easyUAClient);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browseNodesForm != null);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the unmanaged resources used by the object, and optionally also the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>True</b> to release both managed and unmanaged resources or <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components can be null when InitializeComponent has not run.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region COM interface
        Type _UAHostAndEndpointDialog.GetType()
        {
            return GetType();
        }

        object _UAHostAndEndpointDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        DialogResult _UAHostAndEndpointDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        string _UAHostAndEndpointDialog.SizeFactorName
        {
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }
        #endregion
    }
}
