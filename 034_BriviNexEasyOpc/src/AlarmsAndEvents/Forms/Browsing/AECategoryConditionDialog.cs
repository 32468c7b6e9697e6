using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select OPC-A&amp;E category available on
    /// a specified event condition.
    /// </summary>
    /// <seealso cref="AECategoryDialog"/>
    /// <seealso cref="AEAreaDialog"/>
    /// <seealso cref="AEConditionDialog"/>
    /// <seealso cref="AreaOrSourceBrowseControl"/>
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description(
        "Displays a dialog box from which the user can select OPC-A&amp;E category available on a specified event condition.")]
    [ToolboxBitmap(typeof(AECategoryConditionDialog))]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AECategoryConditionDialog))]
    [Guid("AF092523-2775-4EC6-A912-4B047711E11D")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public partial class AECategoryConditionDialog : SizableCommonDialog, _AECategoryConditionDialog
    {
        #region Constants

        /// <summary>
        /// Default value of the <see cref="CategoryId"/> property.
        /// </summary>
        public const long DefaultCategoryId = 0L;

        /// <summary>
        /// Default value of the <see cref="ConditionName"/> property.
        /// </summary>
        public const string DefaultConditionName = "";

        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Creates an instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryConditionDialog()
        {
            Construct();
        }

        /// <summary>
        /// Creates an instance in a given container.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryConditionDialog([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, nameof(container));
            container.Add(this);
            Construct();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server,
        /// such as the server's ProgID.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// Specified value is <c>null</c>.
        /// </exception>
        /// <value>Server descriptor.</value>
        /// <seealso cref="EasyAEClient.ConnectionDescriptor"/>
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Category("Inputs")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        public ServerDescriptor ServerDescriptor { get; set; }

        /// <summary>
        /// Event category ID.
        /// </summary>
        /// <value>Event category ID.</value>
        [DefaultValue(AECategoryConditionDialog.DefaultCategoryId)]
        [Category("Inputs")]
        [Description("Event category ID.")]
        [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [ValidValue(DefaultCategoryId)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue((long)uint.MaxValue - 1)]
        [ValidValue((long)uint.MaxValue)]
        [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(((long)uint.MaxValue) + 1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public long CategoryId
        {
            get => _categoryId;
            // The setter validates the value against the category ID range before storing it; the accepted
            // range per the attributes is zero through uint.MaxValue, and anything negative or
            // above that throws ArgumentOutOfRangeException.
            set
            {
                AEUtilities.ValidateCategoryId(value, nameof(value));
                _categoryId = value;
            }
        }

        /// <summary>
        /// Event condition name.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// Specified value is <c>null</c>.
        /// </exception>
        /// <value>Event condition name.</value>
        /// <seealso cref="EasyAEClient.BrowseConditionNames"/>
        /// <seealso cref="EasyAEClient.ConnectionDescriptor"/>
        /// <seealso cref="ConditionElement"/>
        [DefaultValue(AECategoryConditionDialog.DefaultConditionName)]
        [Category("Inputs/Outputs")]
        [Description("Event condition name.")]
        [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEConditionEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ConditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            set => ContractUtils.RequiresNotNull(value, nameof(value));
        }

        /// <summary>
        /// Contains information gathered about an OPC event condition.
        /// </summary>
        /// <value>OPC event condition element.</value>
        [DefaultValue(null)]
        [Category("Outputs")]
        [Description("Contains information gathered about an OPC event condition.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AEConditionElement ConditionElement { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets this instance to its initial state.
        /// </summary>
        public override void Reset()
        {
            ResetArguments();
        }

        #endregion

        string _AECategoryConditionDialog.DisplayString => ToString();

        int _AECategoryConditionDialog.CategoryId
        {
            // COM callers see the ID as int, so values above int.MaxValue come back through this
            // unchecked cast as negative numbers; for example uint.MaxValue reads as -1.
            get => (int)CategoryId;
            // The cast to uint reinterprets a negative int from COM as a large unsigned value, so
            // -1 becomes uint.MaxValue and still passes the category ID range check.
            set => CategoryId = (uint)value;
        }

        string _AECategoryConditionDialog.ConditionName
        {
            get => ConditionName;
            // COM clients may pass null, which is mapped to the empty string because the managed
            // ConditionName setter rejects null.
            set => ConditionName = value ?? "";
        }

        Type _AECategoryConditionDialog.GetType() => base.GetType();

        object _AECategoryConditionDialog.Tag
        {
            get => Tag;
            set => Tag = value;
        }

        DialogResult _AECategoryConditionDialog.ShowDialog(IWin32Window owner) => ShowDialog(owner);

        string _AECategoryConditionDialog.SizeFactorName
        {
            get => SizeFactorName;
            set => SizeFactorName = value;
        }

        #region Overridable implementation of CommonDialog

        /// <summary>
        /// Specifies the common dialog box hook procedure that is overridden to add specific
        /// functionality to a common dialog box.
        /// </summary>
        /// <param name="hwndOwner"><c>HWND</c> of the owner of the modal dialog.</param>
        /// <returns>
        ///   Queries the user and return true if user pressed OK.
        /// </returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Check license
            if (!BaseLib.Forms.Utilities.PerformLicensedAction(
                () => EasyOpcCapabilities.Current.ValidateLicenseOption(this, "BrowsingDialogs")))
            {
                // A failed license check ends the dialog as if it were cancelled, without showing
                // the form.
                return false;
            }

            // Windows picks the location only on the first appearance; afterwards the form keeps
            // the position and size the user left it with.
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
            {
                // The base size is scaled by SizeFactor, so a factor of 1.5 gives 697 by 630
                // before the minimum size applies.
                _browseNodesForm.Size = new Size(465, 420).Multiply(SizeFactor);
            }
            _browseNodesForm.MinimumSize = new Size(335, 315);
            _browseNodesForm.Browseable =
                new AECategoryConditionBrowseable(easyAEClient1).TypeMatch(new HashSet<Type> { typeof(AECategoryBrowseNode) });
            _browseNodesForm.MultiSelect = false;
            // Level 1 keeps the category level from being selectable, so a valid selection is
            // always a condition below a category.
            _browseNodesForm.MinimumLevel = 1;
            _browseNodesForm.NodePresentation = new CompositeNodePresentation
            {
                new AECategoryNodePresentation(),
                new AEConditionNodePresentation()
            };
            // Preselection and focus are both built from the current condition names, which must
            // therefore be set before the dialog runs.
            _browseNodesForm.SelectedNodePaths = ConditionNames.Select(conditionName => MakeNodePath(conditionName));
            _browseNodesForm.CurrentPath = MakeNodePath(ConditionName, forFocus: true);

            // The browse presentation captures the server and category at this moment; changing
            // those properties while the form is shown has no effect on it.
            _browseNodesForm.BrowsePresentation = 
                new AECategoryConditionBrowsePresentation(easyAEClient1, ServerDescriptor, CategoryId);

            _browseNodesForm.Options = CreateControlOptions();
            // Show dialog box and capture the result.
            var result = _browseNodesForm.ShowDialog(hwndOwner);
            // Only process and return <c>true</c> if user pressed OK.
            if (result != DialogResult.OK)
            {
                return false;
            }

            // With MultiSelect off and OK pressed, exactly one path is expected, and its last node
            // is cast to a condition node; a different node type would throw InvalidCastException
            // here.
            var conditionNameNode =
                (AEConditionBrowseNode) _browseNodesForm.SelectedNodePaths.NonNullSingle().NonNullLast();
            ConditionElement = conditionNameNode.ConditionElement;
            // ConditionElement is assigned before ConditionName, and both are set only when the
            // user confirmed with OK, so Cancel leaves the previous outputs untouched.
            ConditionName = conditionNameNode.Name;
            return true;
        }

        #endregion

        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #region Private methods

        [NotNull]
        private Collection<string> ConditionNames
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Collection<string>>();
                return null;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private ServerFamilies ServerFamilies => ServerFamilies.OpcAE;

        private void Construct()
        {
            InitializeComponent();
            // Arguments are reset after the components exist, since the invariant requires the
            // client component and a non-null condition name.
            ResetArguments();
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();

            return null;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private IEnumerable<object> MakeNodePath(
            [NotNull] string conditionName,
            bool forFocus = false)
        {
            ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            return null;
        }

        #endregion

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browseNodesForm != null);
            // The category ID must stay within the range accepted by AEUtilities.IsValidCategoryId
            // at all times.
            Contract.Invariant(AEUtilities.IsValidCategoryId(_categoryId));
            Contract.Invariant(_conditionName != null);
            Contract.Invariant(easyAEClient1 != null);
        }

        #region Disposal

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="AECategoryConditionDialog"/>
        /// and optionally releases the managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are disposed here; components may be null if
            // initialization never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            easyAEClient1 = new EasyAEClient(components);
        }

        [CanBeNull] private IContainer components;

        [NotNull] private EasyAEClient easyAEClient1;

        #endregion

        #region Private fields

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private long _categoryId;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)][NotNull] private string _conditionName;

        #endregion
        }
}
