using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A data type whose concrete representation is hidden from its users.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A data type whose concrete representation is hidden from its users.")]
[Guid("375B5E24-6479-4B15-B32F-C01F95AEBC88")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_DataType))]
public interface _OpaqueDataType
#pragma warning disable 108,114
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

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
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        // DispId 0 makes this the default member, so a script that uses the object where a string
        // is expected gets this text; it is routed to object.ToString and may be null.
        [Description("The display string for the current object.")] get;
    }

    /// <summary>
    /// Formats the value of the current instance using the specified format.
    /// </summary>
    [Description("Formats the value of the current instance using the specified format.")]
    [NotNull]
    [VBScriptCompatible(false)]
    string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    /// <summary>
    /// Converts the value of the current object to its equivalent string representation using the specified format.
    /// </summary>
    [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [NotNull]
    string ToString([CanBeNull] string format);

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Human-readable description of the member or data type.
    /// </summary>
    [NotNull]
    string Description
    {
        [Description("Human-readable description of the member or data type.")] get;
        // The setter accepts null while the getter is marked NotNull, so an implementation must
        // substitute a non-null value when null is assigned.
        [CanBeNull] set;
    }

    /// <summary>
    /// Specifies the display name for a member or data type.
    /// </summary>
    [NotNull]
    string DisplayName
    {
        [Description("Specifies the display name for a member or data type.")] get;
        // Null may be assigned here even though reads never return null; the implementation
        // decides the fallback text.
        [CanBeNull] set;
    }

    /// <summary>
    /// The short descriptive name of the member or data type.
    /// </summary>
    [NotNull]
    string Name
    {
        [Description("The short descriptive name of the member or data type.")] get;
        // Assigning null is allowed, yet Name is always read back as a non-null string.
        [CanBeNull] set;
    }

    /// <summary>
    /// The full name of the data type.
    /// </summary>
    [NotNull]
    string FullName
    {
        [Description("The full name of the data type.")] get;
        // Like the other name setters, this one takes null while the getter promises a non-null
        // result.
        [CanBeNull] set;
    }

    /// <summary>
    /// Determines whether the data type is complete, i.e. all constituent data types are filled in.
    /// </summary>
    bool IsComplete
    {
        // A type that is not complete still has unfilled constituent types, so values built from
        // it cannot be fully checked.
        [Description("Determines whether the data type is complete, i.e. all constituent data types are filled in.")] get;
    }

    /// <summary>
    /// Determines whether the data type is recursive, i.e. contains any cycle.
    /// </summary>
    bool IsRecursive
    {
        [Description("Determines whether the data type is recursive, i.e. contains any cycle.")] get;
    }

    /// <summary>
    /// Determines whether the data type is terminable, i.e. can produce a finite generic data.
    /// </summary>
    bool IsTerminable
    {
        // A recursive type can still be terminable when some path through the cycle ends; a
        // non-terminable type can produce no finite data.
        [Description("Determines whether the data type is terminable, i.e. can produce a finite generic data.")] get;
    }

    /// <summary>
    /// The kind of data type.
    /// </summary>
    DataTypeKind Kind
    {
        // Only the As... method matching this kind is expected to return non-null; the others
        // return null.
        [Description("The kind of data type.")] get;
    }

    /// <summary>
    /// The current data type expressed as enumeration data type.
    /// </summary>
    [CanBeNull]
    [Description("The current data type expressed as enumeration data type.")]
    EnumerationDataType AsEnumerationDataType();

    /// <summary>
    /// The current data type expressed as opaque data type.
    /// </summary>
    [CanBeNull]
    [Description("The current data type expressed as opaque data type.")]
    OpaqueDataType AsOpaqueDataType();

    /// <summary>
    /// The current data type expressed as primitive data type.
    /// </summary>
    [CanBeNull]
    [Description("The current data type expressed as primitive data type.")]
    PrimitiveDataType AsPrimitiveDataType();

    /// <summary>
    /// The current data type expressed as sequence data type.
    /// </summary>
    [CanBeNull]
    [Description("The current data type expressed as sequence data type.")]
    SequenceDataType AsSequenceDataType();

    /// <summary>
    /// The current data type expressed as structured data type.
    /// </summary>
    [CanBeNull]
    [Description("The current data type expressed as structured data type.")]
    StructuredDataType AsStructuredDataType();

    /// <summary>
    /// The current data type expressed as union data type.
    /// </summary>
    [CanBeNull]
    [Description("The current data type expressed as union data type.")]
    UnionDataType AsUnionDataType();

    /// <summary>
    /// How many bits the opaque value occupies. Equals to -1 when unknown.
    /// </summary>
    [ValueLimits(-1, int.MaxValue)] int SizeInBits
    {
        // The range is -1 to int.MaxValue, with -1 meaning unknown; any other negative value is
        // outside the declared limits.
        [Description("How many bits the opaque value occupies. Equals to -1 when unknown.")] get;
        // Values below -1 raise ArgumentOutOfRangeException, so callers must not use other
        // negative sentinels.
        [Throws(typeof(System.ArgumentOutOfRangeException))] set;
    }
}
