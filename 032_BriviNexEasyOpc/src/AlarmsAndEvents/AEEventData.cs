using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Contains event notification information.
	/// </summary>
	/// <seealso cref="AEEventArgs"/>
	[CLSCompliant(true)]
	[Description("Contains event notification information.")]
	[Designable]
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(AEEventData))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

	// COM specifics.
	[Guid("54AC6592-B68F-4DC1-8586-597D200C266F")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._AEEventData))]
	[ComVisible(true)]
	public sealed class AEEventData : BaseLib.Info, ComTypes._AEEventData
	{
		#region Default values

		/// <summary>
		/// Obtains the default value for <see cref="ActiveTime"/>.
		/// </summary>
		/// <value>
		/// The default value for <see cref="ActiveTime"/>.
		/// </value>
		public static DateTime DefaultActiveTime
		{
			// Tick 0 with UTC kind is DateTime.MinValue marked as UTC. It is an "unset" time that
			// still passes UTC validation.
			get { return new DateTime(0L, DateTimeKind.Utc); }
		}

		/// <summary>
		/// Obtains the default value for <see cref="EventType"/>.
		/// </summary>
		/// <value>
		/// The default value for <see cref="EventType"/>.
		/// </value>
		[NotNull]
		public static AEEventType DefaultEventType
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AEEventType>();
				// A new event is simple by default. The XML writer omits EventType when it equals
				// this value, and the reader restores this value when the element is absent.
				return AEEventTypes.Simple;
			}
		}

		/// <summary>
		/// Obtains the default <see cref="Quality"/>.
		/// </summary>
		/// <value>
		/// The default <see cref="Quality"/>.
		/// </value>
		[NotNull]
		public static DAQuality DefaultQuality
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAQuality>();
				// Good is the default quality. Quality is omitted from XML when it equals this
				// value, and it is restored when the element is absent.
				return DAQuality.Good;
			}
		}

		/// <summary>
		/// Obtains the default value for <see cref="Time"/>.
		/// </summary>
		/// <value>
		/// The default value for <see cref="Time"/>.
		/// </value>
		public static DateTime DefaultTime
		{
			// This is the same unset UTC instant as DefaultActiveTime. ResetTime and
			// ShouldSerializeTime compare against it.
			get { return new DateTime(0L, DateTimeKind.Utc); }
		}

		/// <summary>
		/// Obtains the "empty" value.
		/// </summary>
		/// <value>
		/// The "empty" value.
		/// </value>
		[NotNull]
		public static AEEventData Empty
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AEEventData>();
				// Each call returns a fresh instance, so callers may change the result without
				// affecting other users of Empty.
				return new AEEventData();
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <b>AEEventData</b> class.
		/// </summary>
		public AEEventData()
				: this("", default(DateTime), "", DefaultEventType, 0, 0, new AEAttributeValueDictionary(), "", "",
				false, false, false, DefaultQuality, false, default(DateTime), 0, "")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <b>AEEventData</b> class,
		/// duplicating the specified <see cref="AEEventData"/> instance.
		/// </summary>
		/// <param name="eventData">
		/// The instance to duplicate.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="eventData"/> is <b>null</b>.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[ContractVerification(false)]
		public AEEventData([NotNull] AEEventData eventData)
				: this(
				eventData.QualifiedSourceName, eventData.Time, eventData.Message,
				new AEEventType(eventData.EventType), eventData.CategoryId, eventData.Severity,
				new AEAttributeValueDictionary(eventData.AttributeValues), eventData.ConditionName ?? "", eventData.SubconditionName ?? "",
				eventData.Enabled, eventData.Active, eventData.Acknowledged, new DAQuality(eventData.Quality), eventData.AcknowledgeRequired,
				eventData.ActiveTime, eventData.Cookie, eventData.ActorId)
		{
			// The chained constructor has already run its own null and range checks on the copied
			// values. These checks name the source object's properties so that a null inside
			// eventData is reported against this constructor's argument.
			ContractUtils.RequiresNotNull(eventData, "eventData");
			Contract.Requires<ArgumentNullException>(eventData.ActorId != null);
			Contract.Requires<ArgumentNullException>(eventData.AttributeValues != null);
			Contract.Requires<ArgumentNullException>(eventData.ConditionName != null);
			Contract.Requires<ArgumentNullException>(eventData.EventType != null);
			Contract.Requires<ArgumentNullException>(eventData.Message != null);
			Contract.Requires<ArgumentNullException>(eventData.Quality != null);
			Contract.Requires<ArgumentNullException>(eventData.QualifiedSourceName != null);
			Contract.Requires<ArgumentNullException>(eventData.SubconditionName != null);
		}

		/// <summary>
		/// Initializes a new instance of the <b>AEEventData</b> class by specifying initial values for the properties.
		/// </summary>
		/// <param name="qualifiedSourceName">
		/// The initial value for the <see cref="QualifiedSourceName"/> property.
		/// </param>
		/// <param name="time">
		/// The initial value for the <see cref="Time"/> property.
		/// </param>
		/// <param name="message">
		/// The initial value for the <see cref="Message"/> property.
		/// </param>
		/// <param name="eventType">
		/// The initial value for the <see cref="EventType"/> property.
		/// </param>
		/// <param name="categoryId">
		/// The initial value for the <see cref="CategoryId"/> property.
		/// </param>
		/// <param name="severity">
		/// The initial value for the <see cref="Severity"/> property.
		/// </param>
		/// <param name="attributeValues">
		/// The value for the <see cref="AttributeValues"/> property.
		/// </param>
		/// <param name="conditionName">
		/// The initial value for the <see cref="ConditionName"/> property.
		/// </param>
		/// <param name="subconditionName">
		/// The initial value for the <see cref="SubconditionName"/> property.
		/// </param>
		/// <param name="enabled">
		/// The initial value for the <see cref="Enabled"/> property.
		/// </param>
		/// <param name="active">
		/// The initial value for the <see cref="Active"/> property.
		/// </param>
		/// <param name="acknowledged">
		/// The initial value for the <see cref="Acknowledged"/> property.
		/// </param>
		/// <param name="quality">
		/// The initial value for the <see cref="Quality"/> property.
		/// </param>
		/// <param name="acknowledgeRequired">
		/// The initial value for the <see cref="AcknowledgeRequired"/> property.
		/// </param>
		/// <param name="activeTime">
		/// The initial value for the <see cref="ActiveTime"/> property.
		/// </param>
		/// <param name="cookie">
		/// The initial value for the <see cref="Cookie"/> property.
		/// </param>
		/// <param name="actorId">
		/// The initial value for the <see cref="ActorId"/> property.
		/// </param>
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		public AEEventData(
			[NotNull] string qualifiedSourceName,
			DateTime time,
			[NotNull] string message,
			[NotNull] AEEventType eventType,
			long categoryId,
			int severity,
			[NotNull] AEAttributeValueDictionary attributeValues,
			[NotNull] string conditionName,
			[NotNull] string subconditionName,
			bool enabled,
			bool active,
			bool acknowledged,
			[NotNull] DAQuality quality,
			bool acknowledgeRequired,
			DateTime activeTime,
			long cookie,
			[NotNull] string actorId)
		{
			// Validate parameters
			ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
			// The time must pass AEUtilities.ValidateTime. The Time attributes list local and
			// unspecified kinds as invalid, so callers pass UTC values.
			AEUtilities.ValidateTime(time, "time");
			ContractUtils.RequiresNotNull(quality, "quality");
			ContractUtils.RequiresNotNull(message, "message");
			ContractUtils.RequiresNotNull(eventType, "eventType");
			// Category IDs follow the same unsigned 32-bit range as cookies, as the CategoryId
			// attributes show: 4294967295 is valid, while -1 and 0x100000000 are not.
			AEUtilities.ValidateCategoryId(categoryId, "categoryId");
			ContractUtils.RequiresNotNull(attributeValues, "attributeValues");
			ContractUtils.RequiresNotNull(conditionName, "conditionName");
			ContractUtils.RequiresNotNull(subconditionName, "subconditionName");
			ContractUtils.RequiresNotNull(quality, "quality");
			AEUtilities.ValidateTime(activeTime, "activeTime");
			// The cookie must satisfy AEUtilities.IsValidCookie. The property attributes list 0
			// through 4294967295 as valid and -1 and 0x100000000 as invalid, which matches an
			// unsigned 32-bit range stored in a long.
			Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(cookie), "cookie");
			ContractUtils.RequiresNotNull(actorId, "actorId");

			// Assign properties
			QualifiedSourceName = qualifiedSourceName;
			// The properties are assigned through their setters, so each value passes the same
			// validation as a later assignment would.
			Time = time;
			Message = message;
			EventType = eventType;
			CategoryId = categoryId;
			Severity = severity;
			AttributeValues = attributeValues;
			ConditionName = conditionName;
			SubconditionName = subconditionName;
			Enabled = enabled;
			Active = active;
			Acknowledged = acknowledged;
			Quality = quality;
			AcknowledgeRequired = acknowledgeRequired;
			ActiveTime = activeTime;
			Cookie = cookie;
			ActorId = actorId;
		}

		/// <summary>
		/// Initializes a new instance of the <b>AEEventData</b> class with serialized data.
		/// </summary>
		/// <param name="info">
		/// The object that holds the serialized object data.
		/// </param>
		/// <param name="context">
		/// The contextual information about the source or destination.
		/// </param>
		private AEEventData([NotNull] SerializationInfo info, StreamingContext context)
				: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");

			QualifiedSourceName = info.GetString("QualifiedSourceName");
			Time = info.GetDateTime("Time");
			Message = info.GetString("Message");
			EventType = (AEEventType)info.GetValue("EventType", typeof(AEEventType));
			CategoryId = info.GetInt64("CategoryId");
			Severity = info.GetInt32("Severity");
			AttributeValues = (AEAttributeValueDictionary)info.GetValue("AttributeValues", typeof(AEAttributeValueDictionary));
			ConditionName = info.GetString("ConditionName");
			SubconditionName = info.GetString("SubconditionName");
			Enabled = info.GetBoolean("Enabled");
			Active = info.GetBoolean("Active");
			Acknowledged = info.GetBoolean("Acknowledged");
			Quality = (DAQuality)info.GetValue("Quality", typeof(DAQuality));
			AcknowledgeRequired = info.GetBoolean("AcknowledgeRequired");
			ActiveTime = info.GetDateTime("ActiveTime");
			Cookie = info.GetInt64("Cookie");
			ActorId = info.GetString("ActorId");
		}

		#endregion

		#region Operators

		/// <summary>
		/// Determines whether two <see cref="AEEventData"/> objects are equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// <b>true</b> if the objects are equal, <b>false</b> otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
		{
			// The reference check comes first, which makes two null references compare equal. The
			// null check after it keeps Equals from running on a null instance.
			if ((object)left == (object)right) return true;
			if ((object)left == null || (object)right == null) return false;
			return left.Equals(right);
		}

		/// <summary>
		/// Determines whether two <see cref="AEEventData"/> objects are not equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// <b>true</b> if the objects are not equal, <b>false</b> otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
		{
			// Inequality is defined through ==, so the two operators cannot disagree.
			return !(left == right);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the source of event notification.
		/// </summary>
		/// <value>
		/// The source of event notification.
		/// </value>
		[DefaultValue("")]
		[Description("The source of event notification.")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string QualifiedSourceName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _qualifiedSourceName;
			}
			set { ContractUtils.RequiresNotNull(value, "value"); _qualifiedSourceName = value; }
		}

		/// <summary>
		/// Gets or sets the time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition.
		/// </summary>
		/// <value>
		/// The time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition.
		/// </value>
		[Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public DateTime Time
		{
			get { return _time; }
			set { AEUtilities.ValidateTime(value, "value"); _time = value; }
		}

		/// <summary>
		/// Gets or sets the time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition.
		/// </summary>
		/// <value>
		/// The time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition.
		/// </value>
		[Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[PropertyBehavior(false)]  // because redundant with Time
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[XmlIgnore]
		public DateTime TimeLocal
		{
			// The local value is computed on every read from the UTC field, so it follows time
			// zone changes on the machine rather than a stored offset.
			get { return _time.ToLocalTime(); }
			// TimeLocal has no field of its own. It converts to UTC and stores into the same _time
			// that backs Time, so setting either property changes both. The round trip depends on
			// the machine's time zone rules.
			set { AEUtilities.ValidateTimeLocal(value, "value"); _time = value.ToUniversalTime(); }
		}

		/// <summary>
		/// Gets or sets the event notification message describing the event.
		/// </summary>
		/// <value>
		/// The event notification message describing the event.
		/// </value>
		[DefaultValue("")]
		[Description("Event notification message describing the event.")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string Message
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _message;
			}
			set { ContractUtils.RequiresNotNull(value, "value"); _message = value; }
		}

		/// <summary>
		/// Gets or sets the type of the event, which can be simple, condition or tracking.
		/// </summary>
		/// <value>
		/// The type of the event, which can be simple, condition or tracking.
		/// </value>
		[Description("Simple, Condition-Related, or Tracking event.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public AEEventType EventType { get; set; }

		/// <summary>
		/// Gets or sets the ID of the event category.
		/// </summary>
		/// <value>
		/// The ID of the event category.
		/// </value>
		[DefaultValue(0L)]
		[Description("Event category ID.")]
		[InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0x100000000L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0x7fffffffffffffffL, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[ValidValue(0L)]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(4294967294L)]
		[ValidValue(4294967295L)]
		public long CategoryId
		{
			get { return _categoryId; }
			set
				{
				AEUtilities.ValidateCategoryId(value, "value");
				_categoryId = value;
				}
		}

		/// <summary>
		/// Gets or sets the event severity (from 1 to 1000).
		/// </summary>
		/// <value>
		/// The event severity (from 1 to 1000).
		/// </value>
		[DefaultValue(0)]
		[Description("Event severity (1..1000).")]
		[InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-222222, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(333333333, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0x7fffffff, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2)]
		[ValidValue(500)]
		[ValidValue(999)]
		[ValidValue(1000)]
		public int Severity { get; set; }

		/// <summary>
		/// Gets or sets the vendor-specific event attributes.
		/// </summary>
		/// <value>
		/// The vendor-specific event attributes.
		/// </value>
		[Description("Vendor-specific event attributes.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(AEAttributeValueDictionary))]
		[ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public AEAttributeValueDictionary AttributeValues { get; set; }

		/// <summary>
		/// Gets or sets the name of the condition related to this event notification.
		/// </summary>
		/// <value>
		/// The name of the condition related to this event notification.
		/// </value>
		[DefaultValue("")]
		[Description("The name of the condition related to this event notification.")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string ConditionName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _conditionName;
			}
			set { ContractUtils.RequiresNotNull(value, "value"); _conditionName = value; }
		}

		/// <summary>
		/// Gets or sets the name of the current sub-condition, for multi-state conditions.
		/// For a single-state condition, this contains the condition name.
		/// </summary>
		/// <value>
		/// The name of the current sub-condition, for multi-state conditions.
		/// For a single-state condition, this contains the condition name.
		/// </value>
		[DefaultValue("")]
		[Description("The name of the current sub-condition, for multi-state conditions. For a single-state condition, this contains the condition name.")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string SubconditionName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _subconditionName;
			}
			set { ContractUtils.RequiresNotNull(value, "value"); _subconditionName = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the condition is enabled.
		/// </summary>
		/// <value>
		/// A value indicating whether the condition is enabled.
		/// </value>
		[DefaultValue(false)]
		[Description("New state of the condition: The condition is enabled.")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool Enabled { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the condition is active.
		/// </summary>
		/// <value>
		/// A value indicating whether the condition is active.
		/// </value>
		[DefaultValue(false)]
		[Description("New state of the condition: The condition is active.")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool Active { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the condition is acknowledged.
		/// </summary>
		/// <value>
		/// A value indicating whether the condition is acknowledged.
		/// </value>
		[DefaultValue(false)]
		[Description("New state of the condition: The condition is acknowledged.")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool Acknowledged { get; set; }

		/// <summary>
		/// Gets or sets the quality associated with the condition.
		/// </summary>
		/// <value>
		/// The quality associated with the condition.
		/// </value>
		[Description("Quality associated with the condition.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public DAQuality Quality { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the acknowledgment by operator is required.
		/// </summary>
		/// <value>
		/// A value indicating whether the acknowledgment by operator is required.
		/// </value>
		[DefaultValue(false)]
		[Description("This flag indicates that the related condition requires acknowledgment of this event.")]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		[ValidValue(true)]
		public bool AcknowledgeRequired { get; set; }

		/// <summary>
		/// Gets or sets the time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions)
		/// </summary>
		/// <value>
		/// The time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions)
		/// </value>
		[Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC.")]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public DateTime ActiveTime
		{
			get { return _activeTime; }
			set { AEUtilities.ValidateTime(value, "value"); _activeTime = value; }
		}

		/// <summary>
		/// Gets or sets the time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions)
		/// </summary>
		/// <value>
		/// The time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions)
		/// </value>
		[Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
		[PropertyBehavior(false)]  // because redundant with ActiveTime
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[XmlIgnore]
		public DateTime ActiveTimeLocal
		{
			get { return _activeTime.ToLocalTime(); }
			// ActiveTimeLocal is a view over _activeTime in the same way TimeLocal is a view over
			// _time. Setting it converts to UTC and overwrites ActiveTime.
			set { AEUtilities.ValidateTimeLocal(value, "value"); _activeTime = value.ToUniversalTime(); }
		}

		/// <summary>
		/// Gets or sets the server-defined cookie associated with the event notification.
		/// </summary>
		/// <value>
		/// The server-defined cookie associated with the event notification.
		/// </value>
		[DefaultValue(0L)]
		[Description("Server defined cookie associated with the event notification.")]
		[InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0x100000000L, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(0x7fffffffffffffffL, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[ValidValue(0L)]
		[ValidValue(1L)]
		[ValidValue(1000L)]
		[ValidValue(99999999L)]
		[ValidValue(4294967294L)]
		[ValidValue(4294967295L)]
		public long Cookie
		{
			get { return _cookie; }
			set { Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(value), "value"); _cookie = value; }
		}

		/// <summary>
		/// Gets or sets the actor ID.
		/// </summary>
		/// <value>
		/// The actor ID.
		/// </value>
		[DefaultValue("")]
		[Description("Actor ID.")]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string ActorId
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _actorId;
			}
			set { ContractUtils.RequiresNotNull(value, "value"); _actorId = value; }
		}

		#endregion

		#region Overridden methods

		/// <summary>
		/// Overrides <see cref="M:System.Object.Equals(System.Object)"/>.
		/// </summary>
		/// <param name="obj">
		/// The object to compare to this one.
		/// </param>
		/// <returns>
		/// <b>true</b> if the specified object is equal to this one, <b>false</b> otherwise.
		/// </returns>
		[ContractVerification(false)]
		public override bool Equals(object obj)
		{
			// The exact runtime type is compared, so instances of any other type are never equal
			// to this one even if they carry the same values.
			if (obj == null || GetType() != obj.GetType()) return false;
			AEEventData other = (AEEventData)obj;
			return Equals(other);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Returns a <see cref="String"/> representation of the current <see cref="AEEventData"/> object.
		/// </summary>
		/// <returns>
		/// A <see cref="String"/> representation of the current <see cref="AEEventData"/> object.
		/// </returns>
		public override string ToString()
		{
			// The most significant values are Severity, Message, Time and distinguishing event type
			string result = string.Format(System.Globalization.CultureInfo.CurrentCulture,
					(EventType == AEEventTypes.Condition) ? "{0}! \"{1}\" @{2}; {3}" : "{0}! \"{1}\" @{2}",
					Severity, Message, Time, Quality);
			return result;

		}

		/// <summary>
		/// Implements <see cref="System.ICloneable"/>.
		/// </summary>
		/// <returns>
		/// A copy of this object.
		/// </returns>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Gets the object data for serialization.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			// Call base type first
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
		#endregion

		#region COM-visible surface

		#region public string DisplayString { get; }
		/// <summary>
		/// This is exposed so COM clients, which cannot call ToString directly, get the same text
		/// as the managed ToString.
		/// </summary>
		string ComTypes._AEEventData.DisplayString
		{
			get { return ToString(); }
		}

		#endregion

		#region public DateTime ActiveTime { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.ActiveTime">AEEventData.ActiveTime</see>.
		/// </summary>
		DateTime ComTypes._AEEventData.ActiveTime
		{
			// COM clients see the value as an OLE Automation date. OADateRoundtrip converts it on
			// the way out and back, and tags incoming values as UTC so they pass the UTC time
			// check in the ActiveTime setter.
			get { return OADateRoundtrip.Give(ActiveTime); }
			set { ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
		}
		#endregion

		#region public DateTime ActiveTimeLocal { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.ActiveTimeLocal">AEEventData.ActiveTimeLocal</see>.
		/// </summary>
		DateTime ComTypes._AEEventData.ActiveTimeLocal
		{
			// Incoming values are tagged as Local rather than UTC, because the ActiveTimeLocal
			// setter validates them as local time before converting.
			get { return OADateRoundtrip.Give(ActiveTimeLocal); }
			set { ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
		}
		#endregion

		#region public string ActorId { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.ActorId">AEEventData.ActorId</see>.
		/// </summary>
		string ComTypes._AEEventData.ActorId
		{
			get { return ActorId; }
			// COM callers may pass a null string. It is mapped to an empty string because the
			// managed setter rejects null.
			set { ActorId = value ?? ""; }
		}
		#endregion

		#region public int CategoryId { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.CategoryId">AEEventData.CategoryId</see>.
		/// </summary>
		int ComTypes._AEEventData.CategoryId
		{
			// This cast is the reverse of the setter's reinterpretation. A category ID of
			// 4294967295 reaches COM as -1, and setting -1 back yields 4294967295 again.
			get { return (int)CategoryId; }
			// The COM side has only a 32-bit int, so the value is reinterpreted as unsigned before
			// it is widened to long. For example, -1 from COM becomes 4294967295, which lies
			// within the 0..4294967295 range the category ID setter accepts. A plain cast to long
			// would give -1, which the setter rejects.
			set { CategoryId = (uint)value; }
		}
		#endregion

		#region public string ConditionName { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.ConditionName">AEEventData.ConditionName</see>.
		/// </summary>
		string ComTypes._AEEventData.ConditionName
		{
			get { return ConditionName; }
			// Null from COM becomes an empty string, which keeps the non-null invariant on the
			// condition name.
			set { ConditionName = value ?? ""; }
		}
		#endregion

		#region public int Cookie { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.Cookie">AEEventData.Cookie</see>.
		/// </summary>
		int ComTypes._AEEventData.Cookie
		{
			// The truncating cast mirrors the setter. Cookies above int.MaxValue appear to COM as
			// negative numbers, and they map back to the same long when set again.
			get { return (int)Cookie; }
			// This uses the same unsigned reinterpretation as CategoryId, so every 32-bit pattern
			// from COM maps into the valid cookie range 0..4294967295. For example, -2 becomes
			// 4294967294.
			set { Cookie = (uint)value; }
		}
		#endregion

		#region public string Message { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.Message">AEEventData.Message</see>.
		/// </summary>
		string ComTypes._AEEventData.Message
		{
			get { return Message; }
			// Null from COM becomes an empty string, because the Message setter requires a
			// non-null value.
			set { Message = value ?? ""; }
		}
		#endregion

		#region public string QualifiedSourceName { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.QualifiedSourceName">AEEventData.QualifiedSourceName</see>.
		/// </summary>
		string ComTypes._AEEventData.QualifiedSourceName
		{
			get { return QualifiedSourceName; }
			// Null from COM becomes an empty string, because the QualifiedSourceName setter
			// requires a non-null value.
			set { QualifiedSourceName = value ?? ""; }
		}
		#endregion

		#region public string SubconditionName { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.SubconditionName">AEEventData.SubconditionName</see>.
		/// </summary>
		string ComTypes._AEEventData.SubconditionName
		{
			get { return SubconditionName; }
			// Null from COM becomes an empty string, because the SubconditionName setter requires
			// a non-null value.
			set { SubconditionName = value ?? ""; }
		}
		#endregion

		#region public DateTime Time { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.Time">AEEventData.Time</see>.
		/// </summary>
		DateTime ComTypes._AEEventData.Time
		{
			// This goes through the same OLE Automation date conversion as ActiveTime. The Utc
			// kind is needed for the Time setter's validation.
			get { return OADateRoundtrip.Give(Time); }
			set { Time = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
		}
		#endregion

		#region public DateTime TimeLocal { get; set; }
		/// <summary>
		/// Implements OPC .NET- <see cref="AEEventData.TimeLocal">AEEventData.TimeLocal</see>.
		/// </summary>
		DateTime ComTypes._AEEventData.TimeLocal
		{
			// Values are tagged Local so they pass the local-time check in the TimeLocal setter.
			get { return OADateRoundtrip.Give(TimeLocal); }
			set { TimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
		}
		#endregion

		#region public Type GetType()
		/// <summary>
		/// The managed type is exposed through the COM interface, which otherwise would not surface
		/// System.Object.GetType.
		/// </summary>
		Type ComTypes._AEEventData.GetType()
		{
			return base.GetType();
		}
		#endregion

		#endregion

		#region XML serialization

		/// <summary>
		/// All elements are written and read in the same namespace, taken from this single property
		/// so that reader and writer cannot drift apart.
		/// </summary>
		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return String.Empty;
			}
		}

		/// <summary>
		/// Reads XML element.
		/// </summary>
		/// <param name="reader">
		/// The source of serialization data.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// The base type's elements are consumed first, which leaves the reader positioned at
			// this type's first element.
			NoContract.RequiresNotNull(reader, "reader");

			// call base type first
			base.ReadXmlElement(reader);

			// Elements are read in the same sequence WriteXmlElement emits them. Each one falls
			// back to its default when absent, because the writer omits any element whose value
			// equals its default.
			QualifiedSourceName = reader.ReadElementContentAsStringWithDefault("QualifiedSourceName", XmlNs, "");
			Time = reader.ReadElementContentAsDateTimeWithDefault("Time", XmlNs, default(DateTime));
			Message = reader.ReadElementContentAsStringWithDefault("Message", XmlNs, "");
			EventType = reader.DeserializeWithDefault<AEEventType>("EventType", XmlNs, DefaultEventType);
			CategoryId = reader.ReadElementContentAsLongWithDefault("CategoryId", XmlNs, 0);
			Severity = reader.ReadElementContentAsIntWithDefault("Severity", XmlNs, 0);
			ActorId = reader.ReadElementContentAsStringWithDefault("ActorId", XmlNs, "");
			AttributeValues = reader.DeserializeWithDefault<AEAttributeValueDictionary>("AttributeValues", XmlNs, new AEAttributeValueDictionary());
			// This gate must match the one in WriteXmlElement, and the elements must be read in
			// the order they are written. The condition-only elements exist in the XML only for
			// condition events. For any other event type these properties are not touched here and
			// keep the values they had before reading.
			if (EventType == AEEventTypes.Condition)
				{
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
			}

		/// <summary>
		/// Writes XML element.
		/// </summary>
		/// <param name="writer">
		/// The destination of serialization data.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// The base type's elements come first, and ReadXmlElement calls the base first as
			// well, so the element order lines up on both sides.
			NoContract.RequiresNotNull(writer, "writer");

			// call base type first
			base.WriteXmlElement(writer);

			// Each element is omitted when its value equals the given default, which keeps the XML
			// short. The defaults here must stay in step with those in ReadXmlElement, or an
			// omitted value would come back different.
			writer.WriteElementStringWithDefault("QualifiedSourceName", XmlNs, QualifiedSourceName, "");
			writer.WriteElementStringAsDateTimeWithDefault("Time", XmlNs, Time, XmlDateTimeSerializationMode.Utc, default(DateTime));
			writer.WriteElementStringWithDefault("Message", XmlNs, Message, "");
			writer.SerializeWithDefault("EventType", XmlNs, EventType, DefaultEventType);
			writer.WriteElementStringAsLongWithDefault("CategoryId", XmlNs, CategoryId, 0);
			writer.WriteElementStringAsIntWithDefault("Severity", XmlNs, Severity, 0);
			writer.WriteElementStringWithDefault("ActorId", XmlNs, ActorId, "");
			// The AttributeValues element is written only when the dictionary has entries. On
			// reading, a missing element falls back to a new empty dictionary, so an empty
			// dictionary round-trips as an empty dictionary.
			if (ShouldSerializeAttributeValues())
				writer.Serialize("AttributeValues", XmlNs, AttributeValues);
			// Condition state is written only for condition events, so XML for simple and tracking
			// events carries no condition fields. ReadXmlElement applies the same test on
			// EventType, and EventType is read before this point, so the reader knows whether to
			// expect these elements.
			if (EventType == AEEventTypes.Condition)
				{
				writer.WriteElementStringWithDefault("ConditionName", XmlNs, ConditionName, "");
				writer.WriteElementStringWithDefault("SubconditionName", XmlNs, SubconditionName, "");
				writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, Enabled, false);
				writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, false);
				writer.WriteElementStringAsBooleanWithDefault("Acknowledged", XmlNs, Acknowledged, false);
				writer.SerializeWithDefault("Quality", XmlNs, Quality, DefaultQuality);
				writer.WriteElementStringAsBooleanWithDefault("AcknowledgeRequired", XmlNs, AcknowledgeRequired, false);
				writer.WriteElementStringAsDateTimeWithDefault("ActiveTime", XmlNs, ActiveTime, XmlDateTimeSerializationMode.Utc, default(DateTime));
				writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, Cookie, 0);
				}
			}
		#endregion

		#region private static members

		/// <summary>
		/// These private local-time defaults serve the Reset and ShouldSerialize methods of the
		/// local-time views. They are computed per call, so they follow the current time zone.
		/// </summary>
		private static DateTime DefaultActiveTimeLocal
		{
			get { return DefaultActiveTime.ToLocalTime(); }
		}

		private static DateTime DefaultTimeLocal
		{
			get { return DefaultTime.ToLocalTime(); }
		}

		#endregion

		#region private implementation

		[NotNull]
		private AEEventData DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<AEEventData>();

			// Clone goes through the copy constructor, so it gets the same deep copy of the event
			// type, attribute dictionary and quality.
			return new AEEventData(this);
		}

		private bool Equals([NotNull] AEEventData other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			// Every stored property takes part, including the condition fields that XML omits for
			// non-condition events. Two events that differ only in, say, Cookie are therefore
			// unequal.
			bool result =
				QualifiedSourceName == other.QualifiedSourceName &&
				Time == other.Time &&
				Message == other.Message &&
				EventType == other.EventType &&
				CategoryId == other.CategoryId &&
				Severity == other.Severity &&
				AttributeValues == other.AttributeValues &&
				ConditionName == other.ConditionName &&
				SubconditionName == other.SubconditionName &&
				Enabled == other.Enabled &&
				Active == other.Active &&
				Acknowledged == other.Acknowledged &&
				Quality == other.Quality &&
				AcknowledgeRequired == other.AcknowledgeRequired &&
				ActiveTime == other.ActiveTime &&
				Cookie == other.Cookie &&
				ActorId == other.ActorId;
			return result;
		}

		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// These invariants match the setter checks: strings are never null, times are valid,
			// and the category ID and cookie stay within range. Every setter validates before
			// assigning, which is what keeps the invariants true.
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

		/// <summary>
		/// The ResetX and ShouldSerializeX pairs follow the System.ComponentModel naming
		/// convention. Designers and property grids find them by reflection, so renaming them
		/// silently removes reset and bold-default behaviour.
		/// </summary>
		private void ResetActiveTime()
		{
			ActiveTime = DefaultActiveTime;
		}

		private bool ShouldSerializeActiveTime()
		{
			return ActiveTime != DefaultActiveTime;
		}

		/// <summary>
		/// The local default is derived from the UTC default through the machine's time zone, so it
		/// points at the same instant as DefaultActiveTime.
		/// </summary>
		private void ResetActiveTimeLocal()
		{
			ActiveTimeLocal = DefaultActiveTimeLocal;
		}

		private bool ShouldSerializeActiveTimeLocal()
		{
			// This compares in local time against a default converted the same way. It therefore
			// agrees with ShouldSerializeActiveTime for the shared field.
			return ActiveTimeLocal != DefaultActiveTimeLocal;
		}

		private void ResetAttributeValues()
		{
			// The reset empties the existing dictionary in place rather than replacing it. Any
			// other holder of the same dictionary reference sees it emptied too.
			AttributeValues.Clear();
		}

		private bool ShouldSerializeAttributeValues()
		{
			// An empty dictionary counts as the default. This same check decides whether
			// WriteXmlElement emits the AttributeValues element.
			return (AttributeValues.Count > 0);
		}

		private void ResetEventType()
		{
			EventType = DefaultEventType;
		}

		private bool ShouldSerializeEventType()
		{
			return EventType != DefaultEventType;
		}

		private void ResetQuality()
		{
			Quality = DefaultQuality;
		}

		private bool ShouldSerializeQuality()
		{
			return Quality != DefaultQuality;
		}

		private void ResetTime()
		{
			Time = DefaultTime;
		}

		private bool ShouldSerializeTime()
		{
			return Time != DefaultTime;
		}

		private void ResetTimeLocal()
		{
			TimeLocal = DefaultTimeLocal;
		}

		private bool ShouldSerializeTimeLocal()
		{
			return TimeLocal != DefaultTimeLocal;
		}

		#endregion

		#region Private fields

		/// <summary>
		/// The backing fields are hidden from the debugger view. The properties, which show the
		/// validated values, are what appear instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _activeTime;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _actorId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _categoryId;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _conditionName;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _subconditionName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _cookie;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _message;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _qualifiedSourceName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _time;

		#endregion
	}
}
