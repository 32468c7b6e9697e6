/*
 * Holds the settings and results for a dialog that lets the user pick OPC Alarms and Events
 * attributes: a server descriptor, a category ID and a multi-select flag as inputs, attribute IDs
 * as inputs and outputs, and attribute elements as outputs. Both constructors end in Construct,
 * which builds the component container and then calls ResetArguments; Reset calls ResetArguments
 * again to restore the state after construction. The single AttributeId and AttributeElement
 * properties are not stored; they are views over the AttributeIds and AttributeElements
 * collections. The explicit COM interface members expose the 64-bit IDs as 32-bit integers by
 * reinterpreting them through uint, and then reuse the ordinary properties.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.Forms.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    #region Type

    /// <summary>
    /// A dialog component to let the user select OPC-A&amp;E event attributes.
    /// </summary>
    [Description("Displays a dialog box from which the user can select OPC-A&amp;E event attributes.")]
    [Designable]
    [ToolboxBitmap(typeof(AEAttributeDialog))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._AEAttributeDialog))]
    [ComVisible(true)]
    [Guid("E88F9177-F957-4612-94FA-DF9DCEA09779")]
    [CLSCompliant(true)]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public sealed partial class AEAttributeDialog : SizableCommonDialog, ComTypes._AEAttributeDialog
    {
        #region Public Constant Fields

        /// <summary>
        /// The default value of <see cref="AttributeId"/> property.
        /// </summary>
        public const long DefaultAttributeId = 0;

        /// <summary>
        /// The default value of <see cref="MultiSelect"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = true;

        /// <summary>
        /// The default value of <see cref="CategoryId"/> property.
        /// </summary>
        public const long DefaultCategoryId = 0;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAttributeDialog()
        {
            // When COM creates the object, the licensing context is set to an empty context tagged
            // with the COM interface type. This happens before Construct, so the context is
            // already in place for the later browsing license check in ValidateLicense_Browsing.
            if (BriviNex.BaseLib.Runtime.InteropServices.Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder) this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._AEAttributeDialog));
            }
            // Shared initialization, the same as in the designer constructor: the components
            // container first, then the argument reset.
            Construct();
        }

        /// <summary>
        /// A constructor used in design mode.
        /// </summary>
        /// <param name="container">An associated <see cref="IContainer"/> object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAttributeDialog([NotNull] IContainer container)
        {
            // A null container throws here, before the dialog is added to anything. Adding it to
            // the container lets the designer's container own the component and dispose it along
            // with itself.
            ContractUtils.RequiresNotNull(container, nameof(container));
            container.Add(this);
            Construct();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the dialog allows the user to select multiple attributes as output.
        /// </summary>
        [Category("Mode")]
        [DefaultValue(DefaultMultiSelect)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [Description("Determines whether the dialog allows the user to select multiple attributes as output.")]
        // ReSharper disable once ConvertToAutoPropertyWhenPossible
        public bool MultiSelect
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return _multiSelect; }
            // Stored with no validation; every bool value is accepted.
            set { _multiSelect = value; }
        }

        /// <summary>
        /// Determines the server to connect to. Mandatory.
        /// </summary>
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [Category("Inputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_ProgID")]
        public ServerDescriptor ServerDescriptor
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return cp; }
            // Stored as given in the cp field.
            set { cp = value; }
        }

        /// <summary>
        /// Determines the category of the attributes to display. Optional.
        /// </summary>
        [Description("Event category ID.")]
        [Category("Inputs")]
        [DefaultValue(DefaultCategoryId)]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue((long) uint.MaxValue - 1)]
        [ValidValue((long) uint.MaxValue)]
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((long) uint.MaxValue + 1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        public long CategoryId
        {
            // Returns the last value that passed validation, or DefaultCategoryId if none was set.
            get { return _categoryId; }
            set
            {
                // Validation runs before the assignment, so a rejected value leaves the previous
                // category ID in place. The ValidValue and InvalidValue attributes above list 0
                // through uint.MaxValue as accepted, and negatives or anything above uint.MaxValue
                // as rejected with ArgumentOutOfRangeException.
                AEUtilities.ValidateCategoryId(value, nameof(value));
                _categoryId = value;
            }
        }

        /// <summary>
        /// Determines the attribute being displayed by default. Optional.
        /// </summary>
        [Description("Event attribute ID.")]
        [Category("Inputs/Outputs")]
        [DefaultValue(DefaultAttributeId)]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AEAttributeEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue((long) uint.MaxValue - 1)]
        [ValidValue((long) uint.MaxValue)]
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((long) uint.MaxValue + 1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        public long AttributeId
        {
            // Computed from AttributeIds rather than kept in a field of its own, so setting
            // AttributeIds also changes what this property reports.
            get { return AttributeIds.SoloElementOrDefault(); }
            set
            {
                // A rejected value throws before the collection is replaced, so the current IDs
                // survive a failed assignment.
                AEUtilities.ValidateAttributeId(value, nameof(value));
                // The setter swaps in a brand-new collection instead of clearing the old one. A
                // reference a caller obtained earlier from AttributeIds no longer reflects the
                // dialog. For example, setting 5 gives AttributeIds = [5], and setting 0 gives an
                // empty collection.
                AttributeIds = new System.Collections.ObjectModel.Collection<long>();
                // DefaultAttributeId (0) is treated as "no attribute", so it is never added as an
                // element.
                if (value != DefaultAttributeId)
                    AttributeIds.Add(value);
            }
        }

        /// <summary>
        /// Event attribute Ids.
        /// </summary>
        [Description("A collection of attribute Ids.")]
        [Category("Inputs/Outputs")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [RefreshProperties(RefreshProperties.All)]
        public System.Collections.ObjectModel.Collection<long> AttributeIds
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                // The getter promises a non-null result, which the null check in the setter
                // upholds.
                ContractUtils.EnsuresNotNullResult<System.Collections.ObjectModel.Collection<long>>();
                return _attributeIds;
            }
            set
            {
                // A null collection throws ArgumentNullException and the stored collection stays
                // as it was. An empty collection is allowed.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _attributeIds = value;
            }
        }

        /// <summary>
        /// The <see cref="AEAttributeElement"/>.
        /// </summary>
        [Description("Contains information gathered about an OPC event attribute.")]
        [Category("Outputs")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AEAttributeElement AttributeElement
        {
            // Read-only, and derived from AttributeElements in the same way that AttributeId is
            // derived from AttributeIds.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return AttributeElements.SoloElementOrDefault(); }
        }

        /// <summary>
        /// A collection of attribute elements.
        /// </summary>
        [Description("A collection of attribute elements.")]
        [Category("Outputs")]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public AEAttributeElementCollection AttributeElements
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return _attributeElements;
            }
            // The setter is private, so outside callers cannot replace the collection. A null
            // value throws.
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _attributeElements = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the dialog's state to initial values equal to state of dialog after construction.
        /// </summary>
        public override void Reset()
        {
            // ResetArguments is the same call that Construct makes, which is how Reset brings back
            // the state the object had just after construction.
            ResetArguments();
        }

        #endregion

        #region Private Static Properties

        /// <summary>
        /// Each read builds a new, empty collection, so no two dialogs, and no two resets, ever
        /// share an instance.
        /// </summary>
        [NotNull]
        private static AEAttributeElementCollection DefaultAttributeElements
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AEAttributeElementCollection>();
                return new AEAttributeElementCollection();
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Fixed at ServerFamilies.Classic for this dialog.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private ServerFamilies ServerFamilies
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return ServerFamilies.Classic;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// InitializeComponent must run first so that the components container exists before the
        /// arguments are reset.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();

            ResetArguments();
        }

        /// <summary>
        /// Returns a new options object with default settings on every call.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
            return new BrowseNodesControlOptions();
        }

        /// <summary>
        /// Returns an empty sequence for any arguments. Neither attributeId nor forFocus affects
        /// the result.
        /// </summary>
        [NotNull]
        private System.Collections.Generic.IEnumerable<object> MakeNodePath(long attributeId, bool forFocus = false)
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.Generic.IEnumerable<object>>();
            return Enumerable.Empty<object>();
        }

        /// <summary>
        /// Only checks the argument: a null client throws ArgumentNullException, and nothing else
        /// is done.
        /// </summary>
        private void SetupForm([NotNull] EasyAEClient easyAEClient)
        {
            ContractUtils.RequiresNotNull(easyAEClient, nameof(easyAEClient));
        }

        /// <summary>
        /// Follows the designer naming pattern of Reset plus the property name, which the component
        /// model finds by reflection to reset the AttributeElements property.
        /// </summary>
        private void ResetAttributeElements()
        {
            AttributeElements = DefaultAttributeElements;
        }

        /// <summary>
        /// Designer serialization calls this to decide whether AttributeElements differs from its
        /// default. The comparison is against a freshly built default collection.
        /// </summary>
        private bool ShouldSerializeAttributeElements()
        {
            return (AttributeElements != DefaultAttributeElements);
        }

        /// <summary>
        /// AttributeIds counts as non-default, and so gets serialized, only when it holds at least
        /// one ID. An empty collection matches the state after a reset.
        /// </summary>
        private bool ShouldSerializeAttributeIds()
        {
            return (AttributeIds.Count != 0);
        }

        /// <summary>
        /// Like the AttributeId setter, this replaces the collection instead of clearing it in
        /// place.
        /// </summary>
        private void ResetAttributeIds()
        {
            AttributeIds = new System.Collections.ObjectModel.Collection<long>();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components can be null if InitializeComponent has not run. Managed components are
            // released only on an explicit dispose (disposing true), never on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #region Type _AEAttributeDialog

        /// <summary>
        /// The COM interface declares its own GetType; this implementation returns the object's
        /// runtime type through base.GetType.
        /// </summary>
        System.Type ComTypes._AEAttributeDialog.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Created by the field initializer, so every dialog instance gets its own form, and the
        /// form exists before either constructor body runs.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #endregion

        /// <summary>
        /// COM clients receive the same text as ToString.
        /// </summary>
        string ComTypes._AEAttributeDialog.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Maps the 64-bit ID to the 32-bit COM int and back.
        /// </summary>
        int ComTypes._AEAttributeDialog.AttributeId
        {
            // Narrowing to int wraps IDs above int.MaxValue to negative numbers. For example,
            // 4294967295 (uint.MaxValue) becomes -1.
            get { return (int) AttributeId; }
            // Casting through uint first turns negative ints back into the high range, so -1
            // becomes 4294967295 and passes the AttributeId validation. This makes the getter and
            // setter round-trip for every uint-sized ID.
            set { AttributeId = (uint) value; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        BriviNex.BaseLib.Collections.Specialized.Int32Collection ComTypes._AEAttributeDialog.AttributeIds
        {
            get
            {
                // Builds a new Int32Collection from a separate list, so changes that COM clients
                // make to the returned collection do not reach AttributeIds. Each ID is narrowed
                // exactly as in the AttributeId getter.
                return new BriviNex.BaseLib.Collections.Specialized.Int32Collection(AttributeIds.Select(l => (int) l).ToList());
            }
            set
            {
                // Each int goes through the same uint reinterpretation as the single-ID setter, so
                // -2 becomes 4294967294. The whole collection is replaced through the AttributeIds
                // setter.
                AttributeIds = new System.Collections.ObjectModel.Collection<long>(value.Select(i => (long) (uint) i).ToList());
            }
        }

        #region Private fields

        /// <summary>
        /// Backing field for ServerDescriptor. It has no initializer.
        /// </summary>
        private ServerDescriptor cp;
        /// <summary>
        /// Starts at DefaultCategoryId, so the getter returns 0 until a value is assigned.
        /// </summary>
        private long _categoryId = DefaultCategoryId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AEAttributeElementCollection _attributeElements;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Collections.ObjectModel.Collection<long> _attributeIds;
        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts at DefaultMultiSelect (true), matching the DefaultValue attribute on MultiSelect.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = DefaultMultiSelect;

        #endregion

        /// <summary>
        /// Uses the same int-to-uint-to-long mapping as the COM AttributeId, and the result goes
        /// through CategoryId's range validation.
        /// </summary>
        int ComTypes._AEAttributeDialog.CategoryId
        {
            // Category IDs above int.MaxValue come back to COM clients as negative numbers, for
            // example 4294967295 becomes -1.
            get { return (int) CategoryId; }
            set { CategoryId = (uint) value; }
        }

        /// <summary>
        /// Passes straight through to the base class's size factor setting.
        /// </summary>
        string ComTypes._AEAttributeDialog.SizeFactorName
        {
            get { return base.SizeFactorName; }
            set { base.SizeFactorName = value; }
        }

        /// <summary>
        /// Passes straight through to the component's Tag, so .NET and COM callers see the same
        /// object.
        /// </summary>
        object ComTypes._AEAttributeDialog.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        /// <summary>
        /// Launches the dialog.
        /// </summary>
        DialogResult ComTypes._AEAttributeDialog.ShowDialog(IWin32Window owner) => ShowDialog(owner);

        /// <summary>
        /// Asks the current capabilities to check the "ComInterface" license option for this type,
        /// passing the message to report when that option is not granted.
        /// </summary>
        private void ValidateLicense()
        {
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.");
        }

        private void ValidateLicense_Browsing()
        {
            // Passes along the licensing context, which the parameterless constructor tags with
            // the COM interface type when the object is activated through COM.
            Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder) this).Context);
        }

        private System.Collections.Generic.IEnumerable<object> InternalMakeNodePath(long attributeId)
        {
            // Always requests the path for display rather than for focus, by passing forFocus as
            // false.
            return MakeNodePath(attributeId, false);
        }
    }

    #endregion
}
