using System;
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
/// Provides the concrete data type description for OPC UA structure data types.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides the concrete data type description for OPC UA structure data types.")]
[Guid("b6c6791c-0102-4701-afa6-5c1048704680")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
[MembersFrom(typeof(_UADataTypeDescription))]
public interface _UAStructureDescription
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
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// The Node ID of the data type.
    /// </summary>
    [NotNull]
	UANodeId DataTypeId { [Description("The Node ID of the data type.")] get; set; }

    /// <summary>
    /// A unique name for the data type.
    /// </summary>
    [NotNull]
	UAQualifiedName Name { [Description("A unique name for the data type.")] get; set; }

    /// <summary>
    /// Converts the data type description to a data type info.
    /// </summary>
    [Description("Converts the data type description to a data type info.")]
    [NotNull]
	ValueResult ToUADataTypeInfoResult([NotNull] object readOnlyDataTypeSchema, bool requireBaseDataTypes);

    /// <summary>
    /// The definition of the structure data type.
    /// </summary>
    [NotNull]
	UAStructureDefinition StructureDefinition { [Description("The definition of the structure data type.")] get; set; }


}

}
