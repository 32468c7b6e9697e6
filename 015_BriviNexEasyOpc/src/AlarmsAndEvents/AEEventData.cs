/*
 * Holds one OPC Alarms & Events notification as a mutable value object. Its setters reject null
 * strings and objects, and range-check the times, category ID, severity and cookie. Every public
 * constructor ends in the full-argument constructor, which validates and then stores through
 * fields or setters; Clone reuses the copy constructor. Equality, ToString and the XML read/write
 * pair treat the condition members (condition names, state flags, quality, active time, cookie)
 * only when EventType equals AEEventTypes.Condition, while binary serialization always carries all
 * seventeen values. Time and ActiveTime are also exposed in local time, as OLE Automation doubles,
 * and through an explicit COM interface that maps nulls and unsigned ranges onto COM-friendly
 * types.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

#region Class AEEventData

/// <summary>
/// Contains event notification information.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(BriviNex.EasyOpc.AlarmsAndEvents.ComTypes._AEEventData))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Contains event notification information.")]
[BriviNex.BaseLib.Annotations.Designable]
[System.ComponentModel.DisplayName("OPC-A&E Event Data")]
[System.Runtime.InteropServices.Guid("54AC6592-B68F-4DC1-8586-597D200C266F")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(BriviNex.EasyOpc.AlarmsAndEvents.AEEventData))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public sealed class AEEventData : BriviNex.BaseLib.Info, BriviNex.EasyOpc.AlarmsAndEvents.ComTypes._AEEventData
{
#region Fields
// Backing fields are hidden from the debugger so that it lists the validating properties instead
// of the raw storage.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private System.DateTime _activeTime;

// Set directly by the full constructor after RequiresNotNull and by the ActorId setter; the COM
// setter turns null into "" before reaching it.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private string _actorId;

// Held by reference: the full constructor and the setter store the dictionary they are given, so
// later changes made by the caller show up here; only the copy constructor builds a new
// dictionary.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private AEAttributeValueDictionary _attributeValues;

// Checked by AEUtilities.ValidateCategoryId; the attribute lists mark 0 through 4294967295 as
// valid and -1 and 4294967296 as invalid, which is the unsigned 32-bit range.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private long _categoryId;

// Only compared and written to XML when EventType is AEEventTypes.Condition; binary serialization
// stores it for every event type.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private string _conditionName;

// Decides which members count for Equals, ToString and XML, so it must be read or written before
// the condition-only members.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private AEEventType _eventType;

// Checked by AEUtilities.IsValidCookie; the attribute lists give it the same 0..4294967295 valid
// range as the category ID.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private long _cookie;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private string _message;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private string _qualifiedSourceName;

// Compared and printed only for condition events; the copy constructor builds a new DAQuality from
// the source's value.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private BriviNex.EasyOpc.DataAccess.DAQuality _quality;

// Has no check of its own in the constructor argument block; every assignment goes through the
// Severity setter, which does the range check.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private int _severity;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private string _subconditionName;

// UTC event time; the local and OLE-date properties have no storage and all read and write through
// Time into this field.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private System.DateTime _time;
#endregion

#region Construction
/// <summary>
/// Initializes a new instance of the <see cref="AEEventData"/> class.
/// </summary>
public AEEventData()
    : this("", default(System.DateTime), "", DefaultEventType,
        0, 0, new AEAttributeValueDictionary(),
        "", "", false, false, false,
        DefaultQuality, false, default(System.DateTime), 0, "")
{
}

/// <summary>
/// Initializes a new instance of the <see cref="AEEventData"/> class.
/// </summary>
/// <overloads>
/// Initializes a new instance of the <see cref="AEEventData"/> class.
/// </overloads>
public AEEventData(
    [NotNull] AEEventData eventData)
    : this(
        Always.PassThroughNonNull(eventData, nameof(eventData)).QualifiedSourceName,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Time,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Message,
        new AEEventType(Always.PassThroughNonNull(eventData, nameof(eventData)).EventType),
        Always.PassThroughNonNull(eventData, nameof(eventData)).CategoryId,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Severity,
        new AEAttributeValueDictionary(Always.PassThroughNonNull(eventData, nameof(eventData)).AttributeValues),
        Always.PassThroughNonNull(eventData, nameof(eventData)).ConditionName,
        Always.PassThroughNonNull(eventData, nameof(eventData)).SubconditionName,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Enabled,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Active,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Acknowledged,
        new BriviNex.EasyOpc.DataAccess.DAQuality(Always.PassThroughNonNull(eventData, nameof(eventData)).Quality),
        Always.PassThroughNonNull(eventData, nameof(eventData)).AcknowledgeRequired,
        Always.PassThroughNonNull(eventData, nameof(eventData)).ActiveTime,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Cookie,
        Always.PassThroughNonNull(eventData, nameof(eventData)).ActorId)
{
}

/// <summary>
/// Initializes a new instance of the <see cref="AEEventData"/> class.
/// </summary>
public AEEventData(
    [NotNull] string qualifiedSourceName, System.DateTime time, [NotNull] string message,
    [NotNull] AEEventType eventType, long categoryId, int severity,
    [NotNull] AEAttributeValueDictionary attributeValues, [NotNull] string conditionName,
    [NotNull] string subconditionName, bool enabled, bool active, bool acknowledged,
    [NotNull] BriviNex.EasyOpc.DataAccess.DAQuality quality, bool acknowledgeRequired, System.DateTime activeTime,
    long cookie, [NotNull] string actorId)
{
    // Every argument that has a check is tested before the first field is written. Severity is
    // absent from this block because the Severity setter checks it when it is assigned below.
    Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
    // ValidateTime is the same check the Time and ActiveTime setters run, so the same values are
    // refused whether given here or set later.
    AEUtilities.ValidateTime(time, nameof(time));
    Always.RequiresNotNull(quality, nameof(quality));
    Always.RequiresNotNull(message, nameof(message));
    Always.RequiresNotNull(eventType, nameof(eventType));
    AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));
    Always.RequiresNotNull(attributeValues, nameof(attributeValues));
    Always.RequiresNotNull(conditionName, nameof(conditionName));
    Always.RequiresNotNull(subconditionName, nameof(subconditionName));
    Always.RequiresNotNull(quality, nameof(quality));
    AEUtilities.ValidateTime(activeTime, nameof(activeTime));
    // Throws ArgumentOutOfRangeException naming the cookie parameter; the Cookie setter further
    // down repeats the same test.
    Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(cookie), nameof(cookie));
    Always.RequiresNotNull(actorId, nameof(actorId));
    // Strings and the event type, attribute dictionary and quality objects are stored as given,
    // without copying, so a caller that keeps using these objects shares them with this instance.
    this._qualifiedSourceName = qualifiedSourceName;
    // Time, CategoryId, Severity, ActiveTime and Cookie are assigned through their setters, so the
    // setters' validation also applies here.
    this.Time = time;
    this._message = message;
    this._eventType = eventType;
    this.CategoryId = categoryId;
    // Severity's only check happens here, in its setter; the default constructor's 0 is among the
    // values the attributes list as valid, even though the summary says 1..1000.
    this.Severity = severity;
    this._attributeValues = attributeValues;
    this._conditionName = conditionName;
    this._subconditionName = subconditionName;
    this.Enabled = enabled;
    this.Active = active;
    this.Acknowledged = acknowledged;
    this._quality = quality;
    this.AcknowledgeRequired = acknowledgeRequired;
    this.ActiveTime = activeTime;
    this.Cookie = cookie;
    this._actorId = actorId;
}
#endregion

#region Default Values
/// <summary>
/// Default value for the corresponding property.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public static System.DateTime DefaultActiveTime => DateTimeUtilities.MinValueUtc;

// Local-time counterpart of DefaultActiveTime, recomputed on each access from the machine's time
// zone; only the Reset and ShouldSerialize methods for ActiveTimeLocal and ActiveTimeLocalDouble
// use it.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private static System.DateTime DefaultActiveTimeLocal => DefaultActiveTime.ToLocalTimePreservingLimits();

/// <summary>
/// Default value for the corresponding property.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static AEEventType DefaultEventType => new AEEventType();

/// <summary>
/// Default value for the corresponding property.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static BriviNex.EasyOpc.DataAccess.DAQuality DefaultQuality => new BriviNex.EasyOpc.DataAccess.DAQuality();

/// <summary>
/// Default value for the corresponding property.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public static System.DateTime DefaultTime => DateTimeUtilities.MinValueUtc;

// Local-time counterpart of DefaultTime, recomputed on each access; only the Reset and
// ShouldSerialize methods for TimeLocal and TimeLocalDouble use it.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private static System.DateTime DefaultTimeLocal => DefaultTime.ToLocalTimePreservingLimits();
#endregion

#region Properties
/// <summary>
/// The source of event notification.
/// </summary>
[DefaultValue("")]
[Description("The source of event notification.")]
[DisplayName("Qualified Source Name")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public string QualifiedSourceName
{
    get => _qualifiedSourceName;
    set
    {
        // Null is refused with an exception rather than mapped to ""; the COM interface setter
        // does that mapping before calling here.
        Always.RequiresNotNull(value, nameof(value));
        _qualifiedSourceName = value;
    }
}

/// <summary>
/// Time of the event occurrence. In UTC.
/// </summary>
[Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.")]
[DisplayName("Time")]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public System.DateTime Time
{
    get => _time;
    set
    {
        // The attributes list local and unspecified-kind values as invalid and UTC and boundary
        // values as valid; the check itself lives in AEUtilities.ValidateTime.
        AEUtilities.ValidateTime(value, nameof(value));
        _time = value;
    }
}

/// <summary>
/// Time of the event occurrence, in UTC, as an OLE Automation date.
/// </summary>
[Browsable(false)]
[Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Time Double")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.IgnoreDataMember]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[System.Xml.Serialization.XmlIgnore]
public double TimeDouble
{
    // DateTime.ToOADate gives days since the OLE Automation epoch as a double, with the time of
    // day as the fraction; for example, two and a half days past the epoch reads as 2.5.
    get => Time.ToOADate();
    // The double is turned back with DateTime.FromOADate and assigned through Time, so Time's
    // validation decides whether the result is accepted.
    set => Time = System.DateTime.FromOADate(value);
}

/// <summary>
/// Time of the event occurrence. In local time.
/// </summary>
[Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Time Local")]
[System.Runtime.Serialization.IgnoreDataMember]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[PropertyBehavior(false)]
[RefreshProperties(RefreshProperties.All)]
[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Xml.Serialization.XmlIgnore]
public System.DateTime TimeLocal
{
    // Derived from Time on every read through the library's local-time conversion; no separate
    // local value is kept.
    get => Time.ToLocalTimePreservingLimits();
    set
    {
        // The local value is first checked by ValidateTimeLocal, then converted to UTC and handed
        // to the Time setter, which validates it again.
        AEUtilities.ValidateTimeLocal(value, nameof(value));
        Time = value.ToUniversalTimePreservingLimits();
    }
}

/// <summary>
/// Time of the event occurrence, in local time, as an OLE Automation date.
/// </summary>
[Browsable(false)]
[Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Time Local Double")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.IgnoreDataMember]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[System.Xml.Serialization.XmlIgnore]
public double TimeLocalDouble
{
    // Chains two conversions: Time to local time, then local time to an OLE Automation double.
    get => TimeLocal.ToOADate();
    // Parses the double with FromOADate and routes it through TimeLocal, so the local-time check
    // and the conversion to UTC both apply.
    set => TimeLocal = System.DateTime.FromOADate(value);
}

/// <summary>
/// Event notification message describing the event.
/// </summary>
[DefaultValue("")]
[Description("Event notification message describing the event.")]
[DisplayName("Message")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public string Message
{
    get => _message;
    set
    {
        // Null is refused here; COM callers get "" substituted before this setter runs.
        Always.RequiresNotNull(value, nameof(value));
        _message = value;
    }
}

/// <summary>
/// Simple, Condition-Related, or Tracking event.
/// </summary>
[Description("Simple, Condition-Related, or Tracking event.")]
[DisplayName("Event Type")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[PropertyBehavior(true)]
[ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public AEEventType EventType
{
    get => _eventType;
    set
    {
        // Null is refused; the default constructor supplies DefaultEventType, which is a new
        // AEEventType on each access.
        Always.RequiresNotNull(value, nameof(value));
        _eventType = value;
    }
}

/// <summary>
/// Event category ID.
/// </summary>
[DefaultValue(0L)]
[Description("Event category ID.")]
[DisplayName("Category ID")]
[InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
[InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
[InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
[PropertyBehavior(true)]
[ValidValue(0L)]
[ValidValue(1L)]
[ValidValue(1000L)]
[ValidValue(99999999L)]
[ValidValue(4294967294L)]
[ValidValue(4294967295L)]
public long CategoryId
{
    get => _categoryId;
    set
    {
        // The range check is shared with the full constructor through
        // AEUtilities.ValidateCategoryId.
        AEUtilities.ValidateCategoryId(value, nameof(value));
        _categoryId = value;
    }
}

/// <summary>
/// Event severity (1..1000).
/// </summary>
[DefaultValue(0)]
[Description("Event severity (1..1000).")]
[DisplayName("Severity")]
[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-222222, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
[InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
[InvalidValue(333333333, typeof(ArgumentOutOfRangeException))]
[InvalidValue(int.MaxValue, typeof(ArgumentOutOfRangeException))]
[PropertyBehavior(true)]
[ValidValue(0)]
[ValidValue(1)]
[ValidValue(2)]
[ValidValue(500)]
[ValidValue(999)]
[ValidValue(1000)]
public int Severity
{
    get => _severity;
    set
    {
        // IsValidEventSeverity is called with true as its second argument; per the attributes, 0
        // and 1 through 1000 pass, and values such as -1 or 1001 raise
        // ArgumentOutOfRangeException.
        Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value, true));
        _severity = value;
    }
}

/// <summary>
/// Vendor-specific event attributes.
/// </summary>
[Description("Vendor-specific event attributes.")]
[DisplayName("Attribute Values")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[PropertyBehavior(true)]
[ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValidValues(typeof(AEAttributeValueDictionary))]
public AEAttributeValueDictionary AttributeValues
{
    get => _attributeValues;
    set
    {
        // The dictionary is stored by reference, not copied; ResetAttributeValues later empties
        // this same object.
        Always.RequiresNotNull(value, nameof(value));
        _attributeValues = value;
    }
}

/// <summary>
/// The name of the condition related to this event notification.
/// </summary>
[DefaultValue("")]
[Description("The name of the condition related to this event notification.")]
[DisplayName("Condition Name")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public string ConditionName
{
    get => _conditionName;
    set
    {
        // Null is refused; the COM setter substitutes "" first.
        Always.RequiresNotNull(value, nameof(value));
        _conditionName = value;
    }
}

/// <summary>
/// The name of the current sub-condition.
/// </summary>
[DefaultValue("")]
[Description("The name of the current sub-condition, for multi-state conditions. For a single-state condition, this contains the condition name.")]
[DisplayName("Subcondition Name")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public string SubconditionName
{
    get => _subconditionName;
    set
    {
        // Null is refused; the COM setter substitutes "" first.
        Always.RequiresNotNull(value, nameof(value));
        _subconditionName = value;
    }
}

/// <summary>
/// New state of the condition: The condition is enabled.
/// </summary>
[DefaultValue(false)]
[Description("New state of the condition: The condition is enabled.")]
[DisplayName("Enabled")]
[PropertyBehavior(true)]
[ValidValue(false)]
[ValidValue(true)]
public bool Enabled { get; set; }

/// <summary>
/// New state of the condition: The condition is active.
/// </summary>
[DefaultValue(false)]
[Description("New state of the condition: The condition is active.")]
[DisplayName("Active")]
[PropertyBehavior(true)]
[ValidValue(false)]
[ValidValue(true)]
public bool Active { get; set; }

/// <summary>
/// New state of the condition: The condition is acknowledged.
/// </summary>
[DefaultValue(false)]
[Description("New state of the condition: The condition is acknowledged.")]
[DisplayName("Acknowledged")]
[PropertyBehavior(true)]
[ValidValue(false)]
[ValidValue(true)]
public bool Acknowledged { get; set; }

/// <summary>
/// Quality associated with the condition.
/// </summary>
[Description("Quality associated with the condition.")]
[DisplayName("Quality")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[PropertyBehavior(true)]
[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public BriviNex.EasyOpc.DataAccess.DAQuality Quality
{
    get => _quality;
    set
    {
        // Null is refused; ShouldSerializeQuality compares the stored value with a freshly made
        // DefaultQuality.
        Always.RequiresNotNull(value, nameof(value));
        _quality = value;
    }
}

/// <summary>
/// This flag indicates that the related condition requires acknowledgment of this event.
/// </summary>
[DefaultValue(false)]
[Description("This flag indicates that the related condition requires acknowledgment of this event.")]
[DisplayName("Acknowledge Required")]
[PropertyBehavior(true)]
[ValidValue(false)]
[ValidValue(true)]
public bool AcknowledgeRequired { get; set; }

/// <summary>
/// Time that the condition became active, or of the transition into the current sub-condition. In UTC.
/// </summary>
[Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC.")]
[DisplayName("Active Time")]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public System.DateTime ActiveTime
{
    get => _activeTime;
    set
    {
        // Same check as Time, so both timestamps accept the same values.
        AEUtilities.ValidateTime(value, nameof(value));
        _activeTime = value;
    }
}

/// <summary>
/// Active time, in UTC, as an OLE Automation date.
/// </summary>
[Browsable(false)]
[Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Active Time Double")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.IgnoreDataMember]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[System.Xml.Serialization.XmlIgnore]
public double ActiveTimeDouble
{
    // Converts the UTC ActiveTime to an OLE Automation double with DateTime.ToOADate.
    get => ActiveTime.ToOADate();
    // FromOADate's result goes through the ActiveTime setter and its validation.
    set => ActiveTime = System.DateTime.FromOADate(value);
}

/// <summary>
/// Time that the condition became active, or of the transition into the current sub-condition. In local time.
/// </summary>
[Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Active Time Local")]
[System.Runtime.Serialization.IgnoreDataMember]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
[PropertyBehavior(false)]
[RefreshProperties(RefreshProperties.All)]
[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Xml.Serialization.XmlIgnore]
public System.DateTime ActiveTimeLocal
{
    // Computed on each read from ActiveTime; there is no local field.
    get => ActiveTime.ToLocalTimePreservingLimits();
    set
    {
        // Checked as a local time, then converted to UTC and validated again by the ActiveTime
        // setter.
        AEUtilities.ValidateTimeLocal(value, nameof(value));
        ActiveTime = value.ToUniversalTimePreservingLimits();
    }
}

/// <summary>
/// Active time, in local time, as an OLE Automation date.
/// </summary>
[Browsable(false)]
[Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time, as double-precision floating-point number that contains an OLE Automation date.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Active Time Local Double")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.IgnoreDataMember]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[System.Xml.Serialization.XmlIgnore]
public double ActiveTimeLocalDouble
{
    // Local view of ActiveTime, expressed as an OLE Automation double.
    get => ActiveTimeLocal.ToOADate();
    // Parsed with FromOADate and routed through ActiveTimeLocal, so the local check and the UTC
    // conversion apply.
    set => ActiveTimeLocal = System.DateTime.FromOADate(value);
}

/// <summary>
/// Server defined cookie associated with the event notification.
/// </summary>
[DefaultValue(0L)]
[Description("Server defined cookie associated with the event notification.")]
[DisplayName("Cookie")]
[InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
[InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
[InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
[PropertyBehavior(true)]
[ValidValue(0L)]
[ValidValue(1L)]
[ValidValue(1000L)]
[ValidValue(99999999L)]
[ValidValue(4294967294L)]
[ValidValue(4294967295L)]
public long Cookie
{
    get => _cookie;
    set
    {
        // The check runs before the field changes, so a rejected value leaves the previous cookie
        // in place.
        Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(value), nameof(value));
        _cookie = value;
    }
}

/// <summary>
/// Actor ID.
/// </summary>
[DefaultValue("")]
[Description("Actor ID.")]
[DisplayName("Actor ID")]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public string ActorId
{
    get => _actorId;
    set
    {
        // Null is refused; the COM setter substitutes "" first.
        Always.RequiresNotNull(value, nameof(value));
        _actorId = value;
    }
}
#endregion

#region Implementation of ICloneable

// Returns a new instance made through DeepClone, which relies on the copy constructor.
public override object Clone()
{
    return this.DeepClone();
}
#endregion

// The copy constructor builds new AEEventType, AEAttributeValueDictionary and DAQuality objects
// from this instance's values, while the strings, being immutable, are shared.
[NotNull]
private AEEventData DeepClone()
{
    return new AEEventData(this);
}

/// <summary>
/// Empty (Null) instance.
/// </summary>
/// <value>
/// The value contained by this property is equal to the value obtained by invoking the default constructor
/// of this class (<see cref="AEEventData"/>).
/// </value>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static AEEventData Null => new AEEventData();

/// <summary>
/// Describes whether the object has value equivalent to the supplied object.
/// </summary>
public override bool Equals(object obj)
{
    // Only an object of exactly the same runtime type can be equal; null or any other type returns
    // false at once.
    if ((obj == null) || (this.GetType() != obj.GetType()))
        return false;
    // The cast cannot fail because the runtime types were just compared.
    AEEventData other = (AEEventData)obj;
    return this.Equals(other);
}

// Compares in two stages: first the eight members every event has, then the nine condition members
// only when other's EventType is AEEventTypes.Condition. For example, two simple events that
// differ only in Cookie compare equal.
private bool Equals([NotNull] AEEventData other)
{
    if (!(other.QualifiedSourceName == QualifiedSourceName && other.Time == Time && other.Message == Message
        && other.EventType == EventType && other.CategoryId == CategoryId && other.Severity == Severity
        && other.ActorId == ActorId && other.AttributeValues == AttributeValues))
        return false;
    // EventType already matched in the first stage, so a non-condition event stops here and its
    // condition names, flags, quality, active time and cookie never affect the result.
    if (other.EventType != AEEventTypes.Condition)
        return true;
    return other.ConditionName == ConditionName && other.SubconditionName == SubconditionName
        && other.Enabled == Enabled && other.Active == Active && other.Acknowledged == Acknowledged
        && other.Quality == Quality && other.AcknowledgeRequired == AcknowledgeRequired
        && other.ActiveTime == ActiveTime && other.Cookie == Cookie;
}

/// <summary>
/// Tests whether two objects differ.
/// </summary>
public static bool operator !=(
    [CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
{
    // Defined as the negation of ==, so the two operators cannot disagree.
    return !(left == right);
}

/// <summary>
/// Tests whether two objects have equal values.
/// </summary>
public static bool operator ==(
    [CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
{
    // The same reference, including two nulls, is equal without calling Equals; the casts to
    // object keep this from recursing into the operator.
    if ((object)left == (object)right)
        return true;
    // Exactly one null side makes the pair unequal.
    if (((object)left == null) || ((object)right == null))
        return false;
    // Both sides are non-null here, so the private member-by-member comparison is safe to call.
    return left.Equals(right);
}

/// <summary>
/// Serves as a hash function for hashing algorithms and data structures.
/// </summary>
/// <returns>
/// Hash code.
/// </returns>
public override int GetHashCode()
{
    // Although this definitely breaks the general contract for Object.GetHashCode(), it helps
    // when displaying many AEEventData instances in .NET Framework debugger.
    return 0;
}

/// <summary>
/// This member overrides <see cref="object.ToString"/>.
/// </summary>
public override string ToString()
{
    // Formats severity, quoted message and time using the current culture, and appends quality
    // after a semicolon only for condition events; for example, a simple event with severity 500
    // and message Overflow gives 500! "Overflow" @ followed by the culture-formatted time.
    return string.Format(
        System.Globalization.CultureInfo.CurrentCulture,
        EventType == AEEventTypes.Condition
            ? "{0}! \"{1}\" @{2}; {3}"
            : "{0}! \"{1}\" @{2}",
        Severity, Message, Time, Quality);
}

// Empty method; the UsedImplicitly annotation tells JetBrains analyzers that it is reached without
// a visible call.
[UsedImplicitly]
private void ObjectInvariant()
{
}

#region Reset and ShouldSerialize
// These Reset and ShouldSerialize pairs follow the System.ComponentModel naming pattern that
// property descriptors find by reflection, letting designers reset a property and decide whether
// to persist it.
private void ResetActiveTime()
{
    ActiveTime = DefaultActiveTime;
}

// Any value other than DateTimeUtilities.MinValueUtc counts as set.
private bool ShouldSerializeActiveTime()
{
    return ActiveTime != DefaultActiveTime;
}

// The OLE-double view has no state of its own, so resetting it resets ActiveTime.
private void ResetActiveTimeDouble()
{
    ActiveTime = DefaultActiveTime;
}

// Mirrors ShouldSerializeActiveTime, because both views share one stored value.
private bool ShouldSerializeActiveTimeDouble()
{
    return ActiveTime != DefaultActiveTime;
}

// Resets through the local-time setter, which converts DefaultActiveTimeLocal back to UTC.
private void ResetActiveTimeLocal()
{
    ActiveTimeLocal = DefaultActiveTimeLocal;
}

// Compares in local time, with both sides converted from UTC on each call.
private bool ShouldSerializeActiveTimeLocal()
{
    return ActiveTimeLocal != DefaultActiveTimeLocal;
}

// Same effect as ResetActiveTimeLocal, since the double view reads the same value.
private void ResetActiveTimeLocalDouble()
{
    ActiveTimeLocal = DefaultActiveTimeLocal;
}

// Mirrors ShouldSerializeActiveTimeLocal for the double view.
private bool ShouldSerializeActiveTimeLocalDouble()
{
    return ActiveTimeLocal != DefaultActiveTimeLocal;
}

// Clears the existing dictionary in place instead of assigning a new one, so any other holder of
// this dictionary sees it emptied too.
private void ResetAttributeValues()
{
    AttributeValues.Clear();
}

// An empty dictionary counts as the default; WriteXmlElement also calls this to decide whether to
// write the AttributeValues element.
private bool ShouldSerializeAttributeValues()
{
    return AttributeValues.Count != 0;
}

// Assigns a fresh default AEEventType; because EventType gates the condition members, this changes
// what Equals, ToString and XML writing take into account.
private void ResetEventType()
{
    EventType = DefaultEventType;
}

// Compares with a newly created default through AEEventType's != operator.
private bool ShouldSerializeEventType()
{
    return EventType != DefaultEventType;
}

// Assigns a freshly created default DAQuality.
private void ResetQuality()
{
    Quality = DefaultQuality;
}

// Compares with a newly created default through DAQuality's != operator.
private bool ShouldSerializeQuality()
{
    return Quality != DefaultQuality;
}

// Restores DateTimeUtilities.MinValueUtc through the validating setter.
private void ResetTime()
{
    Time = DefaultTime;
}

// Any time other than DateTimeUtilities.MinValueUtc counts as set.
private bool ShouldSerializeTime()
{
    return Time != DefaultTime;
}

// The double view has no storage, so resetting it resets Time.
private void ResetTimeDouble()
{
    Time = DefaultTime;
}

// Mirrors ShouldSerializeTime, because both views share one stored value.
private bool ShouldSerializeTimeDouble()
{
    return Time != DefaultTime;
}

// Resets through TimeLocal, which converts the local default back to UTC.
private void ResetTimeLocal()
{
    TimeLocal = DefaultTimeLocal;
}

// Compares local forms, both derived from UTC on this call.
private bool ShouldSerializeTimeLocal()
{
    return TimeLocal != DefaultTimeLocal;
}

// Same effect as ResetTimeLocal.
private void ResetTimeLocalDouble()
{
    TimeLocal = DefaultTimeLocal;
}

// Mirrors ShouldSerializeTimeLocal for the double view.
private bool ShouldSerializeTimeLocalDouble()
{
    return TimeLocal != DefaultTimeLocal;
}
#endregion

#region Serialization

/// <summary>
/// Initializes a new instance of the <see cref="AEEventData"/> class.
/// </summary>
/// <overloads>
/// Initializes a new instance of the <see cref="AEEventData"/> class.
/// </overloads>
private AEEventData([NotNull] System.Runtime.Serialization.SerializationInfo info,
    System.Runtime.Serialization.StreamingContext context) : base(
        Check.PassThroughNonNull(info, nameof(info)), context)
{
    // Keys come from nameof on the properties and must equal the string literals GetObjectData
    // writes; renaming a property changes the key read here but not the one written, so stored
    // data would no longer load.
    this._qualifiedSourceName = info.GetStringNotNull(nameof(QualifiedSourceName));
    // Time and ActiveTime use the round-trip getter that pairs with AddRoundtripValue, and go
    // through their setters so ValidateTime runs on stored data.
    this.Time = info.GetRoundtripDateTime(nameof(Time));
    this._message = info.GetStringNotNull(nameof(Message));
    // Reference members are assigned straight to the fields, without the setters' null checks.
    this._eventType = info.GetObjectNotNull<AEEventType>(nameof(EventType));
    // CategoryId, Severity and Cookie go through their setters, so out-of-range stored values
    // throw during deserialization.
    this.CategoryId = info.GetInt64(nameof(CategoryId));
    this.Severity = info.GetInt32(nameof(Severity));
    this._attributeValues = info.GetObjectNotNull<AEAttributeValueDictionary>(nameof(AttributeValues));
    this._conditionName = info.GetStringNotNull(nameof(ConditionName));
    this._subconditionName = info.GetStringNotNull(nameof(SubconditionName));
    this.Enabled = info.GetBoolean(nameof(Enabled));
    this.Active = info.GetBoolean(nameof(Active));
    this.Acknowledged = info.GetBoolean(nameof(Acknowledged));
    this._quality = info.GetObjectNotNull<BriviNex.EasyOpc.DataAccess.DAQuality>(nameof(Quality));
    this.AcknowledgeRequired = info.GetBoolean(nameof(AcknowledgeRequired));
    this.ActiveTime = info.GetRoundtripDateTime(nameof(ActiveTime));
    this.Cookie = info.GetInt64(nameof(Cookie));
    this._actorId = info.GetStringNotNull(nameof(ActorId));
}

/// <summary>
/// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
/// </summary>
/// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param> 
/// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
    System.Runtime.Serialization.StreamingContext context)
{
    // The base class's data is written first, then all seventeen members regardless of event type,
    // unlike the XML writer, which skips the condition members for other event types.
    Always.RequiresNotNull(info, nameof(info));
    base.GetObjectData(info, context);
    info.AddValue("QualifiedSourceName", this.QualifiedSourceName);
    // AddRoundtripValue pairs with GetRoundtripDateTime in the deserialization constructor; the
    // same holds for ActiveTime below.
    info.AddRoundtripValue("Time", this.Time);
    info.AddValue("Message", this.Message);
    info.AddValue("EventType", this.EventType);
    info.AddValue("CategoryId", this.CategoryId);
    info.AddValue("Severity", this.Severity);
    info.AddValue("AttributeValues", this.AttributeValues);
    info.AddValue("ConditionName", this.ConditionName);
    info.AddValue("SubconditionName", this.SubconditionName);
    info.AddValue("Enabled", this.Enabled);
    info.AddValue("Active", this.Active);
    info.AddValue("Acknowledged", this.Acknowledged);
    info.AddValue("Quality", this.Quality);
    info.AddValue("AcknowledgeRequired", this.AcknowledgeRequired);
    info.AddRoundtripValue("ActiveTime", this.ActiveTime);
    info.AddValue("Cookie", this.Cookie);
    info.AddValue("ActorId", this.ActorId);
}

#region Value XML serialization - Read
/// <summary>
/// When overridden in a derived class, reads the serialization data of the class from the supplied XML reader.
/// </summary>
/// <param name="reader">XML reader.</param>
protected override void ReadXmlElement(System.Xml.XmlReader reader)
{
    // Elements are read in exactly the order WriteXmlElement writes them, and each default
    // argument is the same value the writer passes for that element.
    base.ReadXmlElement(reader);
    this.QualifiedSourceName = reader.ReadElementContentAsStringWithDefault("QualifiedSourceName", XmlNs, "");
    this.Time = reader.ReadElementContentAsDateTimeRoundtripWithDefault("Time", XmlNs, default(System.DateTime));
    this.Message = reader.ReadElementContentAsStringWithDefault("Message", XmlNs, "");
    // EventType must be read before the condition block, because the test below depends on it.
    this.EventType = reader.DeserializeWithDefault<AEEventType>("EventType", XmlNs, DefaultEventType);
    this.CategoryId = reader.ReadElementContentAsLongWithDefault("CategoryId", XmlNs, 0);
    this.Severity = reader.ReadElementContentAsIntWithDefault("Severity", XmlNs, 0);
    this.ActorId = reader.ReadElementContentAsStringWithDefault("ActorId", XmlNs, "");
    // A missing AttributeValues element yields a new empty dictionary, the counterpart of the
    // writer leaving out an empty one.
    this.AttributeValues = reader.DeserializeWithDefault<AEAttributeValueDictionary>("AttributeValues", XmlNs,
        new AEAttributeValueDictionary());
    // For non-condition events the remaining members are not read and keep the values this
    // instance already had.
    if (this.EventType != AEEventTypes.Condition)
        return;
    this.ConditionName = reader.ReadElementContentAsStringWithDefault("ConditionName", XmlNs, "");
    this.SubconditionName = reader.ReadElementContentAsStringWithDefault("SubconditionName", XmlNs, "");
    this.Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", XmlNs, false);
    this.Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, false);
    this.Acknowledged = reader.ReadElementContentAsBooleanWithDefault("Acknowledged", XmlNs, false);
    // A missing Quality element falls back to a freshly made DefaultQuality.
    this.Quality = reader.DeserializeWithDefault<BriviNex.EasyOpc.DataAccess.DAQuality>("Quality", XmlNs, DefaultQuality);
    this.AcknowledgeRequired = reader.ReadElementContentAsBooleanWithDefault("AcknowledgeRequired", XmlNs, false);
    this.ActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, default(System.DateTime));
    this.Cookie = reader.ReadElementContentAsLongWithDefault("Cookie", XmlNs, 0);
}

#endregion

#region Value XML serialization - Write
/// <summary>
/// When overridden in a derived class, writes the serialization data of the class to the supplied XML writer.
/// </summary>
/// <param name="writer">XML writer.</param>
protected override void WriteXmlElement(System.Xml.XmlWriter writer)
{
    // Base data is written first, then the common members in the order ReadXmlElement expects.
    base.WriteXmlElement(writer);
    writer.WriteElementStringWithDefault("QualifiedSourceName", XmlNs, this.QualifiedSourceName, "");
    writer.WriteElementStringAsDateTimeRoundtripWithDefault("Time", XmlNs, this.Time, default(System.DateTime));
    writer.WriteElementStringWithDefault("Message", XmlNs, this.Message, "");
    writer.SerializeWithDefault("EventType", XmlNs, this.EventType, DefaultEventType);
    writer.WriteElementStringAsLongWithDefault("CategoryId", XmlNs, this.CategoryId, 0);
    writer.WriteElementStringAsIntWithDefault("Severity", XmlNs, this.Severity, 0);
    writer.WriteElementStringWithDefault("ActorId", XmlNs, this.ActorId, "");
    // AttributeValues is written only when non-empty, with plain Serialize rather than a
    // default-aware writer.
    if (this.ShouldSerializeAttributeValues())
        writer.Serialize("AttributeValues", XmlNs, this.AttributeValues);
    // Condition members are written only for condition events, so an XML round trip carries them
    // for no other event type.
    if (this.EventType != AEEventTypes.Condition)
        return;
    writer.WriteElementStringWithDefault("ConditionName", XmlNs, this.ConditionName, "");
    writer.WriteElementStringWithDefault("SubconditionName", XmlNs, this.SubconditionName, "");
    writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, this.Enabled, false);
    writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, this.Active, false);
    writer.WriteElementStringAsBooleanWithDefault("Acknowledged", XmlNs, this.Acknowledged, false);
    writer.SerializeWithDefault("Quality", XmlNs, this.Quality, DefaultQuality);
    writer.WriteElementStringAsBooleanWithDefault("AcknowledgeRequired", XmlNs, this.AcknowledgeRequired, false);
    writer.WriteElementStringAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, this.ActiveTime, default(System.DateTime));
    writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, this.Cookie, 0);
}
#endregion

// Namespace used for every element, taken from the data-contract namespace of this type and
// recomputed on each access.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);
#endregion

// COM callers get the same text as ToString.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string ComTypes._AEEventData.DisplayString => ToString();
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
System.DateTime ComTypes._AEEventData.ActiveTime
{
    // COM dates pass through OADateRoundtrip.Give; the setter's Take marks the incoming value as
    // UTC before it reaches the validating ActiveTime setter.
    get => OADateRoundtrip.Give(this.ActiveTime);
    set => this.ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
System.DateTime ComTypes._AEEventData.ActiveTimeLocal
{
    // Same exchange as ActiveTime, but the incoming value is marked Local and goes through
    // ActiveTimeLocal's check and conversion to UTC.
    get => OADateRoundtrip.Give(this.ActiveTimeLocal);
    set => this.ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string ComTypes._AEEventData.ActorId
{
    get => this.ActorId;
    // COM may pass a null string; it becomes "" so the non-null setter does not throw.
    set => this.ActorId = value ?? "";
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
int ComTypes._AEEventData.CategoryId
{
    // A plain (int) cast narrows the stored long; in the default unchecked context 4294967295
    // comes back as -1, mirroring the setter.
    get => (int)this.CategoryId;
    // unchecked((uint)value) reinterprets the bits, so -1 from COM becomes 4294967295 and 5 stays
    // 5, before widening to long and validation.
    set => this.CategoryId = unchecked((uint)value);
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string ComTypes._AEEventData.ConditionName
{
    get => this.ConditionName;
    set => this.ConditionName = value ?? "";
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
int ComTypes._AEEventData.Cookie
{
	// Same narrowing as CategoryId: the stored long is cast to int for COM.
	get => (int)this.Cookie;
	// Reinterprets the COM int as unsigned, so -1 becomes 4294967295 before IsValidCookie checks
	// it.
	set => this.Cookie = unchecked((uint)value);
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string ComTypes._AEEventData.Message
{
    // Returns the non-null message unchanged.
    get => this.Message;
    // A null from COM is stored as "".
    set => this.Message = value ?? "";
}

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string ComTypes._AEEventData.QualifiedSourceName
{
    // Returns the non-null source name unchanged.
    get => this.QualifiedSourceName;
    // A null from COM is stored as "".
    set => this.QualifiedSourceName = value ?? "";
}
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string ComTypes._AEEventData.SubconditionName
{
    get => this.SubconditionName;
    // A null from COM is stored as "".
    set => this.SubconditionName = value ?? "";
}
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
System.DateTime ComTypes._AEEventData.Time
{
    // UTC time exchanged through OADateRoundtrip, marked as UTC on the way in.
    get => OADateRoundtrip.Give(this.Time);
    set => this.Time = OADateRoundtrip.Take(value, DateTimeKind.Utc);
}
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
System.DateTime ComTypes._AEEventData.TimeLocal
{
    get => OADateRoundtrip.Give(this.TimeLocal);
    // Incoming value is marked Local and passes through TimeLocal's check and conversion to UTC.
    set => this.TimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
}

// Explicit interface member that gives COM clients the runtime type, AEEventData, by calling
// Object.GetType.
System.Type ComTypes._AEEventData.GetType()
{
    return base.GetType();
}
} // class AEEventData

#endregion

} // namespace BriviNex.EasyOpc.AlarmsAndEvents
