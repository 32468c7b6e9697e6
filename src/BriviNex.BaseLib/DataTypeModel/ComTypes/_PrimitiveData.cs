using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A data of primitive data type.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A data of primitive data type.")]
[Guid("41A6A86C-CAD0-4B62-B75F-4B66D0DF4F74")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_GenericData))]
public interface _PrimitiveData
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
        // Being DispId 0, this is the default COM member; scripts that print the object see this
        // text, which may be null.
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
        // This reports the kind of the data, which need not match the DataType property when that
        // property is null.
        [Description("The kind of this data.")] get;
    }

    /// <summary>
    /// Indicates whether the current data is valid. The associated data type, if present, is used for validation.
    /// </summary>
    bool IsValid
    {
        // With no associated data type there is nothing to check against, so the result rests on
        // the value alone.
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
    /// The associated primitive data type.
    /// </summary>
    [CanBeNull]
    PrimitiveDataType DataType
    {
        // May be null; validation then runs without a type to check against.
        [Description("The associated primitive data type.")] get;
        // No exception is declared for this setter, so a type that does not fit the current Value
        // is only caught later by IsValid or Validate.
        set;
    }

    /// <summary>
    /// The current primitive value.
    /// </summary>
    [CanBeNull]
    Object Value
    {
        // Null is a legal value here, so callers must not treat null as the absence of data.
        [Description("The current primitive value.")] get;
        // SetValue gives the same effect as a method call, for COM clients that handle property
        // puts poorly.
        set;
    }

    /// <summary>
    /// Sets the current primitive value.
    /// </summary>
    [Description("Sets the current primitive value.")]
    void SetValue([CanBeNull] object value);
}
