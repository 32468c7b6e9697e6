using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel.Generic.Internal;

/// <summary>
/// Event arguments that holds a typed value.
/// </summary>
/// <typeparam name="T">
/// Type of the value.
/// </typeparam>
[Serializable]
[ComVisible(false)]
[Description("Event arguments that holds a typed value.")]
[DisplayName("Value Event Arguments")]
public class ValueEventArgs<T> : OperationModel.ValueEventArgs
{

    #region Construction
    /// <overloads>
    /// Initializes a new instance of the <see cref="ValueEventArgs{T}" /> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="ValueEventArgs{T}" /> class, specifying nothing else
    /// except the type of the value.
    /// </summary>
    public ValueEventArgs()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueEventArgs{T}" /> class, specifying
    /// the value.
    /// </summary>
    /// <param name="value">
    /// The value to place to the <see cref="Value" /> property.
    /// </param>
    public ValueEventArgs([CanBeNull] T value) : base(value) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueEventArgs{T}" /> class that is a copy of another instance.
    /// </summary>
    /// <param name="valueEventArgs">The instance to copy.</param>
    public ValueEventArgs([NotNull] ValueEventArgs<T> valueEventArgs)
        : base((ValueEventArgs)valueEventArgs.PassThroughNonNull(nameof(valueEventArgs))) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueEventArgs{T}" /> class, copying data from an
    /// instance of the base class.
    /// </summary>
    /// <param name="operationArguments">
    /// The operation arguments to copy data from.
    /// </param>
    public ValueEventArgs([NotNull] OperationArguments operationArguments)
        : base() { operationArguments.RequiresNotNull(nameof(operationArguments)); }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueEventArgs{T}" /> class, with serialized data.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> object that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext" /> structure that contains the source and destination of the
    /// serialized stream associated with the <see cref="SerializationInfo" />.
    /// </param>
    protected ValueEventArgs([NotNull] SerializationInfo info, StreamingContext context) :
        base(info.PassThroughNonNull(nameof(info)), context)
    { }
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
        // The base stores the value as an object; null reads back as default(T).
        get
        {
            object value = base.Value;
            // ReSharper disable once MergeConditionalExpression
            return (value == null) ? default : (T)value;
        }
        // The base setter runs ValidateValue, so a value of the wrong type throws.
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
        // The copy goes through the OperationArguments constructor overload.
        return DeepClone();
    }
    #endregion

    #region Overridable implementation
    /// <summary>
    /// Checks whether the given value is compatible with the <see cref="ValueEventArgs{T}" /> class.
    /// </summary>
    /// <param name="value">
    /// Value to check.
    /// </param>
    protected override void ValidateValue(object value)
    {
        // Base checks run first; null is accepted whatever T is.
        base.ValidateValue(value);
        if ((value != null) && !(value is T))
        {
            // Unlike the other wrappers, no parameter name is given to this exception.
            throw new ArgumentException("The value is of incompatible type for this ValueEventArgs<> object. The data is not null and cannot be cast to the specified type.")
                .SetErrorId("BriviNex.{A7A945FF}");
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// The copy constructor sends the source object to the base copy constructor.
    /// </summary>
    [NotNull]
    private ValueEventArgs<T> DeepClone() => new(this);
    #endregion
}
