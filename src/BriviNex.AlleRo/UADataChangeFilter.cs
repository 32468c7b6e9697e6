using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using System.ComponentModel;
using System.Runtime.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.ComTypes;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA
{
#region Class UADataChangeFilter

/// <summary>
/// Defines the conditions under which a data change notification should be reported.
/// </summary>
/// <remarks>
/// <para>
/// The data change notification can be specified to be reported either based on value and status change only, or in addition
/// to dead band based on <see cref="DeadbandType"/> and <see cref="DeadbandValue"/>.</para>
/// <para>
/// The data change notification can further be specified to be reported either upon change of <see cref="Trigger">value or status code,
/// based</see> on value only, or based on status and timestamp.</para>
/// </remarks>
/// <threadsafety instance="false"/>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UADataChangeFilter))]
[ComVisible(true)]
[Designable]
[Description("Defines the conditions under which a data change notification should be reported.")]
[DisplayName("OPC-UA Data Change Filter")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.UADataChangeFilterInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Instances(typeof(UADataChangeFilter))]
[KnownType(typeof(UADeadbandType))]
[KnownType(typeof(UADataChangeTrigger))]
[TypeConverter(typeof(UADataChangeFilterConverter))]
[Guid("69C23B34-9B8F-4999-A815-D873520581AE")]
public sealed class UADataChangeFilter : Parameters, _UADataChangeFilter, INotifyPropertyChanged
{
	/// <summary>
	/// The default <see cref="DeadbandType"/>.
	/// </summary>
	public const UADeadbandType DefaultDeadbandType = UADeadbandType.None;

	/// <summary>
	/// The default <see cref="DeadbandValue"/>.
	/// </summary>
	public const double DefaultDeadbandValue = 0.0;

	/// <summary>
	/// The default <see cref="Trigger"/>.
	/// </summary>
	public const UADataChangeTrigger DefaultTrigger = UADataChangeTrigger.StatusValue;

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataChangeFilter"/> class.
	/// </summary>
	[ThrowsNothing]
	public UADataChangeFilter()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataChangeFilter"/> class with absolute deadband value.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UADataChangeFilter([ValueLimits(0.0, Double.MaxValue)] double absoluteDeadbandValue)
		: this(UADeadbandType.Absolute, absoluteDeadbandValue)
	{
		// Redundant with the chained constructor, which already checks the value under the name
		// "deadbandValue"; this check cannot fail here, so an invalid value is reported with that
		// parameter name.
		Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(absoluteDeadbandValue), "absoluteDeadbandValue");
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataChangeFilter"/> class with dataChangeTrigger.
	/// </summary>
	[Throws(typeof(InvalidEnumArgumentException))]
	public UADataChangeFilter(UADataChangeTrigger dataChangeTrigger)
		: this()
	{
		Trigger = dataChangeTrigger;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataChangeFilter"/> class with deadbandType and deadbandValue.
	/// </summary>
	[Throws(typeof(InvalidEnumArgumentException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UADataChangeFilter(UADeadbandType deadbandType, [ValueLimits(0.0, Double.MaxValue)] double deadbandValue)
		: this()
	{
		// Validate before any assignment so an invalid value leaves no partially configured
		// instance, and so the exception names the constructor parameter rather than "value" from
		// the property setter.
		Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(deadbandValue), "deadbandValue");
		// The type is set before the value, matching the documented rule that the deadband type is
		// set first; the value setter itself does not look at the type.
		DeadbandType = deadbandType;
		DeadbandValue = deadbandValue;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataChangeFilter"/> class with deadbandType, deadbandValue, and dataChangeTrigger.
	/// </summary>
	[Throws(typeof(InvalidEnumArgumentException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UADataChangeFilter(UADeadbandType deadbandType, [ValueLimits(0.0, Double.MaxValue)] double deadbandValue, UADataChangeTrigger dataChangeTrigger)
		: this()
	{
		// Same order as the two-argument constructor: validate, then type, then value, then
		// trigger.
		Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(deadbandValue), "deadbandValue");
		DeadbandType = deadbandType;
		DeadbandValue = deadbandValue;
		Trigger = dataChangeTrigger;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataChangeFilter"/> class by copying another instance.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	public UADataChangeFilter([NotNull] UADataChangeFilter dataChangeFilter)
		: this(Always.PassThroughNonNull(dataChangeFilter, "dataChangeFilter").DeadbandType,
		Always.PassThroughNonNull(dataChangeFilter, "dataChangeFilter").DeadbandValue,
		Always.PassThroughNonNull(dataChangeFilter, "dataChangeFilter").Trigger)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataChangeFilter"/> class from serialization info (deserializes the object).
	/// </summary>
	/// <param name="info">The serialization data store.</param>
	/// <param name="context">The serialization context.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	private UADataChangeFilter([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, "info"), context)
	{
		// Field names must match those written by GetObjectData. The values go through the
		// property setters, so an undefined enum or an invalid deadband value in the stream throws
		// instead of being stored.
		DeadbandType = info.GetObject<UADeadbandType>("DeadbandType");
		DeadbandValue = info.GetDouble("DeadbandValue");
		Trigger = info.GetObject<UADataChangeTrigger>("Trigger");
	}

	/// <summary>
	/// Gets the default instance.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static UADataChangeFilter Default
	{
		[ThrowsNothing]
		get { return new UADataChangeFilter(); }
	}

	/// <summary>
	/// Value of absolute or percent dead band.
	/// </summary>
	/// <remarks>
	/// In order to set the value of the dead band itself, set <see cref="DeadbandType"/> accordingly, first.
	/// </remarks>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="value" /> is inappropriate for the setting of this property.</exception>
	[DefaultValue(0.0)]
	[Description("The value of absolute or percent deadband.")]
	[DisplayName("Deadband Value")]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[ValueLimits(0.0, Double.MaxValue)]
	[InvalidValue(Double.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(Double.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(Double.NaN, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(Double.MinValue, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-4.9406564584124654E-324, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-0.0001, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-2.0, typeof(ArgumentOutOfRangeException))]
	[ValidValue(0.0)]
	[ValidValue(4.9406564584124654E-324)]
	[ValidValue(1.0)]
	[ValidValue(2000.0)]
	[ValidValue(Double.MaxValue)]
	public double DeadbandValue
	{
		// The getters return the stored field with no side effects, so comparing, hashing and
		// formatting never raise PropertyChanged.
		[ThrowsNothing]
		[Pure]
		get { return _deadbandValue; }

		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The check runs before the field is written, so a rejected value leaves the previous
			// value in place and raises no notification.
			Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(value), "value");
			var oldValue = _deadbandValue;
			_deadbandValue = value;
			// The event is raised only on an actual change. Because 0.0 == -0.0 in double
			// comparison, switching between the two zeros stores the new value but raises no
			// event. NaN never reaches this point if IsValidDeadbandValue rejects it, as the
			// InvalidValue attributes list.
			if (_deadbandValue != oldValue)
			{
				OnPropertyChanged("DeadbandValue");
			}
		}
	}

	/// <summary>
	/// A value that defines the Deadband type and behavior.
	/// </summary>
	/// <exception cref="InvalidEnumArgumentException"><paramref name="value" /> is not a member of <see cref="UADeadbandType"/>.</exception>
	[DefaultValue(UADeadbandType.None)]
	[Description("A value that defines the Deadband type and behavior.")]
	[DisplayName("Deadband Type")]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[ValidValues(typeof(UADeadbandType))]
	public UADeadbandType DeadbandType
	{
		[ThrowsNothing]
		[Pure]
		get { return _deadbandType; }

		[Throws(typeof(InvalidEnumArgumentException))]
		set
		{
			// EnumUtilities.IsDefined rejects numeric casts that are not declared members, e.g.
			// (UADeadbandType)99, so the field only holds named values.
			Always.Requires<InvalidEnumArgumentException>(EnumUtilities.IsDefined(value), "value");
			var oldValue = _deadbandType;
			_deadbandType = value;
			if (_deadbandType != oldValue)
			{
				OnPropertyChanged("DeadbandType");
			}
		}
	}

	/// <summary>
	/// Specifies the conditions under which a data change notification should be reported.
	/// </summary>
	/// <exception cref="InvalidEnumArgumentException"><paramref name="value" /> is not a member of <see cref="UADataChangeTrigger"/>.</exception>
	[DefaultValue(UADataChangeTrigger.StatusValue)]
	[Description("Specifies the conditions under which a data change notification should be reported.")]
	[DisplayName("Trigger")]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[ValidValues(typeof(UADataChangeTrigger))]
	public UADataChangeTrigger Trigger
	{
		[ThrowsNothing]
		[Pure]
		get { return _trigger; }

		[Throws(typeof(InvalidEnumArgumentException))]
		set
		{
			// Same guard as DeadbandType; COM and XML callers can pass arbitrary integers as the
			// enum.
			Always.Requires<InvalidEnumArgumentException>(EnumUtilities.IsDefined(value), "value");
			var oldValue = _trigger;
			_trigger = value;
			if (_trigger != oldValue)
			{
				OnPropertyChanged("Trigger");
			}
		}
	}

	/// <summary>
	/// Implicitly converts double to <see cref="UADataChangeFilter"/>.
	/// </summary>
	[NotNull]
	public static implicit operator UADataChangeFilter(double absoluteDeadbandValue)
	{
		// An implicit conversion that can throw: a negative or non-finite double raises
		// ArgumentOutOfRangeException from the constructor.
		return FromDouble(absoluteDeadbandValue);
	}

	/// <summary>
	/// Implicitly converts <see cref="UADataChangeTrigger"/> to <see cref="UADataChangeFilter"/>.
	/// </summary>
	[NotNull]
	public static implicit operator UADataChangeFilter(UADataChangeTrigger trigger)
	{
		return FromUADataChangeTrigger(trigger);
	}

	/// <summary>
	/// Determines whether two instances are equal.
	/// </summary>
	/// <remarks>
	/// <para>Implementation note: <c>true</c> is returned in case both arguments reference the same object.</para>
	/// </remarks>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] UADataChangeFilter dataChangeFilter1, [CanBeNull] UADataChangeFilter dataChangeFilter2)
	{
		// A reference check first, so two nulls compare equal and an instance equals itself
		// without a field comparison.
		if (ReferenceEquals(dataChangeFilter1, dataChangeFilter2))
			return true;
		// Exactly one side is null at this point; returning false keeps Equals from being called
		// on a null reference.
		if (ReferenceEquals(dataChangeFilter1, null) || ReferenceEquals(dataChangeFilter2, null))
			return false;
		return dataChangeFilter1.Equals(dataChangeFilter2);
	}

	/// <summary>
	/// Determines whether two instances are not equal.
	/// </summary>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] UADataChangeFilter dataChangeFilter1, [CanBeNull] UADataChangeFilter dataChangeFilter2)
	{
		return !(dataChangeFilter1 == dataChangeFilter2);
	}

	/// <summary>
	/// Converts the specified double value to <see cref="UADataChangeFilter"/>.
	/// </summary>
	[NotNull]
	public static UADataChangeFilter FromDouble(double absoluteDeadbandValue)
	{
		return new UADataChangeFilter(absoluteDeadbandValue);
	}

	/// <summary>
	/// Converts the specified <see cref="UADataChangeTrigger"/> value to <see cref="UADataChangeFilter"/>.
	/// </summary>
	[NotNull]
	public static UADataChangeFilter FromUADataChangeTrigger(UADataChangeTrigger trigger)
	{
		return new UADataChangeFilter(trigger);
	}

	/// <summary>
	/// Determines whether two instances are equal by comparing their fields.
	/// </summary>
	[ThrowsNothing]
	public bool Equals([CanBeNull] UADataChangeFilter other)
	{
		if (ReferenceEquals(other, null))
			return false;

		// Uses double ==, so 0.0 and -0.0 are equal. Their hash codes can differ, though, so such
		// a pair can break hash-based lookups.
		return (DeadbandType == other.DeadbandType) &&
			(DeadbandValue == other.DeadbandValue) &&
			(Trigger == other.Trigger);
	}

	/// <summary>
	/// Determines whether an instance and a specified object, which must also be an instance of <see cref="UADataChangeFilter"/> class, have the same value.
	/// </summary>
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// Any object that is not a UADataChangeFilter, including null, yields false.
		var other = obj as UADataChangeFilter;
		if (ReferenceEquals(other, null))
			return false;

		return Equals(other);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	/// <remarks>
	/// The hash code is formed from combining the individual field values.
	/// </remarks>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// ReSharper disable NonReadonlyMemberInGetHashCode
		// ReSharper disable NonReadonlyFieldInGetHashCode
		int hashCode =
			DeadbandType.GetHashCode() ^
			DeadbandValue.GetHashCode() ^
			Trigger.GetHashCode() ^
			0;
		// ReSharper restore NonReadonlyFieldInGetHashCode
		// ReSharper restore NonReadonlyMemberInGetHashCode
		return hashCode;
	}

	/// <summary>
	/// Returns a <see cref="string"/> that represents this instance.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	public override string ToString()
	{
		// The value stays null for UADeadbandType.None, so the output then holds only the trigger.
		// Example: StatusValue with an absolute deadband of 2.5 gives "StatusValue, Absolute(2.5)"
		// in the current culture; the same with percent gives "StatusValue, Percent(2.5 %)".
		string deadbandPart = null;
		switch (DeadbandType)
		{
			case UADeadbandType.Absolute:
				deadbandPart = String.Format(CultureInfo.CurrentCulture, "{0}({1})", DeadbandType, DeadbandValue);
				break;

			case UADeadbandType.Percent:
				deadbandPart = String.Format(CultureInfo.CurrentCulture, "{0}({1} %)", DeadbandType, DeadbandValue);
				break;
		}

		// Uses the current culture, so the decimal separator in the deadband part depends on the
		// thread culture; the output is meant for display, not for parsing.
		string result = String.Format(CultureInfo.CurrentCulture, "{0}", Trigger);
		if (deadbandPart != null)
			result += ", " + deadbandPart;
		return result;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[ThrowsNothing]
	public override object Clone()
	{
		// A fresh instance goes through the copy constructor, so PropertyChanged subscribers are
		// not carried over to the clone.
		return DeepClone();
	}

#region ISerializable Members

	/// <summary>
	/// Populates a given <see cref="SerializationInfo"></see> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"></see> to populate with data.</param>
	/// <param name="context">The destination (<see cref="StreamingContext"></see>) for this serialization.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The base data is written first and then this class's fields; the serialization
		// constructor reads them back under the same names.
		Always.RequiresNotNull(info, "info");
		base.GetObjectData(info, context);
		info.AddValue("DeadbandType", DeadbandType);
		info.AddValue("DeadbandValue", DeadbandValue);
		info.AddValue("Trigger", Trigger);
	}

#endregion

#region _UADataChangeFilter Interface implementation
	// CAUTION:
	// Do not document the following members - inherit documentation from the interface.

	/// <inheritdoc/>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string _UADataChangeFilter.DisplayString
	{
		// COM clients have no access to the overridden ToString, so it is exposed through this
		// property.
		get { return ToString(); }
	}

	// Implementation note: Specifying IgnoreDataMemberAttribute explicitly prevents DataMemberGetterOnlyTester unit test from trying to reconstruct this type,
	// following the setter using serialization.
	/// <inheritdoc/>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IgnoreDataMember]
	string _UADataChangeFilter.StandardName
	{
		[ThrowsNothing]
		get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }

		[Throws(typeof(ArgumentException))]
		set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
	}
	
	/// <summary>
	/// COM callers cannot reach Object.GetType, so the interface re-exposes it.
	/// </summary>
	Type _UADataChangeFilter.GetType()
	{
		return this.GetType();
	}

#endregion

#region INotifyPropertyChanged Members

	/// <summary>
	/// Occurs when a property value changes.
	/// </summary>
	[Browsable(false)]
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

#endregion

#region Protected Methods

	/// <summary>
	/// Reads the content of the current XML element into the corresponding properties.
	/// </summary>
	/// <param name="reader">The XmlReader object.</param>
	/// <exception cref="ArgumentException">An element of an invalid XML structure was encountered.</exception>
	/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <c>null</c>.</exception>
	/// <exception cref="XmlException">Error reading XML.</exception>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		// The base content is read first because the elements are written in this same order by
		// WriteXmlElement; the reader is forward-only.
		base.ReadXmlElement(reader);
		// Elements that are absent fall back to the defaults, which matches the writer that may
		// omit values equal to their default. The loaded values go through the validating setters.
		DeadbandType = reader.ReadElementContentAsEnumWithDefault("DeadbandType", XmlNs, UADeadbandType.None);
		DeadbandValue = reader.ReadElementContentAsDoubleWithDefault("DeadbandValue", XmlNs, DefaultDeadbandValue);
		Trigger = reader.ReadElementContentAsEnumWithDefault("Trigger", XmlNs, DefaultTrigger);
	}

	/// <summary>
	/// Writes the content into the current XML element.
	/// </summary>
	/// <param name="writer">The XmlWriter object.</param>
	/// <exception cref="ArgumentNullException"><paramref name="writer" /> is <c>null</c>.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		// The writer order must mirror ReadXmlElement: base, DeadbandType, DeadbandValue, Trigger.
		base.WriteXmlElement(writer);
		writer.WriteElementStringAsEnumWithDefault("DeadbandType", XmlNs, DeadbandType, UADeadbandType.None);
		writer.WriteElementStringAsDoubleWithDefault("DeadbandValue", XmlNs, DeadbandValue, DefaultDeadbandValue);
		writer.WriteElementStringAsEnumWithDefault("Trigger", XmlNs, Trigger, DefaultTrigger);
	}

#endregion

#region Private Properties

	/// <summary>
	/// XML namespace related to this instance.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string XmlNs
	{
		// The namespace comes from the type's data contract, so XML reading and writing use the
		// same namespace.
		[ThrowsNothing]
		get { return ObjectUtilities.DataContractStaticNamespace(this); }
	}

#endregion

#region Private Methods

	/// <summary>
	/// Helper method that performs a deep clone.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	private UADataChangeFilter DeepClone()
	{
		return new UADataChangeFilter(this);
	}

	/// <summary>
	/// Raises the <see cref="PropertyChanged">PropertyChanged</see> event.
	/// </summary>
	/// <param name="propertyName">Name of the property that has changed.</param>
	[ThrowsNothing]
	private void OnPropertyChanged([NotNull] string propertyName)
	{
		// The null-conditional call raises the event only when there are subscribers. The event
		// field is NonSerialized, so a deserialized instance starts with none.
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

#endregion

#region Private Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UADeadbandType _deadbandType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _deadbandValue;

	/// <summary>
	/// It is initialized to DefaultTrigger so a parameterless instance matches the DefaultValue
	/// attribute; the other two fields rely on default(T) matching None and 0.0.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UADataChangeTrigger _trigger = UADataChangeTrigger.StatusValue;

#endregion
}

#endregion
}
