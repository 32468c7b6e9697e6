using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A data of sequence data type.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A data of sequence data type.")]
[Guid("545A60F1-2D18-4B0F-A133-B77076CC74F3")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_GenericData))]
public interface _SequenceData
#pragma warning disable 108, 114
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
        // DispId 0 makes this the default member that scripts print; it is routed to
        // object.ToString and may be null.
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
    /// The kind of this data.
    /// </summary>
    DataTypeKind DataTypeKind
    {
        // This reports the kind of the data itself, even when DataType is null.
        [Description("The kind of this data.")] get;
    }

    /// <summary>
    /// Indicates whether the current data is valid. The associated data type, if present, is used for validation.
    /// </summary>
    bool IsValid
    {
        // With no associated type, the length limits and element type are not checked.
        [Description("Indicates whether the current data is valid. The associated data type, if present, is used for validation.")] get;
    }

    /// <summary>
    /// The current generic data expressed as data of enumeration data type.
    /// </summary>
    [CanBeNull]
    [Description("The current generic data expressed as data of enumeration data type.")]
    EnumerationData AsEnumerationData();

    /// <summary>
    /// The current generic data expressed as data of opaque data type.
    /// </summary>
    [CanBeNull]
    [Description("The current generic data expressed as data of opaque data type.")]
    OpaqueData AsOpaqueData();

    /// <summary>
    /// The current generic data expressed as data of primitive data type.
    /// </summary>
    [CanBeNull]
    [Description("The current generic data expressed as data of primitive data type.")]
    PrimitiveData AsPrimitiveData();

    /// <summary>
    /// The current generic data expressed as data of sequence data type.
    /// </summary>
    [CanBeNull]
    [Description("The current generic data expressed as data of sequence data type.")]
    SequenceData AsSequenceData();

    /// <summary>
    /// The current generic data expressed as data of structured data type.
    /// </summary>
    [CanBeNull]
    [Description("The current generic data expressed as data of structured data type.")]
    StructuredData AsStructuredData();

    /// <summary>
    /// The current generic data expressed as data of union data type.
    /// </summary>
    [CanBeNull]
    [Description("The current generic data expressed as data of union data type.")]
    UnionData AsUnionData();

    /// <summary>
    /// Attempts to validate the current data. The associated data type, if present, is used for validation.
    /// </summary>
    [CanBeNull]
    [Description("Attempts to validate the current data. The associated data type, if present, is used for validation.")]
    Exception TryValidate();

    /// <summary>
    /// Validates the current data. The associated data type, if present, is used for validation.
    /// </summary>
    [Description("Validates the current data. The associated data type, if present, is used for validation.")]
    [Throws(typeof(Exception))]
    void Validate();

    /// <summary>
    /// The associated sequence data type.
    /// </summary>
    [CanBeNull]
    SequenceDataType DataType
    {
        // May be null; the elements then stay unchecked against a length or element type.
        [Description("The associated sequence data type.")] get;
        // Assigning a type that does not fit the current elements raises ArgumentException.
        [Throws(typeof(System.ArgumentException))] set;
    }

    /// <summary>
    /// The elements of the sequence data.
    /// </summary>
    [ItemCanBeNull]
    [NotNull]
    GenericDataCollection Elements
    {
        // The collection itself is never null, but its items may be null.
        [Description("The elements of the sequence data.")] get;
        // Assigning null raises ArgumentNullException; to empty the sequence, assign an empty
        // collection instead.
        [Throws(typeof(System.ArgumentNullException))] set;
    }

    /// <summary>
    /// Adds an element to the end of the sequence.
    /// </summary>
    [Description("Adds an element to the end of the sequence.")]
    [Throws(typeof(System.ArgumentNullException))]
    void Add([NotNull] object genericData);

    /// <summary>
    /// Gets an array of 32-bit integers that represent the number of elements in each dimension of the array.
    /// </summary>
    [Description("Gets an array of 32-bit integers that represent the number of elements in each dimension of the array.")]
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(System.OverflowException))]
    Object[] GetMinimumLengths();

    /// <summary>
    /// Gets an array of 64-bit integers that represent the number of elements in each dimension of the array.
    /// </summary>
    [Description("Gets an array of 64-bit integers that represent the number of elements in each dimension of the array.")]
    [NotNull]
    [VBScriptCompatible(false)]
    long[] GetMinimumLongLengths();
}
