/*
 * Wraps a node-browsing form in a common dialog that lets the user pick one OPC Alarms and Events
 * condition for a given server and event category. Callers set ServerDescriptor and CategoryId,
 * and optionally ConditionName to set the initial focus, then show the dialog. RunDialog checks
 * licensing, borrows a pooled client and configures the shared BrowseNodesForm. On OK it writes
 * the chosen node back into ConditionElement and ConditionName. Both constructors finish in
 * Construct, and an explicit interface exposes the same properties to COM callers, converting the
 * category ID and null names as they come in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Contract = BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.Forms.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select an OPC event condition.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._AECategoryConditionDialog))]
    [ComVisible(true)]
    [Description("Displays a dialog box from which the user can select OPC-A&amp;E category available " +
        "on a specified event condition.")]
    [Designable]
    [GeneratedTestCategory("OpcClassic"), GeneratedTestCategory("OpcAlarmsAndEvents")]
    [Guid("AF092523-2775-4EC6-A912-4B047711E11D")]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(AECategoryConditionDialog))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class AECategoryConditionDialog : SizableCommonDialog, ComTypes._AECategoryConditionDialog
    {
        #region Public constants

        /// <summary>
        /// Default value for the <see cref="CategoryId"/> property.
        /// </summary>
        public const long DefaultCategoryId = 0;

        /// <summary>
        /// Default value for the <see cref="ConditionName"/> property.
        /// </summary>
        public const string DefaultConditionName = "";

        #endregion

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AECategoryConditionDialog"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryConditionDialog()
        {
            // When the dialog is created through COM, the licensing context is tagged with the COM
            // interface type. CheckLicense looks for that tag to require the extra COM interface
            // license before any dialog is shown.
            if (BriviNex.BaseLib.Runtime.InteropServices.Globals.ActivatedByCom(1))
                ((ILicensingContextHolder) this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._AECategoryConditionDialog));
            // Shared initialization with the container constructor: it creates the components
            // container and runs ResetArguments.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AECategoryConditionDialog"/> class.
        /// </summary>
        /// <param name="container">
        /// An <see cref="IContainer"/> that represents the container for this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryConditionDialog([NotNull] IContainer container)
        {
            // A null container is rejected here, before the dialog is registered anywhere.
            Contract.RequiresNotNull(container, "container");
            // Adding the dialog to the container ties its lifetime to it, so disposing the
            // container disposes this dialog too.
            container.Add(this);
            Construct();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the server descriptor that specifies the server and the connection to it.
        /// </summary>
        /// <value>The server descriptor that specifies the server and the connection to it.</value>
        [Category("Inputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Contains information necessary to identify and connect to an OPC server, such " +
            "as the server's ProgID.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        public ServerDescriptor ServerDescriptor
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get => _serverDescriptor;
            set => _serverDescriptor = value;
        }

        /// <summary>
        /// Gets or sets the event category ID.
        /// </summary>
        /// <value>The event category ID.</value>
        [Category("Inputs")]
        [DefaultValue(DefaultCategoryId)]
        [Description("Event category ID.")]
        [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcVSDesign, " +
            "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(9223372036854775807L, typeof(ArgumentOutOfRangeException))]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        public long CategoryId
        {
            // Returns the stored value directly; the range check happens only in the setter.
            get => _categoryId;
            set
            {
                // The range check runs before assignment, so a rejected value leaves the previous
                // ID in place. The attributes above list 0 through 4294967295 as accepted, and
                // negative or larger values as rejected.
                AEUtilities.ValidateCategoryId(value, nameof(value));
                _categoryId = value;
            }
        }

        /// <summary>
        /// Gets or sets the condition name.
        /// </summary>
        /// <value>The condition name.</value>
        [Category("Inputs/Outputs")]
        [DefaultValue(DefaultConditionName)]
        [Description("Event condition name.")]
        [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEConditionEditor, BriviNex.EasyOpcVSDesign, " +
            "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ConditionName
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // The result is declared non-null; the setter's check and the invariant on
                // _conditionName keep that true.
                Contract.EnsuresNotNullResult<string>();
                return _conditionName;
            }
            set
            {
                // Null is rejected, but an empty string is allowed; MakeNodePath then adds no
                // condition descriptor to the path.
                Contract.RequiresNotNull(value, nameof(value));
                _conditionName = value;
            }
        }

        /// <summary>
        /// Gets the event condition element.
        /// </summary>
        /// <value>Event condition element.</value>
        [Category("Outputs")]
        [DefaultValue(null)]
        [Description("Contains information gathered about an OPC event condition.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AEConditionElement ConditionElement
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get => _conditionElement;
            // Only RunDialog assigns this, after the user confirms a selection; a cancelled dialog
            // leaves the previous value.
            private set => _conditionElement = value;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets the values of all members of the <see cref="AECategoryConditionDialog"/> class.
        /// </summary>
        public override void Reset()
        {
            // Delegates to the same ResetArguments call that the constructors make through
            // Construct.
            ResetArguments();
        }

        #endregion // Public methods

        #region Private implementation of the ComTypes._AECategoryConditionDialog interface

        /// <summary>
        /// COM clients get the ToString text as their display string.
        /// </summary>
        string ComTypes._AECategoryConditionDialog.DisplayString => ToString();

        int ComTypes._AECategoryConditionDialog.CategoryId
        {
            // This is a narrowing cast: in the default unchecked context, the largest accepted ID,
            // 4294967295, reads back here as -1.
            get => (int) CategoryId;
            // Casting through uint maps any int into 0..4294967295, so a -1 written from COM
            // becomes 4294967295 and a round trip through the getter restores the original ID.
            set => CategoryId = (uint) value;
        }

        string ComTypes._AECategoryConditionDialog.ConditionName
        {
            get => ConditionName;
            // A null from COM is replaced by the empty default instead of reaching the non-null
            // check in ConditionName.
            set => ConditionName = value ?? DefaultConditionName;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows the browsing dialog.
        /// </summary>
        /// <param name="hwndOwner">
        /// Handle to the window that owns the dialog box.
        /// </param>
        /// <returns><c>true</c> if the user selected a condition; otherwise, <c>false</c>.</returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Licensing is checked before a pooled client is borrowed, so a refused license
            // returns false without touching the pool or the form.
            if (!CheckLicense())
                return false;

            // Declared outside the try block so the finally block can see whether a client was
            // actually obtained.
            EasyAEClient easyClient = null;
            try
            {
                // When the appearance needs refreshing, Windows places the form and it is sized
                // afresh. Otherwise Manual keeps the location and size left from an earlier run of
                // the same form.
                _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
                if (AppearanceNeedsRefresh)
                {
                    // The base size of 465 by 420 is scaled by SizeFactor.
                    _browseNodesForm.Size = new Size(465, 420).Multiply(SizeFactor);
                }
                // The minimum size is not scaled, so it stays 335 by 315 whatever SizeFactor is.
                _browseNodesForm.MinimumSize = new Size(335, 315);

                // The client comes from a shared pool and must go back through ReleaseObject; the
                // finally block does that on every exit path, including exceptions.
                easyClient = EasyAEClientPool.Instance.RequestObject(EasyAEClientSelector.Default,
                    this.GetLicensingContext());
                // Browsing runs through the borrowed client, and TypeMatch restricts it to the
                // listed node type.
                _browseNodesForm.Browseable = new AECategoryConditionBrowseable(easyClient)
                    .TypeMatch(new HashSet<Type>
                    {
                        typeof(AECategoryBrowseNode)
                    });
                // Single selection is what lets the result step expect exactly one selected path.
                _browseNodesForm.MultiSelect = false;
                _browseNodesForm.MinimumLevel = 1;
                _browseNodesForm.NodePresentation = new CompositeNodePresentation
                {
                    new AECategoryNodePresentation(),
                    new AEConditionNodePresentation(),
                };
                // ConditionNames always yields an empty collection, so this assigns an empty
                // sequence of paths; the initial position comes from CurrentPath instead.
                _browseNodesForm.SelectedNodePaths = ConditionNames
                    .Select(conditionName => MakeNodePath(conditionName));
                // With forFocus true, an empty ConditionName still gives a two-step path ending at
                // the configuration node under the client-and-server root.
                _browseNodesForm.CurrentPath = MakeNodePath(ConditionName, forFocus:true);
                // The presentation receives the client, the server and the category ID chosen by
                // the caller.
                _browseNodesForm.BrowsePresentation = new AECategoryConditionBrowsePresentation(
                    easyClient,
                    ServerDescriptor,
                    CategoryId);
                _browseNodesForm.Options = CreateControlOptions();
                // Any result other than OK, Cancel included, leaves ConditionElement and
                // ConditionName unchanged.
                if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                    return false;
                // The single selected path runs from root to leaf, and its last element is taken
                // as the chosen condition node.
                var item = (AEConditionBrowseNode) _browseNodesForm.SelectedNodePaths.NonNullSingle().NonNullLast();
                // The element and the name are both taken from the same node, so the two outputs
                // describe one condition.
                ConditionElement = item.ConditionElement;
                ConditionName = item.Name;
                return true;
            }
            finally
            {
                // A null client means RequestObject never returned one, so nothing is handed back
                // to the pool.
                if (easyClient != null)
                    EasyAEClientPool.Instance.ReleaseObject(easyClient);
            }
        }

        /// <summary>
        /// This is the source for the paths assigned to SelectedNodePaths in RunDialog; each read
        /// builds a new, empty collection.
        /// </summary>
        [NotNull]
        private Collection<string> ConditionNames
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                Contract.EnsuresNotNullResult<Collection<string>>();
                var result = new Collection<string>();
                return result;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private ServerFamilies ServerFamilies
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // A constant result that does not depend on instance state.
                return ServerFamilies.OnlyOpcAlarmAndEvents;
            }
        }

        /// <summary>
        /// Returns false at the first failing check. The COM check runs only for instances whose
        /// context carries the COM tag, and the browsing-dialog license is then checked for every
        /// instance.
        /// </summary>
        private bool CheckLicense()
        {
            // COM handling
            if (((ILicensingContextHolder)this).Context.ContextTypes
                .Contains(typeof(ComTypes._AECategoryConditionDialog)))
            {
                if (!Utilities.PerformLicensedAction(() =>
                    EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface",
                    "License for COM interface is not granted. Obtain and install proper license to resolve this error.")))
                    return false;
            }

            // Validated against this instance's licensing context, which carries the COM tag when
            // the parameterless constructor set it.
            if (!Utilities.PerformLicensedAction(() => Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
                return false;
            return true;
        }

        private void Construct()
        {
            // Creates the components container that Dispose later releases.
            InitializeComponent();
            ResetArguments();
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            Contract.EnsuresNotNullResult<BrowseNodesControlOptions>();

            // A fresh options object with default settings is built on each call and assigned to
            // the form on every run.
            var result = new BrowseNodesControlOptions();
            return result;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private IEnumerable<object> MakeNodePath([NotNull] string conditionName, bool forFocus = false)
        {
            Contract.RequiresNotNull(conditionName, nameof(conditionName));
            Contract.EnsuresNotNullResult<IEnumerable<object>>();

            // For a name such as Alarm1 the result is [ClientAndServerUri, condition descriptor
            // Alarm1]. An empty name gives [ClientAndServerUri] alone, or [ClientAndServerUri,
            // ConfigurationUri] when forFocus is true.
            var path = new List<object>();
            path.Add(AEClientBrowsingUtilities.ClientAndServerUri);
            if (conditionName.Length > 0)
                path.Add(new AEConditionDescriptor(conditionName));
            else if (forFocus)
                path.Add(AEClientBrowsingUtilities.ConfigurationUri);
            return path;
        }

        #region Contract invariants

        /// <summary>
        /// These are Code Contracts invariants: the form exists, the category ID stays valid and
        /// the condition name is never null. The CategoryId and ConditionName setters check the
        /// last two before storing.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_browseNodesForm != null);
            System.Diagnostics.Contracts.Contract.Invariant(AEUtilities.IsValidCategoryId(_categoryId));
            System.Diagnostics.Contracts.Contract.Invariant(_conditionName != null);
        }

        #endregion

        private ServerDescriptor _serverDescriptor;
        private AEConditionElement _conditionElement;
        [CanBeNull] private IContainer components;
        /// <summary>
        /// Hidden from the debugger's variable view, where the public property shows the value
        /// instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _categoryId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private string _conditionName;
        /// <summary>
        /// Created once with the dialog and reused by every RunDialog call, which reassigns each
        /// form property it relies on before showing it.
        /// </summary>
        [NotNull] private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, when disposing is true.
            if (disposing && (components != null))
            {
                // ReSharper disable once PossibleNullReferenceException
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// COM clients get the runtime type of the dialog through base.GetType.
        /// </summary>
        Type ComTypes._AECategoryConditionDialog.GetType()
        {
            return base.GetType();
        }

        object ComTypes._AECategoryConditionDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        DialogResult ComTypes._AECategoryConditionDialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        string ComTypes._AECategoryConditionDialog.SizeFactorName
        {
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }

        #endregion
    }
}
