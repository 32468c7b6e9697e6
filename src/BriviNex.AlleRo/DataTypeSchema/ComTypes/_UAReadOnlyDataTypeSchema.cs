using System;
using System.Runtime.InteropServices;
using System.ComponentModel; // Description
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
/// <summary>
/// Provides read-only access to OPC UA data type schema.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides read-only access to OPC UA data type schema.")]
[Guid("b7cca8fc-5f30-44cd-88eb-7aab5b0c9f6f")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
public interface _UAReadOnlyDataTypeSchema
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
}

}
