using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel; // Description
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{

/// <summary>
/// Provides metadata for a custom OPC UA structure data type.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides metadata for a custom OPC UA structure data type.")]
[Guid("557dabbd-11b6-40b5-84c0-ffb5bede7186")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
[MembersFrom(typeof(_UADataTypeDefinition))]
public interface _UAStructureDefinition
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
    /// The Node ID of the direct supertype of the data type.
    /// </summary>
    [NotNull]
    UANodeId BaseDataTypeId { [Description("The Node ID of the direct supertype of the data type.")] get; set; }

    /// <summary>
    /// The Node ID of the default data type encoding for the data type.
    /// </summary>
    [NotNull]
    UANodeId DefaultEncodingId { [Description("The Node ID of the default data type encoding for the data type.")] get; set; }

    /// <summary>
    /// The collection of fields that make up the data type.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    ICollection Fields { [Description("The collection of fields that make up the data type.")] get; }


    /// <summary>
    /// The type of structure (a structure without or with optional fields, or a union).
    /// </summary>
    UAStructureType StructureType
    {
        // Reading the structure type never throws, so clients can inspect it on any definition.
        // The value decides how the field list is read: a plain structure, one where fields marked
        // optional may be absent, or a union where one field is chosen.
        [Description("The type of structure (a structure without or with optional fields, or a union).")]
        [ThrowsNothing]
        get;
        // Setting a value outside the defined structure types throws InvalidEnumArgumentException.
        // A script that passes a raw number must keep it within that enumeration.
        [Throws(typeof(InvalidEnumArgumentException))]
        set;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Adds a structure field to the end of the fields.
    /// </summary>
    [Description("Adds a structure field to the end of the fields.")]
    public void Add([NotNull] object structureField);

}

}
