/*
 * Declares to COM clients the parameters that affect only one subscriber instance: plug-in
 * configurations, plug-in setups, StandardName and a Reset that is declared not to throw. The
 * member set matches the shared subscriber parameters; the two differ by scope, according to their
 * descriptions. Because the interface is IUnknown-based, members must keep their order and the
 * Guid must stay fixed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;

/// <summary>
/// Represents the '_EasyUASubscriberInstanceParameters' type as seen by COM.
/// </summary>
[Description("Contains parameters that influence the behavior of just this instance of the OPC-UA subscriber component.")]
[Guid("BA81311A-64D2-43E4-AAC2-57CB06815BFF")]
[CLSCompliant(false)]
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Methods)]
[MembersFrom(typeof(_ComponentParameters))]
public interface _EasyUASubscriberInstanceParameters
{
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

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// The getter is declared not to throw and yields empty rather than null when there is no
    /// standard name. The setter may throw ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull, Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// Null is declared an invalid value: assigning null throws ArgumentNullException. The getter
    /// is declared not to throw and never to return null, and the collection holds no null items.
    /// </summary>
    [NotNull, ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    ConfigurationPartCollection PluginConfigurations { [Description("Configurations of plug-ins for the client object instance.")] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Same contract as PluginConfigurations: a null assignment throws ArgumentNullException, and
    /// reads return a non-null collection without null items.
    /// </summary>
    [NotNull, ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    PluginSetupCollection PluginSetups { [Description("Setups of plug-ins for the client object instance.")] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Declared not to throw, so it can be called without exception handling to restore the
    /// defaults.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    [ThrowsNothing]
    void Reset();
}
