/*
 * Declares the COM-visible, IUnknown-based interface for a tagged union data type: a named type
 * whose data fields are the alternatives that union data selects among through FieldName. Its
 * members match _StructuredDataType name for name and in the same order. They differ only in the
 * GUID and in the wording of the DataFields, Add and Remove descriptions. Because the order
 * matches, the two vtable layouts correspond slot for slot, yet they remain distinct COM
 * interfaces with separate GUIDs.
 */
namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A (tagged) union data type.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1716:Identifiers should not match keywords", MessageId = "ToString")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("A (tagged) union data type.")]
[System.Runtime.InteropServices.GuidAttribute("20393A03-67F8-462B-92AB-4554FDA353F9")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_CompositeDataType))]
public interface _UnionDataType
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
    /// The naming properties all declare a non-null getter and a setter that accepts null, so a
    /// null assignment must read back as some non-null string.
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
    /// IsComplete, IsRecursive and IsTerminable are read-only; this interface offers no way to set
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
    /// Called Kind here, while the data interfaces expose the same DataTypeKind type under the name
    /// DataTypeKind.
    /// </summary>
    DataTypeKind Kind
    {
        [System.ComponentModel.Description("The kind of data type.")]
        get;
    }

    /// <summary>
    /// Every As* cast is declared nullable; check the result before use.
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
    /// The collection and its items are declared non-null; with no setter, the collection instance
    /// cannot be swapped through this interface.
    /// </summary>
    [JetBrains.Annotations.ItemNotNull]
    [JetBrains.Annotations.NotNull]
    DataFieldCollection DataFields
    {
        [System.ComponentModel.Description("A collection of data fields of the union data type.")]
        get;
    }

    /// <summary>
    /// dataField is typed object and must not be null; Remove below identifies the field by name
    /// only.
    /// </summary>
    [System.ComponentModel.Description("Adds a data field to the union data type.")]
    void Add([JetBrains.Annotations.NotNull] object dataField);

    [System.ComponentModel.Description("Removes a data field from the union data type.")]
    void Remove([JetBrains.Annotations.CanBeNull] string fieldName);
}
