/*
 * Declares the COM-visible, IUnknown-based contract for event arguments that describe a failure.
 * The exception they carry is declared non-null, and it sits alongside the redeclared Object
 * members and Clone.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComTypes;

/// <summary>
/// MembersFrom names _ExceptionEventArgs, and this interface copies its members rather than
/// inheriting them, so the slots here follow the order written in this file.
/// </summary>
[ComVisible(true)]
[Description("Contains information about a failure for an event.")]
[Guid("2EC5B913-FB3B-4ADF-A41E-E7B13D6B234B")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_ExceptionEventArgs))]
public interface _FailureEventArgs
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
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Clone comes before the separator and Exception after it, which makes Exception the last
    /// slot. In _ExceptionEventArgs, Clone is last instead.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    // ----------------------------------------------------------------------

    [NotNull]
    Exception Exception { [Description("Contains the Exception carried by the event arguments.")] get; }
}
