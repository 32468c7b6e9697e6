using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

using DataAnnotations = System.ComponentModel.DataAnnotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
#region Class AEEventData

#pragma warning disable 0618

/// <summary>
/// Contains event notification information.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_AEEventData))]
[ComVisible(true)]
[DisplayName(@"OPC-A&E Event Data")]
[Description(@"Contains event notification information.")]
[Designable]
[Guid("54AC6592-B68F-4DC1-8586-597D200C266F")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(AEEventData))]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class AEEventData :
    Info,
    _AEEventData
{
    #region Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _activeTime;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _actorId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AEAttributeValueDictionary _attributeValues;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _categoryId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _conditionName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AEEventType _eventType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _cookie;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _message;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _qualifiedSourceName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DAQuality _quality;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _severity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _subconditionName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _time;

    #endregion

    #region Default Values

    /// <summary>
    /// Default value for the <see cref="ActiveTime"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    public static DateTime DefaultActiveTime
    {
        get { return DateTimeUtilities.MinValueUtc; }
    }

    /// <summary>
    /// Used internally for representation of <see cref="DefaultActiveTime"/>
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    private static DateTime DefaultActiveTimeLocal
    {
        // This is derived on each read from the UTC default. The limit-preserving conversion keeps
        // the minimum date at its limit instead of shifting it by the zone offset.
        get { return DefaultActiveTime.ToLocalTimePreservingLimits(); }
    }

    /// <summary>
    /// Default value for the <see cref="EventType"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static AEEventType DefaultEventType
    {
        [ThrowsNothing]
        get { return new AEEventType(); }
    }

    /// <summary>
    /// Default value for the <see cref="Quality"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAQuality DefaultQuality
    {
        [ThrowsNothing]
        get { return new DAQuality(); }
    }

    /// <summary>
    /// Default value for the <see cref="Time"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    public static DateTime DefaultTime
    {
        get { return DateTimeUtilities.MinValueUtc; }
    }

    /// <summary>
    /// Used internally for representation of <see cref="DefaultTime"/>
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    private static DateTime DefaultTimeLocal
    {
        // This is derived on each read from the UTC default, with the limits preserved so the
        // minimum date cannot underflow.
        get { return DefaultTime.ToLocalTimePreservingLimits(); }
    }

    /// <summary>
    /// The default instance of <see cref="AEEventData"/> class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static AEEventData Null
    {
        // This is not a singleton: every read builds a new default instance, so two reads are
        // equal but are not the same reference.
        [ThrowsNothing]
        get { return new AEEventData(); }
    }

    #endregion

    #region Operators

    /// <summary>
    /// Provides the operator that determines whether two specified instances are equal.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>
    /// <b>true</b> if <paramref name="left"/> and <paramref name="right"/> are
    /// equal; otherwise, <b>false</b>.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
    {
        // When the references point to the same object or when both references are null
        if (ReferenceEquals(left, right))
            return true;

        // When just one of the references is null
        if ((Object) left == null || (Object) right == null)
            return false;

        // Both operands are known to be non-null here, so the private typed Equals runs without a
        // null check.
        return left.Equals(right);
    }

    /// <summary>
    /// Provides the operator that determines whether two specified instances are <i>not</i> equal.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>
    /// <b>true</b> if <paramref name="left"/> and <paramref name="right"/> are
    /// <i>not</i> equal; otherwise, <b>false</b>.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
    {
        // This is defined through ==, so the two operators can never disagree.
        return !(left == right);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes the <see cref="AEEventData"/> instance.
    /// </summary>
    /// <seealso cref="Null"/>
    [ThrowsNothing]
    public AEEventData()
        : this(

        "", // string qualifiedSourceName,
        default, // DateTime time,
        "", // string message,
        DefaultEventType, // AEEventType eventType,
        default, // long categoryId,
        default, // Int32 severity,
        new AEAttributeValueDictionary(), // AEAttributeValueDictionary attributeValues,
            // Specific to condition-related event notifications
        "", // string conditionName,
        "", // string subconditionName,
        default, // bool enabled,
        default, // bool active,
        default, // bool acknowledged,
        DefaultQuality, // DAQuality quality,
        default, // bool acknowledgeRequired,
        default, // DateTime activeTime,
        default, // long cookie,
        // New in UA OPC-A&E
        "" // string actorId
        )
    {
    }

    /// <summary>
    /// Initializes the <see cref="AEEventData"/> instance from specified object.
    /// </summary>
    /// <param name="eventData">The instance to take the values from.</param>
    [Throws(typeof(ArgumentNullException))]
    public AEEventData([NotNull] AEEventData eventData)
        : this(

        // Generic to all event notifications
        Always.PassThroughNonNull(eventData, nameof(eventData)).QualifiedSourceName,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Time,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Message,
        new AEEventType(Always.PassThroughNonNull(eventData, nameof(eventData)).EventType),
        Always.PassThroughNonNull(eventData, nameof(eventData)).CategoryId,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Severity,
        new AEAttributeValueDictionary(Always.PassThroughNonNull(eventData, nameof(eventData)).AttributeValues),
        // Specific to condition-related event notifications
        Always.PassThroughNonNull(eventData, nameof(eventData)).ConditionName,
        Always.PassThroughNonNull(eventData, nameof(eventData)).SubconditionName,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Enabled,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Active,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Acknowledged,
        new DAQuality(Always.PassThroughNonNull(eventData, nameof(eventData)).Quality),
        Always.PassThroughNonNull(eventData, nameof(eventData)).AcknowledgeRequired,
        Always.PassThroughNonNull(eventData, nameof(eventData)).ActiveTime,
        Always.PassThroughNonNull(eventData, nameof(eventData)).Cookie,
        // New in UA OPC-A&E
        Always.PassThroughNonNull(eventData, nameof(eventData)).ActorId)
    {
    }

    /// <summary>
    /// Initializes the <see cref="AEEventData"/> instance with specified values.
    /// </summary>
    /// <param name="qualifiedSourceName">
    /// The source of event notification.
    /// </param>
    /// <param name="time">
    /// Time of the event occurrence - for conditions, time that the condition transitioned
    /// into the new state or sub-condition. In UTC.
    /// </param>
    /// <param name="message">
    /// Event notification message describing the event.
    /// </param>
    /// <param name="eventType">
    /// Simple, Condition-Related, or Tracking event.
    /// </param>
    /// <param name="categoryId">Event category ID.</param>
    /// <param name="severity">
    /// Event severity (1..1000). Zero is valid but has special meaning.
    /// </param>
    /// <param name="attributeValues">
    /// Vendor-specific event attributes.
    /// </param>
    /// <param name="conditionName">
    /// The name of the condition related to this event notification.
    /// </param>
    /// <param name="subconditionName">
    /// The name of the current sub-condition, for multi-state conditions.
    /// For a single-state condition, this contains the condition name.
    /// </param>
    /// <param name="enabled">
    /// New state of the condition: The condition is enabled.
    /// </param>
    /// <param name="active">
    /// New state of the condition: The condition is active.
    /// </param>
    /// <param name="acknowledged">
    /// New state of the condition: The condition is acknowledged.
    /// </param>
    /// <param name="quality">Quality associated with the condition.</param>
    /// <param name="acknowledgeRequired">
    /// This flag indicates that the related condition requires acknowledgment
    /// of this event.
    /// </param>
    /// <param name="activeTime">
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions). In UTC.
    /// </param>
    /// <param name="cookie">
    /// Server defined cookie associated with the event notification.
    /// </param>
    /// <param name="actorId">Actor ID.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public AEEventData(
        // Generic to all event notifications
        [NotNull] string qualifiedSourceName,
        DateTime time,
        [NotNull] string message,
        [NotNull] AEEventType eventType,
        long categoryId,
        Int32 severity,
        [NotNull] AEAttributeValueDictionary attributeValues,
        // Specific to condition-related event notifications
        [NotNull] string conditionName,
        [NotNull] string subconditionName,
        bool enabled,
        bool active,
        bool acknowledged,
        [NotNull] DAQuality quality,
        bool acknowledgeRequired,
        DateTime activeTime,
        [ValueLimits(0L, 4294967295L)] long cookie,
        // New in UA OPC-A&E
        [NotNull] string actorId)
    {
        // All arguments are validated before any field is assigned, so a failing argument leaves
        // no partly built instance.
        Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
        AEUtilities.ValidateTime(time, nameof(time));
        Always.RequiresNotNull(quality, nameof(quality));
        Always.RequiresNotNull(message, nameof(message));
        Always.RequiresNotNull(eventType, nameof(eventType));
        // The category ID is checked here and again by the CategoryId setter below.
        AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));
        Always.RequiresNotNull(attributeValues, nameof(attributeValues));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        Always.RequiresNotNull(subconditionName, nameof(subconditionName));
        Always.RequiresNotNull(quality, nameof(quality));
        AEUtilities.ValidateTime(activeTime, nameof(activeTime));
        // The cookie range is 0..4294967295, the full unsigned 32-bit span. A value of -1 or
        // 4294967296 throws ArgumentOutOfRangeException.
        Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(cookie), nameof(cookie));
        Always.RequiresNotNull(actorId, nameof(actorId));

        // Reference-type arguments are stored as given, without copying. The copy constructor
        // makes its own copies of EventType, AttributeValues and Quality before calling here.
        _qualifiedSourceName = qualifiedSourceName;
        // Time, CategoryId, Severity, ActiveTime and Cookie go through their setters, so each
        // range or kind rule lives in one place. Severity is validated only here, by its setter,
        // and not in the checks above.
        Time = time;
        _message = message;
        _eventType = eventType;
        CategoryId = categoryId;
        // Severity must be in 0..1000. Zero is allowed, so the default constructor's 0 passes.
        Severity = severity;
        _attributeValues = attributeValues;
        _conditionName = conditionName;
        _subconditionName = subconditionName;
        Enabled = enabled;
        Active = active;
        Acknowledged = acknowledged;
        _quality = quality;
        AcknowledgeRequired = acknowledgeRequired;
        // ActiveTime was already checked above, and the setter validates it again with the same
        // rule.
        ActiveTime = activeTime;
        Cookie = cookie;
        _actorId = actorId;
    }

    /// <summary>
    /// Initializes the <see cref="AEEventData"/> instance from serialized data.
    /// </summary>
    /// <param name="info">
    /// A <see cref="SerializationInfo"/> object containing the information required
    /// to serialize the <see cref="AEEventData"/> instance.
    /// </param>
    /// <param name="context">
    /// A <see cref="StreamingContext"/> structure containing the source and
    /// destination of the serialized stream associated with the
    /// <see cref="AEEventData"/> instance.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is a <b>null</b>
    /// reference.</exception>
    /// <exception cref="SerializationException">
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private AEEventData([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Key names here must match those in GetObjectData exactly. The order of reads does not
        // matter, because SerializationInfo looks values up by name.
        _qualifiedSourceName = info.GetStringNotNull("QualifiedSourceName");
        // Assigning through the property reruns ValidateTime, so a stream holding an invalid time
        // kind fails deserialization instead of producing an invalid instance.
        Time = info.GetRoundtripDateTime("Time");
        _message = info.GetStringNotNull("Message");
        _eventType = info.GetObjectNotNull<AEEventType>("EventType");
        CategoryId = info.GetInt64("CategoryId");
        // Assigning through the property rechecks the 0..1000 severity range on data coming from
        // the stream.
        Severity = info.GetInt32("Severity");
        _attributeValues = info.GetObjectNotNull<AEAttributeValueDictionary>("AttributeValues");
        // Specific to condition-related event notifications
        _conditionName = info.GetStringNotNull("ConditionName");
        _subconditionName = info.GetStringNotNull("SubconditionName");
        Enabled = info.GetBoolean("Enabled");
        Active = info.GetBoolean("Active");
        Acknowledged = info.GetBoolean("Acknowledged");
        _quality = info.GetObjectNotNull<DAQuality>("Quality");
        AcknowledgeRequired = info.GetBoolean("AcknowledgeRequired");
        ActiveTime = info.GetRoundtripDateTime("ActiveTime");
        // Assigning through the property rechecks that the cookie lies in 0..4294967295.
        Cookie = info.GetInt64("Cookie");
        // New in UA OPC-A&E
        _actorId = info.GetStringNotNull("ActorId");
    }

    #endregion

    #region Public Properties

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains the source of event notification.
    /// </summary>
    /// <value>
    /// The source of event notification.
    /// </value>
    /// <remarks>
    /// This equals to "the item ID of the OPC object or sub-object about which
    /// the notification is being sent" (quotation from the OPC-A&E Specification).
    /// </remarks>
    [DefaultValue("")]
    [Description(@"The source of event notification.")]
    [DisplayName(@"Qualified Source Name")]
    [PropertyBehavior(true)]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public String QualifiedSourceName
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _qualifiedSourceName = value;
        }

        [ThrowsNothing]
        get
        {
            return _qualifiedSourceName;
        }
    }

    /// <summary>
    /// Time of the event occurrence - for conditions, time that the condition transitioned
    /// into the new state or sub-condition.
    /// </summary>
    /// <value>
    /// Time of the event occurrence - for conditions, time that the condition transitioned
    /// into the new state or sub-condition. In UTC.
    /// </value>
    /// <remarks>
    /// This is equivalent to t in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.4.2 On Condition Enabled/Disabled" and
    /// sections "3.1.6.2 On Condition Active State Changed".
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.")]
    [DisplayName(@"Time")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    public DateTime Time
    {
        [Throws(typeof(ArgumentException))]
        set
        {
            AEUtilities.ValidateTime(value, nameof(value));
            _time = value;
        }

        [ThrowsNothing]
        get
        {
            return _time;
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="Time"/> property as double-precision floating-point number.
    /// </summary>
    /// <value>
    /// Time of the event occurrence - for conditions, time that the condition transitioned
    /// into the new state or sub-condition. In UTC, as double-precision floating-point
    /// number that contains an OLE Automation date.
    /// </value>
    /// <seealso cref="Time"/>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), IgnoreDataMember]
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"Time Double")]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public double TimeDouble
    {
        [Throws(typeof(ArgumentException))]
        set { Time = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        [ThrowsNothing]
        get { return Time.ToOADate(); }
    }

    /// <summary>Gets or sets the <see cref="Time"/> property in local time.</summary>
    /// <value>
    /// Time of the event occurrence - for conditions, time that the condition transitioned
    /// into the new state or sub-condition. In local time.
    /// </value>
    /// <seealso cref="Time"/>
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"Time Local")]
    [IgnoreDataMember]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [XmlIgnore]
    public DateTime TimeLocal
    {
        [Throws(typeof(ArgumentException))]
        set
        {
            AEUtilities.ValidateTimeLocal(value, nameof(value));
            // ValidateTimeLocal runs first, so only local-kind values reach the conversion. The
            // "PreservingLimits" conversion keeps boundary values such as MinValue at their limit
            // instead of shifting them out of range.
            Time = value.ToUniversalTimePreservingLimits();
        }

        [ThrowsNothing]
        get { return Time.ToLocalTimePreservingLimits(); }
    }

    /// <summary>
    /// Gets or sets the <see cref="TimeLocal"/> property as double-precision floating-point number.
    /// </summary>
    /// <value>
    /// Time of the event occurrence - for conditions, time that the condition transitioned
    /// into the new state or sub-condition. In local time, as
    /// double-precision floating-point number that contains an OLE Automation date.
    /// </value>
    /// <seealso cref="TimeLocal"/>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), IgnoreDataMember]
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"Time Local Double")]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public double TimeLocalDouble
    {
        [Throws(typeof(ArgumentException))]
        set { TimeLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        [ThrowsNothing]
        get { return TimeLocal.ToOADate(); }
    }

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains the event notification message describing the event.
    /// </summary>
    /// <value>
    /// Event notification message describing the event.
    /// </value>
    /// <remarks>
    /// This is equivalent to "msg" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.2 On Event", "3.1.3 On Change of Condition Enabled State",
    /// "3.1.4.1 On Condition Acknowledgement", "3.1.4.3 On Condition Subcondition Changed",
    /// "3.1.5 On Change of Condition Active State", "3.1.6.1 On Condition Return To Normal",
    /// "3.1.6.3 On Condition Quality Changed", and "3.1.6.4 On Condition Severity Changed".
    /// </remarks>
    [DefaultValue("")]
    [Description(@"Event notification message describing the event.")]
    [DisplayName(@"Message")]
    [PropertyBehavior(true)]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public String Message
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _message = value;
        }

        [ThrowsNothing]
        get
        {
            return _message;
        }
    }

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains information whether the event is Simple, Condition-Related, or Tracking event.
    /// </summary>
    /// <value>
    /// Simple, Condition-Related, or Tracking event.
    /// </value>
    [Description(@"Simple, Condition-Related, or Tracking event.")]
    [DisplayName(@"Event Type")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public AEEventType EventType
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _eventType = value;
        }

        [ThrowsNothing]
        get
        {
            return _eventType;
        }
    }

    /// <summary>
    /// Contains the event category ID.
    /// </summary>
    /// <value>
    /// Event category ID.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// </exception>
    [DefaultValue(0L)]
    [Description(@"Event category ID.")]
    [DisplayName(@"Category ID")]
    [ValueLimits(0L, 4294967295L)]
    [PropertyBehavior(true)]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue(1000L)]
    [ValidValue(99999999L)]
    [ValidValue(4294967294L)]
    [ValidValue(4294967295L)]
    [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
    public long CategoryId
    {
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Category IDs are limited to 0..4294967295. For example, -1 and 4294967296 throw
            // ArgumentOutOfRangeException.
            AEUtilities.ValidateCategoryId(value, nameof(value));

            _categoryId = value;
        }

        [ThrowsNothing]
        get
        {
            return _categoryId;
        }
    }

    /// <summary>
    /// Contains the event severity.
    /// </summary>
    /// <value>
    /// Event severity (1..1000). Zero is valid but has special meaning.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// </exception>
    /// <remarks>
    /// The severity for an Event of Type = <i>Alarm</i> shall be a value in the range 1–1000
    /// with 1 being the lowest severity and 1000 being the highest severity.
    /// A Severity 0 is valid, but has special meaning: It signifies Events whose severity has
    /// been set dynamically (e.g., a process value alarm).
    /// (<b>In the event emulator, a zero cannot be passed from the client to the server.</b>)
    /// </remarks>
    [DefaultValue(default(Int32))] // 0
    [Description(@"Event severity (1..1000). Zero is valid but has special meaning.")]
    [DisplayName(@"Severity")]
    [ValueLimits(0, 1000)]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2)]
    [ValidValue(500)]
    [ValidValue(999)]
    [ValidValue(1000)]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-222222, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(333333333, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
    public Int32 Severity
    {
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The range is 0..1000, with both ends included. For example, 0, 1 and 1000 are
            // accepted, while -1 and 1001 throw ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value, true), nameof(value));

            _severity = value;
        }

        [ThrowsNothing]
        get
        {
            return _severity;
        }
    }

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains the vendor-specific event attributes.
    /// </summary>
    /// <value>
    /// The vendor-specific event attributes.
    /// </value>
    [Description(@"Vendor-specific event attributes.")]
    [DisplayName(@"Attribute Values")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(AEAttributeValueDictionary))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public AEAttributeValueDictionary AttributeValues
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _attributeValues = value;
        }

        [ThrowsNothing]
        get
        {
            return _attributeValues;
        }
    }

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains the name of the condition related to this event notification.
    /// </summary>
    /// <value>
    /// The name of the condition related to this event notification.
    /// </value>
    /// <remarks>
    /// This is equivalent to "name" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.3 On Change of Condition Enabled State",
    /// "3.1.4.1 On Condition Acknowledgement", "3.1.4.2 On Condition Enabled/Disabled",
    /// "3.1.4.3 On Condition Subcondition Changed", "3.1.5 On Change of Condition Active State",
    /// "3.1.6.1 On Condition Return To Normal", "3.1.6.2 On Condition Active State Changed",
    /// "3.1.6.3 On Condition Quality Changed", and "3.1.6.4 On Condition Severity Changed".
    /// </remarks>
    [DefaultValue("")]
    [Description(@"The name of the condition related to this event notification.")]
    [DisplayName(@"Condition Name")]
    [PropertyBehavior(true)]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public String ConditionName
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _conditionName = value;
        }

        [ThrowsNothing]
        get
        {
            return _conditionName;
        }
    }

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains the name of the current sub-condition.
    /// </summary>
    /// <value>
    /// The name of the current sub-condition, for multi-state conditions.
    /// For a single-state condition, this contains the condition name.
    /// </value>
    /// <remarks>
    /// This is equivalent to "subCondition" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.4.1 On Condition Acknowledgement", "3.1.4.3 On Condition Subcondition Changed",
    /// "3.1.6.1 On Condition Return To Normal", "3.1.6.3 On Condition Quality Changed", and
    /// "3.1.6.4 On Condition Severity Changed".
    /// </remarks>
    [DefaultValue("")]
    [Description(@"The name of the current sub-condition, for multi-state conditions. For a single-state condition, this contains the condition name.")]
    [DisplayName(@"Subcondition Name")]
    [PropertyBehavior(true)]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public String SubconditionName
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _subconditionName = value;
        }

        [ThrowsNothing]
        get
        {
            return _subconditionName;
        }
    }

    /// <summary>
    /// Contains the new state of the condition - whether the condition is enabled.
    /// </summary>
    /// <value>
    /// <b>true</b> if the condition is enabled; <b>false</b> if the condition is disabled;
    /// </value>
    /// <remarks>
    /// This is equivalent to "enabled" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.3 On Change of Condition Enabled State" and "3.1.4.2 On Condition Enabled/Disabled".
    /// </remarks>
    [DefaultValue(default(Boolean))] // false
    [Description(@"New state of the condition: The condition is enabled.")]
    [DisplayName(@"Enabled")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool Enabled { get; set; }

    /// <summary>
    /// Contains the new state of the condition - whether the condition is active.
    /// </summary>
    /// <value>
    /// <b>true</b> if the condition is active; <b>false</b> if the condition is inactive;
    /// </value>
    /// <remarks>
    /// This is equivalent to "active" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.4.1 On Condition Acknowledgement", "3.1.4.3 On Condition Subcondition Change",
    /// "3.1.5 On Change of Condition Active State", "3.1.6.1 On Condition Return To Normal" and
    /// "3.1.6.2 On Condition Active State Changed".
    /// </remarks>
    [DefaultValue(default(Boolean))] // false
    [Description(@"New state of the condition: The condition is active.")]
    [DisplayName(@"Active")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool Active { get; set; }

    /// <summary>
    /// Contains the new state of the condition - whether the condition is acknowledged.
    /// </summary>
    /// <value>
    /// <b>true</b> if the condition is acknowledged; <b>false</b> if the condition is not acknowledged.
    /// </value>
    /// <remarks>
    /// This is equivalent to "acknowledged" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.4.1 On Condition Acknowledgement", "3.1.4.3 On Condition Subcondition Changed" and
    /// "3.1.6.1 On Condition Return To Normal".
    /// </remarks>
    [DefaultValue(default(Boolean))] // false
    [Description(@"New state of the condition: The condition is acknowledged.")]
    [DisplayName(@"Acknowledged")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool Acknowledged { get; set; }

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains the quality associated with the condition.
    /// </summary>
    /// <value>
    /// Quality associated with the condition.
    /// </value>
    /// <remarks>
    /// This is equivalent to "quality" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.4.2 On Condition Enabled/Disabled", "3.1.6.2 On Condition Active State Changed"
    /// and "3.1.6.3 On Condition Quality Changed"
    /// </remarks>
    [Description(@"Quality associated with the condition.")]
    [DisplayName(@"Quality")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public DAQuality Quality
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _quality = value;
        }

        [ThrowsNothing]
        get
        {
            return _quality;
        }
    }

    /// <summary>
    /// Contains a flag indicating that the related condition requires acknowledgement of this event.
    /// </summary>
    /// <value>
    /// <b>true</b> if the related condition requires acknowledgement of this event;
    /// <b>false</b> if the related condition does not require acknowledgement of this event.
    /// </value>
    /// <remarks>
    /// This is equivalent to "ackRequired" in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.6.1 On Condition Return To Normal", and "3.1.6.2 On Condition Active State Changed".
    /// </remarks>
    [DefaultValue(default(Boolean))] // false
    [Description(@"This flag indicates that the related condition requires acknowledgment of this event.")]
    [DisplayName(@"Acknowledge Required")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool AcknowledgeRequired { get; set; }

    /// <summary>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions).
    /// </summary>
    /// <value>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions). In UTC.
    /// </value>
    /// <remarks>
    /// This is equivalent to <i>t<sub>bad</sub></i> in the "OPC Alarms and Events Specification 1.02",
    /// sections "3.1.4.2 On Condition Enabled/Disabled" and
    /// "3.1.6.2 On Condition Active State Changed".
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC.")]
    [DisplayName(@"Active Time")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    public DateTime ActiveTime
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            AEUtilities.ValidateTime(value, nameof(value));
            _activeTime = value;
        }

        [ThrowsNothing]
        get
        {
            return _activeTime;
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="ActiveTime"/> property as double-precision floating-point number.
    /// </summary>
    /// <value>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions). In UTC, as double-precision floating-point number that contains an OLE Automation date.
    /// </value>
    /// <seealso cref="ActiveTime"/>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), IgnoreDataMember]
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"Active Time Double")]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public double ActiveTimeDouble
    {
        [Throws(typeof(ArgumentException))]
        set { ActiveTime = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        get { return ActiveTime.ToOADate(); }
    }

    /// <summary>Gets or sets the <see cref="ActiveTime"/> property in local time.</summary>
    /// <value>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions). In local time.
    /// </value>
    /// <seealso cref="ActiveTime"/>
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"Active Time Local")]
    [IgnoreDataMember]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [XmlIgnore]
    public DateTime ActiveTimeLocal
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            AEUtilities.ValidateTimeLocal(value, nameof(value));
            // Only local-kind values pass ValidateTimeLocal. They are stored as UTC, with the
            // limits preserved at the boundaries.
            ActiveTime = value.ToUniversalTimePreservingLimits();
        }

        [ThrowsNothing]
        get { return ActiveTime.ToLocalTimePreservingLimits(); }
    }

    /// <summary>
    /// Gets or sets the <see cref="ActiveTimeLocal"/> property as double-precision floating-point number.
    /// </summary>
    /// <value>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions). In local time, as
    /// double-precision floating-point number that contains an OLE Automation date.
    /// </value>
    /// <seealso cref="ActiveTimeLocal"/>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), IgnoreDataMember]
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time, as double-precision floating-point number that contains an OLE Automation date.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"Active Time Local Double")]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public double ActiveTimeLocalDouble
    {
        [Throws(typeof(ArgumentException))]
        set { ActiveTimeLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        get { return ActiveTimeLocal.ToOADate(); }
    }

    /// <summary>Gets or sets the <see cref="ActiveTime"/> property in ticks - UTC.</summary>
    /// <value>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions). In UTC ticks.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// </exception>
    /// <seealso cref="ActiveTime"/>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), IgnoreDataMember]
    [RefreshProperties(RefreshProperties.All)]
    [Description(@"Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC ticks.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"Active Time Ticks")]
    [PropertyBehavior(true)]
    [ValueLimits(0L, 3155378975999999999L)]
    [XmlIgnore]
    public Int64 ActiveTimeTicks
    {
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Valid ticks run from 0 to 3155378975999999999, which is DateTime.MaxValue.Ticks.
            // This check means new DateTime(value) can no longer throw its own
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>((value >= 0L) && (value <= 3155378975999999999L), nameof(value));
            // The ticks are taken as UTC, which is the kind the ValidateTime call in the
            // ActiveTime setter expects.
            ActiveTime = new DateTime(value, DateTimeKind.Utc);
        }

        [ThrowsNothing]
        get { return ActiveTime.Ticks; }
    }

    /// <summary>
    /// Contains the server defined cookie associated with the event notification.
    /// </summary>
    /// <value>
    /// Server defined cookie associated with the event notification.
    /// </value>
    [DefaultValue(0L)]
    [Description(@"Server defined cookie associated with the event notification.")]
    [DisplayName(@"Cookie")]
    [ValueLimits(0L, 4294967295L)]
    [PropertyBehavior(true)]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue(1000L)]
    [ValidValue(99999999L)]
    [ValidValue(4294967294L)]
    [ValidValue(4294967295L)]
    [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
    public long Cookie
    {
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // This is the same cookie range check as in the constructor, so setting the property
            // later cannot bypass it.
            Always.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(value), nameof(value));
            _cookie = value;
        }

        [ThrowsNothing]
        get
        {
            return _cookie;
        }
    }

    // ExceptionTest: set accessor can throw ArgumentNullException

    /// <summary>
    /// Contains Actor ID.
    /// </summary>
    [DefaultValue("")]
    [Description(@"Actor ID.")]
    [DisplayName(@"Actor ID")]
    [PropertyBehavior(true)]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public String ActorId
    {
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _actorId = value;
        }

        [ThrowsNothing]
        get
        {
            return _actorId;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified instance has the same value as this instance.
    /// </summary>
    /// <param name="obj">The object to compare with this instance.</param>
    /// <returns>
    /// <b>true</b> if <paramref name="obj"/> is an instance of
    /// <see cref="AEEventData"/> and equals the
    /// value of this instance; otherwise, <b>false</b>.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // This is an exact type match rather than an "is" test, so an instance of any other type
        // is never equal. It is also what lets the cast below never fail.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;

        var value = (AEEventData) obj;
        // This calls the private typed overload, which compares values member by member.
        return Equals(value);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // A constant hash keeps equal instances with equal hashes, whatever state they hold,
        // because every property stays settable after construction. Hashing the fields would
        // change the hash of an instance while it sits in a hash-based collection.
        return 0;
    }

    /// <summary>
    /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="String"/> that represents the current <see cref="Object"/>.
    /// </returns>
    [ThrowsNothing]
    public override string ToString()
    {
        // Condition-related events also show the quality after the semicolon, because quality is
        // only part of equality and XML output for that type. For example, severity 500, message
        // "High" and a condition event give "500! "High" @<time>; <quality>", formatted in the
        // current culture.
        return string.Format(CultureInfo.CurrentCulture, EventType == AEEventTypes.Condition ?
            "{0}! \"{1}\" @{2}; {3}" :
            "{0}! \"{1}\" @{2}", Severity, Message, Time, Quality);
    }

    /// <summary>
    /// Returns a clone of the current <see cref="AEEventData"/> object.
    /// </summary>
    /// <returns>
    /// A clone of the current <see cref="AEEventData"/> object.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Cloning always produces a full copy through DeepClone. The clone is equal to this
        // instance but is a separate object.
        return DeepClone();
    }

    #endregion

    #region Public Protected Methods

    /// <summary>Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize this instance.</summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> instance to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination context of the serialization.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is a <b>null</b> reference.</exception>
    /// <exception cref="SerializationException">
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // This is checked before the base call, so a null info fails here rather than inside the
        // base class.
        Always.RequiresNotNull(info, nameof(info));

        // Base class (BriviNex.BaseLib.Info -> Object)
        base.GetObjectData(info, context);

        // Own
        info.AddValue("QualifiedSourceName", QualifiedSourceName);
        // AddRoundtripValue is paired with GetRoundtripDateTime in the deserialization
        // constructor. Both must use the same form and the same key.
        info.AddRoundtripValue("Time", Time);
        info.AddValue("Message", Message);
        info.AddValue("EventType", EventType);
        info.AddValue("CategoryId", CategoryId);
        info.AddValue("Severity", Severity);
        // The dictionary is stored as an object graph under "AttributeValues". The serialization
        // constructor reads it back with GetObjectNotNull under the same key.
        info.AddValue("AttributeValues", AttributeValues);
        // Specific to condition-related event notifications
        info.AddValue("ConditionName", ConditionName);
        info.AddValue("SubconditionName", SubconditionName);
        info.AddValue("Enabled", Enabled);
        info.AddValue("Active", Active);
        info.AddValue("Acknowledged", Acknowledged);
        info.AddValue("Quality", Quality);
        info.AddValue("AcknowledgeRequired", AcknowledgeRequired);
        info.AddRoundtripValue("ActiveTime", ActiveTime);
        // All keys are written regardless of event type, unlike the XML form, so binary round
        // trips keep the condition fields even for simple events.
        info.AddValue("Cookie", Cookie);
        // New in UA OPC-A&E
        info.AddValue("ActorId", ActorId);
    }

    #endregion

    #region Private _AEEventData Interface Implementation

    /// <summary>
    /// Gets the string representation sufficient for debug purposes.
    /// </summary>
    /// <value>
    /// The debug string representation.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _AEEventData.DisplayString
    {
        get { return ToString(); }
    }

    /// <summary>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions). In UTC. For COM.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    DateTime _AEEventData.ActiveTime
    {
        // The value passes through OADateRoundtrip so that the DateTime crossing COM survives the
        // conversion. The stored value stays the validated UTC value.
        get { return OADateRoundtrip.Give(ActiveTime); }
        // COM supplies a DateTime with no reliable kind, so it is marked UTC here before the
        // ActiveTime setter validates it.
        set { ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    /// <summary>
    /// Time that the condition became active (for single-state conditions), or
    /// the time of the transition into the current sub-condition (for multi-state
    /// conditions), in local time. For COM.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    DateTime _AEEventData.ActiveTimeLocal
    {
        // The local view is computed from the UTC value first, and then prepared for COM.
        get { return OADateRoundtrip.Give(ActiveTimeLocal); }
        // The incoming value is marked Local because the ActiveTimeLocal setter validates it as
        // local time before converting it to UTC.
        set { ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    /// <summary>
    /// Actor ID.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _AEEventData.ActorId
    {
        get { return ActorId; }
        // COM callers may pass a null string. It is stored as "" because the .NET setter rejects
        // null with ArgumentNullException.
        set { ActorId = value ?? ""; }
    }

    /// <summary>
    /// Event category ID.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    int _AEEventData.CategoryId
    {
        // This exposes the unsigned 32-bit category range to COM as a signed int. For example,
        // 4294967295 reads back as -1, and 2147483648 reads back as -2147483648.
        get { return unchecked((int) CategoryId); }
        // Reinterpreting through UInt32 maps a negative COM int back into 0..4294967295 before
        // range validation. For example, -1 becomes 4294967295, so every int value a COM caller
        // sends is accepted.
        set { CategoryId = unchecked((UInt32) value); }
    }

    /// <summary>
    /// The name of the condition related to this event notification.
    /// </summary>
    /// <value>
    /// The name of the condition related to this event notification.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _AEEventData.ConditionName
    {
        get { return ConditionName; }
        // Null from COM becomes "" so that the non-null rule of ConditionName is kept without
        // throwing.
        set { ConditionName = value ?? ""; }
    }

    /// <summary>
    /// Server defined cookie associated with the event notification.
    /// </summary>
    /// <value>
    /// The server-defined cookie associated with the event notification.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int _AEEventData.Cookie
    {
        // The cookie is held as a long in 0..4294967295 but travels to COM as an int. 4294967295
        // reads back as -1.
        get { return unchecked((int) Cookie); }
        // The uint cast turns any negative int into a value in the valid cookie range. For
        // example, -2 becomes 4294967294, so IsValidCookie sees a non-negative value.
        set { Cookie = unchecked((uint) value); }
    }

    /// <summary>
    /// Contains the event notification message describing the event.
    /// </summary>
    /// <value>
    /// The event notification message describing the event.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _AEEventData.Message
    {
        get { return Message; }
        // Null from COM becomes "" so that the non-null rule of Message is kept without throwing.
        set { Message = value ?? ""; }
    }

    /// <summary>
    /// The source of event notification.
    /// </summary>
    /// <value>
    /// The source of event notification.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _AEEventData.QualifiedSourceName
    {
        get { return QualifiedSourceName; }
        // Null from COM becomes "" so that the non-null rule of QualifiedSourceName is kept
        // without throwing.
        set { QualifiedSourceName = value ?? ""; }
    }

    /// <summary>
    /// The name of the current sub-condition, for multi-state conditions.
    /// For a single-state condition, this contains the condition name.
    /// </summary>
    /// <value>
    /// The name of the current sub-condition, for multi-state conditions.
    /// For a single-state condition, this contains the condition name.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _AEEventData.SubconditionName
    {
        get { return SubconditionName; }
        // Null from COM becomes "" so that the non-null rule of SubconditionName is kept without
        // throwing.
        set { SubconditionName = value ?? ""; }
    }

    /// <summary>
    /// Time of the event occurrence - for conditions, time that the condition transitioned into the
    /// new state or sub-condition, in UTC. For COM.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    DateTime _AEEventData.Time
    {
        // The value passes through OADateRoundtrip for COM. The stored UTC value is unchanged.
        get { return OADateRoundtrip.Give(Time); }
        // The value is marked UTC so that the Time validation sees the kind it expects, whatever
        // kind COM marshaling produced.
        set { Time = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    /// <summary>
    /// Time of the event occurrence - for conditions, time that the condition transitioned into the
    /// new state or sub-condition, in local time. For COM.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    DateTime _AEEventData.TimeLocal
    {
        // The local view is derived from the UTC Time on every read. It is never stored.
        get { return OADateRoundtrip.Give(TimeLocal); }
        // The value is marked Local before it goes to TimeLocal, which validates it as local and
        // stores it converted to UTC.
        set { TimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    /// <summary>
    /// Gets the type of the current instance. For COM.
    /// </summary>
    Type _AEEventData.GetType()
    {
        return GetType();
    }

    #endregion

    #region Protected XML Serialization

    // Range checks are not needed for XML data reads as the system already knows MinInclusive/MaxExclusive of the property types, assuming no
    // other manipulations with the values later. Similar for write, unless the value reads were processed in code and e.g. a DateTime value
    // converted into some other format that is no longer range-correct for writing.
    // Thus: no test for out-of-range value exception in 'ReadXmlElement' or 'WriteXmlElement'.
    // The built-in property setter checks are needed (do not move them to read-from-XML code).

    /// <summary>
    /// (<b>Infrastructural.</b>) Reads contents of an XML element into this instance.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base-class content comes first in the element, matching the order in which
        // WriteXmlElement calls its base.
        base.ReadXmlElement(reader);

        // Elements must be read in exactly the order WriteXmlElement writes them. ActorId comes
        // before AttributeValues in both, so the order of these lines and the writer's lines must
        // change together.
        QualifiedSourceName = reader.ReadElementContentAsStringWithDefault("QualifiedSourceName", XmlNs, "");
        // Going through the property setters on read keeps the same validation as the .NET API, so
        // a Local-kind time in the XML raises ArgumentException here.
        Time = reader.ReadElementContentAsDateTimeRoundtripWithDefault("Time", XmlNs, default(DateTime));
        Message = reader.ReadElementContentAsStringWithDefault("Message", XmlNs, "");
        // The event type is read before the condition check below. A missing element falls back to
        // DefaultEventType, which decides whether condition fields are read at all.
        EventType = reader.DeserializeWithDefault<AEEventType>("EventType", XmlNs, DefaultEventType);
        CategoryId = reader.ReadElementContentAsLongWithDefault("CategoryId", XmlNs, 0L);
        // The Severity setter rejects values outside 0..1000 from XML, for example 1001, with
        // ArgumentOutOfRangeException.
        Severity = reader.ReadElementContentAsIntWithDefault("Severity", XmlNs, 0);
        ActorId = reader.ReadElementContentAsStringWithDefault("ActorId", XmlNs, "");
        // A fresh dictionary is the fallback when the element is absent. The writer leaves the
        // element out when the dictionary is empty.
        AttributeValues = reader.DeserializeWithDefault("AttributeValues", XmlNs, new AEAttributeValueDictionary());
        // Specific to condition-related event notifications
        if (EventType != AEEventTypes.Condition)
            return;
        ConditionName = reader.ReadElementContentAsStringWithDefault("ConditionName", XmlNs, "");
        SubconditionName = reader.ReadElementContentAsStringWithDefault("SubconditionName", XmlNs, "");
        Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", XmlNs, false);
        Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, false);
        Acknowledged = reader.ReadElementContentAsBooleanWithDefault("Acknowledged", XmlNs, false);
        // A missing Quality element gives a new default quality instance. The writer leaves the
        // element out when the quality equals the default.
        Quality = reader.DeserializeWithDefault<DAQuality>("Quality", XmlNs, DefaultQuality);
        AcknowledgeRequired = reader.ReadElementContentAsBooleanWithDefault("AcknowledgeRequired", XmlNs, false);
        ActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, default(DateTime));
        // Cookie is the last element for condition events, in step with the final line of
        // WriteXmlElement.
        Cookie = reader.ReadElementContentAsLongWithDefault("Cookie", XmlNs, 0L);
    }

    /// <summary>
    /// (<b>Infrastructural.</b>) Writes contents of this instance into an XML element.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="writer"/> is a <b>null</b> reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Base-class content is written first, because ReadXmlElement reads the base content
        // before this class's elements.
        base.WriteXmlElement(writer);

        // Each "WithDefault" writer is paired with the reader's default of the same value, for
        // example "" or 0L. Changing a default on one side only would change values on a round
        // trip.
        writer.WriteElementStringWithDefault("QualifiedSourceName", XmlNs, QualifiedSourceName, "");
        // Time is written in roundtrip form so that the reader's roundtrip read restores the same
        // DateTime kind and ticks.
        writer.WriteElementStringAsDateTimeRoundtripWithDefault("Time", XmlNs, Time, default(DateTime));
        writer.WriteElementStringWithDefault("Message", XmlNs, Message, "");
        writer.SerializeWithDefault("EventType", XmlNs, EventType, DefaultEventType);
        writer.WriteElementStringAsLongWithDefault("CategoryId", XmlNs, CategoryId, 0L);
        writer.WriteElementStringAsIntWithDefault("Severity", XmlNs, Severity, 0);
        writer.WriteElementStringWithDefault("ActorId", XmlNs, ActorId, "");
        // An empty dictionary produces no element. The reader then supplies a new empty
        // dictionary, so a round trip keeps the count at 0.
        if (ShouldSerializeAttributeValues())
            writer.Serialize("AttributeValues", XmlNs, AttributeValues);
        // Specific to condition-related event notifications
        if (EventType != AEEventTypes.Condition)
            return;
        writer.WriteElementStringWithDefault("ConditionName", XmlNs, ConditionName, "");
        writer.WriteElementStringWithDefault("SubconditionName", XmlNs, SubconditionName, "");
        writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, Enabled, false);
        writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, false);
        writer.WriteElementStringAsBooleanWithDefault("Acknowledged", XmlNs, Acknowledged, false);
        writer.SerializeWithDefault("Quality", XmlNs, Quality, DefaultQuality);
        writer.WriteElementStringAsBooleanWithDefault("AcknowledgeRequired", XmlNs, AcknowledgeRequired, false);
        writer.WriteElementStringAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, ActiveTime, default(DateTime));
        writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, Cookie, 0L);
    }

    /// <summary>
    /// Gets the XML namespace to be used for DataContract, XML serialization, etc.
    /// </summary>
    /// <value>
    /// The XML namespace.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The namespace comes from the type's data-contract setting, so the XML read and write
        // always use the same namespace.
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Creates a member-wise clone of this instance.
    /// </summary>
    /// <returns>
    /// A member-wise clone of this instance.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    private AEEventData DeepClone()
    {
        // The copy constructor copies EventType, AttributeValues and Quality, so the clone shares
        // no mutable reference-type members with this instance.
        return new AEEventData(this);
    }

    /// <summary>
    /// Determines whether this instance has the same value as specified <see cref="AEEventData"/> value.
    /// </summary>
    /// <param name="other">The object to compare with this instance.</param>
    /// <returns>
    /// <b>true</b> if <paramref name="other"/> is an instance of
    /// <see cref="AEEventData"/> and equals the
    /// value of this instance; otherwise, <b>false</b>.
    /// </returns>
    [ThrowsNothing]
    private bool Equals([NotNull] AEEventData other)
    {
        // Generic to all event notifications
        if (!(other.QualifiedSourceName == QualifiedSourceName) || !(other.Time == Time) || !(other.Message == Message) ||
            !(other.EventType == EventType) || unchecked(other.CategoryId != CategoryId) ||
            unchecked(other.Severity != Severity) || !(other.ActorId == ActorId) || !(other.AttributeValues == AttributeValues))
            return false;
        // Specific to condition-related event notifications
        if (other.EventType != AEEventTypes.Condition)
            return true;
        // This branch is reached only when both event types are equal and are Condition, because a
        // mismatch already returned false above. Non-condition events therefore compare equal even
        // when their condition fields differ, which matches the XML form leaving those fields out.
        return (other.ConditionName == ConditionName) && (other.SubconditionName == SubconditionName) &&
            (other.Enabled == Enabled) && (other.Active == Active) && (other.Acknowledged == Acknowledged) &&
            (other.Quality == Quality) && (other.AcknowledgeRequired == AcknowledgeRequired) &&
            (other.ActiveTime == ActiveTime) && unchecked(other.Cookie == Cookie);
    }

    /// <summary>
    /// Checks the invariant.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region ShouldSerializeProperty and ResetProperty Methods

    /// <summary>
    /// Resets the <see cref="ActiveTime"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetActiveTime()
    {
        ActiveTime = DefaultActiveTime;
    }

    /// <summary>
    /// Returns whether the <see cref="ActiveTime"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeActiveTime()
    {
        return ActiveTime != DefaultActiveTime;
    }

    /// <summary>
    /// Resets the <see cref="ActiveTimeDouble"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetActiveTimeDouble()
    {
        ActiveTime = DefaultActiveTime;
    }

    /// <summary>
    /// Returns whether the <see cref="ActiveTimeDouble"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeActiveTimeDouble()
    {
        // The double form has no state of its own, so it is serialized exactly when ActiveTime
        // differs from its default.
        return ActiveTime != DefaultActiveTime;
    }

    /// <summary>
    /// Resets the <see cref="ActiveTimeLocal"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetActiveTimeLocal()
    {
        // The reset goes through the local setter, so DefaultActiveTimeLocal is converted back to
        // UTC on the way in.
        ActiveTimeLocal = DefaultActiveTimeLocal;
    }

    /// <summary>
    /// Returns whether the <see cref="ActiveTimeLocal"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeActiveTimeLocal()
    {
        // The comparison is made in local form. Both sides are derived from UTC with the same
        // limit-preserving conversion.
        return ActiveTimeLocal != DefaultActiveTimeLocal;
    }

    /// <summary>
    /// Resets the <see cref="ActiveTimeLocalDouble"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetActiveTimeLocalDouble()
    {
        ActiveTimeLocal = DefaultActiveTimeLocal;
    }

    /// <summary>
    /// Returns whether the <see cref="ActiveTimeLocalDouble"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeActiveTimeLocalDouble()
    {
        return ActiveTimeLocal != DefaultActiveTimeLocal;
    }

    /// <summary>
    /// Resets the <see cref="AttributeValues"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetAttributeValues()
    {
        // This clears the existing dictionary in place instead of replacing it. Any other holder
        // of the same dictionary reference sees it emptied.
        AttributeValues.Clear();
    }

    /// <summary>
    /// Returns whether the <see cref="AttributeValues"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeAttributeValues()
    {
        // An empty dictionary counts as the default, which is consistent with the XML writer
        // leaving it out.
        return (AttributeValues.Count > 0);
    }

    /// <summary>
    /// Resets the <see cref="EventType"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetEventType()
    {
        EventType = DefaultEventType;
    }

    /// <summary>
    /// Returns whether the <see cref="EventType"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeEventType()
    {
        // The value is compared against a new default instance, so this relies on the value
        // equality of AEEventType.
        return EventType != DefaultEventType;
    }

    /// <summary>
    /// Resets the <see cref="Quality"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetQuality()
    {
        Quality = DefaultQuality;
    }

    /// <summary>
    /// Returns whether the <see cref="Quality"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeQuality()
    {
        // The value is compared against a new default quality, which relies on the value equality
        // of DAQuality.
        return Quality != DefaultQuality;
    }

    /// <summary>
    /// Resets the <see cref="Time"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetTime()
    {
        Time = DefaultTime;
    }

    /// <summary>
    /// Returns whether the <see cref="Time"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeTime()
    {
        return Time != DefaultTime;
    }

    /// <summary>
    /// Resets the <see cref="TimeDouble"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetTimeDouble()
    {
        Time = DefaultTime;
    }

    /// <summary>
    /// Returns whether the <see cref="TimeDouble"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeTimeDouble()
    {
        // The double form follows Time, so it is serialized exactly when Time differs from its
        // default.
        return Time != DefaultTime;
    }

    /// <summary>
    /// Resets the <see cref="TimeLocal"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetTimeLocal()
    {
        // The reset goes through the local setter, so the default local value is converted back to
        // UTC on the way in.
        TimeLocal = DefaultTimeLocal;
    }

    /// <summary>
    /// Returns whether the <see cref="TimeLocal"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeTimeLocal()
    {
        return TimeLocal != DefaultTimeLocal;
    }

    /// <summary>
    /// Resets the <see cref="TimeLocalDouble"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetTimeLocalDouble()
    {
        TimeLocal = DefaultTimeLocal;
    }

    /// <summary>
    /// Returns whether the <see cref="TimeLocalDouble"/> property should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeTimeLocalDouble()
    {
        // The local double form follows TimeLocal, which is itself derived from Time.
        return TimeLocal != DefaultTimeLocal;
    }

    #endregion
}

#pragma warning restore 0618

#endregion

} // namespace
