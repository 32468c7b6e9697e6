/*
 * Exposes a widget to COM clients through an IUnknown-based interface with a fixed GUID. It
 * re-declares the System.Object members so COM callers can reach them. It also adds a display
 * string, a settable reference tag, cloning, service lookup by type or by type name, and a value
 * comparison that is declared apart from Equals.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Widgets.ComTypes;

/// <summary>
/// A portable component.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[System.Runtime.InteropServices.Guid("9120435F-3DDE-4BFA-A307-A6CAD683834A")]
[Description("A portable component.")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _Widget
{
    #region Methods

    /// <summary>
    /// Re-declared here because COM clients of an IUnknown interface see only the members the
    /// interface itself lists.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) marks this as the interface's default value member, and the ImplementedThrough
    /// annotation ties it to object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// The getter is annotated never to return null, but the setter parameter may be null.
    /// </summary>
    [NotNull]
    string CustomReference { [Description("Can be used to distinguish otherwise equal widgets.")] get; [param: CanBeNull] set; }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// A null type is declared to raise ArgumentNullException, and the result may be null.
    /// </summary>
    [CanBeNull]
    [Description("Gets the service object of the specified type.")]
    [Throws(typeof(ArgumentNullException))] // Argument is null
    object GetService([NotNull] Type serviceType);

    /// <summary>
    /// Unlike GetService, a null type name is allowed here.
    /// </summary>
    [CanBeNull]
    [Description("Gets the service object of the specified type, given by type name.")]
    object? GetServiceByName([CanBeNull] string serviceTypeName);

    [Description("Determines whether this instance has the same value as a given other instance.")]
    bool ValueEquals([CanBeNull] object other);

    #endregion
}
