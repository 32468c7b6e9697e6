/*
 * Declares the COM contract for settings that apply to a single Alarms&Events client object. The
 * settings are: flags choosing which client implementations are enabled, cache persistence,
 * plug-in configurations and setups, hold periods and the mode. Reference-typed members are
 * annotated as non-null, and assigning null is declared to raise ArgumentNullException. Reset
 * returns the object to defaults and Clone produces an independent copy. Member order and the GUID
 * form the layout that COM clients bind to.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Engine.ComTypes;

// ReSharper disable InheritdocConsiderUsage

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{

#region Enums

// None
#endregion

#region Interfaces

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains parameters that influence the behavior of just this instance of the OPC-A&amp;E client component.")]
[Guid("6EC497D4-DAFD-44FE-808B-E75B7B44D2FF")]
[InterfaceKind(ComInterfaceKind.ForOle)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_EasyInstanceParameters))]
public interface
    _EasyAEInstanceParameters
{
    /// <summary>
    /// The members of object are declared again because a COM interface exposes only what it lists
    /// itself.
    /// </summary>
    [CanBeNull]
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
    /// DispId 0 makes this the default COM member, and it returns the same text as ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// The setter accepts null, while the getter is annotated never to return null.
    /// </summary>
    [NotNull]
    string StandardName
    {
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        [CanBeNull]
        set;
    }

    bool EnableCachePersistence
    {
        [Description("Determines whether information cached by the client will be persisted.")]
        get;
        set;
    }

    /// <summary>
    /// Each of the three client flags is an independent bool. This interface sets no rule on which
    /// combinations are allowed.
    /// </summary>
    bool EnableNativeClient
    {
        [Description("Determines whether the OPC client implemented in native code is enabled.")]
        get;
        set;
    }

    bool EnableNetApiClient
    {
        [Description("Determines whether the client implemented using OPC NET API is enabled.")]
        get;
        set;
    }

    bool EnableServiceClient
    {
        [Description("Determines whether the OPC client implemented through service provider is enabled.")]
        get;
        set;
    }

    /// <summary>
    /// Neither the collection nor any element in it may be null. Assigning a null collection is
    /// declared to raise ArgumentNullException.
    /// </summary>
    [ElementsNotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    ConfigurationPartCollection PluginConfigurations
    {
        [Description("Configurations of plug-ins for the client object instance.")]
        get;
        set;
    }

    /// <summary>
    /// The same rules apply as for plug-in configurations: a non-null collection with non-null
    /// elements, and null assignment is rejected.
    /// </summary>
    [ElementsNotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    PluginSetupCollection PluginSetups
    {
        [Description("Setups of plug-ins for the client object instance.")]
        get;
        set;
    }

    /// <summary>
    /// Reset changes this object in place. A caller that needs the current settings afterwards
    /// should Clone first.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    void Reset();

    /// <summary>
    /// Assigning null is declared to raise ArgumentNullException, so replace the object instead of
    /// clearing it.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    EasyAEClientHoldPeriods HoldPeriods
    {
        [Description("Specifies optimization parameters that reduce the load on the OPC server.")]
        get;
        set;
    }

    /// <summary>
    /// Null is rejected here in the same way as for HoldPeriods.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    EasyAEClientMode Mode
    {
        [Description("Specifies common parameters.")]
        get;
        set;
    }
}
#endregion

}
