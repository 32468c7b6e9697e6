#pragma warning disable 1591 // the elements lack XML documentation comments

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#if !BRIVINEX_CONTRACTS_NONE
using System.Diagnostics.Contracts;
#endif // !BRIVINEX_CONTRACTS_NONE

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_AEEventData))] // BriviNex.EasyOpc.AlarmsAndEvents.AEEventData for .NET
[ComVisible(true)]
[Description("Contains event notification information.")]
[BriviNex.BaseLib.Annotations.Designable]
[Guid("54AC6592-B68F-4DC1-8586-597D200C266F")]

[Instances(typeof(AEEventData))] // Must be public to be usable from the factory library.
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")] // Must be public to be usable from the factory library.
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")] // Requires [DefaultCtor] and XAML serialization injected.
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
public sealed class AEEventData : Info, _AEEventData, ICloneable
{

    #region Constructors and destructors

    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="AEEventData"/> with
    /// default property values.
    /// </summary>
    /// 
    public AEEventData()
        : this(string.Empty, default(DateTime), string.Empty, DefaultEventType, 0, 0, new AEAttributeValueDictionary(), string.Empty,
            string.Empty, false, false, false, DefaultQuality, false, default(DateTime), 0, string.Empty)
    {
    }

    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="AEEventData"/>
    /// copying the event notification information 
    /// from a specified existing instance.
    /// </summary>
    /// 
    /// <param name="eventData">
    /// The <see cref="AEEventData"/> object from which to copy.
    /// </param>
    /// 
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="eventData"/> is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// 
#pragma warning disable 1591 // the element lacks XML documentation comments
    [System.Diagnostics.Contracts.ContractVerification(false)]
#pragma warning restore 1591 // the element lacks XML documentation comments

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public AEEventData([NotNull] AEEventData eventData) :
        this(eventData.QualifiedSourceName, eventData.Time, eventData.Message, new AEEventType(eventData.EventType),
            eventData.CategoryId, eventData.Severity, new AEAttributeValueDictionary(eventData.AttributeValues),
            eventData.ConditionName ?? "", eventData.SubconditionName ?? "", eventData.Enabled, eventData.Active, eventData.Acknowledged,
            new DAQuality(eventData.Quality), eventData.AcknowledgeRequired, eventData.ActiveTime, eventData.Cookie, eventData.ActorId)
    {
        ContractUtils.RequiresNotNull(eventData, "eventData");
#pragma warning disable 1570 // XML comment has badly formed XML
        Contract.Requires<ArgumentNullException>(eventData.ActorId != null);
        Contract.Requires<ArgumentNullException>(eventData.AttributeValues != null);
        Contract.Requires<ArgumentNullException>(eventData.ConditionName != null);
        Contract.Requires<ArgumentNullException>(eventData.EventType != null);
        Contract.Requires<ArgumentNullException>(eventData.Message != null);
        Contract.Requires<ArgumentNullException>(eventData.Quality != null);
        Contract.Requires<ArgumentNullException>(eventData.QualifiedSourceName != null);
        Contract.Requires<ArgumentNullException>(eventData.SubconditionName != null);
#pragma warning restore 1570 // XML comment has badly formed XML
    }

    ///
    /// <summary>
    /// Initializes a new instance of the <see cref="AEEventData"/> with
    /// specified property values.
    /// </summary>
    /// 
    /// <param name="qualifiedSourceName">
    /// The initial value for the <see cref="QualifiedSourceName"/>
    /// property.
    /// </param>
    /// <param name="time">
    /// The initial value for the <see cref="Time"/>
    /// property.
    /// </param>
    /// <param name="message">
    /// The initial value for the <see cref="Message"/>
    /// property.
    /// </param>
    /// <param name="eventType">
    /// The initial value for the <see cref="EventType"/>
    /// property.
    /// </param>
    /// <param name="categoryId">
    /// The initial value for the <see cref="CategoryId"/>
    /// property.
    /// </param>
    /// <param name="severity">
    /// The initial value for the <see cref="Severity"/>
    /// property.
    /// </param>
    /// <param name="attributeValues">
    /// The initial value for the <see cref="AttributeValues"/>
    /// property.
    /// </param>
    /// <param name="conditionName">
    /// The initial value for the <see cref="ConditionName"/>
    /// property.
    /// </param>
    /// <param name="subconditionName">
    /// The initial value for the <see cref="SubconditionName"/>
    /// property.
    /// </param>
    /// <param name="enabled">
    /// The initial value for the <see cref="Enabled"/>
    /// property.
    /// </param>
    /// <param name="active">
    /// The initial value for the <see cref="Active"/>
    /// property.
    /// </param>
    /// <param name="acknowledged">
    /// The initial value for the <see cref="Acknowledged"/>
    /// property.
    /// </param>
    /// <param name="quality">
    /// The initial value for the <see cref="Quality"/>
    /// property.
    /// </param>
    /// <param name="acknowledgeRequired">
    /// The initial value for the <see cref="AcknowledgeRequired"/>
    /// property.
    /// </param>
    /// <param name="activeTime">
    /// The initial value for the <see cref="ActiveTime"/>
    /// property.
    /// </param>
    /// <param name="cookie">
    /// The initial value for the <see cref="Cookie"/>
    /// property.
    /// </param>
    /// <param name="actorId">
    /// The initial value for the <see cref="ActorId"/>
    /// property.
    /// </param>
    /// 
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="qualifiedSourceName"/> is a null reference (<c>Nothing</c>
    /// in Visual Basic).</para>
    /// <para>-or-</para>
    /// <para><paramref name="message"/> is a null reference (<c>Nothing</c>
    /// in Visual Basic).</para>
    /// <para>-or-</para>
    /// <para><paramref name="eventType"/> is a null reference (<c>Nothing</c>
    /// in Visual Basic).</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <para><paramref name="time"/> is not a valid 
    /// time instant.</para>
    /// <para>-or-</para>
    /// <para><paramref name="activeTime"/> is not a valid 
    /// time instant.</para>
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para><paramref name="categoryId"/> is an invalid
    /// event category ID.</para>
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="attributeValues"/> is a null reference (<c>Nothing</c>
    /// in Visual Basic).</para>
    /// <para>-or-</para>
    /// <para><paramref name="conditionName"/> is a null reference (<c>Nothing</c>
    /// in Visual Basic).</para>
    /// <para>-or-</para>
    /// <para><paramref name="subconditionName"/> is a null reference (<c>Nothing</c>
    /// in Visual Basic).</para>
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="quality"/> is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para><paramref name="cookie"/> is an invalid cookie
    /// value.</para>
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="actorId"/> is a null reference (<c>Nothing</c>
    /// in Visual Basic).</para>
    /// </exception>
    /// 
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public AEEventData([NotNull] string qualifiedSourceName, DateTime time,
        [NotNull] string message, [NotNull] AEEventType eventType, long categoryId, int severity, [NotNull] AEAttributeValueDictionary attributeValues,
        [NotNull] string conditionName, [NotNull] string subconditionName, bool enabled,
        bool active, bool acknowledged, [NotNull] DAQuality quality, bool acknowledgeRequired,
        DateTime activeTime, long cookie, [NotNull] string actorId)
    {
        ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
        AEUtilities.ValidateTime(time, "time");
        ContractUtils.RequiresNotNull(quality, "quality");
        ContractUtils.RequiresNotNull(message, "message");
        ContractUtils.RequiresNotNull(eventType, "eventType");
        AEUtilities.ValidateCategoryId(categoryId, "categoryId");
        ContractUtils.RequiresNotNull(attributeValues, "attributeValues");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        ContractUtils.RequiresNotNull(subconditionName, "subconditionName");
        ContractUtils.RequiresNotNull(quality, "quality");
        AEUtilities.ValidateTime(activeTime, "activeTime");
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(cookie), "cookie");
        ContractUtils.RequiresNotNull(actorId, "actorId");

        _qualifiedSourceName = qualifiedSourceName;
        _time = time;
        _message = message;
        EventType = eventType;
        _categoryId = categoryId;
        Severity = severity;
        AttributeValues = attributeValues;
        _conditionName = conditionName;
        _subconditionName = subconditionName;
        Enabled = enabled;
        Active = active;
        Acknowledged = acknowledged;
        Quality = quality;
        AcknowledgeRequired = acknowledgeRequired;
        _activeTime = activeTime;
        _cookie = cookie;
        _actorId = actorId;
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The serialization context.</param>
    private AEEventData([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");

        _qualifiedSourceName = info.GetString("QualifiedSourceName");
        _time = info.GetDateTime("Time");
        _message = info.GetString("Message");
        EventType = (AEEventType)info.GetValue("EventType", typeof(AEEventType));
        _categoryId = info.GetInt64("CategoryId");
        Severity = info.GetInt32("Severity");
        AttributeValues = (AEAttributeValueDictionary)info.GetValue("AttributeValues", typeof(AEAttributeValueDictionary));
        _conditionName = info.GetString("ConditionName");
        _subconditionName = info.GetString("SubconditionName");
        Enabled = info.GetBoolean("Enabled");
        Active = info.GetBoolean("Active");
        Acknowledged = info.GetBoolean("Acknowledged");
        Quality = (DAQuality)info.GetValue("Quality", typeof(DAQuality));
        AcknowledgeRequired = info.GetBoolean("AcknowledgeRequired");
        _activeTime = info.GetDateTime("ActiveTime");
        _cookie = info.GetInt64("Cookie");
        _actorId = info.GetString("ActorId");
    }

    #endregion // Constructors and destructors

    #region Class-wide fields/properties (static members)

    #region Class-wide static fields/properties relating to instance properties

    ///
    /// <summary>
    /// Gets the default value of the <see cref="ActiveTime"/> property.
    /// </summary>
    /// 
    public static DateTime DefaultActiveTime { get { return new DateTime(0, DateTimeKind.Utc); } }

    ///
    /// <summary>
    /// Gets the default value of the <see cref="EventType"/> property.
    /// </summary>
    /// 
    [NotNull]
    public static AEEventType DefaultEventType {
        get { ContractUtils.EnsuresNotNullResult<AEEventType>(); return AEEventTypes.IdToType(AEEventTypeId.Simple); }
    }

    ///
    /// <summary>
    /// Gets the default value of the <see cref="Quality"/> property.
    /// </summary>
    /// 
    [NotNull]
    public static DAQuality DefaultQuality { get { ContractUtils.EnsuresNotNullResult<DAQuality>(); return DAQualities.Good; } }

    ///
    /// <summary>
    /// Gets the default value of the <see cref="Time"/> property.
    /// </summary>
    /// 
    public static DateTime DefaultTime { get { return new DateTime(0, DateTimeKind.Utc); } }

    ///
    /// <summary>
    /// Gets an instance of event notification information with properties set to their
    /// default values.
    /// </summary>
    /// 
    /// <remarks>
    /// Generally, you should use an empty field when you want to obtain a <see cref="AEEventData"/>
    /// with default values; it is easier to remember (compare to
    /// <code>new AEEventData()</code>) and may save an instance construction operation.
    /// 
    /// <para>
    /// Note that not each <see cref="AEEventData"/> will be "empty" after setting
    /// back all properties to their default values: The properties currently
    /// not having a definite default value will remain unchanged.
    /// </para>
    /// </remarks>
    /// 
    [NotNull]
    public static AEEventData Empty { get { ContractUtils.EnsuresNotNullResult<AEEventData>(); return new AEEventData(); } }

    #endregion // Fields

    #region Operators

    ///
    /// <summary>
    /// Checks two specified <see cref="AEEventData"/> objects for equality.
    /// </summary>
    /// 
    /// <param name="left">
    /// The first <see cref="AEEventData"/> object.
    /// </param>
    /// <param name="right">
    /// The second <see cref="AEEventData"/> object.
    /// </param>
    /// 
    /// <returns>
    /// <b>True</b> if the <see cref="AEEventData"/>
    /// objects <paramref name="left"/> and
    /// <paramref name="right"/> are equal;
    /// otherwise, <b>false</b>.
    /// </returns>
    /// 
    /// <remarks>
    /// This operator should provide the same semantics as the
    /// <see cref="Equals(AEEventData)"/> method.
    /// </remarks>
    /// 
    public static bool operator ==([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
    {
        // We substitute optimized code instead of return ContractUtils.Equals(left, right);
        if (ReferenceEquals(left, right))
            return true;
        if ((object)left == null || (object)right == null)
            return false;
        return left.Equals(right);
    }

    ///
    /// <summary>
    /// Checks two specified <see cref="AEEventData"/> objects for inequality.
    /// </summary>
    /// 
    /// <param name="left">
    /// The first <see cref="AEEventData"/> object.
    /// </param>
    /// <param name="right">
    /// The second <see cref="AEEventData"/> object.
    /// </param>
    /// 
    /// <returns>
    /// <b>True</b> if the <see cref="AEEventData"/>
    /// objects <paramref name="left"/> and
    /// <paramref name="right"/> are <b>not</b> equal;
    /// otherwise, <b>false</b>.
    /// </returns>
    /// 
    /// <remarks>
    /// This operator should provide the same semantics as negation of the
    /// <see cref="Equals(AEEventData)"/> method.
    /// </remarks>
    /// 
    public static bool operator !=([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
    {
        return (!(left == right));
    }

    #endregion // Operators

    #region Private fields, properties and methods (static members)

    #region Private fields, properties and methods relating to instance properties

    private static DateTime DefaultActiveTimeLocal { get { return DefaultActiveTime.ToLocalTime(); } }

    private static DateTime DefaultTimeLocal { get { return DefaultTime.ToLocalTime(); } }

    #endregion // Fields

    #endregion // Private fields, properties and methods (static members)

    #endregion // Class-wide fields/properties (static members)

    #region Instance properties/methods

    #region Instance properties/methods relating to XML schema namespace

    #region Properties

    ///
    /// <summary>
    /// Gets or sets the source of event notification.
    /// </summary>
    /// 
    /// <value>
    /// <para>
    /// The source of event notification.
    /// </para>
    /// <para>-or-</para>
    /// <para>
    /// An empty <see cref="string"/> if not specified.
    /// </para>
    /// </value>
    [DefaultValue("")]
    [Description("The source of event notification.")]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string QualifiedSourceName
    {
        get { ContractUtils.EnsuresNotNullResult<string>(); return _qualifiedSourceName; }
        set { ContractUtils.RequiresNotNull(value, "value"); _qualifiedSourceName = value; }
    }

    /// <summary>
    /// Gets or sets the time of event occurrence. (Value is expressed in the OPC UTC time.)
    /// The value is always interpreted as UTC time.
    /// </summary>
    ///
    [Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [PropertyBehavior(true)]
    public DateTime Time
    {
        get { return _time; }
        set { AEUtilities.ValidateTime(value, "value"); _time = value; }
    }

    ///
    /// <summary>
    /// Gets or sets the time of event occurrence.
    /// The value is always interpreted as local time.
    /// </summary>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [XmlIgnore]
    [PropertyBehavior(false)]
    public DateTime TimeLocal
    {
        get { return Time.ToLocalTime(); }
        set { AEUtilities.ValidateTimeLocal(value, "value"); Time = value.ToUniversalTime(); }
    }

    ///
    /// <summary>
    /// Gets or sets the event notification message describing the event.
    /// </summary>
    /// 
    /// <value>
    /// <para>
    /// The message describing the event.
    /// </para>
    /// <para>-or-</para>
    /// <para>
    /// An empty <see cref="string"/> if not specified.
    /// </para>
    /// </value>
    [DefaultValue("")]
    [Description("Event notification message describing the event.")]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string Message
    {
        get { ContractUtils.EnsuresNotNullResult<string>(); return _message; }
        set { ContractUtils.RequiresNotNull(value, "value"); _message = value; }
    }

    ///
    /// <summary>
    /// Gets or sets the event type.
    /// </summary>
    /// 
    /// <value>
    /// The event type.
    /// </value>
    /// 
    [Description("Simple, Condition-Related, or Tracking event.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public AEEventType EventType { get; set; }

    ///
    /// <summary>
    /// Gets or sets the category identifier for the event.
    /// </summary>
    /// 
    /// <value>
    /// <para>
    /// The category identifier for the event.
    /// </para>
    /// <para>-or-</para>
    /// <para>
    /// <b>0</b> if not specified.
    /// </para>
    /// </value>
    ///
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>The set value of the property is not a valid category ID value.</para>
    /// </exception>
    /// 
    [DefaultValue(0)]
    [Description("Event category ID.")]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue(1000L)]
    [ValidValue(99999999L)]
    [ValidValue(4294967294)]
    [ValidValue(4294967295)]
    [InvalidValue(9223372036854775807, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-9223372036854775808, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(4294967296, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]     // arbitrary
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public long CategoryId
    {
        get { return _categoryId; }
        set { AEUtilities.ValidateCategoryId(value, "value"); _categoryId = value; }
    }

    ///
    /// <summary>
    /// Gets or sets the event severity.
    /// </summary>
    /// 
    /// <value>
    /// <para>
    /// The event severity.
    /// </para>
    /// </value>
    /// 
    [DefaultValue(0)]
    [Description("Event severity (1..1000).")]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2)]
    [ValidValue(500)]
    [ValidValue(999)]
    [ValidValue(1000)]
    [InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(2147483647, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(333333333, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-222222, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    public int Severity { get; set; }

    ///
    /// <summary>
    /// Gets or sets the collection of vendor-specific event attributes.
    /// </summary>
    /// 
    /// <remarks>
    /// Whenever you need to assign the whole collection, set the value of this property; do not
    /// replace the object in this property with another <see cref="AEAttributeValueDictionary"/>.
    /// Correct:
    /// <code>
    /// <see cref="AEAttributeValueDictionary.Assign(BriviNex.EasyOpc.AlarmsAndEvents.AEAttributeValueDictionary,System.Collections.Generic.IDictionary{long,object})">AEAttributeValueDictionary.Assign</see>(obj.<b>AttributeValues</b>, value);     // VB.NET: AEAttributeValueDictionary.Assign(obj.AttributeValues, value)
    /// </code>
    /// Incorrect:
    /// <code>
    /// <b>obj.AttributeValues = new <see cref="AEAttributeValueDictionary"/>(value);</b>
    /// </code>
    /// </remarks>
    /// 
    /// <value>
    /// <para>
    /// An <see cref="AEAttributeValueDictionary"/> representing
    /// collection of vendor-specific event attributes; if not specified, an empty
    /// collection.
    /// </para>
    /// </value>
    /// 
    /// <exception cref="ArgumentNullException">
    /// The set value of the property is a null reference (<c>Nothing</c>
    /// in Visual Basic).
    /// </exception>
    /// 
    [Description("Vendor-specific event attributes.")]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [ValidValues(typeof(AEAttributeValueDictionary))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public AEAttributeValueDictionary AttributeValues { get; set; }

    ///
    /// <summary>
    /// Gets or sets the name of the condition to which the event notification applies.
    /// </summary>
    ///
    /// <remarks>
    /// The property value is partially dependent on the value of 
    /// <see cref="EventType"/>:
    /// For <see cref="AEEventType.Simple">Simple</see> and
    /// <see cref="AEEventType.Tracking">Tracking</see> event types, the
    /// property may be <b>null</b>.
    /// 
    /// <para>When the event type 
    /// is <see cref="AEEventType.Condition">Condition</see>, it must not be <b>null</b>.</para>
    /// </remarks>
    ///
    /// <value>
    /// <para>
    /// The name of the condition to which the event notification applies if the event
    /// type is <see cref="AEEventType.Condition">Condition</see>.
    /// </para>
    /// <para>-or-</para>
    /// <para>
    /// An empty <see cref="string"/> if not specified.
    /// </para>
    /// </value>
    ///
    /// <exception cref="ArgumentNullException">
    /// <para>The set value of the property is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// 
    [DefaultValue("")]
    [Description("The name of the condition related to this event notification.")]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string ConditionName
    {
        get { ContractUtils.EnsuresNotNullResult<string>(); return _conditionName; }
        set { ContractUtils.RequiresNotNull(value, "value"); _conditionName = value; }
    }

    ///
    /// <summary>
    /// Gets or sets the name of the current sub-condition (for multi-state conditions),
    /// or the condition name (for single-state conditions).
    /// </summary>
    /// 
    /// <remarks>
    /// The property value is partially dependent on the value of 
    /// <see cref="EventType"/>:
    /// For <see cref="AEEventType.Simple">Simple</see> and
    /// <see cref="AEEventType.Tracking">Tracking</see> event types, the
    /// property may be <b>null</b>.
    /// 
    /// <para>When the event type 
    /// is <see cref="AEEventType.Condition">Condition</see>, it must not be <b>null</b>.</para>
    /// </remarks>
    ///
    /// <value>
    /// <para>
    /// The name of the current sub-condition (for multi-state conditions),
    /// or the condition name (for single-state conditions), if the event
    /// type is <see cref="AEEventType.Condition">Condition</see>.
    /// </para>
    /// <para>-or-</para>
    /// <para>
    /// An empty <see cref="string"/> if not specified.
    /// </para>
    /// </value>
    ///
    /// <exception cref="ArgumentNullException">
    /// <para>The set value of the property is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// 
    [DefaultValue("")]
    [Description("The name of the current sub-condition, for multi-state conditions. For a single-state condition, this contains the condition name.")]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string SubconditionName
    {
        get { ContractUtils.EnsuresNotNullResult<string>(); return _subconditionName; }
        set { ContractUtils.RequiresNotNull(value, "value"); _subconditionName = value; }
    }


    ///
    /// <summary>
    /// Gets or sets the value indicating whether the condition is enabled.
    /// </summary>
    /// 
    /// <value>
    /// <b>True</b> if the condition is enabled, otherwise <b>false</b>.
    /// </value>
    /// 
    [DefaultValue(false)]
    [Description("New state of the condition: The condition is enabled.")]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool Enabled { get; set; }

    ///
    /// <summary>
    /// Gets or sets the value indicating whether the condition is active.
    /// </summary>
    /// 
    /// <value>
    /// <b>True</b> if the condition is active, otherwise <b>false</b>.
    /// </value>
    /// 
    [DefaultValue(false)]
    [Description("New state of the condition: The condition is active.")]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool Active { get; set; }

    ///
    /// <summary>
    /// Gets or sets the value indicating whether the condition has been acknowledged.
    /// </summary>
    /// 
    /// <value>
    /// <b>True</b> if the condition has been acknowledged, otherwise <b>false</b>.
    /// </value>
    /// 
    [DefaultValue(false)]
    [Description("New state of the condition: The condition is acknowledged.")]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool Acknowledged { get; set; }

    ///
    /// <summary>
    /// Gets or sets the quality associated with the condition.
    /// </summary>
    /// 
    /// <value>
    /// <para>
    /// Applies only if the condition is associated with a data item.
    /// </para>
    /// <para>
    /// The quality associated with the condition;
    /// if not specified, <see cref="DefaultQuality"/>.
    /// </para>
    /// </value>
    [Description("Quality associated with the condition.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public DAQuality Quality { get; set; }

    ///
    /// <summary>
    /// Gets or sets the value indicating whether the condition requires acknowledgment.
    /// </summary>
    /// 
    /// <value>
    /// <b>True</b> if the condition requires acknowledgment, otherwise <b>false</b>.
    /// </value>
    /// 
    [DefaultValue(false)]
    [Description("This flag indicates that the related condition requires acknowledgment of this event.")]
    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(true)]
    public bool AcknowledgeRequired { get; set; }

    /// <summary>
    /// Gets or sets the time that the condition became active (for single-state conditions),
    /// or the time of the transition into the current sub-condition (for multi-state conditions).
    /// (Value is expressed in the OPC UTC time.) The value is always interpreted as UTC time.
    /// </summary>
    ///
    [Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [PropertyBehavior(true)]
    public DateTime ActiveTime
    {
        get { return _activeTime; }
        set { AEUtilities.ValidateTime(value, "value"); _activeTime = value; }
    }

    /// <summary>
    /// Gets or sets the time that the condition became active (for single-state conditions),
    /// or the time of the transition into the current sub-condition (for multi-state conditions).
    /// The value is always interpreted as local time.
    /// </summary>
    ///
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [XmlIgnore]
    [PropertyBehavior(false)]
    public DateTime ActiveTimeLocal
    {
        get { return ActiveTime.ToLocalTime(); }
        set { AEUtilities.ValidateTimeLocal(value, "value"); ActiveTime = value.ToUniversalTime(); }
    }

    ///
    /// <summary>
    /// Gets or sets the server defined cookie value associated with the event notification.
    /// </summary>
    /// 
    /// <value>
    /// <para>
    /// The server defined cookie value associated with the event notification.
    /// </para>
    /// <para>-or-</para>
    /// <para>
    /// <b>0</b> if not specified.
    /// </para>
    /// </value>
    /// 
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>The set value of the property is not a valid cookie value.</para>
    /// </exception>
    /// 
    [DefaultValue(0)]
    [Description("Server defined cookie associated with the event notification.")]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue(1000L)]
    [ValidValue(99999999L)]
    [ValidValue(4294967294)]
    [ValidValue(4294967295)]
    [InvalidValue(9223372036854775807, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-9223372036854775808, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(4294967296, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]     // arbitrary
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public long Cookie
    {
        get { return _cookie; }
        set { Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(value), "value");
            _cookie = value; }
    }

    ///
    /// <summary>
    /// Gets or sets the actor ID.
    /// </summary>
    /// 
    /// <value>
    /// <para>
    /// The actor ID.
    /// </para>
    /// <para>-or-</para>
    /// <para>
    /// An empty <see cref="string"/> if not specified.
    /// </para>
    /// </value>
    [DefaultValue("")]
    [Description("Actor ID.")]
    [NotNull]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string ActorId
    {
        get { ContractUtils.EnsuresNotNullResult<string>(); return _actorId; }
        set { ContractUtils.RequiresNotNull(value, "value"); _actorId = value; }
    }

    #endregion // Properties

    #region Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private DateTime _activeTime;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private string _actorId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private long _categoryId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private string _conditionName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private string _subconditionName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private long _cookie;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private string _message;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private string _qualifiedSourceName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    private DateTime _time;

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(AEUtilities.IsValidTime(_activeTime));
        Contract.Invariant(_actorId != null);
        Contract.Invariant(AEUtilities.IsValidCategoryId(_categoryId));
        Contract.Invariant(_conditionName != null);
        Contract.Invariant(AEUtilities.IsValidCookie(_cookie));
        Contract.Invariant(_message != null);
        Contract.Invariant(_qualifiedSourceName != null);
        Contract.Invariant(_subconditionName != null);
        Contract.Invariant(AEUtilities.IsValidTime(_time));
    }

    #endregion // Fields

    #region Pseudo-properties for XAML serialization

    // Pseudo-properties are only used for XAML serialization
    // http://msdn.microsoft.com/en-us/magazine/cc564291.aspx

    private void ResetActiveTime() { ActiveTime = DefaultActiveTime; }
    private bool ShouldSerializeActiveTime() { return ActiveTime != DefaultActiveTime; }

    private void ResetActiveTimeLocal() { ActiveTimeLocal = DefaultActiveTimeLocal; }
    private bool ShouldSerializeActiveTimeLocal() { return ActiveTimeLocal != DefaultActiveTimeLocal; }

    private void ResetAttributeValues() { AttributeValues.Clear(); }
    private bool ShouldSerializeAttributeValues() { return AttributeValues.Count > 0; }

    private void ResetEventType() { EventType = DefaultEventType; }
    private bool ShouldSerializeEventType() { return EventType != DefaultEventType; }

    private void ResetQuality() { Quality = DefaultQuality; }
    private bool ShouldSerializeQuality() { return Quality != DefaultQuality; }

    private void ResetTime() { Time = DefaultTime; }
    private bool ShouldSerializeTime() { return Time != DefaultTime; }

    private void ResetTimeLocal() { TimeLocal = DefaultTimeLocal; }
    private bool ShouldSerializeTimeLocal() { return TimeLocal != DefaultTimeLocal; }

    #endregion // Pseudo-properties for XAML serialization

    #endregion // Instance properties/methods relating to XML schema namespace

    #region Overridden methods

    ///
    /// <summary>
    /// Determines whether the specified <see cref="Object"/>
    /// is equal to the current instance.
    /// </summary>
    /// 
    /// <param name="obj">
    /// The <see cref="Object"/> to compare with 
    /// the current instance.
    /// </param>
    /// 
    /// <returns>
    /// <b>true</b> if the specified <see cref="Object"/> is a
    /// <see cref="AEEventData"/> and has
    /// the same value as this <see cref="AEEventData"/>;
    /// otherwise, <b>false</b>.
    /// </returns>
    /// 
    /// <remarks>
    /// <para>
    /// If the specified <see cref="Object"/> is not a
    /// <see cref="AEEventData"/>, it returns <b>false</b>.
    /// </para>
    /// 
    /// <para>
    /// If this method returns <b>true</b>, the hash codes of both objects compared
    /// should be equal.
    /// </para>
    /// </remarks>
    /// 
    [ContractVerification(false)]
    public override bool Equals(object obj)
    {
        if ((obj == null) || (GetType() != obj.GetType()))
        {
            return false;
        }
        AEEventData other = (AEEventData)obj;
        return this.Equals(other);
    }

    ///
    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// 
    /// <returns>
    /// The hash code for the current <see cref="AEEventData"/>.
    /// </returns>
    /// 
    /// <remarks>
    /// Two objects that are equal using the <see cref="Equals(Object)"/>
    /// method should have identical hash codes, as returned by this method.
    /// </remarks>
    ///
    public override int GetHashCode()
    {
        return 0;
    }

    ///
    /// <summary>
    /// Converts the value to it string equivalent.
    /// </summary>
    /// 
    /// <returns>
    /// The string equivalent of the value.
    /// </returns>
    /// 
    /// <remarks>
    /// The value returned is for information only; it may follow different and changing format.
    /// </remarks>
    /// 
    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture,
            EventType == AEEventTypes.Condition ? "{0}! \"{1}\" @{2}; {3}" : "{0}! \"{1}\" @{2}",
            Severity, Message, Time, Quality);
    }

    object ICloneable.Clone()
    {
        return Clone();
    }

    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        info.AddValue("QualifiedSourceName", QualifiedSourceName);
        info.AddValue("Time", Time);
        info.AddValue("Message", Message);
        info.AddValue("EventType", EventType);
        info.AddValue("CategoryId", CategoryId);
        info.AddValue("Severity", Severity);
        info.AddValue("AttributeValues", AttributeValues);
        info.AddValue("ConditionName", ConditionName);
        info.AddValue("SubconditionName", SubconditionName);
        info.AddValue("Enabled", Enabled);
        info.AddValue("Active", Active);
        info.AddValue("Acknowledged", Acknowledged);
        info.AddValue("Quality", Quality);
        info.AddValue("AcknowledgeRequired", AcknowledgeRequired);
        info.AddValue("ActiveTime", ActiveTime);
        info.AddValue("Cookie", Cookie);
        info.AddValue("ActorId", ActorId);
    }

    #endregion // Overridden methods

    #region Implementation of the _AEEventData interface

    string _AEEventData.DisplayString { get { return ToString(); } }

    DateTime _AEEventData.ActiveTime
    {
        get { return OADateRoundtrip.Give(ActiveTime); }
        set { ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    DateTime _AEEventData.ActiveTimeLocal
    {
        get { return OADateRoundtrip.Give(ActiveTimeLocal); }
        set { ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    string _AEEventData.ActorId
    {
        get { return ActorId; } set { ActorId = value ?? ""; }
    }

    int _AEEventData.CategoryId
    {
        get { return (int)CategoryId; }
        set { CategoryId = (uint)value; }
    }

    string _AEEventData.ConditionName
    {
        get { return ConditionName; } set { ConditionName = value ?? ""; }
    }

    int _AEEventData.Cookie
    {
        get { return (int)Cookie; }
        set { Cookie = (uint)value; }
    }

    string _AEEventData.Message
    {
        get { return Message; } set { Message = value ?? ""; }
    }

    string _AEEventData.QualifiedSourceName
    {
        get { return QualifiedSourceName; } set { QualifiedSourceName = value ?? ""; }
    }

    string _AEEventData.SubconditionName
    {
        get { return SubconditionName; }
        set { SubconditionName = value ?? ""; }
    }

    DateTime _AEEventData.Time
    {
        get { return OADateRoundtrip.Give(Time); }
        set { Time = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    DateTime _AEEventData.TimeLocal
    {
        get { return OADateRoundtrip.Give(TimeLocal); }
        set { TimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    #endregion // Implementation of the _AEEventData interface

    #region Serialization

    /// <summary>
    /// Override of the ReadXmlElement method.
    /// </summary>
    /// <param name="reader">The reader.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");
        base.ReadXmlElement(reader);

        QualifiedSourceName = reader.ReadElementContentAsStringWithDefault("QualifiedSourceName", XmlNs, "");
        Time = reader.ReadElementContentAsDateTimeWithDefault("Time", XmlNs, default(DateTime));
        Message = reader.ReadElementContentAsStringWithDefault("Message", XmlNs, "");
        EventType = reader.DeserializeWithDefault<AEEventType>("EventType", XmlNs, DefaultEventType);
        CategoryId = reader.ReadElementContentAsLongWithDefault("CategoryId", XmlNs, 0);
        Severity = reader.ReadElementContentAsIntWithDefault("Severity", XmlNs, 0);
        ActorId = reader.ReadElementContentAsStringWithDefault("ActorId", XmlNs, "");
        AttributeValues = reader.DeserializeWithDefault<AEAttributeValueDictionary>("AttributeValues", XmlNs,
            new AEAttributeValueDictionary());

        // Condition event specific properties revealed only if the EventType is "Condition".
        if (EventType != AEEventTypes.Condition)
            return; // =====>

        ConditionName = reader.ReadElementContentAsStringWithDefault("ConditionName", XmlNs, "");
        SubconditionName = reader.ReadElementContentAsStringWithDefault("SubconditionName", XmlNs, "");
        Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", XmlNs, false);
        Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, false);
        Acknowledged = reader.ReadElementContentAsBooleanWithDefault("Acknowledged", XmlNs, false);
        Quality = reader.DeserializeWithDefault<DAQuality>("Quality", XmlNs, DefaultQuality);
        AcknowledgeRequired = reader.ReadElementContentAsBooleanWithDefault("AcknowledgeRequired", XmlNs, false);
        ActiveTime = reader.ReadElementContentAsDateTimeWithDefault("ActiveTime", XmlNs, default(DateTime));
        Cookie = reader.ReadElementContentAsLongWithDefault("Cookie", XmlNs, 0);
    }

    /// <summary>
    /// Override of the WriteXmlElement method.
    /// </summary>
    /// <param name="writer">The writer.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");
        base.WriteXmlElement(writer);

        writer.WriteElementStringWithDefault("QualifiedSourceName", XmlNs, QualifiedSourceName, "");
        writer.WriteElementStringAsDateTimeWithDefault("Time", XmlNs, Time, XmlDateTimeSerializationMode.Utc,
            default(DateTime));
        writer.WriteElementStringWithDefault("Message", XmlNs, Message, "");
        writer.SerializeWithDefault<AEEventType>("EventType", XmlNs, EventType, DefaultEventType);
        writer.WriteElementStringAsLongWithDefault("CategoryId", XmlNs, CategoryId, 0);
        writer.WriteElementStringAsIntWithDefault("Severity", XmlNs, Severity, 0);
        writer.WriteElementStringWithDefault("ActorId", XmlNs, ActorId, "");
        if (ShouldSerializeAttributeValues())
            writer.Serialize("AttributeValues", XmlNs, AttributeValues);

        // Condition event specific properties revealed only if the EventType is "Condition".
        if (EventType != AEEventTypes.Condition)
            return; // =====>

        writer.WriteElementStringWithDefault("ConditionName", XmlNs, ConditionName, "");
        writer.WriteElementStringWithDefault("SubconditionName", XmlNs, SubconditionName, "");
        writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, Enabled, false);
        writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, false);
        writer.WriteElementStringAsBooleanWithDefault("Acknowledged", XmlNs, Acknowledged, false);
        writer.SerializeWithDefault<DAQuality>("Quality", XmlNs, Quality, DefaultQuality);
        writer.WriteElementStringAsBooleanWithDefault("AcknowledgeRequired", XmlNs, AcknowledgeRequired, false);
        writer.WriteElementStringAsDateTimeWithDefault("ActiveTime", XmlNs, ActiveTime, XmlDateTimeSerializationMode.Utc,
            default(DateTime));
        writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, Cookie, 0);
    }

    [NotNull]
    private string XmlNs { get { ContractUtils.EnsuresNotNullResult<string>(); return BriviNexEasyNamespace.Uri104; } }

    #endregion // Serialization

    #region Private fields, properties and methods

    [NotNull]
    private AEEventData Clone()
    {
        ContractUtils.EnsuresNotNullResult<AEEventData>();
        return new AEEventData(this);
    }

    private bool Equals([NotNull] AEEventData other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        return ContractUtils.Equals(EventType, other.EventType)
               && ContractUtils.Equals(Time, other.Time) &&
               ContractUtils.Equals(QualifiedSourceName, other.QualifiedSourceName) &&
               ContractUtils.Equals(Message, other.Message)
               && CategoryId == other.CategoryId
               && Severity == other.Severity
               && ContractUtils.Equals(AttributeValues, other.AttributeValues)
               && ContractUtils.Equals(ConditionName, other.ConditionName)
               && ContractUtils.Equals(SubconditionName, other.SubconditionName)
               && Enabled == other.Enabled
               && Active == other.Active
               && Acknowledged == other.Acknowledged
               && ContractUtils.Equals(Quality, other.Quality)
               && AcknowledgeRequired == other.AcknowledgeRequired
               && ContractUtils.Equals(ActiveTime, other.ActiveTime)
               && Cookie == other.Cookie
               && ContractUtils.Equals(ActorId, other.ActorId);
    }

    Type _AEEventData.GetType()
    {
        return GetType(); // Runtime type
    }

    #endregion // Private fields, properties and methods

    #endregion
}


} // namespace BriviNex.EasyOpc.AlarmsAndEvents
