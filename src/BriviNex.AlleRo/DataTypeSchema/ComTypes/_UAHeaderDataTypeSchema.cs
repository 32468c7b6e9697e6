using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel; // Description
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{

/// <summary>
/// Provide OPC UA data type definitions for an OPC UA Binary encoded byte blob used outside an OPC UA server address space.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provide OPC UA data type definitions for an OPC UA Binary encoded byte blob used outside an OPC UA server address space.")]
[Guid("8ee117c9-d664-4c92-b028-9a1788d89cf7")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
[MembersFrom(typeof(_UADataTypeSchema))]
public interface _UAHeaderDataTypeSchema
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
    /// Finds data type descriptions for given data type IDs.
    /// </summary>
    [Description("Finds data type descriptions for given data type IDs.")]
    [ItemNotNull]
    [NotNull]
    object[] FindDataTypeDescriptions([NotNull] object dataTypeIdList, bool searchSupertypes);

    /// <summary>
    /// Collection of enumeration or option set data type descriptions, keyed by data type ID.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    ICollection EnumDescriptions { [Description("Collection of enumeration or option set data type descriptions, keyed by data type ID.")] get; }

    /// <summary>
    /// Defines an array of namespace URIs.
    /// </summary>
    [ItemCanBeNull]
    [NotNull]
    object[] NamespaceArray { [Description("Defines an array of namespace URIs.")] get; [VB6Compatible(false)] set; }

    /// <summary>
    /// Collection of simple data type descriptions, keyed by data type ID.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    ICollection SimpleTypeDescriptions { [Description("Collection of simple data type descriptions, keyed by data type ID.")] get; }

    /// <summary>
    /// Collection of structure and union data type descriptions, keyed by data type ID.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    ICollection StructureDescriptions { [Description("Collection of structure and union data type descriptions, keyed by data type ID.")] get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Defines an array of namespace URIs.
    /// </summary>
    [Description("Defines an array of namespace URIs.")]
    [VBScriptCompatible(false)]
    void SetNamespaceArray([ItemCanBeNull] [NotNull] ref string[] value);
}

}
