/*
 * Declares the COM-visible, IUnknown-based interface for a structured data type: a named type
 * built from a collection of data fields, referenced by structured data through its DataType
 * property. Besides object-level members it carries naming properties (Name, FullName,
 * DisplayName, Description), shape queries (IsComplete, IsRecursive, IsTerminable, Kind), the As*
 * casts, and DataFields with Add and Remove for editing the field list. Its members match
 * _UnionDataType name for name and in the same order. They differ only in the GUID and in the
 * wording of the DataFields, Add and Remove descriptions.
 */
namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A structured data type, such as a record or an advanced union.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1716:Identifiers should not match keywords", MessageId = "ToString")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("A structured data type, such as a record or an advanced union.")]
[System.Runtime.InteropServices.GuidAttribute("DA398E68-F727-4C12-A817-994154AF7C24")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_CompositeDataType))]
public interface _StructuredDataType
{
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    string ToString();

    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description("The display string for the current object.")]
        get;
    }

    [System.ComponentModel.Description("Formats the value of the current instance using the specified format.")]
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    string ToString([JetBrains.Annotations.CanBeNull] string format, [JetBrains.Annotations.CanBeNull] System.IFormatProvider formatProvider);

    [System.ComponentModel.Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [JetBrains.Annotations.NotNull]
    string ToString([JetBrains.Annotations.CanBeNull] string format);

    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// The four naming properties share one contract: the getter is declared non-null while the
    /// setter accepts null, so an implementation has to turn a null assignment into some non-null
    /// value on read.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string Description
    {
        [System.ComponentModel.Description("Human-readable description of the member or data type.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    [JetBrains.Annotations.NotNull]
    string DisplayName
    {
        [System.ComponentModel.Description("Specifies the display name for a member or data type.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    [JetBrains.Annotations.NotNull]
    string Name
    {
        [System.ComponentModel.Description("The short descriptive name of the member or data type.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    [JetBrains.Annotations.NotNull]
    string FullName
    {
        [System.ComponentModel.Description("The full name of the data type.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    /// <summary>
    /// IsComplete, IsRecursive and IsTerminable are read-only; no member of this interface sets
    /// them directly.
    /// </summary>
    bool IsComplete
    {
        [System.ComponentModel.Description("Determines whether the data type is complete, i.e. all constituent data types are filled in.")]
        get;
    }

    bool IsRecursive
    {
        [System.ComponentModel.Description("Determines whether the data type is recursive, i.e. contains any cycle.")]
        get;
    }

    bool IsTerminable
    {
        [System.ComponentModel.Description("Determines whether the data type is terminable, i.e. can produce a finite generic data.")]
        get;
    }

    /// <summary>
    /// Named Kind here, while the data interfaces name the same DataTypeKind-typed property
    /// DataTypeKind.
    /// </summary>
    DataTypeKind Kind
    {
        [System.ComponentModel.Description("The kind of data type.")]
        get;
    }

    /// <summary>
    /// Each As* cast is declared nullable, so callers must check the result before use.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current data type expressed as enumeration data type.")]
    EnumerationDataType AsEnumerationDataType();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current data type expressed as opaque data type.")]
    OpaqueDataType AsOpaqueDataType();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current data type expressed as primitive data type.")]
    PrimitiveDataType AsPrimitiveDataType();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current data type expressed as sequence data type.")]
    SequenceDataType AsSequenceDataType();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current data type expressed as structured data type.")]
    StructuredDataType AsStructuredDataType();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current data type expressed as union data type.")]
    UnionDataType AsUnionDataType();

    /// <summary>
    /// Both the collection and its items are declared non-null; the property has no setter, so the
    /// collection instance cannot be replaced through this interface.
    /// </summary>
    [JetBrains.Annotations.ItemNotNull]
    [JetBrains.Annotations.NotNull]
    DataFieldCollection DataFields
    {
        [System.ComponentModel.Description("A collection of data fields of the structured data type.")]
        get;
    }

    /// <summary>
    /// dataField is typed object and declared non-null; fields are added as objects, while Remove
    /// below takes only a field name, so removal is by name.
    /// </summary>
    [System.ComponentModel.Description("Adds a data field to the structured data type.")]
    void Add([JetBrains.Annotations.NotNull] object dataField);

    /// <summary>
    /// fieldName is declared nullable.
    /// </summary>
    [System.ComponentModel.Description("Removes a data field from the structured data type.")]
    void Remove([JetBrains.Annotations.CanBeNull] string fieldName);
}
