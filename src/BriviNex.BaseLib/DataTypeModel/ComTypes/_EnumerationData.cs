/*
 * Declares the COM-visible contract for a value of an enumeration data type. It first declares the
 * generic-data members: kind, validity, As* accessors and validation. It then adds the associated
 * EnumerationDataType and several views of the current value: decimal, 32-bit integer, 64-bit
 * integer, bit array, and the value's name and display name. Validation is offered three ways:
 * IsValid as a flag, TryValidate returning a failure as an Exception object, and Validate
 * annotated as throwing.
 */
#pragma warning disable 1591


using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
/// <summary>
/// MembersFrom names _GenericData as the source of the leading members. As an IUnknown-only
/// interface with a fixed Guid, COM clients depend on this exact member order.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
[CLSCompliant(false)]
[Description("A data of enumeration data type.")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_GenericData))]
[Guid("BB94F29A-BD26-4ADA-A7F2-1F41BB39A3CA")]
[ComVisible(true)]
public interface _EnumerationData
{
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    new string ToString();

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Formats the value of the current instance using the specified format.")]
    [NotNull]
    [VBScriptCompatible(false)]
    string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [NotNull]
    string ToString([CanBeNull] string format);

    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);


    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    new object Clone();

    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    DataTypeKind DataTypeKind
    {
        [Description("The kind of this data.")]
        get;
    }

    bool IsValid
    {
        [Description("Indicates whether the current data is valid. The associated data type, if present, is used for validation.")]
        get;
    }

    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new System.Type GetType();

    [Description("The current generic data expressed as data of enumeration data type.")]
    [CanBeNull]
    EnumerationData AsEnumerationData();

    [Description("The current generic data expressed as data of opaque data type.")]
    [CanBeNull]
    OpaqueData AsOpaqueData();

    [Description("The current generic data expressed as data of primitive data type.")]
    [CanBeNull]
    PrimitiveData AsPrimitiveData();

    [Description("The current generic data expressed as data of sequence data type.")]
    [CanBeNull]
    SequenceData AsSequenceData();

    [Description("The current generic data expressed as data of structured data type.")]
    [CanBeNull]
    StructuredData AsStructuredData();

    [Description("The current generic data expressed as data of union data type.")]
    [CanBeNull]
    UnionData AsUnionData();

    /// <summary>
    /// The failure is handed back as an object rather than thrown, and the annotation allows a null
    /// result.
    /// </summary>
    [Description("Attempts to validate the current data. The associated data type, if present, is used for validation.")]
    [CanBeNull]
    System.Exception TryValidate();

    [Description("Validates the current data. The associated data type, if present, is used for validation.")]
    [Throws(typeof(System.Exception))]
    void Validate();

    /// <summary>
    /// The setter carries no null annotation, but the property is annotated as nullable. The
    /// validation members use the type only when one is present.
    /// </summary>
    [CanBeNull]
    EnumerationDataType DataType
    {
        [Description("The associated enumeration data type.")]
        get;
        set;
    }

    /// <summary>
    /// Decimal holds every 64-bit integer exactly, so the declared range Int64.MinValue to
    /// Int64.MaxValue loses no digits; for example, 9223372036854775807 is kept as is. The setter
    /// is annotated as throwing ArgumentOutOfRangeException. 9223372036854775808, one past the
    /// maximum, lies outside ValueLimits. The property is flagged VBScriptCompatible(false).
    /// </summary>
    [ValueLimits(Int64.MinValue, Int64.MaxValue)]
    [VBScriptCompatible(false)]
    decimal DecimalValue
    {
        [Description("The current enumeration value. A decimal.")]
        get;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// Int32Value carries no ValueLimits or Throws annotation, although Int32 covers only part of
    /// the range declared for Value.
    /// </summary>
    int Int32Value
    {
        [Description("The current enumeration value. A 32-bit signed integer.")]
        get;
        set;
    }

    /// <summary>
    /// bitCount is declared for 0 through Int32.MaxValue. A negative count, such as -1, lies
    /// outside that range, matching the ArgumentOutOfRangeException annotation.
    /// </summary>
    [Description("Returns the current enumeration value, represented in a bit array.")]
    [NotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    System.Collections.BitArray GetBitArray([ValueLimits(0, Int32.MaxValue)] int bitCount);

    /// <summary>
    /// Unlike DecimalValue, whose declared range reaches Int64.MinValue, this range starts at 0. A
    /// value such as -1 therefore fits DecimalValue's limits but not these.
    /// </summary>
    [ValueLimits(0L, Int64.MaxValue)]
    [VBScriptCompatible(false)]
    long Value
    {
        [Description("The current enumeration value.")]
        get;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// ValueDisplayName and ValueName are read-only here and annotated never null.
    /// </summary>
    [NotNull]
    string ValueDisplayName
    {
        [Description("The display name of the current value.")]
        get;
    }

    [NotNull]
    string ValueName
    {
        [Description("The name of the current value.")]
        get;
    }
}
}
