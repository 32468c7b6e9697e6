/*
 * Declares the COM-visible, IUnknown-based interface for the parameters that shape a generic
 * component. These are an optional standard name, the plug-in configurations and the plug-in
 * setups for a client instance, with Reset to restore the defaults and Clone to copy them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComTypes
{

/// <summary>
/// Keep the Guid and member order stable, since COM clients of this IUnknown-based interface call
/// members by vtable position.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains parameters that influence the behavior of a generic component.")]
[Guid("CF8BA9E2-1527-434F-A8AD-15179D4EF1A7")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _ComponentParameters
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
    /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
    /// </summary>
    [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
    [ThrowsNothing]
    [NotNull]
    string StandardName { get; [param: CanBeNull] [Throws(typeof(System.ArgumentException))] set; }

    /// <summary>
    /// The collection is declared never null and free of null items, and assigning null to the
    /// setter is declared to raise ArgumentNullException. To clear it, assign an empty collection
    /// rather than null.
    /// </summary>
    [Description("Configurations of plug-ins for the client object instance.")]
    [ThrowsNothing]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [ItemNotNull]
    [NotNull]
    ConfigurationPartCollection PluginConfigurations { get; [param: Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// The same null rules hold as for PluginConfigurations: no null collection, no null items, and
    /// ArgumentNullException from the setter on null.
    /// </summary>
    [Description("Setups of plug-ins for the client object instance.")]
    [ThrowsNothing]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [ItemNotNull]
    [NotNull]
    PluginSetupCollection PluginSetups { get; [param: Throws(typeof(ArgumentNullException))] set; }

    [Description("Sets the object properties back to their defaults.")]
    [ThrowsNothing]
    void Reset();
}

}
