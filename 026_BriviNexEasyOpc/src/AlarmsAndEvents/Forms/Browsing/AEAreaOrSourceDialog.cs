/*
 * A Windows Forms common dialog from which the user picks OPC Alarms&Events areas or sources, with
 * designer-facing properties for server, node and element arrays, licence checks, and an explicit
 * COM interface whose members forward to the inherited dialog. Construction optionally marks the
 * licensing context as COM, then calls Construct, which creates the component container and resets
 * the arguments. The single NodeDescriptor property is a view over the NodeDescriptors collection,
 * and the private Reset and ShouldSerialize pairs let the designer compare each value against a
 * static default. CheckLicense reads the licensing context the constructor may have set.
 */
using System;
using System.Collections.ObjectModel;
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
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes;
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing {
    /// <summary>
    /// Displays a dialog box from which the user can select OPC-A&amp;E event areas or sources.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ComVisible(true)]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEAreaOrSourceDialog))]
    [Description("Displays a dialog box from which the user can select OPC-A&E event areas or sources.")]
    [Designable]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    [Guid("2A807383-2668-4CBD-9662-345168250431")]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ToolboxBitmap(typeof(AEAreaOrSourceDialog))]
    public sealed partial class AEAreaOrSourceDialog : SizableCommonDialog, _AEAreaOrSourceDialog {
        /// <summary>
        /// Provides the default value of the <see cref="MultiSelect"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = true;
        /// <summary>
        /// Determines whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [Category("Mode")]
        [DefaultValue(true)]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        public bool MultiSelect {
            // Reads _multiSelect, which starts as true to match DefaultMultiSelect and the
            // DefaultValue attribute.
            [System.Diagnostics.Contracts.Pure, Pure]
            get { return this._multiSelect; }
            // Stores the flag as given; nothing else in this class reacts to the change.
            set { this._multiSelect = value; }
        }
        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
        /// </summary>
        /// <exception cref="ArgumentNullException">Argument <paramref name="value"/> is null.</exception>
        /// <seealso cref="ServerDescriptor"/>
        [Category("Inputs")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        public ServerDescriptor ServerDescriptor {
            [System.Diagnostics.Contracts.Pure, Pure]
            get { return this._serverDescriptor; }
            set { this._serverDescriptor = value; }
        }
        /// <summary>
        /// Contains information necessary to identify an OPC Alarms&amp;Events node (area or source),
        /// such as its <see cref="AENodeDescriptor.QualifiedName"/>.
        /// </summary>
        /// <seealso cref="AENodeDescriptor"/>
        [Browsable(false)]
        [Category("Inputs/Outputs")]
        [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualifiedName")]
        public AENodeDescriptor NodeDescriptor {
            // Derived from NodeDescriptors: SoloElementOrValue is handed DefaultNodeDescriptor
            // (AENodeDescriptor.None) as the fallback value.
            [System.Diagnostics.Contracts.Pure, Pure]
            get { return this.NodeDescriptors.SoloElementOrValue(DefaultNodeDescriptor); }
            // Replaces the whole collection with a new one holding just this value, so a prior
            // multi-node selection is dropped; three descriptors before the set become one after
            // it.
            set { this.NodeDescriptors = new Collection<AENodeDescriptor> { value }; }
        }
        /// <summary>
        /// COM callers get the same text as ToString.
        /// </summary>
        string _AEAreaOrSourceDialog.DisplayString {
            get { return this.ToString(); }
        }
        /// <summary>
        /// Each call builds a new object array in the same order as AreaElements, so COM callers
        /// cannot resize or replace the dialog's array through it.
        /// </summary>
        object[] _AEAreaOrSourceDialog.AreaElements {
            get { return AreaElements.Cast<object>().ToArray(); }
        }
        /// <summary>
        /// Same conversion as AreaElements, applied to NodeElements.
        /// </summary>
        object[] _AEAreaOrSourceDialog.NodeElements {
            get { return NodeElements.Cast<object>().ToArray(); }
        }
        /// <summary>
        /// Same conversion as AreaElements, applied to SourceElements.
        /// </summary>
        object[] _AEAreaOrSourceDialog.SourceElements {
            get { return SourceElements.Cast<object>().ToArray(); }
        }
        /// <summary>
        /// RefreshProperties.All makes the property grid re-read all properties when this changes,
        /// which matters because NodeDescriptor is computed from it.
        /// </summary>
        [Category("Inputs/Outputs"), RefreshProperties(RefreshProperties.All), NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        internal Collection<AENodeDescriptor> NodeDescriptors { get; set; }
        /// <summary>
        /// A constant true; no other value is ever returned.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private bool Filtering {
            [System.Diagnostics.Contracts.Pure, Pure]
            get { return true; }
        }
        /// <summary>
        /// Fixed to the Alarms&amp;Events server family for this dialog.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private ServerFamilies ServerFamilies {
            [System.Diagnostics.Contracts.Pure, Pure]
            get { return ServerFamilies.AlarmsAndEvents; }
        }
        /// <summary>
        /// Returns false as soon as one licence check fails, and true only when every applicable
        /// check passes.
        /// </summary>
        private bool CheckLicense() {
            // The COM licence option is checked only when the context lists the COM interface
            // type, which the parameterless constructor adds under COM activation.
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_AEAreaOrSourceDialog))) {
                // A false result ends the method early, so the browsing-dialog check below is
                // skipped.
                if (!Utilities.PerformLicensedAction(() =>
                    EasyOpcCapabilities.Current.ValidateLicenseOption(
                        this.GetStaticType(), this, "ComInterface",
                        "License for COM interface is not granted. Obtain and install proper license to resolve this error." 
                    )))
                    return false;
            }
            // The browsing-dialog licence is validated for every caller, COM or not, using the
            // same licensing context.
            if (!Utilities.PerformLicensedAction(() =>
                BriviNex.EasyOpc.Forms.Internal.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
                return false;
            return true;
        }
        /// <summary>
        /// Shared by both constructors; InitializeComponent runs before ResetArguments.
        /// </summary>
        private void Construct() {
            InitializeComponent();
            ResetArguments();
        }
        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions() {
            // Declares the non-null result contract; every call returns a fresh options object
            // with default settings.
            ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
            return new BrowseNodesControlOptions();
        }
        /// <summary>
        /// The designer writes AreaElements only when the array has at least one element.
        /// </summary>
        private bool ShouldSerializeAreaElements() {
            return AreaElements.Length != 0;
        }

        /// <summary>
        /// Goes through the NodeDescriptor setter, so NodeDescriptors becomes a one-element
        /// collection holding None, not an empty collection.
        /// </summary>
        private void ResetNodeDescriptor() {
            this.NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// Compares the current descriptor with None using the type's inequality operator; a reset
        /// value is therefore not serialized.
        /// </summary>
        private bool ShouldSerializeNodeDescriptor() {
            return (this.NodeDescriptor != DefaultNodeDescriptor);
        }

        /// <summary>
        /// Assigns the shared empty array from DefaultNodeElements.
        /// </summary>
        private void ResetNodeElements() {
            NodeElements = DefaultNodeElements;
        }

        /// <summary>
        /// SequenceEqual compares element by element, so any empty NodeElements array counts as the
        /// default even if it is a different instance.
        /// </summary>
        private bool ShouldSerializeNodeElements() {
            return (!NodeElements.SequenceEqual(DefaultNodeElements));
        }

        /// <summary>
        /// Same rule as AreaElements: serialized only when non-empty.
        /// </summary>
        private bool ShouldSerializeSourceElements() {
            return SourceElements.Length != 0;
        }

        /// <summary>
        /// The default value of the <see cref="NodeElements"/> property.
        /// </summary>
        [NotNull]
        private static AENodeElement[] DefaultNodeElements {
            // Returns a shared empty array instance rather than allocating one per call.
            get {
                ContractUtils.EnsuresNotNullResult<AENodeElement[]>();
                return EmptyArray<AENodeElement>.Value;
            }
        }

        /// <summary>
        /// The default value of the <see cref="NodeDescriptor"/> property.
        /// </summary>
        [NotNull]
        private static AENodeDescriptor DefaultNodeDescriptor {
            // None serves as the "no node" value for both reset and serialization checks.
            get {
                ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                return AENodeDescriptor.None;
            }
        }

        /// <summary>
        /// Backing field for ServerDescriptor, left unset by its initializer.
        /// </summary>
        private ServerDescriptor _serverDescriptor;
        /// <summary>
        /// Area and source element arrays are marked as possibly null, unlike _nodeElements.
        /// </summary>
        [CanBeNull]
        private AENodeElement[] _areaElements;
        [NotNull]
        private AENodeElement[] _nodeElements;
        [CanBeNull]
        private AENodeElement[] _sourceElements;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        /// <summary>
        /// Created in the field initializer, so it exists before either constructor body runs.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();
        /// <summary>
        /// Hidden from the debugger's variable view; its initial true matches DefaultMultiSelect.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = true;
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAreaOrSourceDialog() {
            // When the helper reports COM activation, the licensing context is replaced with one
            // listing the COM interface type, which later turns on the COM branch of CheckLicense.
            if (BriviNex.BaseLib.Runtime.InteropServices.Globals.ActivatedByCom(1)) ((ILicensingContextHolder)this).Context = LicensingContext
                .Empty.AddContextType(typeof(_AEAreaOrSourceDialog));
            // Construct runs InitializeComponent and ResetArguments; the (IContainer) overload
            // calls it as well.
            Construct();
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one never alters the licensing context.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEAreaOrSourceDialog([NotNull] IContainer container) {
            // This overload checks its argument, adds the instance to the container and calls
            // Construct.
            ContractUtils.RequiresNotNull(container, "container");
            // The container then owns this dialog and disposes it along with its other components.
            container.Add(this);
            Construct();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Managed components are released only on an explicit Dispose; finalizer calls skip
            // straight to the base class.
            if (disposing) {
                if (this.components != null) {
                    // components is null only when InitializeComponent never ran.
                    this.components.Dispose();
                }
            }
            // Runs in both cases so the base dialog can release its own resources.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// Returns the runtime type of this instance via the inherited non-virtual GetType.
        /// </summary>
        Type _AEAreaOrSourceDialog.GetType() {
            return base.GetType();
        }
        /// <summary>
        /// Forwards to the Tag inherited from CommonDialog; the cast selects that member rather
        /// than the interface one.
        /// </summary>
        object _AEAreaOrSourceDialog.Tag {
            get { return ((CommonDialog)this).Tag; }
            set { ((CommonDialog)this).Tag = value; }
        }
        /// <summary>
        /// The owner may be null, and the call is passed to CommonDialog.ShowDialog along with the
        /// owner.
        /// </summary>
        DialogResult _AEAreaOrSourceDialog.ShowDialog([CanBeNull] IWin32Window owner) {
            return ((CommonDialog)this).ShowDialog(owner);
        }
        /// <summary>
        /// Reads and writes the size factor name kept by the sizable base dialog.
        /// </summary>
        string _AEAreaOrSourceDialog.SizeFactorName {
            get { return base.SizeFactorName; }
            set { base.SizeFactorName = value; }
        }
    }
}
