/*
 * Declares the COM-visible, IUnknown-based interface of an object that holds a COM VARTYPE value.
 * The value is exposed as a VarTypes enum value, as a plain integer and, where one exists, as a
 * standard name. The interface also answers whether the type is an array or can serve as an array
 * element, and converts between an array type and its element type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComInterop.ComTypes
{

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Data type specifications used in COM. Contains .NET equivalents of COM VARTYPE.")]
[Guid("C5CA79AC-1310-4EAA-AFF4-8D5C48C2A4A4")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Info))]
public interface _VarType
{
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [Description("Gets the Type of the current instance.")]
    [CanBeNull, ThrowsNothing]
    Type GetType();

    [Description("The display string for the current object.")]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString { get; }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// A symbolic name of the current VarType if it has a standard name. Empty otherwise.
    /// </summary>
    [Description("A symbolic name of the current VarType if it has a standard name. Empty otherwise.")]
    [InvalidValue("unk", typeof(ArgumentException))]
    [NotNull]
    string StandardName { get; [param: CanBeNull] [Throws(typeof(System.ArgumentException))] set; }

    /// <summary>
    /// The declared limit of 0 to 0xFFFF covers every VarTypes constant, from Empty at 0 up to
    /// Illegal at 0xFFFF. The setter declares ArgumentOutOfRangeException for values outside it.
    /// </summary>
    [Description("The enumerated value of the data type.")]
    [ValueLimits(0, 0xFFFF)]
    VarTypes InternalValue { get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    [Description("Gets a value indicating whether the VarType is an array.")]
    bool IsArray { get; }

    [Description("Gets a value indicating whether the VarType can be an array element type.")]
    bool IsElementType { get; }

    [Description("The numerical (integer) value of the data type.")]
    [ValueLimits(0, 0xFFFF)]
    int NumericalValue { get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    [Description("Returns the VarType of the elements encompassed by the current array.")]
    [CanBeNull]
    VarType GetElementType();

    /// <summary>
    /// In VarTypes, an array type is the Array flag 0x2000 combined with an element type, for
    /// example ArrayOfBStr = 0x2000 | 8 = 0x2008. This call declares InvalidOperationException for
    /// types that cannot be made into an array.
    /// </summary>
    [Description("Returns a VarType object representing an array of the current type.")]
    [NotNull]
    [Throws(typeof(InvalidOperationException))]
    VarType MakeArrayType();
}

}
