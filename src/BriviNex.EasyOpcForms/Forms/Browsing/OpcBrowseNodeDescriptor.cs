/*
 * Describes one node chosen during OPC Classic browsing. It holds a server descriptor, Data Access
 * node and property descriptors with an access path, and Alarms and Events category, attribute,
 * condition and subcondition values with an area or source descriptor. Each setter rejects null or
 * out-of-range input, skips unchanged values and raises PropertyChanged. Changes inside the four
 * nested descriptor objects are forwarded with a prefixed name, through handlers attached once
 * construction finishes. The nine values drive equality, hashing, deep cloning, name-keyed binary
 * serialization and XML serialization in a fixed element order, and an explicit COM interface maps
 * the IDs to 32-bit integers and null strings to empty ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.Forms.Browsing
{
#region Type OpcBrowseNodeDescriptor

/// <summary>
/// Contains descriptor (an object specifying a node) for OPC "Classic" user browsing.
/// </summary>
[Serializable]
[ComDefaultInterface(typeof(_OpcBrowseNodeDescriptor))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("53C9181C-2F63-476E-ABB2-5CE6EA4337CE")]
[ComVisible(true)]
[BriviNex.BaseLib.Annotations.Designable]
[DisplayName("OPC Browse Node Descriptor")]
[Description("Contains descriptor (an object specifying a node) for OPC \"Classic\" user browsing.")]
[CLSCompliant(true)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
[Instances(typeof(OpcBrowseNodeDescriptor))]
[Instances("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[KnownType(typeof(DANodeDescriptor))]
[KnownType(typeof(DAPropertyDescriptor))]
[KnownType(typeof(AENodeDescriptor))]
[KnownType(typeof(ServerDescriptor))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class OpcBrowseNodeDescriptor : Info, _OpcBrowseNodeDescriptor, INotifyPropertyChanged
{
    /// <summary>
    /// Default value for the <see cref="AEAttributeId" /> property
    /// </summary>
    public const long DefaultAttributeId = 0;

    /// <summary>
    /// Default value for the <see cref="AECategoryId" /> property
    /// </summary>
    public const long DefaultCategoryId = 0;

    /// <summary>
    /// Default value for the <see cref="DAAccessPath" /> property
    /// </summary>
    public const string DefaultDAAccessPath = "";

    /// <summary>
    /// Default value for the <see cref="AEConditionName" /> property
    /// </summary>
    public const string DefaultConditionName = "";

    /// <summary>
    /// Default value for the <see cref="AESubconditionName" /> property
    /// </summary>
    public const string DefaultSubconditionName = "";

    // Stays false while a constructor assigns properties, so setters do not attach child handlers
    // then; SetupPropertyChangedHandlers attaches them once. Set to true as the last step of both
    // constructors, after which setters move the subscription from the old child object to the new
    // one.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool _constructed;

    // Never null once constructed. While this instance is constructed, its PropertyChanged is
    // subscribed by ServerDescriptorOnPropertyChanged.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ServerDescriptor _serverDescriptor;

    // Never null once constructed. While it is assigned here, its PropertyChanged is subscribed so
    // that nested changes surface as "DANodeDescriptor.X".
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DANodeDescriptor _daNodeDescriptor;

    // Never null once constructed. It is subscribed the same way as the DA node descriptor, with
    // the prefix "DAPropertyDescriptor.".
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DAPropertyDescriptor _daPropertyDescriptor;

    // Non-null. Unlike the descriptor fields, a string has no change event, so nothing is
    // subscribed for it.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _daAccessPath;

    // A 64-bit field that the property attributes list as valid from 0 to 0xFFFF_FFFF.
    // AEUtilities.ValidateCategoryId is the actual gate on every path that assigns it.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _aeCategoryId;

    // Kept in the same range and validated in the same way as the category ID, through
    // AEUtilities.ValidateAttributeId.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _aeAttributeId;

    // Non-null. COM callers who pass null get an empty string instead.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _aeConditionName;

    // Non-null, and treated the same as the condition name, including the null-to-empty mapping
    // for COM callers.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _aeSubconditionName;

    // Never null once constructed. While it is held here, its PropertyChanged is forwarded with
    // the prefix "AENodeDescriptor.".
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AENodeDescriptor _aeNodeDescriptor;

    /// <summary>
    /// Constructor.
    /// </summary>
    public OpcBrowseNodeDescriptor()
        : this(DefaultServerDescriptor, DefaultDANodeDescriptor, DefaultDAPropertyDescriptor, DefaultDAAccessPath,
            DefaultCategoryId, DefaultConditionName, DefaultSubconditionName, DefaultAttributeId,
            DefaultAENodeDescriptor)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="browseNodeDescriptor">A descriptor object whose property values will be copied.</param>
    public OpcBrowseNodeDescriptor([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor)
        : this(new ServerDescriptor(Always.PassThroughNonNull(browseNodeDescriptor, "browseNodeDescriptor").ServerDescriptor),
            new DANodeDescriptor(browseNodeDescriptor.DANodeDescriptor),
            new DAPropertyDescriptor(browseNodeDescriptor.DAPropertyDescriptor),
            browseNodeDescriptor.DAAccessPath, browseNodeDescriptor.AECategoryId, browseNodeDescriptor.AEConditionName,
            browseNodeDescriptor.AESubconditionName, browseNodeDescriptor.AEAttributeId,
            new AENodeDescriptor(browseNodeDescriptor.AENodeDescriptor))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor"></param>
    /// <param name="daNodeDescriptor"></param>
    /// <param name="daPropertyDescriptor"></param>
    /// <param name="daAccessPath"></param>
    /// <param name="aeCategoryId"></param>
    /// <param name="aeConditionName"></param>
    /// <param name="aeSubconditionName"></param>
    /// <param name="aeAttributeId"></param>
    /// <param name="aeNodeDescriptor"></param>
    public OpcBrowseNodeDescriptor(
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor daNodeDescriptor, [NotNull] DAPropertyDescriptor daPropertyDescriptor,
        [NotNull] string daAccessPath,
        long aeCategoryId, [NotNull] string aeConditionName, [NotNull] string aeSubconditionName, long aeAttributeId,
        [NotNull] AENodeDescriptor aeNodeDescriptor)
    {
        // Every argument is checked before any property is assigned, so a bad argument throws
        // without leaving a half-filled object. The setters would repeat these checks, but only
        // one field at a time.
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(daNodeDescriptor, "daNodeDescriptor");
        Always.RequiresNotNull(daPropertyDescriptor, "daPropertyDescriptor");
        Always.RequiresNotNull(daAccessPath, "daAccessPath");
        // Uses the same range check as the AECategoryId setter. For example, -1 or 0x1_0000_0000
        // throws ArgumentOutOfRangeException here, before any field changes.
        AEUtilities.ValidateCategoryId(aeCategoryId, "aeCategoryId");
        Always.RequiresNotNull(aeConditionName, "aeConditionName");
        Always.RequiresNotNull(aeSubconditionName, "aeSubconditionName");
        AEUtilities.ValidateAttributeId(aeAttributeId, "aeAttributeId");
        Always.RequiresNotNull(aeNodeDescriptor, "aeNodeDescriptor");

        // Assigning through the setters stores the caller's objects by reference, not copies.
        // Later changes the caller makes to those objects therefore reach this instance. No event
        // is observed here, because no handler can be subscribed before the constructor returns.
        ServerDescriptor = serverDescriptor;
        DANodeDescriptor = daNodeDescriptor;
        DAPropertyDescriptor = daPropertyDescriptor;
        DAAccessPath = daAccessPath;
        AECategoryId = aeCategoryId;
        AEConditionName = aeConditionName;
        AESubconditionName = aeSubconditionName;
        AEAttributeId = aeAttributeId;
        AENodeDescriptor = aeNodeDescriptor;

        // This runs only after all four descriptor fields are set, so every subscription targets
        // the final objects. The setters skipped subscribing because _constructed was still false.
        SetupPropertyChangedHandlers();
        // From here on, any setter call detaches the handler from the outgoing child and attaches
        // it to the incoming one.
        _constructed = true;
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    private OpcBrowseNodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // The keys must match those written in GetObjectData. Setters run with _constructed false,
        // so no handler is attached twice before SetupPropertyChangedHandlers.
        ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
        DANodeDescriptor = info.GetObjectNotNull<DANodeDescriptor>("DANodeDescriptor");
        DAPropertyDescriptor = info.GetObjectNotNull<DAPropertyDescriptor>("DAPropertyDescriptor");
        // The setters still run their checks. A stream holding a category or attribute ID outside
        // the accepted range therefore fails deserialization rather than producing an invalid
        // object.
        DAAccessPath = info.GetStringNotNull("DAAccessPath");
        AECategoryId = info.GetInt64("AECategoryId");
        AEConditionName = info.GetStringNotNull("AEConditionName");
        AESubconditionName = info.GetStringNotNull("AESubconditionName");
        AEAttributeId = info.GetInt64("AEAttributeId");
        AENodeDescriptor = info.GetObjectNotNull<AENodeDescriptor>("AENodeDescriptor");

        // The PropertyChanged event field is not serialized. A deserialized instance starts with
        // no subscribers but with its own links to the deserialized child descriptors.
        SetupPropertyChangedHandlers();
        // After this point, deserialized instances behave exactly like ones built by the public
        // constructors.
        _constructed = true;
    }

    /// <summary>
    /// Returns a new instance with default values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static OpcBrowseNodeDescriptor Default => new OpcBrowseNodeDescriptor();

    /// <summary>
    /// Returns the default value for the <see cref="AENodeDescriptor" /> property
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static AENodeDescriptor DefaultAENodeDescriptor => new AENodeDescriptor();

    /// <summary>
    /// Returns the default value for the <see cref="DANodeDescriptor" /> property
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DANodeDescriptor DefaultDANodeDescriptor => DANodeDescriptor.Null;

    /// <summary>
    /// Returns the default value for the <see cref="DAPropertyDescriptor" /> property
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAPropertyDescriptor DefaultDAPropertyDescriptor => DAPropertyDescriptor.Null;

    /// <summary>
    /// Returns the default value for the <see cref="ServerDescriptor" /> property
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ServerDescriptor DefaultServerDescriptor => ServerDescriptor.Null;

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">An instance to compare (the left operand).</param>
    /// <param name="right">An instance to compare (the right operand).</param>
    /// <returns><c>true</c> if the instances are equal, <c>false</c> if the instances are different.</returns>
    public static bool operator ==([CanBeNull] OpcBrowseNodeDescriptor left, [CanBeNull] OpcBrowseNodeDescriptor right)
    {
        // Resolves to the static object.Equals. Two nulls give true and one null gives false;
        // otherwise it reaches the override below, which compares all nine values.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">An instance to compare (the left operand).</param>
    /// <param name="right">An instance to compare (the right operand).</param>
    /// <returns><c>false</c> if the instances are equal, <c>true</c> if the instances are different.</returns>
    public static bool operator !=([CanBeNull] OpcBrowseNodeDescriptor left, [CanBeNull] OpcBrowseNodeDescriptor right)
    {
        // Negation of the same static comparison, so == and != can never both be true for one
        // pair.
        return !Equals(left, right);
    }

    /// <summary>
    /// Contains information about the OPC Data Access node.
    /// </summary>
    [Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
    [DisplayName("OPC-DA Node Descriptor")]

    [DataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]

    [PropertyBehavior(true)]
    [ValidValues(typeof(DANodeDescriptor))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public DANodeDescriptor DANodeDescriptor
    {
        // Returns the stored object itself, not a copy. Mutating it through this getter raises a
        // forwarded "DANodeDescriptor.X" change.
        get { return _daNodeDescriptor; }
        set
        {
            // Null throws ArgumentNullException. To reset, use a null-object value such as
            // DANodeDescriptor.Null rather than null.
            Always.RequiresNotNull(value, "value");
            // An equal value leaves the field and its subscription untouched and raises no event.
            // That type's equality operator decides what counts as equal.
            if (value == _daNodeDescriptor)
                return;
            // Unsubscribing from the outgoing object stops its later changes from being reported
            // here. The ReferenceEquals guard bypasses any overloaded operator for the null test.
            if (_constructed && !ReferenceEquals(_daNodeDescriptor, null))
                _daNodeDescriptor.PropertyChanged -= DANodeDescriptorOnPropertyChanged;
            // Stores the caller's object by reference.
            _daNodeDescriptor = value;
            // During construction this is skipped, because SetupPropertyChangedHandlers adds the
            // one subscription afterwards.
            if (_constructed)
                _daNodeDescriptor.PropertyChanged += DANodeDescriptorOnPropertyChanged;
            // CallerMemberName supplies "DANodeDescriptor" as the property name.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Contains information about a property accessed by DAProperties.
    /// </summary>

    [Description("Contains information necessary to identify an OPC property.")]
    [DisplayName("OPC-DA Property Descriptor")]

    [DataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [InvalidValue(null, typeof(ArgumentNullException))]

    [PropertyBehavior(true)]
    [ValidValues(typeof(DAPropertyDescriptor))]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public DAPropertyDescriptor DAPropertyDescriptor
    {
        // Returns the stored object. Changes made to it are forwarded as "DAPropertyDescriptor.X".
        get { return _daPropertyDescriptor; }
        set
        {
            // Null throws. DAPropertyDescriptor.Null is the default value.
            Always.RequiresNotNull(value, "value");
            // An equal value returns early, with no event and no change to the subscription.
            if (value == _daPropertyDescriptor)
                return;
            // Detaches the handler from the replaced descriptor, using the same pattern as
            // DANodeDescriptor.
            if (_constructed && !ReferenceEquals(_daPropertyDescriptor, null))
                _daPropertyDescriptor.PropertyChanged -= DAPropertyDescriptorOnPropertyChanged;
            // The new object is kept by reference, not copied.
            _daPropertyDescriptor = value;
            // Before construction ends, subscribing is left to SetupPropertyChangedHandlers.
            if (_constructed)
                _daPropertyDescriptor.PropertyChanged += DAPropertyDescriptorOnPropertyChanged;
            // Raises "DAPropertyDescriptor".
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// An OPC-DA access path for node used as a subnode of a node collection.
    /// </summary>
    [Description("Specifies the access path for the OPC item.")]
    [DisplayName("OPC-DA Access Path")]

    [DataMember]
    [DefaultValue(DefaultDAAccessPath)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]

    [PropertyBehavior(true)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public string DAAccessPath
    {
        // Never null. The default is an empty string.
        get { return _daAccessPath; }
        set
        {
            // Null throws. The COM setter maps null to "" before reaching this point.
            Always.RequiresNotNull(value, "value");
            // The string == operator compares ordinally, so a change in case alone counts as a
            // change and raises an event.
            if (value == _daAccessPath)
                return;
            // No subscription is needed, because strings are immutable.
            _daAccessPath = value;
            // Raises "DAAccessPath".
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Category ID of a sub-node of an event node.
    /// </summary>
    [Description("Event category ID.")]
    [DisplayName("OPC-A&E Category ID")]

    [DataMember]
    [DefaultValue(DefaultCategoryId)]
    [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AECategoryEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0x1_0000_0000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]

    [PropertyBehavior(true)]
    [ValidValue(0x0000_0000L)]
    [ValidValue(0x0000_0001L)]
    [ValidValue(0x0000_03E8L)] // 1000
    [ValidValue(0x05F5_E0FFL)] // 99999999
    [ValidValue(0xFFFF_FFFEL)]
    [ValidValue(0xFFFF_FFFFL)]
    public long AECategoryId
    {
        // Returns the validated value. The COM view reinterprets it as a signed 32-bit integer.
        get { return _aeCategoryId; }
        // ReSharper disable once IntroduceOptionalParameters.Global
        set
        {
            // Validation comes before the equality check, so an out-of-range value always throws,
            // even when it equals nothing stored.
            AEUtilities.ValidateCategoryId(value, "value");
            // Setting the current value again raises no event.
            if (value == _aeCategoryId)
                return;
            // Holds a value that passed AEUtilities.ValidateCategoryId.
            _aeCategoryId = value;
            // Raises "AECategoryId".
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Attribute ID of a sub-node of an event node.
    /// </summary>
    [Description("Event attribute ID.")]
    [DisplayName("OPC-A&E Attribute ID")]

    [DataMember]
    [DefaultValue(DefaultAttributeId)]
    [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AEAttributeEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0x1_0000_0000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]

    [PropertyBehavior(true)]
    [ValidValue(0x0000_0000L)]
    [ValidValue(0x0000_0001L)]
    [ValidValue(0x0000_03E8L)] // 1000
    [ValidValue(0x05F5_E0FFL)] // 99999999
    [ValidValue(0xFFFF_FFFEL)]
    [ValidValue(0xFFFF_FFFFL)]
    public long AEAttributeId
    {
        // Returns the validated value. The COM view truncates it to int.
        get { return _aeAttributeId; }
        // ReSharper disable once IntroduceOptionalParameters.Global
        set
        {
            // Out-of-range values such as -1 or long.MaxValue throw before the field is touched,
            // as the InvalidValue attributes list.
            AEUtilities.ValidateAttributeId(value, "value");
            // An unchanged value returns early without an event.
            if (value == _aeAttributeId)
                return;
            // Holds a value that passed AEUtilities.ValidateAttributeId.
            _aeAttributeId = value;
            // Raises "AEAttributeId".
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Condition name of a sub-node of an event node.
    /// </summary>
    [Description("Event condition name.")]
    [DisplayName("OPC-A&E Condition Name")]

    [DataMember]
    [DefaultValue(DefaultConditionName)]
    [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AEConditionEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]

    [PropertyBehavior(true)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public string AEConditionName
    {
        // Never null. The default is empty.
        get { return _aeConditionName; }
        set
        {
            // Null throws. The COM setter substitutes "" first.
            Always.RequiresNotNull(value, "value");
            // An ordinal comparison; equal text returns without an event.
            if (value == _aeConditionName)
                return;
            // The string needs no change subscription.
            _aeConditionName = value;
            // Raises "AEConditionName".
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Sub-condition name of a sub-node of an event node.
    /// </summary>
    [Description("The name assigned to the event sub-condition.")]
    [DisplayName("OPC-A&E Subcondition Name")]

    [DataMember]
    [DefaultValue(DefaultSubconditionName)]
    [Editor("BriviNex.EasyOpc.Design.AESubconditionEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]

    [PropertyBehavior(true)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public string AESubconditionName
    {
        // Never null. The default is empty.
        get { return _aeSubconditionName; }
        set
        {
            // Null throws ArgumentNullException, as the InvalidValue attribute declares.
            Always.RequiresNotNull(value, "value");
            // Equal text means nothing happens.
            if (value == _aeSubconditionName)
                return;
            // Stored as given.
            _aeSubconditionName = value;
            // Raises "AESubconditionName".
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Contains information about an event area or source.
    /// </summary>

    [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source).")]
    [DisplayName("OPC-A&E Node Descriptor")]

    [DataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]

    [PropertyBehavior(true)]
    [ValidValues(typeof(AENodeDescriptor))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AENodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public AENodeDescriptor AENodeDescriptor
    {
        // Returns the stored object, not a copy. The default is a fresh AENodeDescriptor.
        get { return _aeNodeDescriptor; }
        set
        {
            // Null throws. Assign a new AENodeDescriptor to clear the value instead.
            Always.RequiresNotNull(value, "value");
            // An equal value leaves the existing object and its subscription in place.
            if (value == _aeNodeDescriptor)
                return;
            // Unsubscribes from the old area or source descriptor so that its changes stop being
            // forwarded.
            if (_constructed && !ReferenceEquals(_aeNodeDescriptor, null))
                _aeNodeDescriptor.PropertyChanged -= AENodeDescriptorOnPropertyChanged;
            // The object is kept by reference.
            _aeNodeDescriptor = value;
            // Skipped during construction. SetupPropertyChangedHandlers attaches the handler
            // afterwards.
            if (_constructed)
                _aeNodeDescriptor.PropertyChanged += AENodeDescriptorOnPropertyChanged;
            // Raises "AENodeDescriptor".
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Contains information about the accessed OPC server.
    /// </summary>
    [Description("Contains information necessary to identify the OPC server.")]
    [DisplayName("Server Descriptor")]

    [DataMember]
    [InvalidValue(null, typeof(ArgumentNullException))]

    [PropertyBehavior(true)]
    [ValidValues(typeof(ServerDescriptor))]
    [ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public ServerDescriptor ServerDescriptor
    {
        // Returns the stored server descriptor.
        get { return _serverDescriptor; }
        set
        {
            // Null throws. ServerDescriptor.Null is the default.
            Always.RequiresNotNull(value, "value");
            // An equal value returns without an event and keeps the current subscription.
            if (value == _serverDescriptor)
                return;
            // Detaches the handler from the server descriptor being replaced.
            if (_constructed && !ReferenceEquals(_serverDescriptor, null))
                _serverDescriptor.PropertyChanged -= ServerDescriptorOnPropertyChanged;
            // The new object is kept by reference.
            _serverDescriptor = value;
            // This subscription happens only after construction, which avoids a duplicate handler.
            if (_constructed)
                _serverDescriptor.PropertyChanged += ServerDescriptorOnPropertyChanged;
            // Raises "ServerDescriptor".
            OnPropertyChanged();
        }
    }

    // Method detailed in the base class.
    public override bool Equals(object obj)
    {
        // Null is never equal to an instance.
        if (obj == null)
            return false;
        // The same reference is trivially equal, which skips the field-by-field comparison.
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact runtime type. Because the class is sealed, only
        // OpcBrowseNodeDescriptor instances get past this line.
        if (obj.GetType() != GetType())
            return false;
        // The cast is safe after the type check and selects the typed overload that compares the
        // nine values.
        return Equals((OpcBrowseNodeDescriptor) obj);
    }

    /// <summary>
    /// Indicates whether the value of this instance is equal to the value of the specified <see cref="OpcBrowseNodeDescriptor" /> instance.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the value of the <paramref name="other" /> parameter is equal to the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    /// <param name="other">An <see cref="OpcBrowseNodeDescriptor" /> instance to compare with this instance.</param>
    public bool Equals(
        [CanBeNull] OpcBrowseNodeDescriptor other)
    {
        // The == operator routes to the static object.Equals, which returns false for a null other
        // without recursing back here.
        if (other == null)
            return false;

        // Each of the nine values is compared; the same nine feed GetHashCode, so equal instances
        // hash alike. Casting to object forces the virtual Equals, and the static string.Equals
        // calls compare ordinally and case-sensitively.
        return
            ((object) DANodeDescriptor).Equals(other.DANodeDescriptor)
            && DAPropertyDescriptor.Equals(other.DAPropertyDescriptor)
            && string.Equals(DAAccessPath, other.DAAccessPath)
            && AECategoryId == other.AECategoryId
            && AEAttributeId == other.AEAttributeId
            && string.Equals(AEConditionName, other.AEConditionName)
            && string.Equals(AESubconditionName, other.AESubconditionName)
            && AENodeDescriptor.Equals(other.AENodeDescriptor)
            && ((object) ServerDescriptor).Equals(other.ServerDescriptor);
    }

    // Method detailed in the base class.
    public override int GetHashCode()
    {
        // Combines the nine values in a fixed order by multiplying by 397 and XOR-ing in the next
        // hash. For example, hashes 1 then 0 give 1 * 397 ^ 0 = 397.
        int result = ((object) DANodeDescriptor).GetHashCode();
        // Overflow wraps silently in the default unchecked context. Because every property is
        // mutable, the hash changes whenever any property changes.
        result = (result * 397) ^ ((object) DAPropertyDescriptor).GetHashCode();
        // The string hash never faces null here, because the setters reject it.
        result = (result * 397) ^ DAAccessPath.GetHashCode();
        // long.GetHashCode folds both 32-bit halves together. IDs that differ only above bit 31
        // are therefore still distinguished.
        result = (result * 397) ^ AECategoryId.GetHashCode();
        result = (result * 397) ^ AEAttributeId.GetHashCode();
        result = (result * 397) ^ AEConditionName.GetHashCode();
        result = (result * 397) ^ AESubconditionName.GetHashCode();
        result = (result * 397) ^ ((object) AENodeDescriptor).GetHashCode();
        result = (result * 397) ^ ((object) ServerDescriptor).GetHashCode();
        // The result covers exactly the values compared in Equals.
        return result;
    }

    // Method detailed in the base class.
    public override object Clone()
    {
        // A deep copy: the four descriptor objects are rebuilt through their own copy
        // constructors, so the clone shares none of them with this instance.
        return DeepClone();
    }

    #region INotifyPropertyChanged implementation

    /// <summary>
    /// Event handler for the PropertyChanged event.
    /// </summary>
    [DisplayName("Property Changed")]
    [Description("Occurs when a property value changes.")]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region ISerializable implementation

    // Method detailed in the base class.
    [SecurityCritical]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Null info throws before the base class writes anything.
        Always.RequiresNotNull(info, "info");

        base.GetObjectData(info, context); // (this will make sure the SerializationInfo type matches)

        // Add values to SerializationInfo
        info.AddValue("ServerDescriptor", ServerDescriptor);
        // Each key here must match the name used by the serialization constructor. Binary
        // serialization is keyed by name, so the order of these calls does not matter.
        info.AddValue("DANodeDescriptor", DANodeDescriptor);
        info.AddValue("DAPropertyDescriptor", DAPropertyDescriptor);
        info.AddValue("DAAccessPath", DAAccessPath);
        info.AddValue("AECategoryId", AECategoryId);
        info.AddValue("AEConditionName", AEConditionName);
        info.AddValue("AESubconditionName", AESubconditionName);
        info.AddValue("AEAttributeId", AEAttributeId);
        info.AddValue("AENodeDescriptor", AENodeDescriptor);
    }

    #endregion

    #region Explicitly implemented interface methods
        
    // Gives COM clients the text of the inherited ToString.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _OpcBrowseNodeDescriptor.DisplayString => ToString();

    // COM sees a signed 32-bit value, while the managed property is a 64-bit value in the unsigned
    // 32-bit range.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(DefaultCategoryId)]
    [Description("Event category ID.")]
    [PropertyBehavior(true)]
    int EasyOpc.Forms.Browsing.ComTypes._OpcBrowseNodeDescriptor.AECategoryId
    {
        // Keeps the low 32 bits. For example, 0xFFFF_FFFE (4294967294) reads as -2, and values up
        // to int.MaxValue read unchanged.
        get { return unchecked((int) AECategoryId); }
        // The reverse mapping reinterprets the bits as unsigned. For example, -2 becomes
        // 4294967294, which is then widened to long and validated by the managed setter, so every
        // int a COM client sends lands in 0 to 0xFFFF_FFFF.
        set { AECategoryId = unchecked((uint) value); }
    }

    // Mirrors the category ID mapping for the attribute ID.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(DefaultAttributeId)]
    [Description("Event attribute ID.")]
    [PropertyBehavior(true)]
    int EasyOpc.Forms.Browsing.ComTypes._OpcBrowseNodeDescriptor.AEAttributeId
    {
        // Truncates to the low 32 bits. For example, 0xFFFF_FFFF reads as -1.
        get { return unchecked((int) AEAttributeId); }
        // For example, -1 becomes 4294967295 before validation.
        set { AEAttributeId = unchecked((uint) value); }
    }

    // Passes the string through unchanged in both directions.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _OpcBrowseNodeDescriptor.DAAccessPath
    {
        // No AsCom class involved for strings.
        get { return DAAccessPath; }
        // Null from COM is turned into "" so that the managed setter's null check does not throw.
        set { DAAccessPath = value ?? ""; }
    }

    // Passes the string through, with the same null handling as the access path.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _OpcBrowseNodeDescriptor.AEConditionName
    {
        // No AsCom class involved for strings.
        get { return AEConditionName; }
        // Maps a null from COM to an empty name.
        set { AEConditionName = value ?? ""; }
    }

    // Passes the string through, with the same null handling as the other strings.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _OpcBrowseNodeDescriptor.AESubconditionName
    {
        // No AsCom class involved for strings.
        get { return AESubconditionName; }
        // Null becomes "" before validation.
        set { AESubconditionName = value ?? ""; }
    }

    // Exposes the runtime type to COM through the inherited GetType.
    Type _OpcBrowseNodeDescriptor.GetType() => base.GetType();

    #endregion

    #region Overridden base class methods

    // Method detailed in the base class.
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base elements come first, matching WriteXmlElement. The reader consumes elements in
        // sequence, so the order below must stay identical to the write order. The setters run on
        // a constructed instance, so they move child subscriptions and raise events for each value
        // that changes.
        base.ReadXmlElement(reader);

        // DANodeDescriptor
        DANodeDescriptor = reader.DeserializeNotNull<DANodeDescriptor>("DANodeDescriptor", XmlNs);

        // DAPropertyDescriptor
        DAPropertyDescriptor = reader.DeserializeNotNull<DAPropertyDescriptor>("DAPropertyDescriptor", XmlNs);

        // DAAccessPath
        DAAccessPath = reader.ReadElementStringNonNull("DAAccessPath", XmlNs);

        // AECategoryId
        AECategoryId = reader.ReadElementContentAsLong("AECategoryId", XmlNs);

        // AEAttributeId
        AEAttributeId = reader.ReadElementContentAsLong("AEAttributeId", XmlNs);

        // AEConditionName
        AEConditionName = reader.ReadElementStringNonNull("AEConditionName", XmlNs);

        // AESubconditionName
        AESubconditionName = reader.ReadElementStringNonNull("AESubconditionName", XmlNs);

        // AENodeDescriptor
        AENodeDescriptor = reader.DeserializeNotNull<AENodeDescriptor>("AENodeDescriptor", XmlNs);

        // ServerDescriptor
        ServerDescriptor = reader.DeserializeNotNull<ServerDescriptor>("ServerDescriptor", XmlNs);
    }

    // Method detailed in the base class.
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // This element order must match ReadXmlElement exactly: base content, DA node, DA
        // property, access path, category, attribute, condition, subcondition, AE node, then
        // server. It differs from the order of the binary keys.
        base.WriteXmlElement(writer);

        // DANodeDescriptor
        writer.Serialize("DANodeDescriptor", XmlNs, DANodeDescriptor);

        // DAPropertyDescriptor
        writer.Serialize("DAPropertyDescriptor", XmlNs, DAPropertyDescriptor);

        // DAAccessPath
        writer.WriteElementString("DAAccessPath", XmlNs, DAAccessPath);

        // AECategoryId
        writer.WriteElementStringAsLong("AECategoryId", XmlNs, AECategoryId);

        // AEAttributeId
        writer.WriteElementStringAsLong("AEAttributeId", XmlNs, AEAttributeId);

        // AEConditionName
        writer.WriteElementString("AEConditionName", XmlNs, AEConditionName);

        // AESubconditionName
        writer.WriteElementString("AESubconditionName", XmlNs, AESubconditionName);

        // AENodeDescriptor
        writer.Serialize("AENodeDescriptor", XmlNs, AENodeDescriptor);

        // ServerDescriptor
        writer.Serialize("ServerDescriptor", XmlNs, ServerDescriptor);
    }

    #endregion

    #region Private methods

    // Gives the XML namespace used for every element this class reads and writes. ObjectUtilities
    // derives it from this type's data contract namespace.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<OpcBrowseNodeDescriptor>(this);

    // Private method I.
    private void AENodeDescriptorOnPropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Forwards a change inside the area or source descriptor under a prefixed name. A child
        // change named P reaches subscribers as "AENodeDescriptor.P".
        OnPropertyChanged("AENodeDescriptor." + propertyChangedEventArgs.PropertyName);
    }

    // Private method I.
    [NotNull]
    private OpcBrowseNodeDescriptor DeepClone()
    {
        // The copy constructor rebuilds each nested descriptor and copies the strings and IDs, so
        // later edits to either object do not affect the other.
        return new OpcBrowseNodeDescriptor(this);
    }

    // Private method I.
    private void DANodeDescriptorOnPropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Reports a change named P inside the DA node descriptor as "DANodeDescriptor.P".
        OnPropertyChanged("DANodeDescriptor." + propertyChangedEventArgs.PropertyName);
    }

    // Private method I.
    private void DAPropertyDescriptorOnPropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Reports a change named P inside the DA property descriptor as "DAPropertyDescriptor.P".
        OnPropertyChanged("DAPropertyDescriptor." + propertyChangedEventArgs.PropertyName);
    }

    // Private method I.
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // Private method I.
    private void OnPropertyChanged(
        [CallerMemberName][CanBeNull] string propertyName = null)
    {
        // The null-conditional call makes raising the event harmless when no handler is
        // subscribed, as during construction. A setter's name arrives through CallerMemberName,
        // for example "AECategoryId".
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    // Private method I.
    private void ServerDescriptorOnPropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        OnPropertyChanged("ServerDescriptor." + propertyChangedEventArgs.PropertyName);
    }

    // Private method I.
    private void SetupPropertyChangedHandlers()
    {
        // Called exactly once per construction path, after every descriptor field is set. Calling
        // it again would double-subscribe, so each child change would be reported twice.
        _daNodeDescriptor.PropertyChanged += DANodeDescriptorOnPropertyChanged;
        // Subscribes to the DA property descriptor held at the end of construction.
        _daPropertyDescriptor.PropertyChanged += DAPropertyDescriptorOnPropertyChanged;
        // Subscribes to the area or source descriptor held at the end of construction.
        _aeNodeDescriptor.PropertyChanged += AENodeDescriptorOnPropertyChanged;
        // Subscribes to the server descriptor held at the end of construction.
        _serverDescriptor.PropertyChanged += ServerDescriptorOnPropertyChanged;
    }

    /// <summary>
    /// Resets the value of the <see cref="AENodeDescriptor" /> property to
    /// its default value.
    /// </summary>
    private void ResetAENodeDescriptor()
    {
        // DefaultAENodeDescriptor builds a new object on each call. Through the setter, this swaps
        // the subscription and raises "AENodeDescriptor" unless the current value already compares
        // equal.
        AENodeDescriptor = DefaultAENodeDescriptor;
    }

    // Found by name under the System.ComponentModel ShouldSerialize convention. Returns true when
    // the value differs from a freshly built default, as judged by that type's inequality
    // operator.
    private bool ShouldSerializeAENodeDescriptor()
    {
        // Compares against a new default instance, so the result depends on value comparison
        // rather than on reference identity.
        return AENodeDescriptor != DefaultAENodeDescriptor;
    }

    /// <summary>
    /// Resets the value of the <see cref="DANodeDescriptor" /> property to
    /// its default value.
    /// </summary>
    private void ResetDANodeDescriptor()
    {
        // Goes through the setter, so it is a no-op when the descriptor already equals
        // DANodeDescriptor.Null.
        DANodeDescriptor = DefaultDANodeDescriptor;
    }

    // Paired with ResetDANodeDescriptor under the System.ComponentModel naming convention.
    private bool ShouldSerializeDANodeDescriptor()
    {
        // Returns true when the DA node descriptor differs from DANodeDescriptor.Null.
        return DANodeDescriptor != DefaultDANodeDescriptor;
    }

    /// <summary>
    /// Resets the value of the <see cref="DAPropertyDescriptor" /> property to
    /// its default value.
    /// </summary>
    private void ResetDAPropertyDescriptor()
    {
        // Goes through the setter, which updates the subscription and raises
        // "DAPropertyDescriptor" only when the value actually changes.
        DAPropertyDescriptor = DefaultDAPropertyDescriptor;
    }

    // Paired with ResetDAPropertyDescriptor by naming convention.
    private bool ShouldSerializeDAPropertyDescriptor()
    {
        // Returns true when the DA property descriptor differs from DAPropertyDescriptor.Null.
        return DAPropertyDescriptor != DefaultDAPropertyDescriptor;
    }

    /// <summary>
    /// Resets the value of the <see cref="ServerDescriptor" /> property to
    /// its default value.
    /// </summary>
    private void ResetServerDescriptor()
    {
        // Goes through the setter, so the old server descriptor's handler is detached before the
        // default takes its place.
        ServerDescriptor = DefaultServerDescriptor;
    }

    // Paired with ResetServerDescriptor by naming convention.
    private bool ShouldSerializeServerDescriptor()
    {
        // Returns true when the server descriptor differs from ServerDescriptor.Null.
        return ServerDescriptor != DefaultServerDescriptor;
    }

    #endregion
}

#endregion
}
