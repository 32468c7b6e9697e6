using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.ComplexEventProcessing;

/// <summary>
/// UA attribute data payload.
/// </summary>
/// <typeparam name="TValue">The type of <see cref="Value"/> property values.</typeparam>
[GeneratedTestCategory("OpcUA")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[ComVisible(false)]
[DisplayName("OPC-UA Attribute Data Payload")]
public class UAAttributeDataPayload<TValue> : Object2
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UAAttributeDataPayload()
        : this(0, default, default, default)
    {
    }

    /// <summary>
    /// Constructor from an existing object.
    /// </summary>
    /// <param name="attributeData">Attribute data.</param>
    public UAAttributeDataPayload([NotNull] Generic.UAAttributeData<TValue> attributeData)
        : this(
            Always.PassThroughNonNull(attributeData, "attributeData").StatusCode.InternalValue,
            Always.PassThroughNonNull(attributeData, "attributeData").ServerTimestamp,
            Always.PassThroughNonNull(attributeData, "attributeData").SourceTimestamp,
            Always.PassThroughNonNull(attributeData, "attributeData").TypedValue
        )
    {
    }

    /// <summary>
    /// Constructor from all values.
    /// </summary>
    public UAAttributeDataPayload(long status, DateTime serverTimestamp, DateTime sourceTimestamp, [CanBeNull] TValue value)
    {
        // Parameters come in server-then-source order, while ToString prints the source timestamp
        // first. The default constructor passes status 0 and DateTime.MinValue for both
        // timestamps.
        this.Status = status;
        this.ServerTimestamp = serverTimestamp;
        this.SourceTimestamp = sourceTimestamp;
        this.Value = value;
    }

    #region Equality operators

    /// <summary>
    /// Determines whether specified objects are equal.
    /// </summary>
    /// <param name="left">Object on the left side of an operator.</param>
    /// <param name="right">Object on the right side of an operator.</param>
    public static bool operator ==([CanBeNull] UAAttributeDataPayload<TValue> left, [CanBeNull] UAAttributeDataPayload<TValue> right)
    {
        // The static object.Equals handles null and same-reference cases before calling the
        // virtual Equals, so either operand may be null.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether specified objects are different.
    /// </summary>
    /// <param name="left">Object on the left side of an operator.</param>
    /// <param name="right">Object on the right side of an operator.</param>
    public static bool operator !=([CanBeNull] UAAttributeDataPayload<TValue> left, [CanBeNull] UAAttributeDataPayload<TValue> right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Conversion operators

    /// <summary>
    /// Implicit conversion from <see cref="BriviNex.EasyOpc.UA.Generic.UAAttributeData{TValue}"/>
    /// to <see cref="UAAttributeDataPayload{TValue}"/>.
    /// </summary>
    /// <remarks>
    /// Note that this is a conversion between distinct types in two separate assemblies. See remarks to the
    /// <see cref="BriviNex.EasyOpc.UA.Generic.UAAttributeData"/> class for more about this.
    /// </remarks>
    [return: NotNullIfNotNull(nameof(attributeData))]
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static implicit operator UAAttributeDataPayload<TValue>? ([CanBeNull] Generic.UAAttributeData<TValue>? attributeData)
    {
        // Null converts to null; anything else becomes a new, independent payload object.
        return FromUAAttributeData(attributeData);
    }

    /// <summary>
    /// Returns an object converted from another object.
    /// </summary>
    /// <param name="attributeData">The object to convert. Can be <c>null</c>.</param>
    [return: NotNullIfNotNull(nameof(attributeData))]
    [SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "A overload cannot be static.")]
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static UAAttributeDataPayload<TValue>? FromUAAttributeData([CanBeNull] Generic.UAAttributeData<TValue>? attributeData)
    {
        // Null input yields null rather than throwing, as the ContractAnnotation states.
        if (attributeData is not null)
            return new UAAttributeDataPayload<TValue>(attributeData);
        return null;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets the server timestamp associated with the value.
    /// </summary>
    [DisplayName("Server Timestamp")]
    [Description("The server timestamp associated with the value.")]
    public DateTime ServerTimestamp { get; set; }

    /// <summary>
    /// Gets or sets the source timestamp associated with the value.
    /// </summary>
    [DisplayName("Source Timestamp")]
    [Description("The source timestamp associated with the value.")]
    public DateTime SourceTimestamp { get; set; }

    /// <summary>
    /// Gets or sets the status code associated with the value.
    /// </summary>
    [DisplayName("Status")]
    [Description("The status code associated with the value.")]
    [DefaultValue(0L)]
    public long Status { get; set; }

    /// <summary>
    /// Gets or sets the value of attribute data.
    /// </summary>
    [DisplayName("Value")]
    [Description("The value of attribute data.")]
    [CanBeNull]
    public TValue? Value { get; set; }

    #endregion

    #region System.Object

    /// <summary>
    /// Returns a value indicating whether the current object is equal to another object.
    /// </summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>
    /// Value indicating whether the current object is equal to another object.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact runtime type match is required, so a payload of a derived class never equals a
        // base payload with the same values.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((UAAttributeDataPayload<TValue>) obj);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // Value is left out of the hash, so payloads differing only in Value collide. Equal
        // payloads still always hash alike.
        return HashCode.Combine(
            base.GetHashCode(),
            this.ServerTimestamp,
            this.SourceTimestamp,
            this.Status
        );
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        // Formatted with the current culture. For example, a Value of 12.5 with status 0 gives
        // "12.5 @<source> @@<server>; 0", where '@' marks the source timestamp and '@@' the server
        // timestamp.
        return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} @{1} @@{2}; {3}", this.Value, this.SourceTimestamp, this.ServerTimestamp, this.Status);
    }

    #endregion

    /// <summary>
    /// Returns a value indicating whether the current object is equal to another object.
    /// </summary>
    /// <param name="other">Another object to compare to.</param>
    /// <returns>
    /// Value indicating whether the current object is equal to another object.
    /// </returns>
    protected bool Equals([NotNull] UAAttributeDataPayload<TValue> other)
    {
        // Only reached from Equals(object) with a non-null argument of the same type; direct
        // callers must not pass null.
        Always.RequiresNotNull(other, nameof(other));

        // Value is compared through EqualityComparer<TValue?>.Default, so two null values are
        // equal and value types use their own equality.
        return
            base.Equals(other) &&
            this.ServerTimestamp.Equals(other.ServerTimestamp) &&
            this.SourceTimestamp.Equals(other.SourceTimestamp) &&
            this.Status == other.Status &&
            EqualityComparer<TValue?>.Default.Equals(this.Value, other.Value)
        ;
    }

    #region Reset/ShouldSerialize methods

    /// <summary>
    /// Reset/ShouldSerialize pairs are found by name through System.ComponentModel reflection, so
    /// renaming a property requires renaming its pair. Status uses DefaultValue(0L) instead.
    /// </summary>
    private void ResetServerTimestamp()
    {
        this.ServerTimestamp = default;
    }

    private bool ShouldSerializeServerTimestamp()
    {
        // A timestamp equal to DateTime.MinValue counts as unset and is not serialized.
        return this.ServerTimestamp != default;
    }

    private void ResetSourceTimestamp()
    {
        this.SourceTimestamp = default;
    }

    private bool ShouldSerializeSourceTimestamp()
    {
        return this.SourceTimestamp != default;
    }

    private void ResetValue()
    {
        this.Value = default;
    }

    private bool ShouldSerializeValue()
    {
        // Compares through object.Equals, so value types are boxed. A null reference-type Value
        // counts as default and is not serialized.
        return !Equals(this.Value, default(TValue));
    }

    #endregion

}
