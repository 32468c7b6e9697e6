using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A data type that represents a countable number of ordered values.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A data type that represents a countable number of ordered values.")]
[Guid("33EDCFCB-4063-44E7-A9FC-40267F72818B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_DataType))]
public interface _SequenceDataType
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
        [CanBeNull] set;
    }

    /// <summary>
    /// Specifies the display name for a member or data type.
    /// </summary>
    [NotNull]
    string DisplayName
    {
        [Description("Specifies the display name for a member or data type.")] get;
        [CanBeNull] set;
    }

    /// <summary>
    /// The short descriptive name of the member or data type.
    /// </summary>
    [NotNull]
    string Name
    {
        [Description("The short descriptive name of the member or data type.")] get;
        [CanBeNull] set;
    }

    /// <summary>
    /// The full name of the data type.
    /// </summary>
    [NotNull]
    string FullName
    {
        [Description("The full name of the data type.")] get;
        [CanBeNull] set;
    }

    /// <summary>
    /// Determines whether the data type is complete, i.e. all constituent data types are filled in.
    /// </summary>
    bool IsComplete
    {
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
        [Description("Determines whether the data type is terminable, i.e. can produce a finite generic data.")] get;
    }

    /// <summary>
    /// The kind of data type.
    /// </summary>
    DataTypeKind Kind
    {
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
    /// The data type of the elements of the sequence.
    /// </summary>
    [CanBeNull]
    DataType ElementDataType
    {
        [Description("The data type of the elements of the sequence.")] get;
        // Null leaves the sequence type incomplete, so IsComplete is then expected to be false.
        set;
    }

    /// <summary>
    /// How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic). A 32-bit signed integer.
    /// </summary>
    [ValueLimits(-1, int.MaxValue)] int Int32Length
    {
        // This is the 32-bit view of Length for clients that cannot use long, ranging from -1
        // (unknown, e.g. dynamic) to int.MaxValue.
        [Description("How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic). A 32-bit signed integer.")] get;
        // Values below -1 raise ArgumentOutOfRangeException; a fixed length of 0 is allowed and
        // means an empty sequence.
        [Throws(typeof(System.ArgumentOutOfRangeException))] set;
    }

    /// <summary>
    /// Determines whether the sequences represents the first dimension of an array.
    /// </summary>
    bool IsFirstArrayDimension
    {
        [Description("Determines whether the sequences represents the first dimension of an array.")] get;
        // When true, this sequence marks the start of an array whose further dimensions are
        // presumably nested sequences; setting it changes how the sequence is treated, not its
        // length.
        set;
    }

    /// <summary>
    /// How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic).
    /// </summary>
    [ValueLimits(-1L, long.MaxValue)] [VBScriptCompatible(false)] long Length
    {
        // Ranges from -1 (unknown) to long.MaxValue, and is not VBScript-compatible because of the
        // long type; scripts use Int32Length.
        [Description("How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic).")] get;
        // Values below -1 raise ArgumentOutOfRangeException.
        [Throws(typeof(System.ArgumentOutOfRangeException))] set;
    }
}
