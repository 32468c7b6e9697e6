using System;
using System.Runtime.InteropServices;
using System.ComponentModel; // Description
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
/// <summary>
/// Provides metadata for an OPC UA data type derived from built-in data type.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides metadata for an OPC UA data type derived from built-in data type.")]
[Guid("6afc24df-3cb1-4da1-8d1c-4bd2d5b5eccd")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
[MembersFrom(typeof(_UADataTypeInfo))]
public interface _UASimpleTypeInfo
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
    /// The model node descriptor of the base data type of this simple type.
    /// </summary>
    [NotNull]
    UAModelNodeDescriptor BaseDataTypeId { [Description("The model node descriptor of the base data type of this simple type.")] get; set; }

    /// <summary>
    /// The data type info of the base data type of this simple type.
    /// </summary>
    [CanBeNull]
    UADataTypeInfo BaseDataTypeInfo { [Description("The data type info of the base data type of this simple type.")] get; set; }

    /// <summary>
    /// The built-in type used for the encoding of the simple data type.
    /// </summary>
    UABuiltInType BuiltInType { [Description("The built-in type used for the encoding of the simple data type.")] get; set; }

}

}
