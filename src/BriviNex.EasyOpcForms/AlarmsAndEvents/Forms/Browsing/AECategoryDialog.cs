using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Windows = System.Windows;
using System.Windows.Forms;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.Forms.Browsing.Internal;
using BriviNex.EasyOpc.Forms.Implementation;
using ComGlobals = BriviNex.BaseLib.Runtime.InteropServices.Internal.Globals;
using FormsGlobals = BriviNex.EasyOpc.Forms.Implementation.Globals;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select OPC-A&amp;E event categories.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_AECategoryDialog))]
    [ComVisible(true)]
    [Description("Displays a dialog box from which the user can select OPC-A&E event categories.")]
    [DisplayName("OPC-A&E Category Dialog")]
    [BriviNex.BaseLib.Annotations.Designable]
    [ToolboxBitmap(typeof(AECategoryDialog))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Guid("B1C4D316-08D7-4CC0-88CC-979AE1455736")]
    public sealed class AECategoryDialog : AEDialog, _AECategoryDialog
    {
        #region Constants

        // ReSharper disable InconsistentNaming

        #region Defaults

        /// <summary>
        /// Default value of the <see cref="CategoryId"/> property.
        /// </summary>
        public const long DefaultCategoryId = 0;

        /// <summary>
        /// Default value of the <see cref="MultiSelect"/> property.
        /// </summary>
        public const bool DefaultMultiSelect = true;
        #endregion

        // ReSharper restore InconsistentNaming

        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AECategoryDialog()
        {
            // Instance initialization
            if (ComGlobals.ActivatedByCom(1))
            {
                // Register a context type that says it was activated not by the developer, but by a chain of COM activation
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_AECategoryDialog));
            }

            // Construct must run in both constructors because it assigns every NotNull argument
            // field through ResetArguments.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Container used in a designer.</param>
        public AECategoryDialog([NotNull] IContainer container)
        {
            // The check comes first, so a null container throws before any initialization.
            Always.RequiresNotNull(container, "container");

            // Instance construction
            Construct();

            // The component is added only after construction, so the container receives a fully
            // initialized instance and disposes it along with itself.
            container.Add(this);
        }
        #endregion

        #region Private Fields

        #region DesignerSerializationVisibility=Hidden

        /// <summary>
        /// Property value (AECategoryElementCollection).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private AECategoryElementCollection _categoryElements;

        /// <summary>
        /// Property value (Collection&lt;long&gt;).
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Collection<long> _categoryIds;

        /// <summary>
        /// Property value (AEEventType).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AEEventType _eventTypes;

        /// <summary>
        /// Property value (ServerDescriptor).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;
        #endregion

        #region DesignerSerializationVisibility=Synchronized

        /// <summary>
        /// Property value (Boolean).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = DefaultMultiSelect;
        #endregion

        #region DesignerSerializationVisibility=Visible

        /// <summary>
        /// Components.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IContainer components;

        /// <summary>
        /// Form that allows browsing nodes.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();
        #endregion

        #endregion

        #region Public Properties

        #region DesignerSerializationVisibility=Hidden

        /// <summary>
        /// Type of event, or multiple event types combined.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AEEventType DefaultEventTypes => new AEEventType(AEEventTypes.Simple | AEEventTypes.Tracking | AEEventTypes.Condition);

        /// <summary>
        /// A collection of event category elements.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private static AECategoryElementCollection DefaultCategoryElements => new AECategoryElementCollection();
        #endregion

        #region DesignerSerializationVisibility=Synchronized

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [DisplayName("Multi-select")]
        [Category("Mode")]
        public bool MultiSelect
        {
            [Pure]
            get { return _multiSelect; }
            set { _multiSelect = value; }
        }
        #endregion

        #region DesignerSerializationVisibility=Visible

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server,
        /// such as the server's ProgID.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [DisplayName("Server Descriptor")]
        [Category("Inputs")]
        public ServerDescriptor ServerDescriptor
        {
            [Pure]
            get { return _serverDescriptor; }
            set
            {
                // Null throws ArgumentNullException and leaves the previous descriptor;
                // ServerDescriptor.Null is used for "no server" instead.
                Always.RequiresNotNull(value, "value");

                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Type of event, or multiple event types combined.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue(typeof(AEEventType), "All")]
        [Description("Type of event, or multiple event types combined.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Event Types")]
        [Category("Inputs")]
        public AEEventType EventTypes
        {
            [Pure]
            get { return _eventTypes; }
            set
            {
                // Null is rejected here, so EventTypes always holds a value when SetupForm passes
                // it to the browseable and the presentation.
                Always.RequiresNotNull(value, "value");

                _eventTypes = value;
            }
        }

        /// <summary>
        /// Event category ID.
        /// </summary>
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        [InvalidValue(-9223372036854775808, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(4294967296, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(+9223372036854775807, typeof(ArgumentOutOfRangeException))]
        [DefaultValue(DefaultCategoryId)]
        [Description("Event category ID.")]
        [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AECategoryEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Category ID")]
        [RefreshProperties(RefreshProperties.All)] // Refresh the whole info box -- <CategoryElements> could change
        [Category("Inputs/Outputs")]
        public long CategoryId
        {
            // CategoryId has no field of its own; it is always derived from CategoryIds, with
            // DefaultCategoryId as the fallback.
            [Pure]
            get { return CategoryIds.SoloElementOrValue(DefaultCategoryId); }
            set
            {
                // Validation runs before the collection is replaced, so a rejected value leaves
                // the current IDs untouched.
                AEUtilities.ValidateCategoryId(value, "value");

                // A new collection replaces the old one rather than clearing it, so a reference
                // taken earlier from CategoryIds keeps its contents.
                CategoryIds = new Collection<long>();
                // Zero means "no category": it leaves the collection empty, which also makes
                // ShouldSerializeCategoryIds return false.
                if (value != DefaultCategoryId)
                    CategoryIds.Add(value);
            }
        }

        /// <summary>
        /// A collection of event category Ids.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("A collection of event category Ids.")]
        [DisplayName("Category IDs")]
        [RefreshProperties(RefreshProperties.All)] // Refresh the whole info box -- <CategoryElements> could change
        [Category("Inputs/Outputs")]
        [NotNull]
        public Collection<long> CategoryIds
        {
            [Pure]
            get { return _categoryIds; }
            set
            {
                Always.RequiresNotNull(value, "value");

                _categoryIds = value;
            }
        }

        /// <summary>
        /// A collection of event category elements.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("A collection of event category elements.")]
        [DisplayName("Category Elements")]
        [RefreshProperties(RefreshProperties.All)] // Refresh the whole info box -- <CategoryElements> could change
        [Category("Outputs")]
        [ItemNotNull]
        [NotNull]
        public AECategoryElementCollection CategoryElements
        {
            [Pure]
            get { return _categoryElements; }
            // Only RunDialog and ResetCategoryElements assign this; callers can read the elements
            // but not replace them.
            private set { _categoryElements = value; }
        }

        /// <summary>
        /// Contains information gathered about an OPC event category.
        /// </summary>
        [DefaultValue(null)]
        [Description("Contains information gathered about an OPC event category.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Category Element")]
        [Category("Outputs")]
        [CanBeNull]
        public AECategoryElement CategoryElement
        {
            // Derived from the elements gathered by the last accepted dialog; nothing is stored
            // separately.
            [Pure]
            get { return _categoryElements.SoloElementOrDefault(); }
        }
        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the dialog as if a new instance has been created.
        /// All arguments are reset to their default value (as specified in their <see cref="DefaultValueAttribute"/>).
        /// </summary>
        public override void Reset()
        {
            // Only the arguments handled by ResetArguments are restored; MultiSelect is not
            // assigned here.
            ResetArguments();
        }
        #endregion

        #region ComTypes._AECategoryDialog Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AECategoryDialog.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        DialogResult _AECategoryDialog.ShowDialog(IWin32Window owner)
        {
            // Goes through RunDialog, so COM callers pass the same licence checks as .NET callers.
            return base.ShowDialog(owner);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32Collection _AECategoryDialog.CategoryIds
        {
            // The unchecked narrowing is the reverse of the setter's mapping: IDs above
            // Int32.MaxValue reach COM as negative numbers, e.g. 4294967295 becomes -1, and they
            // come back unchanged through the setter.
            get { return new Int32Collection(CategoryIds.Select(l => (int) l).ToList()); }
            set
            {
                Always.RequiresNotNull(value, "value");

                // Each Int32 from COM is read as unsigned before widening, so -1 becomes
                // 4294967295 and every Int32 maps into the accepted ID range of 0 to 4294967295.
                CategoryIds = new Collection<long>(value.Select(i => (long) (uint) i).ToList());
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32 _AECategoryDialog.CategoryId
        {
            // Narrows the same way as the collection getter, so 4294967295 is returned as -1.
            get { return (int) CategoryId; }
            // As with the collection, a negative Int32 is reinterpreted as unsigned, e.g. -2
            // becomes 4294967294, before the long setter validates it.
            set { CategoryId = (uint) value; }
        }
        #endregion

        #region Methods overridden by inheritors

        /// <summary>
        /// Defines the common dialog box hook procedure that is overridden
        /// to add specific functionality to a custom dialog box.
        /// </summary>
        /// <param name="hwndOwner">A <b>HWND</b>COM structure that represents the window handle of the dialog box that owns the
        /// dialog box being displayed.</param>
        /// <returns>
        /// Return value of the base method.
        /// </returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // The COM licence option is checked only for instances whose context type was
            // registered by the COM-activated constructor.
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_AECategoryDialog)))
            {
                // Verify COM interface license
                if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner),
                    () => Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface",
                        "License for COM interface is not granted. Obtain and install proper license to resolve this error.", "BriviNex.{29B68A98}")))
                {
                    // Returning false makes the dialog report that it was not accepted, and the
                    // previous outputs stay as they were.
                    return false;
                }
            }

            // This browsing-dialog licence check applies to every caller, whether or not the
            // instance was activated through COM.
            if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner),
                () => FormsGlobals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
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

            // Obtain the client
            IEasyAEClient easyUAClient = client;

            // Setup the form
            SetupForm(easyUAClient);

            // This sets/resets the current selection
            _browseNodesForm.SelectedNodePaths =
                CategoryIds.Select(categoryId => MakeNodePath(categoryId));
            // With forFocus set and a category ID of 0, focus stays on the server node instead of
            // a category node.
            _browseNodesForm.CurrentPath = MakeNodePath(CategoryId, true);

            // Show the form (modally)
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;

            // Get selected items
            CategoryElements = new AECategoryElementCollection();
            // Outputs are replaced only after the user accepts; on cancel or a failed licence
            // check the previous IDs and elements are kept.
            CategoryIds = new Collection<long>();
            foreach (var nodePath in _browseNodesForm.SelectedNodePaths)
            {
                // The cast throws if a selected path does not end in an AECategoryBrowseNode.
                var browseNode = (AECategoryBrowseNode) nodePath.NonNullLast();
                var categoryElement = browseNode.CategoryElement;
                // Elements and IDs are appended in the same order, so entry i of each collection
                // refers to the same selected category.
                CategoryElements.Add(categoryElement);
                CategoryIds.Add(browseNode.CategoryId);
            }

            // Done.
            return true;
        }
        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerFamilies ServerFamilies
        {
            // This dialog always browses OPC Alarms and Events servers.
            [Pure]
            get { return ServerFamilies.OpcAlarmsAndEvents; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// InitializeComponent runs before ResetArguments, so the components container exists
        /// before any argument is assigned.
        /// </summary>
        private void Construct()
        {
            // Initialization
            InitializeComponent();

            // Reset all user properties
            ResetArguments();
        }

        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            // The two null pane settings keep the values chosen at design time; the box heights
            // are three default lines plus three pixels.
            return new BrowseNodesControlOptions
            {
                ShowBackwardButton = false,
                ShowForwardButton = false,
                ShowFormInformationBox = true,
                ShowListWithLeaves = true,
                ShowUpButton = false,
                ListAllowViewDetails = true,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = false,
                ShowImagesInSelectedNodesList = false,
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ToolBarLocation = BrowseNodesToolBarLocation.BottomOnForm,
                ShowStatusInformation = true,
                ShowListViewButton = true,
                ShowListViewViewMenuItemsInToolBar = false,
                ShowSearchBox = false,
                TurnErrorsPaneOnOff = null, // Inherit from design time
                TurnNodeInformationPaneOnOff = null,  // Inherit from design time
                ToolBarVerticalHeight = 33, // Pixels
                FormInformationBoxHeight = 3 * BrowseNodesControlOptions.DefaultLineHeight + 3, // Pixels
                NodeInformationBoxHeight = 3 * BrowseNodesControlOptions.DefaultLineHeight + 3, // Pixels
            };
        }

        /// <summary>
        /// Builds the node path that the browse form uses to select or focus a category.
        /// </summary>
        [NotNull]
        private IEnumerable<object> MakeNodePath(long categoryId, bool forFocus = false)
        {
            // Every path starts at the server node, so category nodes always sit one level below
            // it.
            var nodePath = new List<object>() {
                new ServerBrowseNode(ServerDescriptor)
            };

            // If we are setting focus and the ID is 0, stop at the server
            if (!forFocus || categoryId != DefaultCategoryId)
            {
                // When building selection paths, the category node is always appended, even for ID
                // 0; only the focus path stops at the server.
                nodePath.Add(new AECategoryBrowseNode(ServerDescriptor, categoryId));
            }

            return nodePath;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This holds because the setter rejects null and ResetArguments assigns
            // ServerDescriptor.Null during construction.
            Debug.Assert(ServerDescriptor != null, "ServerDescriptor should not be null!");
        }

        /// <summary>
        /// Resets the dialog parameters to the default values.
        /// </summary>
        private void ResetArguments()
        {
            // ServerDescriptor
            ServerDescriptor = ServerDescriptor.Null;

            // EventTypes
            EventTypes = DefaultEventTypes;

            // CategoryId
            ResetCategoryIds();

            // CategoryElements
            ResetCategoryElements();
        }

        private void SetupForm([NotNull] IEasyAEClient easyAEClient)
        {
            // --- Start Position and Size

            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;

            // Calculate dialog size from scaling factor.
            // Note: Must do it here because inside the constructor, SizeFactorName is not reliable.
            if (AppearanceNeedsRefresh)
                _browseNodesForm.Size = new Size(465, 435).Multiply(SizeFactor);

            // Unlike the start size, the minimum size is not multiplied by SizeFactor.
            _browseNodesForm.MinimumSize = new Size(335, 340);

            // Multi-select
            _browseNodesForm.MultiSelect = MultiSelect;

            // --- Browseable
            _browseNodesForm.Browseable =
                new AECategoryBrowseable(easyAEClient, EventTypes).TypeMatch(new HashSet<Type>() {
                    typeof(ServerBrowseNode)
                });
            _browseNodesForm.MinimumLevel = 1;

            // --- NodePresentation
            _browseNodesForm.NodePresentation = new CompositeNodePresentation() {
                new ServerNodePresentation(),
                new AECategoryNodePresentation()
            };

            // --- BrowsePresentation
            //
            _browseNodesForm.BrowsePresentation =
                new AECategoryBrowsePresentation(ServerDescriptor, EventTypes);

            // --- Control options
            //
            _browseNodesForm.Options = CreateControlOptions();
        }

        private void ResetCategoryElements()
        {
            // Each reset gets its own new collection, so resetting never shares an instance
            // between dialogs.
            CategoryElements = DefaultCategoryElements;
        }

        private bool ShouldSerializeCategoryElements()
        {
            // DefaultCategoryElements creates a new collection on every read, so this compares
            // against a fresh instance.
            return CategoryElements != DefaultCategoryElements;
        }

        private void ResetCategoryIds()
        {
            // A new collection is assigned rather than the current one cleared, so a collection
            // held by a caller is not modified.
            CategoryIds = new Collection<long>();
        }

        private bool ShouldSerializeCategoryIds()
        {
            // IDs are serialized only when present; the empty collection is the reset state.
            return CategoryIds.Count > 0;
        }
        #endregion

        #region Disposal

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal; the base class cleans up in both
            // cases.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support which initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        Type _AECategoryDialog.GetType()
        {
            // Returns the runtime type of the instance to COM clients.
            return base.GetType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object _AECategoryDialog.Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AECategoryDialog.SizeFactorName
        {
            get { return base.SizeFactorName; }
            set { base.SizeFactorName = value; }
        }
        #endregion
    }
}
