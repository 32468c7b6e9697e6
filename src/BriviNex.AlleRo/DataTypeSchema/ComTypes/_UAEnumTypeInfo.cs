using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel; // Description
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{

/// <summary>
/// Provides metadata for a custom OPC UA enumeration or option set data type.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides metadata for a custom OPC UA enumeration or option set data type.")]
[Guid("2c551603-5aa5-4166-b949-7e42e66b6163")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
[MembersFrom(typeof(_UADataTypeInfo))]
public interface _UAEnumTypeInfo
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
    /// The data type ID of this data type.
    /// </summary>
    [NotNull]
    UAModelNodeDescriptor DataTypeId { [Description("A model node descriptor of the data type ID of this data type.")] get; set; }

    /// <summary>
    /// The name of the data type.
    /// </summary>
    [NotNull]
    UAQualifiedName Name { [Description("The name of the data type.")] get; set; }

    /// <summary>
    /// The current OPC UA data type info expressed as enum type info.
    /// </summary>
    [Description("The current OPC UA data type info expressed as enum type info.")]
    [CanBeNull]
    UAEnumTypeInfo AsEnumTypeInfo();

    /// <summary>
    /// The current OPC UA data type info expressed as simple type info.
    /// </summary>
    [Description("The current OPC UA data type info expressed as simple type info.")]
    [CanBeNull]
    UASimpleTypeInfo AsSimpleTypeInfo();

    /// <summary>
    /// The current OPC UA data type info expressed as structure type info.
    /// </summary>
    [Description("The current OPC UA data type info expressed as structure type info.")]
    [CanBeNull]
    UAStructureTypeInfo AsStructureTypeInfo();

    /// <summary>
    /// The base type of the option set or enum.
    /// </summary>
    UABuiltInType BuiltInType { [Description("Indicates if the data type is an enumeration or an option set, and the base type of the option set.")] get; set; }

    /// <summary>
    /// Collection of field infos that make up the enum data type.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    ICollection FieldInfos { [Description("Collection of field infos that make up the enum data type.")] get; }

    /// <summary>
    /// Adds an enum field info to the end of the FieldInfos.
    /// </summary>
    [Description("Adds an enum field info to the end of the FieldInfos.")]
    public void Add([NotNull] object enumFieldInfo);

}

}
