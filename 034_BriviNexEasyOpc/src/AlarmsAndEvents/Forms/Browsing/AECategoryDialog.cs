using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

    /// <summary>Displays a dialog box from which the user can select OPC-A&amp;E event categories.</summary>
    /// <remarks>
    /// <para>
    /// You can set the output category id via <see cref="CategoryId"/> member, and get multiple category ids
    /// via <see cref="CategoryIds"/> member.
    /// </para>
    /// </remarks>
    /// <seealso cref="BriviNex.BaseLib.Forms.SizableCommonDialog"/>
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AECategoryDialog))]
    [ComVisible(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [LicenseProvider(typeof (EasyOpcLicenseProvider))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Drawing.ToolboxBitmap(typeof(AECategoryDialog))]
    [Designable]
    [Description("Displays a dialog box from which the user can select OPC-A&amp;E event categories.")]
    [Guid("B1C4D316-08D7-4CC0-88CC-979AE1455736")]
    [CLSCompliant(true)]
    public partial class AECategoryDialog : SizableCommonDialog, _AECategoryDialog
    {
        /// <summary>Category ID default value.</summary>
        public const long DefaultCategoryId = 0;

        /// <summary>Determines whether the dialog allows the user to select multiple categories as output, default value.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = true;

        /// <summary>
        /// Default value of the <see cref="EventTypes"/> input.
        /// Specifies that the corresponding input property will have a default value.
        /// </summary>
        [NotNull]
        public static AEEventType DefaultEventTypes
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AEEventType>();

                return BriviNex.EasyOpc.AlarmsAndEvents.AEEventType.All;
            }
        }

        /// <summary>Category elements default value.</summary>
        [NotNull]
        static private AECategoryElementCollection DefaultCategoryElements
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AECategoryElementCollection>();

                return AECategoryElementCollection.Empty;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AECategoryElementCollection _categoryElements;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Collection<long> _categoryIds;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = DefaultMultiSelect;

        /// <summary>
        /// Construct an instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryDialog()
        {
            Construct();
        }

        /// <summary>
        /// Construct an instance and register it to the specified container.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="container"/> is <see langword="null"/>
        /// <para>(<see cref="P:System.ArgumentNullException.ParamName"/> is set to <c>"container"</c>)</para>
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryDialog([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, "container");
            // The container overload routes through a separate construction path; the null check
            // runs first so nothing is initialized for a null container.
            ConstructWithContainer(container);
        }

        /// <summary>
        /// Event category elements.
        /// </summary>
        [Category("Outputs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("A collection of event category elements.")]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public AECategoryElementCollection CategoryElements
        {
            get
            {
                return _categoryElements;
            }

            private set
            {
                // Enforces the NotNull contract of the backing field, which the object invariant
                // also checks.
                ContractUtils.RequiresNotNull(value, "value");

                _categoryElements = value;
            }
        }

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple categories as output.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultMultiSelect)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool MultiSelect
        {
            get
            {
                return _multiSelect;
            }

            set
            {
                _multiSelect = value;
            }
        }

        /// <summary>
        /// The description of the server to connect to.
        /// </summary>
        [Category("Inputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor { get; set; }

        /// <summary>
        /// The value retrieved from <see cref="CategoryElement" /> after the dialog has been displayed.
        /// </summary>
        [Category("Inputs/Outputs")]
        [DefaultValue(DefaultCategoryId)]
        [Description("Event category ID.")]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x7FFFFFFFFFFFFFFF, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)] // 0xFFFFFFFE
        [ValidValue(4294967295L)] // 0xFFFFFFFF
        public long CategoryId
        {
            get
            {
                // Yields the single id when exactly one is present, otherwise the default, so with
                // several selected ids this reads as DefaultCategoryId (0).
                return CategoryIds.SoloElementOrDefault();
            }

            set
            {
                // The value is validated and then stored as the only element of CategoryIds, so
                // reading CategoryId afterwards reflects CategoryIds. Zero means "no category"
                // and leaves CategoryIds empty.
                AEUtilities.ValidateCategoryId(value, "value");
                CategoryIds = value == DefaultCategoryId ? new Collection<long>() : new Collection<long> { value };
            }
        }

        /// <summary>
        /// Event type.
        /// </summary>
        [Category("Inputs")]
        [DefaultValue(typeof(AEEventType), "All")]
        [Description("Type of event, or multiple event types combined.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public AEEventType EventTypes { get; set; }

        /// <summary>
        /// List of category identifiers to be displayed initially as selected in the dialog box.
        /// </summary>
        /// <remarks>
        /// <para>
        /// After the dialog has been displayed, <see cref="CategoryIds"/> contains the
        /// event category IDs that were selected in the dialog by the user. If single
        /// event category ID was selected (or if the <see cref="MultiSelect"/> member was
        /// set to <b>false</b>), you can obtain the selected event category ID using the
        /// <see cref="CategoryId"/> member.
        /// </para>
        /// </remarks>
        [Category("Inputs/Outputs")]
        [Description("A collection of event category Ids.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Collection<long> CategoryIds
        {
            get
            {
                // Callers may rely on a non-null result; the invariant keeps _categoryIds set from
                // construction on.
                ContractUtils.EnsuresNotNullResult<Collection<long>>();

                return _categoryIds;
            }

            set
            {
                // A null collection is rejected so CategoryId and the COM accessors can enumerate
                // CategoryIds without a null check.
                ContractUtils.RequiresNotNull(value, "value");

                _categoryIds = value;
            }
        }

        /// <summary>
        /// Event category element.
        /// </summary>
        [Category("Outputs")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Contains information gathered about an OPC event category.")]
        public AECategoryElement CategoryElement
        {
            get
            {
                // Same single-element rule as CategoryId: returns the element only when the
                // collection holds exactly one.
                return CategoryElements.SoloElementOrDefault();
            }
        }

        /// <summary>Resets the state of the dialog.</summary>
        public override void Reset()
        {
            // Only the arguments are reset; the designer components created at construction are
            // kept.
            ResetArguments();
        }

        /// <summary>
        /// Implements the <see cref="_AECategoryDialog.DisplayString">_AECategoryDialog.DisplayString</see> property.
        /// </summary>
        string _AECategoryDialog.DisplayString
        {
            // Exposes the ToString text to COM clients, which cannot call ToString directly.
            get { return ToString(); }
        }

        /// <summary>
        /// Implements the <see cref="_AECategoryDialog.CategoryIds">_AECategoryDialog.CategoryIds</see> property.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        BriviNex.BaseLib.Collections.Specialized.Int32Collection _AECategoryDialog.CategoryIds
        {
            // The narrowing cast back to Int32 wraps values above 2147483647 into negatives, so
            // 4294967295 reads back as -1, which the setter turns into 4294967295 again.
            get { return new Int32Collection(CategoryIds.Select(l => (int)l).ToList()); }
            // Each incoming Int32 is reinterpreted as UInt32 before widening, so negative COM
            // values map to the upper half of the unsigned range; -1 becomes 4294967295, not -1L.
            set { CategoryIds = new Collection<Int64>(value.Select(i => (Int64)(UInt32)i).ToList()); }
        }

        /// <summary>
        /// Implements the <see cref="_AECategoryDialog.CategoryId">_AECategoryDialog.CategoryId</see> property.
        /// </summary>
        int _AECategoryDialog.CategoryId
        {
            // Narrowing mirrors the setter: ids above Int32.MaxValue come back negative to COM
            // clients.
            get { return (int)CategoryId; }
            // The UInt32 cast keeps a negative COM argument inside the 0 to 4294967295 range that
            // ValidateCategoryId accepts; -2 arrives as 4294967294.
            set { CategoryId = (UInt32)value; }
        }

        /// <summary>
        /// Implements the <see cref="_AECategoryDialog.GetType">_AECategoryDialog.GetType</see> method.
        /// </summary>
        Type _AECategoryDialog.GetType()
        {
            // Calls the object GetType so COM clients receive the runtime type, including any
            // subclass.
            return this.GetType();
        }

        /// <summary>
        /// Implements the <see cref="_AECategoryDialog.Tag">_AECategoryDialog.Tag</see> property.
        /// </summary>
        object _AECategoryDialog.Tag
        {
            // The cast to CommonDialog reaches the base Tag implementation rather than the
            // explicit interface member being defined.
            get { return ((CommonDialog)this).Tag; }
            set { ((CommonDialog)this).Tag = value; }
        }

        /// <summary>
        /// Implements the <see cref="_AECategoryDialog.ShowDialog">_AECategoryDialog.ShowDialog</see> method.
        /// </summary>
        System.Windows.Forms.DialogResult _AECategoryDialog.ShowDialog(IWin32Window owner)
        {
            // Casting to CommonDialog calls the base ShowDialog, which avoids recursing into this
            // explicit implementation.
            return ((CommonDialog)this).ShowDialog(owner);
        }

        /// <summary>
        /// Implements the <see cref="_AECategoryDialog.SizeFactorName">_AECategoryDialog.SizeFactorName</see> property.
        /// </summary>
        string _AECategoryDialog.SizeFactorName
        {
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }

        /// <summary>Resets the <see cref="CategoryIds"/> property to its default value.</summary>
        protected void ResetCategoryIds()
        {
            // A fresh collection is allocated rather than clearing the current one, so a
            // collection previously handed to a caller is left untouched.
            CategoryIds = new Collection<long>();
        }

        /// <summary>Resets the <see cref="CategoryElements"/> property to its default value.</summary>
        protected void ResetCategoryElements()
        {
            // All resets share the single AECategoryElementCollection.Empty instance, which is
            // what the reference comparison in ShouldSerializeCategoryElements relies on.
            CategoryElements = DefaultCategoryElements;
        }

        /// <summary>Determines whether the <see cref="CategoryElements"/> property should be serialized in design mode.</summary>
        /// <returns>
        /// <para>
        /// <c>true</c> if the <see cref="CategoryElements">CategoryElements Property</see> should be serialized in design mode;
        /// otherwise, <c>false</c>.
        /// </para>
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is invoked by visual designer to determine whether it should generate code that sets the value of
        /// the <see cref="CategoryElements"/> property to a given value.
        /// </para>
        /// </remarks>
        protected bool ShouldSerializeCategoryElements()
        {
            // Compares by reference against the shared empty collection, so any assigned instance,
            // even an empty one, is reported as needing serialization.
            return CategoryElements != DefaultCategoryElements;
        }

        /// <summary>Determines whether the <see cref="CategoryIds"/> property should be serialized in design mode.</summary>
        /// <returns>
        /// <para>
        /// <c>true</c> if the <see cref="CategoryIds">CategoryIds Property</see> should be serialized in design mode;
        /// otherwise, <c>false</c>.
        /// </para>
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is invoked by visual designer to determine whether it should generate code that sets the value of
        /// the <see cref="CategoryIds"/> property to a given value.
        /// </para>
        /// </remarks>
        protected bool ShouldSerializeCategoryIds()
        {
            // An empty id list counts as the default, so only a non-empty list is written by the
            // designer.
            return CategoryIds.Count != 0;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private ServerFamilies ServerFamilies
        {
            get { return ServerFamilies.AlarmsAndEvents; }
        }

        private void Construct()
        {
            // Creates easyAEClient1, which the object invariant requires to be non-null.
            InitializeComponent();

            // Runs after InitializeComponent so the argument fields are set before any other
            // member is reached; the invariant requires both collection fields to be non-null.
            ResetArguments();
        }

        /// <summary>
        /// Instance of the browse node form.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// Create and initialize browse controls options.
        /// </summary>
        /// <returns>Browse controls options</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();

            // Browsing starts from both the area root and the event source root, so both
            // hierarchies are offered side by side.
            return new BrowseNodesControlOptions
            {
                Nodes = EnumerableUtils.Concat<NodeDescriptor>(AreaNodeDescriptor.Root, EventSourceNodeDescriptor.Root),
                UseCategoryClient = true, // AE client
            };
        }

        /// <summary>Make a node path to a specific category id.</summary>
        /// <param name="categoryId">The desired category id.</param>
        /// <param name="forFocus">If <c>true</c>, focus node path should be constructed; else selection node path should be constructed.</param>
        /// <returns>The node path to the specified category id.</returns>
        [NotNull]
        private IEnumerable<object> MakeNodePath(long categoryId, Boolean forFocus = false)
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            // The path depends on ServerDescriptor, which has no default set in this class and may
            // still be null when called.
            return AEUtilities.MakeNodePath(ServerDescriptor, categoryId, forFocus);
        }

        /// <summary>Makes a selection node path to a specific category id.</summary>
        /// <param name="categoryId">The desired category id.</param>
        /// <returns>The selection node path to the specified category id.</returns>
        private IEnumerable<object> MakeSelectionNodePath(long categoryId)
        {
            // Passes false explicitly to request a selection path rather than a focus path.
            return MakeNodePath(categoryId, false);
        }

        /// <summary>Validates that the license allows this type of dialog to be used.</summary>
        private void ValidateLicense()
        {
            // The dialog is gated by the BrowsingDialogs license option of the current
            // capabilities.
            EasyOpcCapabilities.Current.ValidateLicenseOption(this, "BrowsingDialogs");
        }

        #region Invariant

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These four fields must stay non-null for the lifetime of the instance; constructors
            // and reset paths are responsible for establishing them.
            Contract.Invariant(_browseNodesForm != null);
            Contract.Invariant(_categoryElements != null);
            Contract.Invariant(_categoryIds != null);
            Contract.Invariant(easyAEClient1 != null);
        }

        #endregion // Invariant
    }
}
