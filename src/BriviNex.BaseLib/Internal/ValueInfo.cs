using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.Internal;

using ComponentModel = System.ComponentModel;

/// <summary>
/// Encapsulates value info using <see cref="Object"/> type.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[ComponentModel.Description("An info object with a value.")]
[ComponentModel.DisplayName("Value Info")]
public class ValueInfo : Info
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ValueInfo"/> class with the given value.
	/// </summary>
	/// <param name="value">
	/// Value of the new instance.
	/// </param>
	public ValueInfo([CanBeNull] object value)
	{
		// Any object is accepted as is, including null or an exception.
		Value = value;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueInfo"/> class by copying another instance.
	/// </summary>
	/// <param name="valueInfo">
	/// Value info information to be copied into the new instance.
	/// </param>
	public ValueInfo([NotNull] ValueInfo valueInfo) : this(Always.PassThroughNonNull(valueInfo, nameof(valueInfo)).Value)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Info"/> class with serialized data.
	/// </summary>
	/// <param name="info">
	/// The <see cref="SerializationInfo"/> that contains the serialized object data.
	/// </param>
	/// <param name="context">
	/// The <see cref="StreamingContext"/> that contains the source and destination of the serialized stream.
	/// </param>
	protected ValueInfo([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// The key "Value" must match the name written in GetObjectData, or deserialization fails.
		Value = info.GetObject("Value");
	}

	/// <summary>
	/// Indicates whether two <see cref="ValueInfo"/> instances are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] ValueInfo left, [CanBeNull] ValueInfo right)
	{
		// Static object.Equals treats two nulls as equal and one null as unequal; otherwise it
		// calls the virtual Equals.
		return Equals(left, right);
	}

	/// <summary>
	/// Indicates whether two <see cref="ValueInfo"/> instances are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] ValueInfo left, [CanBeNull] ValueInfo right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Value described by this value info.
	/// </summary>
	[CanBeNull]
	[ComponentModel.Description("The value described by this value info.")]
	[ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 11, ShortName = "Value")]
	[ComponentModel.DisplayName("Value")]
	[ComponentModel.DefaultValue((string)null)]
	public object Value { get; }

	/// <summary>
	/// Gets the value display.
	/// </summary>
	[CanBeNull]
	[ComponentModel.Description("The display of the value described by this value info.")]
	[ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 12, ShortName = "Value\nDisplay")]
	[ComponentModel.DisplayName("Value Display")]
	[ComponentModel.DefaultValue((string)null)]
	public object ValueDisplay
	{
		// An Exception value is shown as three asterisks and its brief message. Any other value,
		// including null, is returned unchanged.
		get { return Value is Exception exception ? ("*** " + exception.GetMessageBrief()) : Value; }
	}

	/// <summary>
	/// Type of the value described by this value info.
	/// </summary>
	[BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true, RefinementRank = 1)]
	[ComponentModel.Description("The type of the value described by this value info.")]
	[ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 1, ShortName = "Value Type")]
	[ComponentModel.DisplayName("Value Type")]
	[ComponentModel.DefaultValue((string)null)]
	[CanBeNull]
	public Type ValueType
	{
		// Null for a null value, which makes TypeName and TypeFullName empty strings.
		get { return Value?.GetType(); }
	}

	/// <summary>
	/// The unqualified name of the value type.
	/// </summary>
	[BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true)]
	[ComponentModel.Description("The unqualified name of the value type.")]
	[ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 3, ShortName = "Type\nName")]
	[ComponentModel.DisplayName("Type Name")]
	[ComponentModel.DefaultValue("")]
	[NotNull]
	public string TypeName
	{
		// The name without namespace, for example Int32 for a boxed int.
		get { return ValueType?.Name ?? ""; }
	}

	/// <summary>
	/// The fully qualified name of the value type, including its namespace but not its assembly.
	/// </summary>
	[BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(Categorized = true, RefinementRank = 1)]
	[ComponentModel.Description("The fully qualified name of the value type, including its namespace but not its assembly.")]
	[ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 2, ShortName = "Type Full\nName")]
	[ComponentModel.DisplayName("Type Full Name")]
	[ComponentModel.DefaultValue("")]
	[NotNull]
	public string TypeFullName
	{
		get { return ValueType?.FullName ?? ""; }
	}

	/// <summary>
	/// Status information inferred from the value.
	/// </summary>
	[ComponentModel.Description("Status information inferred from the value.")]
	[ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 21, ShortName = "Status\nInfo")]
	[ComponentModel.DisplayName("Status Info")]
	[ComponentModel.DefaultValue(StatusInfo.Unknown)]
	public StatusInfo StatusInfo
	{
		// Only an Exception value counts as an error; null counts as normal.
		get { return Value is Exception ? StatusInfo.Error : StatusInfo.Normal; }
	}

	/// <summary>
	/// Allows the object to obtain (retrieve) its own deep, writable copy.
	/// </summary>
	/// <returns>
	/// A newly created deep copy of the object that is mathematically equivalent to the original state of this object.
	/// </returns>
	public override object Clone()
	{
		// The copy holds the same Value reference as this instance.
		return DeepClone();
	}

	/// <summary>
	/// Determines whether the specified <see cref="object" /> is equal to this instance.
	/// </summary>
	/// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
	/// <returns>
	///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
	/// </returns>
	public override bool Equals(object obj)
	{
		if (obj is null)
		{
			return false;
		}

		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		// Exact runtime types must match, so a ValueInfo never equals a derived instance with the
		// same value, and equality stays symmetric.
		if (obj.GetType() != GetType())
		{
			return false;
		}

		return Equals((ValueInfo) obj);
	}

	/// <summary>
	/// Gets the hash code.
	/// </summary>
	/// <returns>
	/// The hash code for the current instance.
	/// </returns>
	public override int GetHashCode()
	{
		// The hash uses Value alone, matching Equals, which compares only Value. A null value
		// hashes to 0.
		return Value?.GetHashCode() ?? 0;
	}

	/// <summary>
	/// Creates and returns a string representation of the <see cref="ValueDisplay"/> property
	/// for this instance.
	/// </summary>
	/// <returns>
	/// The result of calling <see cref="object.ToString"/> on the object in the <see cref="ValueDisplay"/> property.
	/// If both the value and its display are <c>null</c> references, this method returns <c>null</c>.
	/// </returns>
	public override string ToString()
	{
		// Returns null, not an empty string, when the value is null.
		return ValueDisplay?.ToString();
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">
	/// The <see cref="SerializationInfo"/> to populate with data.
	/// </param>
	/// <param name="context">
	/// The destination (see <see cref="StreamingContext"/>) for this serialization.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// The info parameter is null.
	/// </exception>
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		// Base data is written first; the serialization constructor likewise reads the base
		// through its base call before Value.
		base.GetObjectData(info, context);
		info.AddValue("Value", Value);
	}

	protected bool Equals([NotNull] ValueInfo other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// Static object.Equals makes two null values equal and otherwise defers to the value's own
		// Equals.
		return Equals(Value, other.Value);
	}

	[NotNull]
	private ValueInfo DeepClone()
	{
		return new ValueInfo(this);
	}

}
