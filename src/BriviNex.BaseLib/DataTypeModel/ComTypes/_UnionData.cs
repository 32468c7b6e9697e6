/*
 * Declares the COM-visible, IUnknown-based interface through which data of a tagged union data
 * type is exposed: one data field is in use at a time, named by FieldName and holding FieldValue.
 * It shares the object-level and generic-data members of _StructuredData in the same order. In
 * place of the field dictionary it has the selector FieldName, the read-only CurrentField and the
 * value FieldValue. DataType, when set, is the union type whose fields FieldName chooses among,
 * and the validation members use it.
 */
namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A data of (tagged) union data type.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1716:Identifiers should not match keywords", MessageId = "ToString")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("A data of (tagged) union data type.")]
[System.Runtime.InteropServices.GuidAttribute("4B9B4274-0081-41B6-9C18-FC60DD453CFF")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_GenericData))]
public interface _UnionData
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

    DataTypeKind DataTypeKind
    {
        [System.ComponentModel.Description("The kind of this data.")]
        get;
    }

    bool IsValid
    {
        [System.ComponentModel.Description("Indicates whether the current data is valid. The associated data type, if present, is used for validation.")]
        get;
    }

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current generic data expressed as data of enumeration data type.")]
    EnumerationData AsEnumerationData();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current generic data expressed as data of opaque data type.")]
    OpaqueData AsOpaqueData();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current generic data expressed as data of primitive data type.")]
    PrimitiveData AsPrimitiveData();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current generic data expressed as data of sequence data type.")]
    SequenceData AsSequenceData();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current generic data expressed as data of structured data type.")]
    StructuredData AsStructuredData();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("The current generic data expressed as data of union data type.")]
    UnionData AsUnionData();

    /// <summary>
    /// Hands back a validation failure as an Exception object rather than throwing, unlike
    /// Validate; the result is declared nullable.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Attempts to validate the current data. The associated data type, if present, is used for validation.")]
    System.Exception TryValidate();

    [System.ComponentModel.Description("Validates the current data. The associated data type, if present, is used for validation.")]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.Exception))]
    void Validate();

    /// <summary>
    /// Has no setter and is declared nullable; the field in use is chosen by assigning FieldName,
    /// not through this property.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    DataField CurrentField
    {
        [System.ComponentModel.Description("The data field that is currently in use.")]
        get;
    }

    /// <summary>
    /// Nullable and settable as in _StructuredData, but typed to UnionDataType.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    UnionDataType DataType
    {
        [System.ComponentModel.Description("The associated union data type.")]
        get;
        set;
    }

    /// <summary>
    /// Getter declared non-null and setter accepting null, so reading FieldName after assigning
    /// null still yields a string.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string FieldName
    {
        [System.ComponentModel.Description("Determines which of the data fields is in use.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    /// <summary>
    /// Typed GenericData rather than object, unlike the value parameter of _StructuredData.Add, and
    /// declared nullable.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    GenericData FieldValue
    {
        [System.ComponentModel.Description("The value of the currently used data field.")]
        get;
        set;
    }
}
