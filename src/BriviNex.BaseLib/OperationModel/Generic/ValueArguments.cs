using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
// ReSharper disable InconsistentNaming

namespace BriviNex.BaseLib.OperationModel.Generic;

/// <summary>
/// Holds arguments of an operation in form of a value of given type.
/// </summary>
/// <typeparam name="T">
/// Type of the successful arguments of the operation.
/// </typeparam>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Holds arguments of an operation in form of a value of given type.")]
[DisplayName("Value Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ValueArguments<T> : ValueArguments
{
    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="ValueArguments{T}" /> class.
    /// </summary>
    /// <remarks>
    /// The initial content of the <see cref="Value" /> is equal to the default value of
    /// <typeparamref name="T" />.
    /// </remarks>
    public ValueArguments() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueArguments{T}" /> class, specifying the value.
    /// </summary>
    /// <param name="value">
    /// The value to place to the <see cref="Value" /> property.
    /// </param>
    public ValueArguments([CanBeNull] T value)
        : this(null, value) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueArguments{T}" /> class, specifying
    /// the state and the value.
    /// </summary>
    /// <param name="state">
    /// The state to be passed to the execution, and which is returned in the result.
    /// </param>
    /// <param name="value">
    /// The value to place to the <see cref="Value" /> property.
    /// </param>
    public ValueArguments([CanBeNull] Object state, [CanBeNull] T value)
        : base(state, value)
    {
        // CheckValue is called from the base constructor.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueArguments{T}" /> class, copying data from
    /// an instance of the base class.
    /// </summary>
    /// <param name="operationArguments">
    /// The operation arguments to copy data from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="operationArguments" /> is a <see langword="null" /> reference
    /// (<see langword="Nothing" /> in Visual Basic).
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <see cref="OperationArguments.Value" /> property cannot be cast to type specified by
    /// <typeparamref name="T" /> generic parameter.
    /// </exception>
    public ValueArguments([NotNull] OperationArguments operationArguments)
        : base(operationArguments.PassThroughNonNull(nameof(operationArguments))) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueArguments{T}" /> class, with serialized data.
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
    protected ValueArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context) { }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets a value that is successful arguments of the operation.
    /// </summary>
    /// <value>
    /// Any value
    /// </value>
    /// <remarks>
    /// <para><em>value</em> can be null only in case the generic type parameter is a reference type or nullable type.</para>
    /// </remarks>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Gets or sets a value that is successful arguments of the operation.")]
    [DisplayName("Value")]
    [PropertyBehavior(true)]
    // ReSharper disable once MemberCanBePrivate.Global
    public T Value
    {
        // The base class stores the value as an object, so this getter converts it back to the
        // declared type on each read.
        get
        {
            // A null stored value maps to default(T), so for a value type T a missing value reads
            // as zero or its equivalent rather than throwing on the cast.
            object value = base.Value;
            // ReSharper disable once MergeConditionalExpression
            return (value == null) ? default : (T)value;
        }
        // Assignment goes through the base setter, which runs ValidateValue, so a mismatched type
        // is rejected there.
        set => base.Value = value;
    }
    #endregion

    #region Clonability
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Copying goes through the OperationArguments constructor, so the copy is checked against
        // T again.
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
    /// serialized stream associated with the <see cref="SerializationInfo" />.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in
    /// Visual Basic).
    /// </exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Null is rejected here, before the base class writes any data.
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
    protected override void ValidateValue(object value)
    {
        // Base checks run first, so their exceptions take precedence over the type check below.
        base.ValidateValue(value);
        // Null is always accepted here, whatever T is, and derived types of T pass the is test.
        if ((value != null) && !(value is T))
            throw new ArgumentException(Resource1.ValueArguments_CheckValue_IncompatibleType, nameof(value))
                .SetErrorId("BriviNex.{EC6AF163}");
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
    [SuppressMessage("ReSharper", "StaticMemberInGenericType")]
    private ValueArguments<T> DeepClone() => new(this);

    /// <summary>
    /// Supports resetting the <see cref="Value" /> property to its default value.
    /// </summary>
    private void ResetValue()
    {
        // For a reference type this stores null, and for a value type it stores a boxed default,
        // which still passes the type check.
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
    private bool ShouldSerializeValue() => (Value is null) ? (default(T) is not null) : !Value.Equals(default(T));
    #endregion
}
