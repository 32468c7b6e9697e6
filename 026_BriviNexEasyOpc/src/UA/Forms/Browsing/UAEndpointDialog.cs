using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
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
    /// A dialog box from which the user can select an OPC-UA server endpoint.
    /// </summary>
    // __________ ATTENTION __________
    // Changes in signature of this class and of its properties and methods can cause incompatibility with
    // languages like VBA, that are based on IDispatch late binding... They must be managed carefully...
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAEndpointDialog))]
    [Guid("E4858B41-DFE7-4A53-A875-3F0865FC23F4")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [Description("Displays a dialog box from which the user can select an OPC-UA server endpoint.")]
    [GeneratedTestCategory("OpcUA")]
    [Designable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ToolboxBitmap(typeof(UAEndpointDialog))]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ReSharper disable once RedundantNameQualifier
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ReSharper disable once RedundantNameQualifier
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class UAEndpointDialog: SizableCommonDialog, _UAEndpointDialog
    {
        #region Public Constants
        /// <summary>
        /// Specifies the value of the <see cref="DiscoveryHost"/> property.
        /// </summary>
        public const string DefaultDiscoveryHost = "localhost";
        #endregion

        #region Private Fields
        private UAEndpointDescriptor _endpointDescriptor;

        private UAApplicationElement _applicationElement;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryHost;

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
        public UAEndpointDialog()
        {
            // Only a COM-created instance gets a licensing context here; CheckLicense later tests
            // for the _UAEndpointDialog type in that context to decide whether the COM interface
            // license option must also be validated.
            if (Globals.ActivatedByCom())
            {
                // COM default constructor doesn't put license context on it because it has no opportunity to do so, given the program flow... so we force it manually here:
                ((ILicensingContextHolder) this).Context = LicensingContext.Empty.AddContextType(typeof(_UAEndpointDialog));
            }

            // Construct calls InitializeComponent and ResetArguments, which set the defaults; the
            // container constructor below calls it as well.
            Construct();
        }

        /// <summary>
        /// Creates a new instance of the class with the specified container.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAEndpointDialog([NotNull] IContainer container)
        {
            // The dialog joins the given container and gets the same defaults as the default
            // constructor sets.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Contains a name of the discovery host that discovery tasks should be performed against.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the property is being set to <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [Category("Inputs")]
        [DefaultValue(DefaultDiscoveryHost)]
        [Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(System.Drawing.Design.UITypeEditor))]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [NotNull]
        public string DiscoveryHost
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _discoveryHost;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _discoveryHost = value;
            }
        }

        /// <summary>
        /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the property is being set to <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [Category("Inputs/Outputs")]
        [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get { return _endpointDescriptor; }
            set { _endpointDescriptor = value; }
        }

        /// <summary>
        /// Information about the OPC-UA server selected in the dialog box.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue((string)null)]
        [Description("Information about the OPC-UA server selected in the dialog box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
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

        string _UAEndpointDialog.DisplayString
        {
            get { return ToString(); }
        }

        string _UAEndpointDialog.DiscoveryHost
        {
            get { return DiscoveryHost; }
            // COM callers may pass null; it becomes an empty string so the non-null rule on
            // DiscoveryHost holds.
            set { DiscoveryHost = value ?? ""; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Runs the dialog.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2103:ReviewImperativeSecurity")]
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // A failed license check ends the dialog as not accepted, before any client is taken
            // from the pool.
            if (!CheckLicense())
                return false;

            // Kept outside the try so the finally block can tell whether a client was actually
            // obtained and must go back to the pool.
            EasyUAClient easyUAClient = null;
            try
            {
                var path = new List<object>();
                // The browse path always starts at the discovery host, and the endpoint is
                // appended only when one is already set, so the form opens on the previous
                // selection.
                path.Add(new HostBrowseNode(DiscoveryHost));
                if (!EndpointDescriptor.IsNull)
                {
                    path.Add(new UAEndpointBrowseNode(EndpointDescriptor));
                }
                // A refreshed appearance lets Windows choose the location; otherwise the form
                // keeps the position it was left at.
                _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
                if (AppearanceNeedsRefresh)
                {
                    // The base size is scaled by SizeFactor; for example, a factor of 1.5 gives
                    // 960 by 672.
                    _browseNodesForm.Size =
                        new Size(640, 448).Multiply(SizeFactor);
                }
                _browseNodesForm.MinimumSize = new Size(305, 375);
                // The client is shared from the pool and must be released in the finally block on
                // every exit path, including cancel and exceptions.
                easyUAClient = EasyUAClientPool.Instance.RequestObject(EasyUAClientSelector.Default, this.GetLicensingContext());
                // The lambda captures the local variable, so the browseable reads the pooled
                // client only while this call holds it.
                _browseNodesForm.Browseable =
                    new UAEndpointBrowseable(() => easyUAClient).TypeMatch(new HashSet<Type>(new[] { typeof(HostBrowseNode) }));
                _browseNodesForm.MultiSelect = false;
                _browseNodesForm.CurrentPath = path;
                // Level 1 keeps the user below the host node, which is fixed by DiscoveryHost.
                _browseNodesForm.MinimumLevel = 1;
                _browseNodesForm.NodePresentation = new UAEndpointNodePresentation();
                // Earlier selections are cleared so the single selection read after OK comes only
                // from this run.
                _browseNodesForm.SelectedNodePaths = Enumerable.Empty<IEnumerable<object>>();
                _browseNodesForm.BrowsePresentation = new UAEndpointBrowsePresentation { DiscoveryHost = DiscoveryHost };
                _browseNodesForm.Options = CreateControlOptions();
                var dialogResult = _browseNodesForm.ShowDialog(hwndOwner);
                if (dialogResult != DialogResult.OK)
                    return false;
                // Read the properties of the selected browse node
                var node =
                    (UAEndpointBrowseNode)_browseNodesForm.SelectedNodePaths.NonNullSingle().NonNullLast();
                // Outputs change only when the user confirms; on cancel both properties keep their
                // previous values.
                ApplicationElement = node.ApplicationElement;
                EndpointDescriptor = node.EndpointDescriptor;
                return true;
            }
            finally
            {
                if (easyUAClient != null)
                {
                    EasyUAClientPool.Instance.ReleaseObject(easyUAClient);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns false instead of throwing, so RunDialog treats a missing license like a
        /// cancelled dialog.
        /// </summary>
        private bool CheckLicense()
        {
            if (!BaseLib.Forms.Common.Utilities.PerformLicensedAction(
                () => EasyOpc.Forms.Internal.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder) this).Context)))
                return false;

            // The extra COM interface option is checked only when the context carries the COM
            // interface type, as the COM default constructor sets it.
            if (((ILicensingContextHolder) this).Context.ContextTypes.Contains(typeof(_UAEndpointDialog)))
            {
                if (!BaseLib.Forms.Common.Utilities.PerformLicensedAction(() => EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(),
                    this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.")))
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
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();

            return new BrowseNodesControlOptions
            {
                CanSelectMoreNodes = false,
                CanFilterWithWildcards = false,
                CanFilterByTypes = true,
            };
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browseNodesForm != null);
            // DiscoveryHost must never be null, as its getter promises a non-null result.
            Contract.Invariant(_discoveryHost != null);
        }

        private void ResetEndpointDescriptor()
        {
            // A new empty descriptor is the default, so RunDialog adds no endpoint node to the
            // starting path.
            EndpointDescriptor = new UAEndpointDescriptor();
        }

        private bool ShouldSerializeEndpointDescriptor()
        {
            // Compares with a fresh default descriptor, so only a changed endpoint is written by
            // the designer.
            return EndpointDescriptor != new UAEndpointDescriptor();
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
            // components is null until InitializeComponent has run.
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
        Type _UAEndpointDialog.GetType()
        {
            return GetType();
        }

        object _UAEndpointDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        DialogResult _UAEndpointDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        string _UAEndpointDialog.SizeFactorName
        {
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }
        #endregion
    }
}
