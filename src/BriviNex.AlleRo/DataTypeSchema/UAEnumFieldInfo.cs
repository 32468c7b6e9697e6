#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;

#endregion

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
/// <summary>
/// Provides the concrete information for OPC UA enumeration data types.
/// </summary>
[Designable(true)]
[DisplayName("OPC UA Enum Field Info")]
[Description("Provides the concrete information for OPC UA enumeration data types.")]
[Serializable, ClassInterface(ClassInterfaceType.None), Guid("A85F99E4-454E-4E55-97D9-92D2344FD9EF"), ComVisible(true)]
[ComDefaultInterface(typeof(_UAEnumFieldInfo))]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UAEnumFieldInfo : Info, _UAEnumFieldInfo
{
/// <summary>
/// All three strings start empty rather than null so the parameterless instance already satisfies
/// the non-null property contracts.
/// </summary>
[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
private string _description = "";
[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
private string _displayName = "";
[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
private string _name = "";

#region Construction

/// <summary>
/// Initializes a new instance of the <c>UAEnumFieldInfo</c> class.
/// </summary>
public UAEnumFieldInfo()
{
}

/// <summary>
/// Initializes a new instance of the <c>UAEnumFieldInfo</c> class with specified values.
/// </summary>
/// <param name="name">Name.</param>
/// <param name="displayName">Display name.</param>
/// <param name="description">Description.</param>
/// <param name="value">Numeric value.</param>
public UAEnumFieldInfo([NotNull] string name, [NotNull] string displayName, [NotNull] string description, long value)
{
    // Each string is checked before any field is assigned, so a failure leaves no partly
    // initialized instance in use.
    Always.RequiresNotNull(name, "name");
    Always.RequiresNotNull(displayName, "displayName");
    Always.RequiresNotNull(description, "description");

    _description = description;
    _displayName = displayName;
    _name = name;
    // Value has no constraint; any long, including negative numbers, is accepted.
    Value = value;
}

/// <summary>
/// Initializes a new instance of the <c>UAEnumFieldInfo</c> class, copying its values
/// from another <c>UAEnumFieldInfo</c> instance.
/// </summary>
/// <param name="enumFieldInfo"><c>UAEnumFieldInfo</c> instance to copy from.</param>
public UAEnumFieldInfo([NotNull] UAEnumFieldInfo enumFieldInfo) : base(Always.PassThroughNonNull(enumFieldInfo, "enumFieldInfo"))
{
    // Copies the string references and the value; strings are immutable, so the copy shares no
    // mutable state for these members.
    _description = enumFieldInfo.Description!;
    _displayName = enumFieldInfo.DisplayName!;
    _name = enumFieldInfo.Name!;
    Value = enumFieldInfo.Value;
}

/// <summary>
/// Initializes a new instance of the <c>UAEnumFieldInfo</c> class from a <see cref="UAEnumField"/> object.
/// </summary>
/// <param name="enumField">The <c>UAEnumField</c> object.</param>
internal UAEnumFieldInfo([NotNull] UAEnumField enumField)
    : this(Check.PassThroughNonNull(enumField, "enumField").Name, Check.PassThroughNonNull(enumField, "enumField").DisplayName, Check.PassThroughNonNull(enumField, "enumField").Description, Check.PassThroughNonNull(enumField, "enumField").Value)
{
}

/// <summary>
/// Initializes a new instance of the <see cref="UAEnumFieldInfo"/> class.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Serialization context.</param>
private UAEnumFieldInfo([NotNull] SerializationInfo info, StreamingContext context)
    : base(Check.PassThroughNonNull(info, "info"), context)
{
    // Keys must match those written by GetObjectData; each string is required, so a missing key
    // throws rather than yielding null.
    _description = info.GetStringNotNull("Description");
    _displayName = info.GetStringNotNull("DisplayName");
    _name = info.GetStringNotNull("Name");
    // Read as a 64-bit integer, matching the long written on save.
    Value = info.GetInt64("Value");
}
#endregion

/// <summary>
/// Localized description of the enumeration value.
/// This field can contain an empty string if no description is available.
/// </summary>
[DisplayName("Description")]
[Description("A localized description of the enumeration value. This field can contain an empty string if no description is available.")]
[DefaultValue("")]
[InvalidValue(null, typeof(ArgumentNullException)), NotNull, PropertyBehavior(true)]
public string Description
{
    get => _description;
    // Null is rejected so equality, hashing and ToString can use the fields without checks.
    set => _description = Always.PassThroughNonNull(value, "value");
}

/// <summary>
/// Human-readable representation of the value of the enumeration.
/// </summary>
[DisplayName("Display Name")]
[Description("A human-readable representation of the value of the enumeration.")]
[DefaultValue("")]
[InvalidValue(null, typeof(ArgumentNullException)), NotNull, PropertyBehavior(true)]
public string DisplayName
{
    [NotNull] get => _displayName;
    set => _displayName = Always.PassThroughNonNull(value, "value");
}

/// <summary>
/// Name for the field that is unique within the enum type info.
/// </summary>
[DisplayName("Name")]
[Description("A name for the field that is unique within the enum type info.")]
[DefaultValue("")]
[InvalidValue(null, typeof(ArgumentNullException)), NotNull, PropertyBehavior(true)]
public string Name
{
    [NotNull] get => _name;
    set => _name = Always.PassThroughNonNull(value, "value");
}

/// <summary>
/// Numeric value of this field.
/// </summary>
[DisplayName("Value")]
[Description("The integer representation of an enumeration.")]
[DefaultValue(0)]
[PropertyBehavior(true)]
public long Value { get; set; }

/// <summary>
/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
/// </summary>
/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
/// <returns>
/// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
/// </returns>
public override bool Equals(object? obj)
{
    // Any subclass instance passes the type check below, but the class is sealed so only this type
    // can reach it.
    if (ReferenceEquals(this, obj))
        return true;
    if (!(obj is UAEnumFieldInfo otherObj))
        return false;
    return Equals(otherObj);
}

/// <summary>Serves as a hash function for a particular type.</summary>
/// <returns>A hash code for the current object.</returns>
public override int GetHashCode()
{
    // Description and DisplayName are left out of the hash although Equals compares them; equal
    // objects still hash equal, and instances differing only in those strings collide.
    unchecked
    {
        // Chains the base class hash first so base state participates in the same way base.Equals
        // does in Equals.
        var hashCode = base.GetHashCode();
        hashCode = (hashCode * 397) ^ _name.GetHashCode();
        hashCode = (hashCode * 397) ^ Value.GetHashCode();
        return hashCode;
    }
}

/// <summary>
/// Returns the string representation of this object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
    // Shows the field name only; the numeric value and display name do not appear.
    return Name;
}

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
/// <returns>A new object that is a copy of this instance.</returns>
public override object Clone()
{
    // Returns a fresh instance through the copy constructor, so changes to the clone never affect
    // this instance's properties.
    return DeepClone();
}

/// <summary>
/// Provide data needed for serialization of this object.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Serialization context.</param>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    // Base data is written first, then this class's keys; the serialization constructor reads them
    // with the same names.
    Always.RequiresNotNull(info, "info");

    base.GetObjectData(info, context);
    info.AddValue("Description", Description);
    info.AddValue("DisplayName", DisplayName);
    info.AddValue("Name", Name);
    info.AddValue("Value", Value);
}

/// <summary>
/// Gets the type of this COM object. Required to be public for interop purposes.
/// </summary>
/// <returns>The <see cref="Type"/> object for UAEnumFieldInfo.</returns>
Type _UAEnumFieldInfo.GetType() => base.GetType();

/// <summary>
/// String value (returned by <see cref="Object.ToString"/>) for use when automation clients need to show
/// the object as a text.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _UAEnumFieldInfo.DisplayString => ToString();

/// <summary>
/// Localized description of the enumeration value.
/// This field can contain an empty string if no description is available.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _UAEnumFieldInfo.Description
{
    // The coalesce never applies in practice because the property cannot hold null, but it
    // guarantees COM callers a string.
    get => Description ?? "";
    set => Description = value;
}

/// <summary>
/// Human-readable representation of the value of the enumeration.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _UAEnumFieldInfo.DisplayName
{
    get => DisplayName ?? "";
    set => DisplayName = value;
}

/// <summary>
/// Exposes the value as decimal because a 64-bit integer does not pass well through automation;
/// decimal holds every long exactly.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ValueLimits(long.MinValue, long.MaxValue)]
decimal _UAEnumFieldInfo.DecimalValue
{
    // Widening from long to decimal is exact for every value.
    get => Value;
    // ReSharper disable once PossibleInvalidCastException
    [Throws(typeof(ArgumentOutOfRangeException))]
    set
    {
        // Out-of-range input throws before the cast, since a decimal beyond long's range would
        // otherwise fail on conversion; fractional values within range are truncated toward zero
        // by the cast, so 2.9 becomes 2 and -2.9 becomes -2.
        Always.Requires<ArgumentOutOfRangeException>((value >= long.MinValue) && (value <= long.MaxValue), "value");
        Value = (long) value;
    }
}

/// <summary>
/// Name for the field that is unique within the enum type info.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _UAEnumFieldInfo.Name
{
    get => Name ?? "";
    set => Name = value;
}

/// <summary>
/// Reads its own definition from XML by an XML reader.
/// </summary>
protected override void ReadXmlElement(XmlReader reader)
{
    // XML serialization of this element is not supported.
    throw new NotSupportedException().SetErrorId("BriviNex.{4662C7EA}");
}

/// <summary>
/// Writes its own definition to XML by an XML writer.
/// </summary>
protected override void WriteXmlElement(XmlWriter writer)
{
    // XML serialization of this element is not supported.
    throw new NotSupportedException().SetErrorId("BriviNex.{984F182B}");
}

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
/// <returns>A new object that is a copy of this instance.</returns>
[NotNull, Description("Creates a new object that is a copy of the current instance.")]
private UAEnumFieldInfo DeepClone()
{
    // Relies on the copy constructor to copy every field; a new field must be added there too or
    // clones will lose it.
    return new UAEnumFieldInfo(this);
}

/// <summary>
/// Strings are compared ordinally and case-sensitively, so display names differing only by case
/// make two fields unequal.
/// </summary>
private bool Equals([NotNull] UAEnumFieldInfo other)
{
    return base.Equals(other)
           && (string.Equals(_description, other._description))
           && (string.Equals(_displayName, other._displayName))
           && (string.Equals(_name, other._name))
           && (Value == other.Value);
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

/// <summary>
/// object.Equals handles nulls on either side before calling the override.
/// </summary>
public static bool operator ==([CanBeNull] UAEnumFieldInfo? left, [CanBeNull] UAEnumFieldInfo? right)
{
    return Equals(left, right);
}

public static bool operator !=([CanBeNull] UAEnumFieldInfo? left, [CanBeNull] UAEnumFieldInfo? right)
{
    return !Equals(left, right);
}

}
}
