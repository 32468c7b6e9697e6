using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

#pragma warning disable 659 // ticket: 11003

namespace BriviNex.BaseLib.DataTypeModel
{

/// <summary>
/// A data of enumeration data type.
/// </summary>
/// <remarks>
/// <para><i>This class is fully functional, and may be used.</i></para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_EnumerationData))]
[ComVisible(true)]
[Description("A data of enumeration data type.")]
[DisplayName("Enumeration Data")]
[Guid("2ee59845-cf09-4217-b5e3-df902dee0e98")]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.EnumerationDataInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeDescriptionProvider(typeof(TypeDescriptionProvider<EnumerationData, EnumerationDataTypeDescriptor>))]
public sealed class EnumerationData : GenericData, _EnumerationData
{

	/// <summary>
	/// Maximum size in bits for data of this type.
	/// </summary>
	public const int MaximumSizeInBits = 63;

	/// <summary>
	/// The value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _value;



	/// <summary>
	/// Default constructor.
	/// </summary>
	public EnumerationData()
		: this(0)
	{
	}



	/// <summary>
	/// Constructor with a value.
	/// </summary>
	/// <param name="value">
	/// The value.
	/// </param>
	public EnumerationData(long value)
		: this(null, value)
	{
	}



	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="enumerationData">
	/// The enumeration data to clone.
	/// </param>
	public EnumerationData([NotNull] EnumerationData enumerationData)
		: base(Always.PassThroughNonNull(enumerationData, nameof(enumerationData)))
	{
		// Assigning through the Value setter rechecks the non-negative rule, so a copy never
		// carries a value that the setter would reject.
		Value = enumerationData.Value;
	}



	/// <summary>
	/// Constructor with the data type and a value.
	/// </summary>
	/// <param name="dataType">
	/// The data type.
	/// </param>
	/// <param name="value">
	/// The value.
	/// </param>
	public EnumerationData([CanBeNull] EnumerationDataType dataType, long value)
		: base(dataType)
	{
		// A negative value is rejected here before the setter runs, so every constructor that
		// reaches this one leaves Value at zero or above.
		Always.Requires(value >= 0, nameof(value));

		Value = value;
	}



	/// <summary>
	/// Deserialization constructor; added to enable binary serialization of the type.
	/// </summary>
	/// <param name="info">
	/// The serialization info instance.
	/// </param>
	/// <param name="context">
	/// The streaming context.
	/// </param>
	private EnumerationData([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		// This assigns the field directly and skips the non-negative check in the setter, so a
		// serialized stream with a negative number is restored as it is.
		_value = info.GetInt64("Value");
	}



	/// <summary>
	/// Determines whether the specified <see cref="EnumerationData"/> instances are considered equal.
	/// </summary>
	/// <param name="left">
	/// The first <see cref="EnumerationData"/> instance to compare.</param>
	/// <param name="right">
	/// The second <see cref="EnumerationData"/> instance to compare.</param>
	/// <returns>
	/// True if <paramref name="left"/> and <paramref name="right"/> are the same instance or if both are null references;
	/// otherwise, false.
	/// </returns>
	public static bool operator ==([CanBeNull] EnumerationData left, [CanBeNull] EnumerationData right)
	{
		// This is the static object.Equals, which handles the null and same-reference cases and
		// then calls the virtual Equals(object). Calling == on the operands here would recurse
		// into this operator.
		return Equals(left, right);
	}



	/// <summary>
	/// Determines whether the specified <see cref="EnumerationData"/> instances are considered different.
	/// </summary>
	/// <param name="left">
	/// The first <see cref="EnumerationData"/> instance to compare.</param>
	/// <param name="right">
	/// The second <see cref="EnumerationData"/> instance to compare.</param>
	/// <returns>
	/// True if <paramref name="left"/> and <paramref name="right"/> are different instances or if one is a null reference
	/// and the other is not; otherwise, false.
	/// </returns>
	public static bool operator !=([CanBeNull] EnumerationData left, [CanBeNull] EnumerationData right)
	{
		return !Equals(left, right);
	}



	/// <summary>
	/// The associated enumeration data type.
	/// </summary>
	/// <remarks>
	/// <para>This is a shortcut for the common datatype function cast.</para>
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
	[PropertyBehavior(true)]
	[Description("The associated enumeration data type.")]
	[DisplayName("Data Type")]
	public new EnumerationDataType DataType
	{
		// The cast throws InvalidCastException if the base holds a data type of another kind.
		// TryCheckDataType only admits EnumerationDataType or null, which keeps that from
		// happening.
		get => (EnumerationDataType) base.DataType;
		set => base.DataType = value;
	}

	/// <summary>
	/// The decimal value.
	/// </summary>
	/// <remarks>
	/// <para>This property makes more sense in Visual Basic.</para>
	/// </remarks>
	/// <exception cref="ArgumentOutOfRangeException">
	/// The value is out of bounds.
	/// </exception>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[PropertyBehavior(true)]
	[ValueLimits(long.MinValue, long.MaxValue)]
	[DefaultValue(typeof(decimal), "0")]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public decimal DecimalValue
	{
		// Every long fits in decimal exactly, so this widening never loses digits.
		get => (decimal) Value;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The range is checked before the cast because casting an out-of-range decimal to long
			// throws OverflowException instead of the documented ArgumentOutOfRangeException. A
			// fractional value is truncated toward zero, for example 2.9 becomes 2. A value
			// between -1 and 0 truncates to 0, but the Value setter still rejects a larger
			// negative.
			Always.Requires<ArgumentOutOfRangeException>((value >= long.MinValue) && (value <= long.MaxValue),
				nameof(value));
			Value = (long) value;
		}
	}



	/// <summary>
	/// The Int32 value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[PropertyBehavior(true)]
	[DefaultValue(0)]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public int Int32Value
	{
		get
		{
			var value = Value;
			// This throws on a state error rather than returning a wrapped int. For example, a
			// Value of 4294967296 (2^32) would wrap to 0.
			Always.RequiresState((value >= Int32.MinValue) && (value <= Int32.MaxValue));
			return (int) Value;
		}
		// An int widens to long without loss. The Value setter still rejects a negative int.
		set => Value = value;
	}



	/// <summary>
	/// The value.
	/// </summary>
	/// <exception cref="ArgumentOutOfRangeException">
	/// The value is out of bounds.
	/// </exception>
	[PropertyBehavior(true)]
	[ValueLimits(0, long.MaxValue)]
	[DefaultValue(0L)]
	[Description("The current enumeration value.")]
	[DisplayName("Value")]
	public long Value
	{
		get => _value;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// Zero is allowed, and it is the default.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

			_value = value;
		}
	}

	/// <summary>
	/// The display name of the current enumeration value.
	/// </summary>
	/// <value>
	/// A string containing the value name. <c>null</c> is never returned, empty string is returned if the enumeration value
	/// does not contain value names.
	/// </value>
	[DefaultValue("")]
	[Description("The display name of the current value.")]
	[DisplayName("Value Display Name")]
	public string ValueDisplayName => EnumerationMember?.DisplayName ?? string.Empty;

	/// <summary>
	/// The name of the current enumeration value.
	/// </summary>
	/// <value>
	/// A string containing the value name. <c>null</c> is never returned, empty string is returned if the enumeration value
	/// does not contain value names.
	/// </value>
	[DefaultValue("")]
	[Description("The name of the current value.")]
	[DisplayName("Value Name")]
	public string ValueName => EnumerationMember?.Name ?? string.Empty;

	/// <summary>
	/// The enumeration data member corresponding to <see cref="Value"/>.
	/// </summary>
	/// <value>
	/// Instance of <see cref="EnumerationMember"/>, or <c>null</c> if no <see cref="DataType"/> is given,
	/// or no member is found for <see cref="Value"/>.
	/// </value>
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private EnumerationMember EnumerationMember => DataType?.FindByValue(Value);



	/// <summary>
	/// Determines whether the specified object is considered equal to the current object.
	/// </summary>
	/// <remarks>
	/// <para>This method is useful for implementing container classes.</para>
	/// </remarks>
	/// <param name="obj">
	/// The object to compare to the current instance.
	/// </param>
	/// <returns>
	/// true if the <paramref name="obj"/> parameter is an object equal to the current object; false otherwise.
	/// </returns>
	public override bool Equals(object obj)
	{
		// The null check comes first so that obj.GetType-style access and the cast never see a
		// null.
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		var other = obj as EnumerationData;
		// The cast with 'as' yields null for other types, so a different GenericData subclass
		// compares unequal instead of throwing.
		return (other != null) && Equals(other);
	}



	/// <summary>
	/// Gets a BitArray based on the value of the EnumerationData.
	/// </summary>
	/// <param name="bitCount">
	/// A number of bits to be used in the BitArray.
	/// </param>
	/// <returns>
	/// An instance of System.Collections.BitArray.
	/// </returns>
	/// <exception cref="ArgumentOutOfRangeException">
	/// The <paramref name="bitCount"/> is negative.
	/// </exception>
	[Throws(typeof(ArgumentOutOfRangeException))]
	[NotNull]
	public BitArray GetBitArray([ValueLimits(0, Int32.MaxValue)] int bitCount)
	{
		Always.Requires<ArgumentOutOfRangeException>(bitCount >= 0, nameof(bitCount));

		// GetBytes produces 8 little-endian bytes on common platforms, giving 64 bits, and the
		// Length setter then truncates or zero-pads. For example, a Value of 5 with bitCount 3
		// gives bits 1,0,1, and a bitCount of 70 pads bits 64 to 69 with false.
		return new BitArray(BitConverter.GetBytes(Value)) { Length = bitCount };
	}



	/// <summary>
	/// Serves as a hash function for this type.
	/// </summary>
	/// <remarks>
	/// <para>This method should be overridden in conjunction with <see cref="Equals(object)">Equals</see> method.</para>
	/// </remarks>
	/// <returns>
	/// A hash code for the current instance, suitable for use in hashing algorithms and data structures like a hash table.
	/// </returns>
	public override int GetHashCode()
	{
		// ReSharper disable once NonReadonlyMemberInGetHashCode
		return base.GetHashCode() * 397 ^ Value.GetHashCode();
	}



	/// <summary>
	/// Tries to validate structure of this instance.
	/// </summary>
	/// <returns>
	/// Instance of an <see cref="Exception"/> if the object does not contain valid data.
	/// Null if validation is successful.
	/// </returns>
	public override Exception TryValidate()
	{
		// Try the base;
		var base_exception = base.TryValidate();
		// Base failures take precedence, so only one exception is reported and it is the base one.
		if (base_exception != null)
			return base_exception;

		// Abort unless DataType is available;
		if (DataType == null)
			return null;

		// A negative SizeInBits means the size is unknown, so no upper bound is enforced.
		var sizeInBits = DataType.SizeInBits;
		// Abort if size is unknown;
		if (sizeInBits < 0)
			return null;

		// Check;
		if ((sizeInBits < MaximumSizeInBits) && (Value >= (1L << sizeInBits)))
			return new CustomException($"The enumeration data value ({Value}) exceeds the limits given by its data type, \"{DataType}\".").SetErrorId("BriviNex.{A4ED6199}");

		// OK, passed validation;
		return null;
	}



	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	public override object Clone()
	{
		return DeepClone();
	}



	/// <summary>
	/// Provides a constructor for serialization.
	/// </summary>
	/// <param name="info">
	/// Serialization info object that holds the serialized values.
	/// </param>
	/// <param name="context">
	/// Serialization context that holds contextual information about the source or destination.
	/// </param>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("Value", Value);
	}




	/// <summary>
	/// String equivalent to this object. (Implemented because of COM accessibility)
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _EnumerationData.DisplayString => ToString();



	string _EnumerationData.ToString(string format)
	{
		return ToString(format ?? "", null);
	}

	EnumerationData _EnumerationData.AsEnumerationData()
	{
		return ((_GenericData)this).AsEnumerationData();
	}

	OpaqueData _EnumerationData.AsOpaqueData()
	{
		return ((_GenericData)this).AsOpaqueData();
	}

	PrimitiveData _EnumerationData.AsPrimitiveData()
	{
		return ((_GenericData)this).AsPrimitiveData();
	}

	SequenceData _EnumerationData.AsSequenceData()
	{
		return ((_GenericData)this).AsSequenceData();
	}

	StructuredData _EnumerationData.AsStructuredData()
	{
		return ((_GenericData)this).AsStructuredData();
	}

	UnionData _EnumerationData.AsUnionData()
	{
		return ((_GenericData)this).AsUnionData();
	}



	/// <summary>
	/// Reads an instance from an <c>XmlReader</c>, I.E. reads serialized form of this instance.
	/// </summary>
	/// <param name="reader">
	/// The <c>XmlReader</c>.
	/// </param>
	/// <remarks>
	/// <para>This is an auxiliary method for XML deserialization purposes.</para>
	/// </remarks>
	protected override void ReadXmlElement([NotNull] XmlReader reader)
	{
		base.ReadXmlElement(reader);

		DataType = reader.DeserializeIfPresent<EnumerationDataType>("DataType", XmlNs);

		// The setter applies here, so a negative number in XML throws ArgumentOutOfRangeException.
		Value = reader.ReadElementContentAsLongWithDefault("Value", XmlNs, 0);
	}



	/// <summary>
	/// Returns a string representation of the instance represented by this object.
	/// </summary>
	/// <param name="format">Format.</param>
	/// <param name="formatProvider">A format provider.</param>
	[NotNull]
	public override string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
	{
		// Determine value;
		// Output value name if available; but only if we have a data type, otherwise there might have been no deduction;
		var value = String.Empty;
		// Names are looked up only when a data type exists. Without one, the suffix stays empty
		// and only the number is printed.
		if (DataType != null)
		{
			var valueDisplayName = ValueDisplayName;
			// With a display name the suffix reads " Display [Name]". Without one it reads "
			// Name", which becomes a bare space when no member matches.
			value = valueDisplayName.IsEmpty()
				? $" {ValueName}"
				: $" {valueDisplayName} [{ValueName}]";
		}

		// Compose result;
		var result = base.ToString(format, formatProvider) + $"enumeration; {Value}{value}";

		// Depending on whether verbose format;
		if (format == "V")
			return result + Environment.NewLine;
		return result;
	}



	/// <summary>
	/// Checks whether the given <i>dataType</i> (<c>null</c> allowed) is valid for this type.
	/// If not, returned exception instance describes why.
	/// </summary>
	/// <remarks>
	/// <para>A non-<c>null</c> <i>dataType</i> of <c>EnumerationDataType</c> is valid; otherwise it is not valid.</para>
	/// </remarks>
	/// <param name="dataType"></param>
	/// <returns>
	/// Instance of <c>ArgumentException</c> if the <i>dataType</i> argument is not valid; <c>null</c> otherwise.
	/// </returns>
	[MustUseReturnValue]
	[ThrowsNothing]
	protected override ArgumentException TryCheckDataType([CanBeNull] DataType dataType)
	{
		// Try the base;
		var res = base.TryCheckDataType(dataType);
		// Base failures are returned unchanged, and the type check below runs only when the base
		// accepts.
		if (res != null)
			return res;

		// It's either EnumerationDataType, or null;
		if ((dataType != null) && !(dataType is EnumerationDataType))
			// ReSharper disable once HeuristicUnreachableCode
			return new ArgumentException($"The data type \"{dataType.GetType()}\" is not compatible with {GetType().Name}.", nameof(dataType)).SetErrorId("BriviNex.{EB53FEF0}");
		// A null data type counts as valid, which matches the constructors accepting a null
		// dataType.
		return null; // Success
	}



	/// <summary>
	/// Writes an instance to an <c>XmlWriter</c>, I.E. serializes this instance.
	/// </summary>
	/// <param name="writer">
	/// The <c>XmlWriter</c>.
	/// </param>
	/// <remarks>
	/// <para>This is an auxiliary method for XML serialization purposes.</para>
	/// </remarks>
	protected override void WriteXmlElement([NotNull] XmlWriter writer)
	{
		// The base element content is written first. ReadXmlElement reads in the same order,
		// DataType before Value, so the two must change together.
		base.WriteXmlElement(writer);

		writer.SerializeIfNotNull("DataType", XmlNs, DataType);

		// A Value equal to the default of 0 may be left out, and ReadXmlElement restores a missing
		// Value element as 0.
		writer.WriteElementStringAsLongWithDefault("Value", XmlNs, Value, 0);
	}



	/// <summary>
	/// The XML namespace.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EnumerationData>(this);



	/// <summary>
	/// Creates a deep copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	private EnumerationData DeepClone()
	{
		return new EnumerationData(this);
	}



	/// <summary>
	/// Determines whether the specified enumeration data is considered equal to the current instance.
	/// </summary>
	/// <param name="other">
	/// The enumeration data to compare to the current instance.
	/// </param>
	/// <returns>
	/// true if <paramref name="other"/> is equal to the current instance; false otherwise.
	/// </returns>
	private bool Equals([NotNull] EnumerationData other)
	{
		if (!base.Equals(other))
			return false;
		// On a mismatch this returns false but first records "Value" as the differing member in
		// the shared equality annotation list.
		return (Value == other.Value) || false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Value));
	}



	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#region _EnumerationData Members

	Type _EnumerationData.GetType()
	{
		return GetType();
	}

	#endregion
}

}
