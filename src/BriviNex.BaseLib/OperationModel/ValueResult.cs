using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.OperationModel;

/// <summary>
/// Holds result of an operation in form of a generic <c>Object</c> value.
/// </summary>
/// <remarks>
/// The static methods (<see cref="Success{T}"/>, <see cref="Failure{T}"/>, <see cref="FromFailed{T}"/>,
/// <see cref="PerformOperation{T}"/> and others) create the typed results of <see cref="ValueResult{T}"/>.
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("B7F6D964-ABA2-4E36-9D96-0E3096F615D7")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ValueResult))]
[Description("Holds result of an operation in form of a generic Object value.")]
[DisplayName("Value Result")]
[Instances("BriviNex.BaseLibFactory.OperationModel.ValueResultInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[MembersFrom(typeof(_OperationResult))]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ValueResult : OperationResult, _ValueResult
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class, with no state and no value.
	/// </summary>
	[ThrowsNothing]
	public ValueResult()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class for a successful operation.
	/// </summary>
	/// <param name="state">The state associated with the operation, if any.</param>
	/// <param name="value">The value result of the operation.</param>
	[Throws(typeof(ArgumentException))]
	public ValueResult([CanBeNull] object state, [CanBeNull] object value)
		: base(state)
	{
		// Through the setter, so that ValidateValue of a derived class checks it as well.
		Value = value;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class for a failed operation.
	/// </summary>
	/// <param name="state">The state associated with the operation, if any.</param>
	/// <param name="exception">The exception that caused the failure of the operation.</param>
	[Throws(typeof(ArgumentNullException))]
	public ValueResult([CanBeNull] object state, [NotNull] Exception exception)
		: base(state, Always.PassThroughNonNull(exception, nameof(exception)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class with either a value, or an exception,
	/// or both.
	/// </summary>
	/// <param name="state">The state associated with the operation, if any.</param>
	/// <param name="exception">The exception that caused the failure of the operation, or <c>null</c>.</param>
	/// <param name="value">The value result of the operation.</param>
	[Throws(typeof(ArgumentException))]
	public ValueResult([CanBeNull] object state, [CanBeNull] Exception exception, [CanBeNull] object value)
		: base(state, exception)
	{
		Value = value;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class, copying the common data (state,
	/// exception and diagnostics) from an operation result. The value is <c>null</c>.
	/// </summary>
	/// <param name="operationResult">The operation result to copy the data from.</param>
	[Throws(typeof(ArgumentNullException))]
	public ValueResult([NotNull] OperationResult operationResult)
		: base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class, copying the common data (state,
	/// exception and diagnostics) from an operation result, and with the given value.
	/// </summary>
	/// <param name="operationResult">The operation result to copy the data from.</param>
	/// <param name="value">The value result of the operation.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	public ValueResult([NotNull] OperationResult operationResult, [CanBeNull] object value)
		: base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
	{
		Value = value;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class that is a copy of another instance.
	/// </summary>
	/// <param name="valueResult">The value result to copy.</param>
	[Throws(typeof(ArgumentNullException))]
	public ValueResult([NotNull] ValueResult valueResult)
		: this(Always.PassThroughNonNull(valueResult, nameof(valueResult)),
			ObjectUtilities.WeakClone(valueResult.Value))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ValueResult"/> class with serialized data.
	/// </summary>
	/// <param name="info">The object that holds the serialized object data.</param>
	/// <param name="context">The source of the serialized stream.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	protected ValueResult([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// Same key and round-trip helper as in GetObjectData.
		Value = info.GetRoundtripObject(nameof(Value));
	}

	#endregion

	#region Static

	/// <summary>
	/// Determines whether two value results are equal.
	/// </summary>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] ValueResult first, [CanBeNull] ValueResult second)
	{
		if (ReferenceEquals(first, second))
			return true;
		if (first is null || second is null)
			return false;
		return first.Equals(second);
	}

	/// <summary>
	/// Determines whether two value results are not equal.
	/// </summary>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] ValueResult first, [CanBeNull] ValueResult second) => !(first == second);

	/// <summary>
	/// Creates a successful result with the given value.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <param name="value">The value result of the operation.</param>
	[NotNull]
	[ThrowsNothing]
	public static ValueResult<T> Success<T>([CanBeNull] T value) => new(null, value);

	/// <summary>
	/// Creates a failed result with the given exception.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <param name="exception">The exception that caused the failure of the operation.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ValueResult<T> Failure<T>([NotNull] Exception exception) =>
		new(null, Always.PassThroughNonNull(exception, nameof(exception)));

	/// <summary>
	/// Creates a failed (untyped) value result with the given exception.
	/// </summary>
	/// <param name="exception">The exception that caused the failure of the operation.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public new static ValueResult Failure([NotNull] Exception exception) =>
		new((object)null, Always.PassThroughNonNull(exception, nameof(exception)));

	/// <summary>
	/// Creates a typed result that carries the failure (state, exception and diagnostics) of another result.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <param name="failedResult">The failed result.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ValueResult<T> FromFailed<T>([NotNull] OperationResult failedResult)
	{
		Always.RequiresNotNull(failedResult, nameof(failedResult));
		var result = new ValueResult<T>(failedResult.State, failedResult.Exception, null);
		foreach (Exception diagnostic in failedResult.Diagnostics)
			result.Diagnostics.Add(diagnostic);
		return result;
	}

	/// <summary>
	/// Creates an untyped value result that carries the failure (state, exception and diagnostics) of another
	/// result.
	/// </summary>
	/// <param name="failedResult">The failed result.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ValueResult FromFailed([NotNull] OperationResult failedResult) =>
		new(Always.PassThroughNonNull(failedResult, nameof(failedResult)));

	/// <summary>
	/// Creates a successful result whose value must be of precisely the type <typeparamref name="T"/>.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <param name="value">The value result of the operation.</param>
	[NotNull]
	[Throws(typeof(ArgumentException))]
	public static ClosedValueResult<T> ClosedSuccess<T>([CanBeNull] T value) => new(null, value);

	/// <summary>
	/// Creates a failed result of the closed type <typeparamref name="T"/>.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <param name="exception">The exception that caused the failure of the operation.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ClosedValueResult<T> ClosedFailure<T>([NotNull] Exception exception) =>
		new(null, Always.PassThroughNonNull(exception, nameof(exception)));

	/// <summary>
	/// Combines two results: when both have succeeded, the combining function makes the value of the result;
	/// otherwise, the result carries the failure of the first failed one.
	/// </summary>
	/// <typeparam name="T1">The type of the first value.</typeparam>
	/// <typeparam name="T2">The type of the second value.</typeparam>
	/// <typeparam name="TResult">The type of the combined value.</typeparam>
	/// <param name="result1">The first result.</param>
	/// <param name="result2">The second result.</param>
	/// <param name="combiner">The function that combines the two values.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ValueResult<TResult> Combine<T1, T2, TResult>([NotNull] ValueResult<T1> result1,
		[NotNull] ValueResult<T2> result2, [NotNull] Func<T1, T2, TResult> combiner)
	{
		Always.RequiresNotNull(result1, nameof(result1));
		Always.RequiresNotNull(result2, nameof(result2));
		Always.RequiresNotNull(combiner, nameof(combiner));

		if (!result1.Succeeded)
			return FromFailed<TResult>(result1);
		if (!result2.Succeeded)
			return FromFailed<TResult>(result2);
		return Success(combiner(result1.Value, result2.Value));
	}

	/// <summary>
	/// Combines a typed result and an untyped result into one: the combined value when both have succeeded, or the
	/// failure of the first one that has failed.
	/// </summary>
	/// <typeparam name="T1">The type of the first value.</typeparam>
	/// <typeparam name="TResult">The type of the combined value.</typeparam>
	/// <param name="result1">The first result.</param>
	/// <param name="result2">The second result.</param>
	/// <param name="combiner">The function that combines the two values.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ValueResult<TResult> Combine<T1, TResult>([NotNull] ValueResult<T1> result1,
		[NotNull] ValueResult result2, [NotNull] Func<T1, object, TResult> combiner)
	{
		Always.RequiresNotNull(result1, nameof(result1));
		Always.RequiresNotNull(result2, nameof(result2));
		Always.RequiresNotNull(combiner, nameof(combiner));

		if (!result1.Succeeded)
			return FromFailed<TResult>(result1);
		if (!result2.Succeeded)
			return FromFailed<TResult>(result2);
		return Success(combiner(result1.Value, result2.Value));
	}

	/// <summary>
	/// Performs an operation that returns a value, and makes a result from its outcome.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <param name="function">The function that performs the operation.</param>
	/// <returns>
	/// A successful result with the value returned by <paramref name="function"/>; or a failed result with a caught
	/// <see cref="OperationCanceledException"/>, or with the inner exception of a caught
	/// <see cref="OperationException"/>. Other exceptions are not caught.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ValueResult<T> PerformOperation<T>([NotNull] Func<T> function)
	{
		Always.RequiresNotNull(function, nameof(function));

		T value = default;
		// The same exceptions are caught as by OperationException.PerformOperation.
		Exception exception = OperationException.PerformOperation(() => value = function());
		return (exception is null) ? Success(value) : Failure<T>(exception);
	}

	/// <summary>
	/// Performs an operation that returns a value, and makes a result from its outcome, catching exceptions of the
	/// given type.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <typeparam name="TException">The type of exceptions that become a failed result.</typeparam>
	/// <param name="function">The function that performs the operation.</param>
	/// <returns>
	/// A successful result with the value returned by <paramref name="function"/>, or a failed result with the caught
	/// exception, or with the inner exception of a caught <see cref="OperationException"/>. Exceptions of other types
	/// are not caught.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ValueResult<T> PerformOperation<T, TException>([NotNull] Func<T> function)
		where TException : Exception
	{
		Always.RequiresNotNull(function, nameof(function));

		try
		{
			return Success(function());
		}
		catch (TException exception)
		{
			// As in PerformOperation<T>, an OperationException gives its inner exception.
			return Failure<T>(exception is OperationException operationException ? operationException.InnerException : exception);
		}
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets or sets a generic Object value that is a successful result of the operation.
	/// </summary>
	[DataMember]
	[DefaultValue(null)]
	[Description("Gets a generic Object value that is a successful result of the operation.")]
	[DisplayName("Value")]
	[PropertyBehavior(true)]
	[CanBeNull]
	public object Value
	{
		// Reading never validates; only assignments go through ValidateValue.
		[ThrowsNothing]
		get => _value;
		[Throws(typeof(ArgumentException))]
		set
		{
			// Validated before the store, so a rejected value leaves the previous one in place.
			ValidateValue(value);
			_value = value;
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Occurs when <see cref="Value"/> has been assigned.
	/// </summary>
	[field: NonSerialized]
	public event EventHandler ValueChanged;

	/// <summary>
	/// Gets the value if the operation has succeeded, and <c>null</c> if it has failed (whatever is in
	/// <see cref="Value"/>).
	/// </summary>
	[Browsable(false)]
	[Description("Gets a regularized Object value that is a successful result of the operation.")]
	[CanBeNull]
	public object RegularizedValue
	{
		[ThrowsNothing]
		get => Succeeded ? Value : null;
	}

	/// <summary>
	/// Returns the type of the <see cref="Value"/>, or <c>null</c> if there is no value.
	/// </summary>
	[DefaultValue(null)]
	[Description("Returns the type of the Value, or null if there is no value.")]
	[DisplayName("Value Type")]
	[CanBeNull]
	public Type ValueType
	{
		[ThrowsNothing]
		get => Value?.GetType();
	}

	#endregion

	#region Methods

	/// <inheritdoc />
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// The runtime types must match exactly, which keeps the equality symmetric.
		if ((obj == null) || (GetType() != obj.GetType()))
			return false;
		return Equals((ValueResult)obj);
	}

	/// <inheritdoc />
	[ThrowsNothing]
	public override int GetHashCode() => base.GetHashCode() ^ ObjectUtilities.ValueHashCode(Value);

	/// <inheritdoc />
	[ThrowsNothing]
	public override object Clone() => new ValueResult(this);

	/// <summary>
	/// Sets a generic Object value that is a successful result of the operation.
	/// </summary>
	/// <param name="value">The value.</param>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[Throws(typeof(ArgumentException))]
	public void SetValue([CanBeNull] object value)
	{
		Value = value;
	}

	/// <inheritdoc />
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		// The key must match the one read in the deserialization constructor.
		info.AddRoundtripValue(nameof(Value), Value);
	}

	#endregion

	#region Protected

	/// <inheritdoc />
	protected override OperationResultFormatter Formatter => StaticValueResultFormatter;

	/// <summary>
	/// Determines whether the other value result has the same data as this one.
	/// </summary>
	/// <param name="other">The value result to compare with.</param>
	[Throws(typeof(ArgumentNullException))]
	protected bool Equals([NotNull] ValueResult other)
	{
		Always.RequiresNotNull(other, nameof(other));
		if (!base.Equals(other))
			return false;
		if (!ObjectUtilities.ValueEquals(other.Value, Value))
			return false.AnnotateWithMemberName(EqualsAnnotationList, nameof(Value));
		return true;
	}

	/// <summary>
	/// When overridden in a derived class, validates a value before it is assigned to the <see cref="Value"/>
	/// property. This implementation accepts any value.
	/// </summary>
	/// <param name="value">The value to validate.</param>
	/// <exception cref="ArgumentException">The value is not acceptable.</exception>
	[Throws(typeof(ArgumentException))]
	protected virtual void ValidateValue([CanBeNull] object? value)
	{
	}

	/// <summary>
	/// Deserializes the value from an XML element. This implementation reads it polymorphically, i.e. together
	/// with its type.
	/// </summary>
	/// <param name="reader">The XML reader to use for the deserialization.</param>
	/// <param name="elementName">Element name for the value.</param>
	/// <param name="defaultNamespace">Default namespace of the element.</param>
	/// <returns>The deserialized value.</returns>
	[CanBeNull]
	protected virtual object? DeserializeValue([NotNull] XmlReader reader, [NotNull] string elementName,
		[NotNull] string defaultNamespace)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		return reader.PolymorphicDeserialize<object>(elementName, defaultNamespace);
	}

	/// <summary>
	/// Serializes the value to an XML element. This implementation writes it polymorphically, i.e. together with
	/// its type.
	/// </summary>
	/// <param name="writer">The XML writer to use for the serialization.</param>
	/// <param name="elementName">Element name for the value.</param>
	/// <param name="defaultNamespace">Default namespace of the element.</param>
	/// <param name="value">The value to serialize.</param>
	protected virtual void SerializeValue([NotNull] XmlWriter writer, [NotNull] string elementName,
		[NotNull] string defaultNamespace, [CanBeNull] object value)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		writer.PolymorphicSerialize(elementName, defaultNamespace, value);
	}

	/// <inheritdoc />
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		// The base elements come first, in the order WriteXmlElement writes them.
		base.ReadXmlElement(reader);
		Value = DeserializeValue(reader, nameof(Value), XmlNs);
	}

	/// <inheritdoc />
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		SerializeValue(writer, nameof(Value), XmlNs, Value);
	}

	#endregion

	#region Private

	[NotNull]
	private static readonly ValueResultFormatter StaticValueResultFormatter = new();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private object _value;

	/// <summary>
	/// The XML namespace of the value result data, the same for all derived types.
	/// </summary>
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<ValueResult>(this);

	#endregion

	#region _ValueResult

	string _ValueResult.DisplayString => ToString();

	Type _ValueResult.GetType() => GetType();

	#endregion
}
