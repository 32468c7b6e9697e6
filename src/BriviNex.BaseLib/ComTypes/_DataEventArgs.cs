/*
 * Declares the COM-visible, IUnknown-based interface through which COM clients read the
 * object-typed payload of an event, alongside the System.Object members and a DisplayString at
 * dispatch id 0.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComTypes
{

/// <summary>
/// Contains Object-typed event data.
/// </summary>
[ComVisible(true)]
[Description("Contains Object-typed event data.")]
[Guid("0A1C63EB-39F4-4060-A1DB-AA4AB197C6DC")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _DataEventArgs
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

    /// <summary>
    /// DisplayString is declared as backed by Object.ToString. The read-only Data property that
    /// follows may be null and cannot be set through this interface.
    /// </summary>
    [Description("The display string for the current object.")]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString { get; }

    /// <summary>
    /// The data of the event.
    /// </summary>
    [Description("The data of the event.")]
    [CanBeNull]
    [DisplayName("Data")]
    object Data { get; }
}

}
