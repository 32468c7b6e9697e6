using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
// ReSharper disable LocalizableElement
// ReSharper disable InconsistentNaming

namespace BriviNex.BaseLib.OperationModel.Generic;

/// <summary>
/// Holds result of an operation in form of a value of given type.
/// </summary>
/// <typeparam name="T">
/// Type of the successful result of the operation.
/// </typeparam>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Holds result of an operation in form of a value of given type.")]
[DisplayName("Value Result")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ValueResult<T> : ValueResult
{
    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="ValueResult{T}" /> class, specifying nothing
    /// else except the type of the value.
    /// </summary>
    [ThrowsNothing]
    public ValueResult()
        : this(null, default(T)) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueResult{T}" /> class, specifying
    /// the state and the value.
    /// </summary>
    /// <param name="state">
    /// The state to be passed to the execution, and which is returned in the result.
    /// </param>
    /// <param name="value">
    /// The value to place to the <see cref="Value" /> property.
    /// </param>
    [Throws(typeof(ArgumentException))]
    public ValueResult([CanBeNull] Object state, [CanBeNull] T value)
        : base(state, value)
    {
        // CheckValue is called from the base constructor.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueResult{T}" /> class, specifying the
    /// state and the exception.
    /// </summary>
    /// <param name="state">
    /// The state to be passed to the execution, and which is returned in the result.
    /// </param>
    /// <param name="exception">
    /// The exception to assign to the <see cref="Exception" /> property.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public ValueResult([CanBeNull] Object state, [NotNull] Exception exception)
        : base(state, exception.PassThroughNonNull(nameof(exception)), default(T))
    {
        // CheckValue is called from the base constructor.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueResult{T}" /> class, specifying the state,
    /// the exception and the value.
    /// </summary>
    /// <param name="state">
    /// The state to be passed to the execution, and which is returned in the result.
    /// </param>
    /// <param name="exception">
    /// The exception to assign to the <see cref="Exception" /> property.
    /// </param>
    /// <param name="value">
    /// The value to place to the <see cref="Value" /> property.
    /// </param>
    [Throws(typeof(ArgumentException))]
    public ValueResult([CanBeNull] Object state, [CanBeNull] Exception exception, [CanBeNull] Object value)
        : base(state, exception, value)
    {
        // CheckValue is called from the base constructor.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueResult{T}" /> class, copying non-generic
    /// data from an instance of the base class.
    /// </summary>
    /// <param name="valueResult">
    /// The value result from which to copy non-generic data from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult" /> is a <see langword="null" /> reference
    /// (<see langword="Nothing" /> in Visual Basic).
    /// </exception>
    /// <exception cref="ArgumentException">
    /// The non-generic <paramref name="valueResult" /> cannot be cast to generic value result for
    /// reasons described in exception description.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    public ValueResult([NotNull] ValueResult valueResult)
        : base(valueResult.PassThroughNonNull(nameof(valueResult)).State,
            valueResult.PassThroughNonNull(nameof(valueResult)).Exception,
            ObjectUtilities.WeakClone(valueResult.PassThroughNonNull(nameof(valueResult)).Value)) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueResult{T}" /> class, with serialized data.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> structure that contains the source and destination of the
    /// serialized stream associated with the <see cref="SerializationInfo" />.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in
    /// Visual Basic).
    /// </exception>
    /// <exception cref="SerializationException">
    /// An error occurs with the serialization of the data.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected ValueResult([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context) { }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets a value that is a successful result of the operation.
    /// </summary>
    /// <value>
    /// Any value of the given type.
    /// </value>
    /// <remarks>
    /// <para><em>value</em> can be null only in case the generic type parameter is a reference type or nullable type.</para>
    /// </remarks>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Gets or sets a value that is a successful result of the operation.")]
    [DisplayName("Value")]
    [PropertyBehavior(true)]
    // ReSharper disable once MemberCanBePrivate.Global
    public T Value
    {
        // The getter reads the object stored by the base class and never throws; a null maps to
        // default(T).
        [PureAttribute]
        [ThrowsNothing]
        get
        {
            // A null stored value reads back as default(T), so an int result with no value reads
            // as 0.
            object value = base.Value;
            // ReSharper disable once MergeConditionalExpression
            return (value == null) ? default : (T)value;
        }
        // Assignment is validated by the base setter, which calls ValidateValue, and a type
        // mismatch raises ArgumentException.
        [Throws(typeof(ArgumentException))]
        set => base.Value = value;
    }
    #endregion

    #region SelectValue
    /// <summary>
    /// Selects the value from a non-failed result, and returns it, or returns just the exception
    /// if it failed.
    /// </summary>
    /// <typeparam name="TOutput">
    /// The return type.
    /// </typeparam>
    /// <param name="valueSelector">
    /// A function to select an output value from the input.
    /// </param>
    /// <returns>
    /// The result of the <paramref name="valueSelector" />, or failed value result.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueSelector" /> is a <see langword="null" />.
    /// </exception>
    /// <remarks>
    /// The method uses monadic Select (LINQ) to transform the value to output type using given selector, and act as no-op on unsuccessful results.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public ValueResult<TOutput> SelectValue<TOutput>([NotNull] Func<T, TOutput> valueSelector)
    {
        // The selector is checked even for a failed result, so a null selector always throws,
        // whatever the outcome.
        valueSelector.RequiresNotNull(nameof(valueSelector));
        // On failure only the exception moves on and the selector is never called; on success the
        // new result comes from Success, so the State is not taken over.
        return Succeeded ? Success(valueSelector.Invoke(Value)) : Failure<TOutput>(Exception);
    }
    #endregion

    #region Clonability
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // The copy constructor clones the value weakly and reuses the State and Exception
        // references.
        return DeepClone();
    }
    #endregion

    #region Serialization
    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the object.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> structure that contains the source and destination of the
    /// serialized stream associated with the <see cref="ValueResult" />.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in
    /// Visual Basic).
    /// </exception>
    /// <exception cref="SerializationException">
    /// An error occurs with the serialization of the data.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Null is rejected before the base class writes the shared fields.
        info.RequiresNotNull(nameof(info));
        base.GetObjectData(info, context);
    }
    #endregion

    #region Overridable implementation
    /// <summary>
    /// Checks whether the given value is compatible with the current class.
    /// </summary>
    /// <param name="value">
    /// Value to check.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Incompatible class.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    protected override void ValidateValue(object? value)
    {
        // Base validation runs first; this adds the check that the value is assignable to T.
        base.ValidateValue(value);
        // Null passes regardless of whether T is a value type, and instances of types derived from
        // T are accepted.
        if ((value != null) && !(value is T))
            throw new ArgumentException(Resource1.ValueResult_CheckValue_IncompatibleType, nameof(value))
                .SetErrorId("BriviNex.{09343D8D}");
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Returns a new object that is a deep copy of this instance.
    /// </summary>
    /// <returns>
    /// Returns a new object that is a deep copy of this instance.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    private ValueResult<T> DeepClone() => new(this);

    /// <summary>
    /// Supports resetting the <see cref="Value" /> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetValue()
    {
        Value = default;
    }

    /// <summary>
    /// Determines whether the <see cref="Value" /> property indicates a default value and should not be
    /// serialized.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if the <see cref="Value" /> property needs to be serialized;
    /// otherwise <see langword="false" />.
    /// </returns>
    [SuppressMessage("ReSharper", "StaticMemberInGenericType")]
    [ThrowsNothing]
    private bool ShouldSerializeValue() => (Value is null) ? (default(T) is not null) : !Value.Equals(default(T));
    #endregion
}
