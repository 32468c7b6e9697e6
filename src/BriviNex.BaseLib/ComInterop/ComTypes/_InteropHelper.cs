/*
 * Declares the COM-visible, IUnknown-based interface of a helper whose one operation, AsObject,
 * accepts any value, including null, and returns an object.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComInterop.ComTypes
{

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides helper methods for interoperability with the COM technology.")]
[Guid("8A0FF843-180E-4175-B60F-51AACA05262E")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _InteropHelper
{
    [Description("Gets the Type of the current instance.")]
    [CanBeNull, ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) makes this the default member for late-bound COM callers, and it is declared as
    /// backed by Object.ToString.
    /// </summary>
    [Description("The display string for the current object.")]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString { get; }

    [CanBeNull]
    [Description("Casts the input argument to an object.")]
    object AsObject([CanBeNull] object obj);
}

}
