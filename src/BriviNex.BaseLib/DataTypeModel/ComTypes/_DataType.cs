/*
 * Declares the COM-visible contract shared by every kind of data type. It covers naming metadata,
 * formatting, equality, cloning, three structural status flags, the Kind property, and one As*
 * accessor per concrete kind. _CompositeDataType declares these same members in the same order
 * before adding its own. The file turns off CS1591 because members are described through
 * Description attributes rather than XML doc comments.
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
/// Declared IUnknown-only with a fixed Guid. COM clients bind to that ID and to slot positions in
/// declaration order, and every get or set accessor occupies its own slot. Reordering, removing or
/// inserting members therefore shifts the slots that compiled clients call.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
[CLSCompliant(false)]
[Description("An abstract data type.")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(IFormattable))]
[MembersFrom(typeof(_TypeMemberInfo))]
[Guid("BA6F3FA3-F1CC-42CA-B592-08DDB1AD3AF6")]
[ComVisible(true)]
public interface _DataType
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


    /// <summary>
    /// Returns object and is annotated never null, so callers convert the copy back to the
    /// interface they need.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    new object Clone();

    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    /// <summary>
    /// Description, DisplayName, Name and FullName share one nullability contract: the setter
    /// accepts null, but the getter is annotated never to return it.
    /// </summary>
    [NotNull]
    string Description
    {
        [Description("Human-readable description of the member or data type.")]
        get;
        [param:CanBeNull]
        set;
    }

    [NotNull]
    string DisplayName
    {
        [Description("Specifies the display name for a member or data type.")]
        get;
        [param:CanBeNull]
        set;
    }

    [NotNull]
    string Name
    {
        [Description("The short descriptive name of the member or data type.")]
        get;
        [param:CanBeNull]
        set;
    }

    [NotNull]
    string FullName
    {
        [Description("The full name of the data type.")]
        get;
        [param:CanBeNull]
        set;
    }

    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new System.Type GetType();

    bool IsComplete
    {
        [Description("Determines whether the data type is complete, i.e. all constituent data types are filled in.")]
        get;
    }

    bool IsRecursive
    {
        [Description("Determines whether the data type is recursive, i.e. contains any cycle.")]
        get;
    }

    bool IsTerminable
    {
        [Description("Determines whether the data type is terminable, i.e. can produce a finite generic data.")]
        get;
    }

    DataTypeKind Kind
    {
        [Description("The kind of data type.")]
        get;
    }

    /// <summary>
    /// There are six As* methods, one each for enumeration, opaque, primitive, sequence, structured
    /// and union types. Each is annotated as possibly returning null, so every result must be
    /// checked before use.
    /// </summary>
    [Description("The current data type expressed as enumeration data type.")]
    [CanBeNull]
    EnumerationDataType AsEnumerationDataType();

    [Description("The current data type expressed as opaque data type.")]
    [CanBeNull]
    OpaqueDataType AsOpaqueDataType();

    [Description("The current data type expressed as primitive data type.")]
    [CanBeNull]
    PrimitiveDataType AsPrimitiveDataType();

    [Description("The current data type expressed as sequence data type.")]
    [CanBeNull]
    SequenceDataType AsSequenceDataType();

    [Description("The current data type expressed as structured data type.")]
    [CanBeNull]
    StructuredDataType AsStructuredDataType();

    [Description("The current data type expressed as union data type.")]
    [CanBeNull]
    UnionDataType AsUnionDataType();
}
}
