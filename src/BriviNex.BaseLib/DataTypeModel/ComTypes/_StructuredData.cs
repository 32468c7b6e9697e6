/*
 * Declares the COM-visible, IUnknown-based interface through which data of a structured data type
 * is exposed: an optional StructuredDataType plus a dictionary of per-field generic data values
 * keyed by field name. Its members fall into three groups. Object-level members cover string
 * forms, equality, hash code, type and clone. Generic-data members cover kind, validity, the As*
 * casts and validation. Structured members are DataType, FieldData, Add and Remove. Per the member
 * descriptions, validation uses the associated DataType when one is set, so assigning DataType
 * changes what IsValid, TryValidate and Validate check against.
 */
namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A data of structured data type.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1716:Identifiers should not match keywords", MessageId = "ToString")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("A data of structured data type.")]
[System.Runtime.InteropServices.GuidAttribute("06FAF3F8-2299-4846-AC16-AC133C3A5871")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_GenericData))]
public interface _StructuredData
{
    /// <summary>
    /// Declared never null, whereas GetType and DisplayString below are declared nullable.
    /// </summary>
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

    /// <summary>
    /// DispId 0 marks DisplayString as the default value member for COM clients that bind by
    /// dispatch ID.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Only this two-argument overload carries VBScriptCompatible(false); both format and
    /// formatProvider are declared nullable.
    /// </summary>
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

    /// <summary>
    /// Each As* method is declared nullable, so callers must null-check the result before using it.
    /// </summary>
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
    /// Reports a validation failure as a returned Exception object instead of throwing it, unlike
    /// Validate below; the result is declared nullable.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Attempts to validate the current data. The associated data type, if present, is used for validation.")]
    System.Exception TryValidate();

    [System.ComponentModel.Description("Validates the current data. The associated data type, if present, is used for validation.")]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.Exception))]
    void Validate();

    /// <summary>
    /// Nullable and settable; per the validation descriptions, the type is used only if present, so
    /// with null there is no data type to check against.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    StructuredDataType DataType
    {
        [System.ComponentModel.Description("The associated structured data type.")]
        get;
        set;
    }

    /// <summary>
    /// The dictionary is declared non-null while its values may be null, so a field name can be
    /// present with a null value; the setter lets callers replace the whole dictionary at once.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ElementsCanBeNull]
    [JetBrains.Annotations.NotNull]
    FieldDataDictionary FieldData
    {
        [System.ComponentModel.Description("Dictionary of field data values, keyed by the field name.")]
        get;
        set;
    }

    /// <summary>
    /// fieldName is declared nullable but genericData must not be null; genericData is typed object
    /// rather than GenericData, so the declared signature accepts any reference.
    /// </summary>
    [System.ComponentModel.Description("Adds generic data for the specified field name to the structured data.")]
    void Add([JetBrains.Annotations.CanBeNull] string fieldName, [JetBrains.Annotations.NotNull] object genericData);

    /// <summary>
    /// fieldName is declared nullable here as in Add.
    /// </summary>
    [System.ComponentModel.Description("Removes generic data for the specified field from the structured data.")]
    void Remove([JetBrains.Annotations.CanBeNull] string fieldName);
}
