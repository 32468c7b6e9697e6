/*
 * Declares the COM-visible contract for data types that own a list of data fields. It repeats the
 * members of _DataType in the same order, then adds DataFields, Add and Remove at the end. A COM
 * client holding this one interface therefore reaches both the shared type metadata and the field
 * list. Compiler warning CS1591 (missing XML comment on a public member) is turned off for the
 * file, and member text is carried by Description attributes instead.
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
/// SuppressMessage silences code-analysis rule CA1716 for this interface only. The Guid is the
/// interface ID that COM clients bind to. InterfaceIsIUnknown gives the interface no IDispatch, so
/// clients call members by vtable slot in declaration order. Changing the Guid, or reordering,
/// inserting or deleting members, breaks clients already compiled against it.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
[CLSCompliant(false)]
[Description("Base class for structured and union data types.")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_DataType))]
[Guid("D35AF189-16DD-4EE7-8531-C396A415BE45")]
[ComVisible(true)]
public interface _CompositeDataType
{
    /// <summary>
    /// The new modifier marks that this reuses the name and signature of a System.Object member.
    /// The declaration still takes its own slot, which is how COM clients reach ToString, Equals,
    /// GetHashCode and GetType.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    new string ToString();

    /// <summary>
    /// DispId 0 is the COM id of an object's default member. ImplementedThrough names
    /// object.ToString, yet this getter is annotated as possibly null while ToString is annotated
    /// never null.
    /// </summary>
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

    /// <summary>
    /// The getter is annotated never to return null, while the setter's value may be null. By these
    /// annotations a caller may assign null and still must get a non-null string back.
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

    [ItemNotNull]
    [NotNull]
    DataFieldCollection DataFields
    {
        [Description("A collection of data fields of the composite data type.")]
        get;
    }

    /// <summary>
    /// The parameter is typed object, so the compiler does not restrict callers to passing a
    /// DataField.
    /// </summary>
    [Description("Adds a data field to the structured data type.")]
    void Add([NotNull] object dataField);

    /// <summary>
    /// Unlike _DataFieldCollection.Remove, this returns nothing, so the caller gets no result
    /// telling whether a field with that name existed.
    /// </summary>
    [Description("Removes a data field from the structured data type.")]
    void Remove([CanBeNull] string fieldName);
}
}
