/*
 * Declares the COM-visible, IUnknown-based contract for event arguments that carry an exception:
 * the redeclared Object members, the exception itself and a Clone method.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComTypes;

[ComVisible(true)]
[Description("Contains information about an exception for an event.")]
[Guid("11D2784C-114A-44DD-BD1B-40BE064F7C45")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _ExceptionEventArgs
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
    /// Exception may be null here, while _FailureEventArgs declares the same property as never
    /// null.
    /// </summary>
    [CanBeNull]
    Exception Exception { [Description("Contains the Exception carried by the event arguments.")] get; }

    /// <summary>
    /// Clone follows Exception in this interface, but _FailureEventArgs declares Clone before
    /// Exception, so the two interfaces put these members in different slots.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
}
