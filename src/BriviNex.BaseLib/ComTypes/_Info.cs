/*
 * Declares the COM-visible, IUnknown-based contract for an object that holds information, with
 * only the redeclared Object members, a default DisplayString member and Clone.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComTypes;

[CLSCompliant(false)]
[ComVisible(true)]
[Description("An object that holds information.")]
[Guid("B9103DFD-BACE-4392-AFB0-FF2BFC9C7AB7")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Object2))]
public interface _Info
{
    // _Object
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();
    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);
    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();
    /// <summary>
    /// Here DisplayString is also marked ThrowsNothing, unlike DisplayString in _Exception2 or
    /// _GenericError.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [ThrowsNothing]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Clone is declared to return a non-null copy typed as object, so COM callers must cast the
    /// result.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
}
