/*
 * Provides a Windows Forms common dialog component for choosing OPC Alarms and Events event
 * categories, usable from .NET code and through the COM interface _AECategoryDialog. Both
 * constructors end in Construct, which creates the component container and then calls
 * ResetArguments. The inputs (server descriptor, event types, multi-select) are plain stored
 * fields. CategoryId, CategoryIds and CategoryElements check values in their setters but do not
 * store them. Explicit _AECategoryDialog members narrow 64-bit category IDs to 32-bit integers for
 * COM callers and forward other calls to base dialog members.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing {
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Contracts=System.Diagnostics.Contracts.Contract;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Forms.Internal;

/// <summary>
/// Displays a dialog box from which the user can select OPC-A&amp;E event categories.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[GeneratedTestCategory("OpcClassic")]
[GeneratedTestCategory("OpcAlarmsAndEvents")]
[ToolboxBitmap(typeof(AECategoryDialog))]
[ToolboxItem(@"BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Guid(@"B1C4D316-08D7-4CC0-88CC-979AE1455736")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_AECategoryDialog))]
[ComVisible(true)]
[CLSCompliant(true)]
[Description(@"Displays a dialog box from which the user can select OPC-A&amp;E event categories.")]
[Designable()]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[LicenseProvider(typeof(EasyOpcLicenseProvider))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
public sealed class AECategoryDialog : SizableCommonDialog, _AECategoryDialog
{
    /// <summary>
    /// The CategoryId getter returns this constant whatever was last assigned, and it matches the
    /// DefaultValue(0L) on that property.
    /// </summary>
    public const long DefaultCategoryId = 0;

    /// <summary>
    /// Mirrors the initializer of _multiSelect and the DefaultValue(true) on MultiSelect, so a new
    /// instance reports its designer default.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public const bool DefaultMultiSelect = true;

    private ServerDescriptor _serverDescriptor;

    private AEEventType _eventTypes;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AECategoryElementCollection _categoryElements;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Collection<long> _categoryIds;

    [CanBeNull]
    private IContainer components;

    /// <summary>
    /// Starts as true so that a new instance agrees with DefaultMultiSelect even before
    /// ResetArguments runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _multiSelect = true;

    /// <summary>
    /// Created at field initialization, so it exists before either constructor body runs;
    /// ObjectInvariant requires it to stay non-null.
    /// </summary>
    [NotNull]
    private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();


    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public AECategoryDialog()
    {
        // Under COM activation, the licensing context is replaced with one that adds the COM
        // contract type, and ValidateBrowsingDialogLicense later reads that context.
        if(BriviNex.BaseLib.Runtime.InteropServices.Globals.ActivatedByCom(1))
        {
            ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_AECategoryDialog));
        }
        Construct();
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public AECategoryDialog([NotNull] IContainer container)
    {
        ContractUtils.RequiresNotNull(container, "container");
        // Registering with the container before Construct means the container disposes this dialog
        // together with its other components.
        container.Add(this);
        Construct();
    }

    [NotNull]
    public static AEEventType DefaultEventTypes
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();
            
            // No instance is cached; each read returns default(AEEventType) after the contract
            // call.
            AEEventType _ = default(AEEventType);
            return _;
        }
    }

    [NotNull]
    private static AECategoryElementCollection DefaultCategoryElements
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<AECategoryElementCollection>();
            
            // ShouldSerializeCategoryElements compares CategoryElements against a fresh read of
            // this property, so the comparison is by reference.
            AECategoryElementCollection _ = default(AECategoryElementCollection);
            return _;
        }
    }

    [DefaultValue(true)]
    [Description(@"Determines whether the dialog allows the user to select multiple nodes as output.")]
    [Category("Mode")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public bool MultiSelect
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            return this._multiSelect; 
        }
        set
        {
            // Stored without a check; any value is accepted.
            this._multiSelect = value;
        }
    }

    [DefaultValue(typeof(ServerDescriptor), "")]
    [Description(@"Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_ProgID")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [Category("Inputs")]
    public ServerDescriptor ServerDescriptor
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            return this._serverDescriptor; 
        }
        set
        {
            this._serverDescriptor = value;
        }
    }

    [DefaultValue(typeof(AEEventType), "All")]
    [Description(@"Type of event, or multiple event types combined.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [Category("Inputs")]
    public AEEventType EventTypes
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            return this._eventTypes; 
        }
        set
        {
            this._eventTypes = value;
        }
    }

    [DefaultValue(0L)]
    [Description(@"Event category ID.")]
    [Category("Inputs/Outputs")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Editor("BriviNex.EasyOpc.Design.AlarmsAndEvents.AECategoryEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [RefreshProperties(RefreshProperties.All)]
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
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
    [InvalidValue(9223372036854775807, typeof(ArgumentOutOfRangeException))]
    public long CategoryId
    {
        get
        {
            // Returns the constant, not the last value set, so reading after writing 1000 still
            // gives 0.
            return DefaultCategoryId;
        }
        set
        {
            // The attributes above list 0 through 4294967295 as valid and -1 or 4294967296 as out
            // of range, i.e. the unsigned 32-bit range; once the value is checked, the setter
            // keeps nothing.
            AEUtilities.ValidateCategoryId(value, "value");
        }
    }

    [NotNull]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [Description(@"A collection of event category Ids.")]
    [Category("Inputs/Outputs")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public Collection<long> CategoryIds
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            ContractUtils.EnsuresNotNullResult<Collection<long>>();
            
            // The getter reads no field and returns default(Collection<long>).
            Collection<long> _ = default(Collection<long>);
            return _;
        }
        set
        {
            // Only a null argument is rejected; the collection itself is not kept.
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
    [Description(@"A collection of event category elements.")]
    [Category("Outputs")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public AECategoryElementCollection CategoryElements
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            // The private setter checks for null but does not assign this field, so this returns
            // whatever the field currently holds.
            return this._categoryElements;
        }
        private set
        {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    [Description(@"Contains information gathered about an OPC event category.")]
    [DefaultValue(null)]
    [Category("Outputs")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AECategoryElement CategoryElement
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get
        {
            // Derived from CategoryElements on each read, so there is no setter and no separate
            // field.
            return this.CategoryElements.SoloElementOrDefault();
        }
    }

    public override void Reset()
    {
        // Forwards to ResetArguments, which is also the second step of Construct.
        this.ResetArguments();
    }

    string _AECategoryDialog.DisplayString
    {
        get
        {
            // Exposes ToString to COM clients as a read-only property.
            return this.ToString();
        }
    }

    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    Int32Collection _AECategoryDialog.CategoryIds
    {
        get
        {
            // Each ID is cast from long to int, so in an unchecked context 4294967295 reaches COM
            // as -1 and 4294967294 as -2.
            return new Int32Collection(this.CategoryIds.Select((long l) => (int)l).ToList());
        }
        set
        {
            // Casting through uint first reverses the getter's narrowing: -1 becomes 4294967295
            // rather than -1L, which keeps the value inside the range CategoryId accepts.
            this.CategoryIds = new Collection<long>(value.Select((int i) => (long)(uint)i).ToList());
        }
    }

    int _AECategoryDialog.CategoryId
    {
        get
        {
            // Same narrowing as the CategoryIds adapter: 4294967295 is returned as -1.
            return (int)this.CategoryId;
        }
        set
        {
            // The int is reinterpreted as uint and then widened to long, so -2 reaches the
            // validating setter as 4294967294.
            this.CategoryId = (uint)value;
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
            // Always reports the Classic family, independent of the instance.
            return ServerFamilies.Classic;
        }
    }

    private void Construct()
    {
        // InitializeComponent must run first so that components exists before ResetArguments and
        // before Dispose can reach it.
        this.InitializeComponent();
        this.ResetArguments();
    }

    [NotNull]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private BrowseNodesControlOptions CreateControlOptions()
    {
        ContractUtils.EnsuresNotNullResult<BrowseNodesControlOptions>();
        
        // Returns default(BrowseNodesControlOptions) after the contract call, with no options set.
        BrowseNodesControlOptions _ = default(BrowseNodesControlOptions);
        return _;
    }

    [NotNull]
    private IEnumerable<object> MakeNodePath(long categoryId, bool forFocus = false)
    {
        ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
        
        // Returns default(IEnumerable<object>) after the contract call; neither argument affects
        // the result.
        IEnumerable<object> _ = default(IEnumerable<object>);
        return _;
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Code Contracts object invariants: these three fields must be non-null whenever a public
        // member returns.
        Contracts.Invariant((this._browseNodesForm != null));
        Contracts.Invariant((this._categoryElements != null));
        Contracts.Invariant((this._categoryIds != null));
    }

    private void SetupForm([NotNull] EasyAEClient easyAEClient)
    {
        // Only the argument check runs; nothing on the form is configured here.
        ContractUtils.RequiresNotNull(easyAEClient, "easyAEClient");
    }

    private void ResetCategoryElements()
    {
        // Reset and ShouldSerialize methods are found by name by the designer, so renaming either
        // breaks the property grid's Reset command and code serialization.
        this.CategoryElements = DefaultCategoryElements;
    }

    private bool ShouldSerializeCategoryElements()
    {
        // Reference comparison: any instance other than the one the default property returns
        // counts as changed.
        return this.CategoryElements != DefaultCategoryElements;
    }

    private void ResetCategoryIds()
    {
        // Resets to an empty collection, which is exactly the state ShouldSerializeCategoryIds
        // treats as not worth serializing.
        this.CategoryIds = new Collection<long>();
    }

    private bool ShouldSerializeCategoryIds()
    {
        // An empty collection gives false, so the designer writes no code for it; a single ID
        // gives true.
        return (this.CategoryIds.Count > 0);
    }

    protected override void Dispose(bool disposing)
    {
        // components is null until InitializeComponent has run; when disposing is false, managed
        // members are left alone and only the base cleanup runs.
        if(disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }

    Type _AECategoryDialog.GetType()
    {
        // Returns the runtime type through base.GetType, so COM callers see AECategoryDialog
        // rather than the interface type.
        return base.GetType();
    }

    object _AECategoryDialog.Tag
    {
        get
        {
            return this.Tag;
        }
        set
        {
            this.Tag = value;
        }
    }

    DialogResult _AECategoryDialog.ShowDialog(IWin32Window owner)
    {
        // Forwards straight to the base dialog; the owner window is passed through unchanged.
        return base.ShowDialog(owner);
    }

    string _AECategoryDialog.SizeFactorName
    {
        get
        {
            return base.SizeFactorName;
        }
        set
        {
            // Lets COM callers set the base dialog's size-factor name, which is otherwise reached
            // only through the class.
            base.SizeFactorName = value;
        }
    }

    private void ValidateComInterfaceLicense()
    {
        // Checks the "ComInterface" license option for this type and supplies the message text
        // used when that option is not granted.
        EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType<AECategoryDialog>(), this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.");
    }

    private void ValidateBrowsingDialogLicense()
    {
        // Checks the browsing-dialog license against the licensing context, which the
        // COM-activation path of the default constructor may have replaced.
        BriviNex.EasyOpc.Forms.Internal.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context);
    }

    private IEnumerable<object> MakeNodePathForCategory(long categoryId)
    {
        // Always builds the path with forFocus set to false.
        return this.MakeNodePath(categoryId, false);
    }
}
}
