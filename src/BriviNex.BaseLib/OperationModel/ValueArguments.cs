using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
namespace BriviNex.BaseLib.OperationModel;
partial class ValueArguments
{
	#region Constructors
	/// <summary>
	/// Initializes a new instance of the <see cref="ValueArguments"/> class.
	/// </summary>
	[ThrowsNothing]
	public ValueArguments()
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="valueArguments">The arguments to copy.</param>
	/// <exception cref="ArgumentNullException">
	/// 	<paramref name="valueArguments"/> is <see langword="null" />.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public ValueArguments([NotNull] ValueArguments valueArguments)
		: base(Always.PassThroughNonNull(valueArguments))
	{
		// Value goes through the setter, so the source value is validated again by this type's
		// ValidateValue.
		Value = valueArguments.Value;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueArguments"/> class.
	/// </summary>
	/// <param name="value">The value.</param>
	[ThrowsNothing]
	public ValueArguments([CanBeNull] object value)
	{
		// Runs the possibly overridden ValidateValue from a constructor, before any derived
		// constructor body has run.
		Value = value;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueArguments"/> class.
	/// </summary>
	/// <param name="state">The state.</param>
	/// <param name="value">The value.</param>
	[ThrowsNothing]
	public ValueArguments([CanBeNull] object state, [CanBeNull] object value)
		: base(state)
	{
		// Base state is set first by the chained constructor, then Value is validated and stored.
		Value = value;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueArguments"/> class.
	/// </summary>
	/// <param name="operationArguments">The operation arguments.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="operationArguments" /> is <see langword="null" />.</para>
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public ValueArguments([NotNull] OperationArguments operationArguments)
		: base(Always.PassThroughNonNull(operationArguments))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueArguments"/> class.
	/// </summary>
	/// <param name="operationArguments">The operation arguments.</param>
	/// <param name="value">The value.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="operationArguments" /> is <see langword="null" />.</para>
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public ValueArguments([NotNull] OperationArguments operationArguments,
		[CanBeNull] object value)
		: base(Always.PassThroughNonNull(operationArguments))
	{
		// Only State is taken from operationArguments; value is validated by the setter before it
		// is stored.
		Value = value;
	}

	/// <summary>
	/// Constructor for deserialization.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
	/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
	/// <exception cref="ArgumentNullException">
	/// 	<paramref name="info"/> is <see langword="null" />.
	/// </exception>
	/// <exception cref="SerializationException">
	/// 	An error occurs during deserialization.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected ValueArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info), context)
	{
		// Must use the same key and round-trip helper that GetObjectData uses for "Value"; the
		// setter validates the restored value.
		Value = info.GetRoundtripObject("Value");
	}
	#endregion

	#region Operators
	/// <summary>
	/// Equality operator.
	/// </summary>
	/// <param name="args1">The first <see cref="ValueArguments"/> to compare.</param>
	/// <param name="args2">The second <see cref="ValueArguments"/> to compare.</param>
	/// <returns>
	///   <see langword="true"/> if the arguments have the same value; otherwise, <see langword="false"/>.
	/// </returns>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Cryptographic.Standard", "CA5350:Analyze this source security issue. (CA5350)")]
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] ValueArguments args1, [CanBeNull] ValueArguments args2)
	{
		// Same null handling as the base operator: same reference or both null gives true without
		// calling Equals.
		if (ReferenceEquals(args1, args2))
		{
			return true;
		}

		// If either is null, they are unequal (because of the above comparison).
		if (args1 is null || args2 is null)
		{
			return false;
		}

		// Virtual dispatch to Equals(object) enforces exact runtime type, then compares State and
		// Value.
		return args1.Equals(args2);
	}

	/// <summary>
	/// Inequality operator.
	/// </summary>
	/// <param name="args1">The first <see cref="ValueArguments"/> to compare.</param>
	/// <param name="args2">The second <see cref="ValueArguments"/> to compare.</param>
	/// <returns>
	///   <see langword="true"/> if the arguments have different value; otherwise, <see langword="false"/>.
	/// </returns>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] ValueArguments args1, [CanBeNull] ValueArguments args2)
	{
		return !(args1 == args2);
	}
	#endregion

	#region Public Properties

	/// <summary>
	/// An arbitrary object associated with this operation. Usually it represents
	/// the value that was read or written.
	/// </summary>
	[DataMember]
	[DefaultValue(null)]
	[Description("Gets or sets the value that is an argument to the operation.")]
	[DisplayName("Value")]
	[PropertyBehavior(true)]
	[TypeConverter(typeof(ExpandableObjectConverterWpf))]
	public object Value
	{
		// Getter never validates; only assignments go through ValidateValue.
		[ThrowsNothing]
		get { return _value; }
		[Throws(typeof(ArgumentException))]
		set
		{
			// Validation runs before the store, so a thrown ArgumentException leaves the previous
			// value unchanged.
			ValidateValue(value);
			_value = value;
		}
	}

	/// <summary>
	/// Returns the type of the <see cref="Value"/>, or <see langword="null" /> if there is no value.
	/// </summary>
	[DefaultValue(null)]
	[Description("Returns the type of the Value, or null if there is no value.")]
	[DisplayName("Value Type")]
	[ThrowsNothing]
	public Type ValueType => Value?.GetType();
	#endregion

	#region Public Property-like Methods

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">The object to compare with the current object.</param>
	/// <returns>
	/// 	<see langword="true"/> if the specified object is equal to the current object; otherwise, <see langword="false"/>.
	/// </returns>
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// If parameter is null, or of a different type, return false.
		if ((obj == null) || GetType() != obj.GetType())
		{
			return false;
		}

		ValueArguments a = (ValueArguments)obj;

		return Equals(a);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	/// <returns>
	/// A 32-bit signed integer that is the hash code for this instance.
	/// </returns>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// Combines base State hash with Value hash by XOR; the trailing XOR with 0 changes
		// nothing. Equal State and Value always give equal hashes.
		return base.GetHashCode() ^ ObjectUtilities.ValueHashCode(this.Value) ^ 0;
	}

	/// <summary>
	/// Called to setup the <see cref="Value"/> property.
	/// </summary>
	/// <param name="value">The new value for the <see cref="Value"/> property.</param>
	[Browsable(false)] // Otherwise, a "Notify(Value)" line will appear in IntelliSense
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[ThrowsNothing]
	public void SetValue(object value)
	{
		// Uses the property, so ValidateValue can still throw here despite the ThrowsNothing
		// marker.
		Value = value;
	}

	/// <summary>
	/// Returns a displayable string associated with this object.
	/// </summary>
	/// <returns>The displayable string.</returns>
	[ThrowsNothing]
	public override string ToString()
	{
		// Null Value, or a Value whose ToString returns null, yields an empty string rather than
		// null.
		return Value?.ToString() ?? String.Empty;
	}
	#endregion

	#region Protected and Private Custom Comparison Methods
	/// <summary>
	/// Determines whether the specified object has the same value as the current object.
	/// </summary>
	/// <param name="other">The object for the comparison.</param>
	/// <returns>
	/// 	<see langword="true"/> if the specified object has the same value as the current object;
	/// otherwise, <see langword="false"/>.
	/// </returns>
	/// <remarks>
	/// This method is called from type-specific inner workings within
	/// <see cref="Object.Equals(object)" />.
	/// </remarks>
	[Throws(typeof(ArgumentNullException))]
	protected bool Equals([NotNull] ValueArguments other)
	{
		// Base comparison covers State; Value is then compared by value, so both must match.
		Always.RequiresNotNull(other);
		return base.Equals(other)
		       && ObjectUtilities.ValueEquals(other.Value, Value);
	}
	#endregion

	#region Serialization and Deserialization
	/// <summary>
	/// When overridden in a derived class, populates a <see cref="SerializationInfo"/>
	/// object with the data required to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
	/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
	/// <exception cref="ArgumentNullException">
	/// 	<paramref name="info"/> is <see langword="null" />.
	/// </exception>
	/// <exception cref="SerializationException">
	/// 	An error occurs during serialization.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info);

		// Base data first so State is present before Value, matching the deserialization
		// constructor's order.
		base.GetObjectData(info, context);

		// Value uses the round-trip helper, unlike State; reading must use the matching
		// GetRoundtripObject.
		info.AddRoundtripValue("Value", Value);
	}

	/// <summary>
	/// When overridden in a derived class, reads state from an XML element.
	/// </summary>
	/// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="reader"/> is <see langword="null" />.</para>
	/// </exception>
	/// <exception cref="ArgumentException">
	/// 	The XML is not formatted correctly.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// 	The XmlReader cannot resolve the type of the element being deserialized.
	/// </exception>
	/// <exception cref="XmlException">
	/// 	Unable to resolve the XML data.
	/// </exception>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader);

		// Base reads its elements, including State, before Value is read, mirroring
		// WriteXmlElement.
		base.ReadXmlElement(reader);

		// Value
		Value = reader.PolymorphicDeserialize<object>("Value", XmlNs);
	}

	/// <summary>
	/// When overridden in a derived class, validates a value before being assigned to
	/// the <see cref="Value"/> property.
	/// </summary>
	/// <param name="value">The value to validate.</param>
	[Throws(typeof(ArgumentException))]
	protected virtual void ValidateValue([CanBeNull] object value)
	{
	}

	/// <summary>
	/// When overridden in a derived class, writes the state to an XML element.
	/// </summary>
	/// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="writer"/> is <see langword="null" />.</para>
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// 	The XmlReader cannot resolve the type of the element being serialized.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer);

		// State is written before Value; ReadXmlElement depends on that order.
		base.WriteXmlElement(writer);

		// Value
		writer.PolymorphicSerialize("Value", XmlNs, Value);
	}

	/// <summary>
	/// Returns the XML target namespace (normally used for serialization and deserialization).
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "BriviNex.BaseLib.OperationModel.ValueArguments.XmlNs")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "BriviNex.BaseLib.OperationModel.ValueArguments.XmlNs")]
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string XmlNs
	{
		[ThrowsNothing]
		get => ObjectUtilities.DataContractStaticNamespace(this);
	}
	#endregion
}
