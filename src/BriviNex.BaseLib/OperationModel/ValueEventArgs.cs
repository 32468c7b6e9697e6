using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel;

/// <summary>
/// Event arguments that holds an object value.
/// </summary>
/// <seealso cref="OperationEventArgs"/>
[Serializable]
[ComVisible(false)]
[Description("Event arguments that holds an object value.")]
[BriviNex.BaseLib.Annotations.Designable]
[DisplayName("Value Event Arguments")]
[Guid("05D16EA3-C6B6-43AE-99C1-18249C74C21D")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "MemberCanBeMadeStatic.Global")]
public class ValueEventArgs : OperationEventArgs
{
    /// <summary>
    /// Value of the object that is being provided by the event.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private object _value;


    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValueEventArgs() : this(value: null)
    {
        // empty
    }


    /// <summary>
    /// Copy constructor.
    /// </summary>
    public ValueEventArgs([NotNull] ValueEventArgs valueEventArgs) : base(valueEventArgs.PassThroughNonNull(nameof(valueEventArgs)))
    {
        // Validation runs before assignment, so an override that throws leaves the object unbuilt
        // rather than holding a rejected value.
        ValidateValue(valueEventArgs.Value);
        Value = valueEventArgs.Value;
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">Object value of the event.</param>
    public ValueEventArgs([CanBeNull] object value)
    {
        // ValidateValue is virtual and runs here before a derived constructor body, so overrides
        // must not depend on derived fields being initialised.
        ValidateValue(value);
        Value = value;
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="operationEventArgs">Event arguments to copy standard event information from.</param>
    public ValueEventArgs([NotNull] OperationEventArgs operationEventArgs) : base(operationEventArgs.PassThroughNonNull(nameof(operationEventArgs)))
    {
        // empty
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="operationEventArgs">Event arguments to copy standard event information from.</param>
    /// <param name="value">Object value of the event.</param>
    public ValueEventArgs([NotNull] OperationEventArgs operationEventArgs, [CanBeNull] object value)
        : base(operationEventArgs.PassThroughNonNull(nameof(operationEventArgs)))
    {
        // The validated value is assigned through the property setter, which validates it a second
        // time.
        ValidateValue(value);
        Value = value;
    }


    #region ISerializable

    /// <summary>
    /// Protected constructor for deserialization.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    [SuppressMessage("ReSharper", "MemberCanBeProtected.Global")]
    protected ValueEventArgs([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        // Assigned through the setter, so a subclass's ValidateValue also applies to deserialized
        // data.
        Value = info.GetValue("Value", typeof(object));
    }

    #endregion


    #endregion


    #region Comparison

    /// <summary>
    /// Determines whether the two specified instances are considered equal.
    /// </summary>
    /// <param name="left">First instance to compare.</param>
    /// <param name="right">Other instance to compare.</param>
    /// <returns>
    /// Returns <c>true</c> if both instances are considered equal.
    /// Returns <c>false</c> otherwise, including when either or both of the instances are null.
    /// </returns>
    public static bool operator ==(
        [CanBeNull] ValueEventArgs left, [CanBeNull] ValueEventArgs right)
    {
        // Delegates to the static object.Equals, which handles nulls and reference identity before
        // calling the virtual Equals override.
        return Equals(left, right);
    }


    /// <summary>
    /// Determines whether the two specified instances are different.
    /// </summary>
    /// <param name="left">First instance to compare.</param>
    /// <param name="right">Other instance to compare.</param>
    /// <returns>
    /// Returns <c>true</c> if the two instances are considered to be different.
    /// Returns <c>false</c> otherwise.
    /// </returns>
    public static bool operator !=(
        [CanBeNull] ValueEventArgs left, [CanBeNull] ValueEventArgs right)
    {
        return !Equals(left, right);
    }

    #endregion


    /// <summary>
    /// Gets or sets the value of the event arguments.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("Gets or sets the value of the event arguments.")]
    [DisplayName("Value")]
    [PropertyBehavior(true)]
    public object? Value
    {
        get => _value!;
        set
        {
            // Every assignment path, including construction and deserialization, passes through
            // this check, which is what lets subclasses enforce their rule on all values.
            ValidateValue(value);
            _value = value!;
        }
    }


    #region Object overrides

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">Object to compare to.</param>
    /// <returns>
    /// Returns <c>true</c> if the passed object is semantically equal to this instance;
    /// returns <c>false</c> otherwise.
    /// </returns>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact same runtime type, so a subclass instance never equals a base
        // instance even with identical value and base state.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((ValueEventArgs)obj);
    }


    ///<exclude/>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            // 397 is an odd prime multiplier that spreads the base hash before combining;
            // unchecked lets the multiplication wrap instead of throwing on overflow.
            return (base.GetHashCode() * 397) ^ (Value is null ? 0 : Value.GetHashCode());
        }
    }

    #endregion


    #region Miscellaneous

    /// <summary>
    /// Returns a new object that is a deep copy of this instance.
    /// </summary>
    public override object Clone()
    {
        // The copy gets the same Value reference, so the value object itself is shared, not
        // duplicated.
        return DeepClone();
    }

    #endregion


    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // The key must match the name read in the deserialization constructor.
        info.AddValue("Value", Value);
    }

    #endregion


    /// <summary>
    /// Determines whether passed object is equal to this instance.
    /// </summary>
    /// <param name="other">Other object to compare to.</param>
    /// <returns>
    /// Returns <c>true</c> if the other instance is semantically equal to this instance;
    /// returns <c>false</c> otherwise.
    /// </returns>
    protected bool Equals([NotNull] ValueEventArgs other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Value comparison uses object.Equals, so two null values count as equal.
        return base.Equals(other) && Equals(Value, other.Value);
    }


    /// <summary>
    /// Validates the passed value before it is assigned to the <see cref="Value"/> property.
    /// </summary>
    /// <param name="value">A value to validate.</param>
    /// <remarks>
    /// This method does nothing in <see cref="ValueEventArgs"/>.
    /// Override it in descendant classes to provide additional validation.
    /// </remarks>
    /// <exception cref="Exception2">Invalid value argument.</exception>
    protected virtual void ValidateValue([CanBeNull] object value)
    {
        // No validation in the base class
    }


    /// <summary>
    /// Returns a new instance that is a deep copy of this instance.
    /// </summary>
    [NotNull]
    private ValueEventArgs DeepClone()
    {
        // Always builds a ValueEventArgs, even when called on a subclass, so the clone loses the
        // subclass type and any extra state.
        return new ValueEventArgs(this);
    }
}
