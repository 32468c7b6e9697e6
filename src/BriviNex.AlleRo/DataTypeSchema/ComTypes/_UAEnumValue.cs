using System;
using System.Runtime.InteropServices;
using System.ComponentModel; // Description
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
/// <summary>
/// A human-readable representation of an OPC UA enumeration.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A human-readable representation of an OPC UA enumeration.")]
[Guid("e7ecb7fc-45db-4c78-b7a2-9baf140482a4")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.DispInterface)]
[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
public interface _UAEnumValue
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
    /// The integer representation of an enumeration. A decimal.
    /// </summary>
    [VBScriptCompatible(false)]
    decimal DecimalValue { [Description("The integer representation of an enumeration. A decimal.")] get; set; }

    /// <summary>
    /// A localized description of the enumeration value.
    /// </summary>
    [NotNull]
    string Description { [Description("A localized description of the enumeration value.")] get; [CanBeNull] set; }

    /// <summary>
    /// A human-readable representation of the value of the enumeration.
    /// </summary>
    [NotNull]
    string DisplayName { [Description("A human-readable representation of the value of the enumeration.")] get; [CanBeNull] set; }

    /// <summary>
    /// The integer representation of an enumeration. A 32-bit signed integer.
    /// </summary>
    int Int32Value { [Description("The integer representation of an enumeration. A 32-bit signed integer.")] get; set; }

    /// <summary>
    /// The integer representation of an enumeration.
    /// </summary>
    [VB6Compatible(false)]
    [VBScriptCompatible(false)]
    long Value { [Description("The integer representation of an enumeration.")] get; set; }
}

}
