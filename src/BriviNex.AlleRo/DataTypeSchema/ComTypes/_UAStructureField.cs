using System;
using System.Runtime.InteropServices;
using System.ComponentModel; // Description
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
/// <summary>
/// Provides metadata for a field of a custom OPC UA structure data type.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides metadata for a field of a custom OPC UA structure data type.")]
[Guid("6300ac71-9922-48c6-990d-423be54ca6f2")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
[MembersFrom(typeof(_Info))]
public interface _UAStructureField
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
    /// Gets the type of the current instance.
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
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    // From UAStructureField
    // ----------------------------------------

    /// <summary>
    /// Specifies the maximum supported length of each dimension.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    object[] ArrayDimensions
    {
        // Each element is the maximum length of one dimension, and 0 means the maximum is unknown.
        // Items are never null. The number of elements should match the dimensions implied by the
        // value rank.
        [Description("Specifies the maximum supported length of each dimension (0 if the maximum is unknown).")]
        get;
        // The setter is marked as not usable from VB6, so VB6 clients can only read this list.
        // Where arrays cannot be assigned directly, SetDecimalArrayDimensions sets the same
        // dimensions from a decimal array passed by reference.
        [VB6Compatible(false)]
        set;
    }

    /// <summary>
    /// The node ID of the data type for the field.
    /// </summary>
    [NotNull]
    UANodeId DataTypeId { [Description("The node ID of the data type for the field.")] get; set; }

    /// <summary>
    /// Specifies the maximum supported length for String or ByteString data types. A decimal.
    /// </summary>
    [ValueLimits(0, UInt32.MaxValue)]
    [VBScriptCompatible(false)]
    decimal DecimalMaximumStringLength
    {
        // The decimal form covers the full range 0 to UInt32.MaxValue. Clients that cannot use a
        // 64-bit integer can still read and write any allowed length through it.
        [Description("Specifies the maximum supported length for String or ByteString data types. A decimal.")]
        get;
        // Setting a value below 0 or above UInt32.MaxValue throws ArgumentOutOfRangeException.
        // Fractional values are not covered by that limit, so a caller that passes one cannot rely
        // on how it is handled.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// A localized description of the field.
    /// </summary>
    [NotNull]
    string Description { [Description("A localized description of the field.")] get; [CanBeNull] set; }

    /// <summary>
    /// Specifies the maximum supported length for String or ByteString data types. A 32-bit signed integer.
    /// </summary>
    [ValueLimits(0, Int32.MaxValue)]
    int Int32MaximumStringLength
    {
        // The 32-bit form reaches only Int32.MaxValue. Reading throws InvalidOperationException
        // when the stored length is larger, for example 3000000000, which still fits the decimal
        // and long forms. Read DecimalMaximumStringLength when the length may be that large.
        [Description("Specifies the maximum supported length for String or ByteString data types. A 32-bit signed integer.")]
        [Throws(typeof(InvalidOperationException))]
        get;
        // Setting a value below 0 throws ArgumentOutOfRangeException. Any non-negative Int32 fits
        // within the unsigned range, so only negative values fail here.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// Indicates if a data type field in a structure is optional.
    /// </summary>
    bool IsOptional { [Description("Indicates if a data type field in a structure is optional.")] get; set; }

    /// <summary>
    /// The maximum supported length for a String or ByteString (0 if the maximum is unknown).
    /// </summary>
    [VBScriptCompatible(false)]
    long MaximumStringLength { [Description("The maximum supported length for a String or ByteString (0 if the maximum is unknown).")] get; set; }

    /// <summary>
    /// A name for the field that is unique within the structure definition.
    /// </summary>
    [NotNull]
    string Name { [Description("A name for the field that is unique within the structure definition.")] get; [CanBeNull] set; }

    /// <summary>
    /// The value rank for the field.
    /// </summary>
    int ValueRank { [Description("The value rank for the field.")] get; set; }

    /// <summary>
    /// Specifies the maximum supported length of each dimension.
    /// </summary>
    [Description("Specifies the maximum supported length of each dimension.")]
    [VBScriptCompatible(false)]
    void SetDecimalArrayDimensions([NotNull] ref decimal[] value);

    /// <summary>
    /// Converts the structure field to a structure field info.
    /// </summary>
    [Description("Converts the structure field to a structure field info.")]
    [NotNull]
    _ValueResult ToUAStructureFieldInfoResult([NotNull] object readOnlyDataTypeSchema, bool requireBaseDataTypes);
}

}
