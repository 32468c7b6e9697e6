using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel
{

/// <summary>
/// A member of an enumeration data type.
/// </summary>

[Serializable]
[ComVisible(true)]
[Description("A member of an enumeration data type.")]
[DisplayName("Enumeration Member")]
[ComDefaultInterface(typeof(_EnumerationMember))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("623CFD8F-D337-46F5-BE9D-80EA37C90896")]
[CLSCompliant(true)]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.EnumerationMemberInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EnumerationMember : TypeMemberInfo, _EnumerationMember
{
	// construction and destruction
	/// <summary>
	/// Default class constructor.
	/// </summary>
	public EnumerationMember()
		: this(string.Empty, 0)
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public EnumerationMember([NotNull] string name, [ValueLimits(0, 0xFFFF_FFFF)] long value)
		: base(Always.PassThroughNonNull(name, "name"))
	{
		// Values are limited to 0 through 0xFFFF_FFFF (4294967295), the range of an unsigned
		// 32-bit integer, even though the field is a long.
		Always.Requires<ArgumentOutOfRangeException>(IsValidValue(value), "value");

		_value = value;
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationMember([NotNull] EnumerationMember enumerationMember)
		: base(Always.PassThroughNonNull(enumerationMember, "enumerationMember"))
	{
		// The Value setter checks the range again here; a member that is already valid always
		// passes.
		Value = enumerationMember.Value;
	}

	private EnumerationMember([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, "info"), context)
	{
		// This reads the stored value directly, without the IsValidValue range check.
		_value = info.GetInt64("Value");
	}

	// overloaded operators

	/// <summary>
	/// Equality operator.
	/// </summary>
	public static bool operator ==([CanBeNull] EnumerationMember left, [CanBeNull] EnumerationMember right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// Inequality operator.
	/// </summary>
	public static bool operator !=([CanBeNull] EnumerationMember left, [CanBeNull] EnumerationMember right)
	{
		return !Equals(left, right);
	}

	// static methods

	/// <summary>
	/// Tests if given value is in valid range for the decimal value.
	/// </summary>
	public static bool IsValidValue(long value)
	{
		// For example, 4294967295 is accepted, while -1 and 4294967296 are rejected.
		return value >= 0L && value <= 0xFFFF_FFFF;
	}

	// properties

	[Description("The value of the enumeration member. A decimal.")]
	[DefaultValue(typeof(decimal), "0")]
	[DisplayName("Decimal Value")]
	[ValueLimitsAttribute(0, 0xFFFF_FFFF)]
	[PropertyBehaviorAttribute(true)]

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public decimal DecimalValue
	{
		get { return Value; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The decimal range is checked before the cast, because a value above long.MaxValue
			// would overflow the cast; fractions are truncated, so 2.9 becomes 2.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= long.MaxValue && IsValidValue((long) value), "value");

			Value = (long) value;
		}
	}

	[Description("The value of the enumeration member. A 32-bit signed integer.")]
	[DefaultValue(0)]
	[DisplayName("Int32 Value")]
	[ValueLimitsAttribute(0, int.MaxValue)]
	[PropertyBehaviorAttribute(true)]

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Int32Value
	{
		get
		{
			// Values from 2147483648 to 4294967295 are valid for the member but do not fit an int,
			// so reading this property fails for them.
			Always.RequiresState(Value <= int.MaxValue);
			return (int) Value;
		}
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The int is widened to long before the check, so a negative int is rejected here.
			Always.Requires<ArgumentOutOfRangeException>(IsValidValue(value), "value");

			Value = value;
		}
	}

	[Description("The value of the enumeration member.")]
	[DefaultValue(0L)]
	[DisplayName("Value")]
	[ValueLimitsAttribute(0L, 0x7fffffffL)]
	[PropertyBehaviorAttribute(true)]

	public long Value
	{
		get { return _value; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			Always.Requires<ArgumentOutOfRangeException>(IsValidValue(value), "value");

			_value = value;
		}
	}

	// methods

	/// <summary>
	/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;

		var castObj = obj as EnumerationMember;
		return castObj is not null && Equals(castObj);
	}

	/// <summary>
	/// Serves as a hash function for this type.
	/// </summary>
	public override int GetHashCode()
	{
		// Equal members always have equal hash codes, because the hash uses the same base state
		// and value that equality compares.
		return base.GetHashCode()*397 ^ _value.GetHashCode();
	}

	/// <summary>
	/// Result of <see cref="DeepClone"/>
	/// </summary>
	public override object Clone()
	{
		return DeepClone();
	}

	/// <summary>
	/// Converts this type to a textual form, using the specified format.
	/// </summary>
	public override string ToString(string format, IFormatProvider formatProvider)
	{
		var nameString = base.ToString(format, formatProvider);
		// An unnamed member shows only its value, for example "5"; a named one shows "Red = 5".
		var prefix = nameString.IsEmpty() ? string.Empty : nameString + " = ";
		var result = $"{prefix}{Value}";
		// The "V" format ends each member with a line break, so a collection's "V" text lists one
		// member per line.
		if (format == "V")
			return result + Environment.NewLine;
		return result;
	}

	/// <summary>
	/// Overriden. Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, "info");

		base.GetObjectData(info, context);

		info.AddValue("Value", Value);
	}

	// explicitly implemented interfaces

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _EnumerationMember.DisplayString
	{
		get { return ToString(); }
	}

	Type _EnumerationMember.GetType()
	{
		return GetType();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		get { return ObjectUtilities.DataContractStaticNamespace<EnumerationMember>(this); }
	}

	/// <summary>
	/// Overriden. When overridden in a derived class, reads the XML element serialization of this object.
	/// </summary>
	/// <remarks>This method is called by the <see cref="ReadXml"/> method.</remarks>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);
		// The value element is required here; an out-of-range value fails in the Value setter.
		Value = reader.ReadElementContentAsLong("Value", XmlNs);
	}

	/// <summary>
	/// Overriden. When overridden in a derived class, writes the XML serialization of this object to the element.
	/// </summary>
	/// <remarks>This method is called by the XmlSerializableBaseNet.WriteXml method.</remarks>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);
		writer.WriteElementStringAsLong("Value", XmlNs, Value);
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	private EnumerationMember DeepClone()
	{
		return new EnumerationMember(this);
	}

	private bool Equals([NotNull] EnumerationMember other)
	{
		if (!base.Equals(other))
			return false;
		return _value == other._value || false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "Value");
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// backing fields
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _value;
}
}
