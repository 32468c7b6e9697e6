using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{

/// <summary>
/// Interface <see cref="_UAPublisherId"/> represents the Automation (COM) interface that an
/// instance of the coclass <see cref="UAPublisherId"/> shows to the outside world. It is only used
/// when the class <see cref="UAPublisherId"/> is seen from Automation (or Automation-compatible)
/// clients, such as <i>VB6</i>, <i>VBA</i>, <i>JScript</i>, etc.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A unique identifier for a publisher within a message oriented middleware.")]
[Guid("EE8D564D-05F4-4865-AB46-C255D8F9AE1F")]
[InterfaceKind(ComInterfaceKind.Class)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Info))]
public interface _UAPublisherId
{
    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString
    {
        // The DispId of 0 makes this the default member for Automation clients. The value comes
        // from ToString, so it follows that method and is not stored separately.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// External value of the publisher Id identifier.
    /// </summary>
    [CanBeNull]
    object ExternalValue
    {
        // The external and internal values are two views of one identifier. Setting either one
        // replaces the stored identifier rather than keeping a second copy.
        [Description("External value of the publisher Id identifier.")]
        get;
        // The setter accepts null, as the CanBeNull annotation on the property shows.
        set;
    }

    /// <summary>
    /// Internal value of the publisher Id identifier.
    /// </summary>
    [CanBeNull]
    object InternalValue
    {
        // The internal value is nullable, like the external value, and can be read and written the
        // same way.
        [Description("Internal value of the publisher Id identifier.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the publisher Id is a null publisher Id.
    /// </summary>
    bool IsNull
    {
        // A publisher Id left empty by Reset is the state this property reports as null.
        [Description("Determines whether the publisher Id is a null publisher Id.")]
        get;
    }

    /// <summary>
    /// Determines whether the publisher Id is of one of the numeric publisher Id types.
    /// </summary>
    bool IsNumericType
    {
        // Callers should check this flag before reading the numeric identifier properties, which
        // only have meaning for numeric publisher Id types.
        [Description("Determines whether the publisher Id is of one of the numeric publisher Id types.")]
        get;
    }

    /// <summary>
    /// Publisher Id numeric value represented using the Decimal type.
    /// </summary>
    [VBScriptCompatible(false)]
    decimal NumericIdentifier
    {
        // Decimal is used so the full UInt64 range fits in a type Automation clients can marshal.
        // It is hidden from VBScript, which cannot handle it.
        [Description("Publisher Id numeric value represented using the Decimal type.")]
        get;
    }

    /// <summary>
    /// A string representation of the publisher Id numeric value.
    /// </summary>
    [NotNull]
    string NumericIdentifierString
    {
        // This string form is never null. It gives VBScript clients a way to read numeric
        // identifiers they cannot get through the Decimal or UInt64 members.
        [Description("A string representation of the publisher Id numeric value.")]
        get;
    }

    /// <summary>
    /// An unsigned 64-bit representation of the publisher Id numeric value.
    /// </summary>
    [VBScriptCompatible(false)]
    ulong NumericIdentifierUInt64
    {
        // The exact unsigned value is only available to clients that support 64-bit unsigned
        // integers, so VBScript is excluded here.
        [Description("An unsigned 64-bit representation of the publisher Id numeric value.")]
        get;
    }

    /// <summary>
    /// The type of the publisher Id.
    /// </summary>
    UAPublisherIdType PublisherIdType
    {
        // Reading the type is declared not to throw, so callers can call it before any validation.
        [Description("The type of the publisher Id.")]
        [ThrowsNothing]
        get;
        // Assigning a value that is not a defined UAPublisherIdType member is declared to raise
        // InvalidEnumArgumentException.
        [Throws(typeof(InvalidEnumArgumentException))]
        set;
    }

    /// <summary>
    /// A string identifier of the publisher Id, if the publisher Id is of a string type.
    /// </summary>
    [CanBeNull]
    string StringIdentifier
    {
        // This property is only meaningful for string-type publisher Ids. For other types it can
        // be null.
        [Description("A string identifier of the publisher Id, if the publisher Id is of a string type.")]
        get;
    }

    /// <summary>
    /// Compares the current instance with another object of the same type and returns an integer that indicates
    /// whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
    /// </summary>
    [Description("Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.")]
    int CompareTo([CanBeNull] object other);

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the <see cref="System.Type"/> of the current instance.
    /// </summary>
    [ThrowsNothing]
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    new Type GetType();

    /// <summary>
    /// Resets the publisher Id, setting no identifier.
    /// </summary>
    [Description("Resets the publisher Id, setting no identifier.")]
    void Reset();

    /// <summary>
    /// Sets the given Byte identifier into the publisher Id.
    /// </summary>
    [Description("Sets the given Byte identifier into the publisher Id.")]
    void SetByteIdentifier(byte byteIdentifier);

    /// <summary>
    /// Sets the external value of the publisher Id identifier.
    /// </summary>
    [Description("Sets the external value of the publisher Id identifier.")]
    void SetExternalValue([CanBeNull] object externalValue);

    /// <summary>
    /// Sets the publisher Id type and its identifier to specified values.
    /// </summary>
    [Description("Sets the publisher Id type and its identifier to specified values.")]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(OverflowException))]
    void SetIdentifier(UAPublisherIdType publisherIdType, [CanBeNull] object identifier);

    /// <summary>
    /// Sets the internal value of the publisher Id identifier.
    /// </summary>
    [Description("Sets the internal value of the publisher Id identifier.")]
    void SetInternalValue([CanBeNull] object internalValue);

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    /// <summary>
    /// Converts the publisher Id to a string-type publisher Id.
    /// </summary>
    [NotNull]
    [Description("Converts the publisher Id to a string-type publisher Id.")]
    UAPublisherId ToStringPublisherId();

    /// <summary>
    /// Converts the publisher Id to a string suitable for use as a topic level in MQTT topic trees.
    /// </summary>
    [Description("Converts the publisher Id to a string suitable for use as a topic level in MQTT topic trees.")]
    [NotNull]
    string ToTopicLevel();

    /// <summary>
    /// Sets the given String identifier into the publisher Id.
    /// </summary>
    [Description("Sets the given String identifier into the publisher Id.")]
    void SetStringIdentifier([NotNull] string stringIdentifier);

    /// <summary>
    /// Sets the given UInt16 identifier into the publisher Id.
    /// </summary>
    [Description("Sets the given UInt16 identifier into the publisher Id.")]
    [Throws(typeof(ArgumentOutOfRangeException))]
    void SetUInt16Identifier([ValueLimits(1, 65535)] int uint16Identifier);

    /// <summary>
    /// Sets the given UInt32 identifier into the publisher Id.
    /// </summary>
    [Description("Sets the given UInt32 identifier into the publisher Id.")]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [VBScriptCompatible(false)]
    void SetUInt32Identifier([ValueLimits(1, UInt32.MaxValue)] long uint32Identifier);

    /// <summary>
    /// Sets the given UInt64 identifier into the publisher Id.
    /// </summary>
    [Description("Sets the given UInt64 identifier into the publisher Id.")]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [VBScriptCompatible(false)]
    void SetUInt64Identifier([ValueLimits(1, UInt64.MaxValue)] decimal uint64Identifier);
}

}
