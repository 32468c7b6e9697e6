/*
 * Declares the COM contract that groups the shared Alarms&Events parameter sets: client, engine,
 * link and machine parameters. Each group sits behind a non-null property, and assigning null is
 * declared to raise ArgumentNullException. Reset returns the whole bundle to its defaults, and
 * Clone gives a copy that can be changed separately. The GUID and member order are the layout that
 * COM callers depend on.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Engine;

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
[Description("Parameters that are always shared by all instances of the component.")]
[Guid("4BF84E81-52FC-4736-817C-C1A8100E7E43")]
[InterfaceKind(ComInterfaceKind.ForOle)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface
    _EasyAESharedParameters
{
    /// <summary>
    /// The members of object are declared again so that COM clients can reach them through this
    /// interface.
    /// </summary>
    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current Link.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId 0 marks this as the default COM member, and it returns the same text as ToString.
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
    /// Assigning null is permitted, but the getter is annotated to return a non-null string.
    /// </summary>
    [NotNull]
    string StandardName
    {
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        [CanBeNull]
        set;
    }

    /// <summary>
    /// This group and the other three are each annotated non-null. To change a group, assign a new
    /// or cloned object instead of null.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    EasyAEClientParameters ClientParameters
    {
        [Description("Contains parameters that influence operations that target a specific OPC server as a whole.")]
        get;
        set;
    }

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    EasyAEEngineParameters EngineParameters
    {
        [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
        get;
        set;
    }

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    EasyAELinkParameters LinkParameters
    {
        [Description("A \"link\" represents a live subscription connection to OPC events. Contains parameters that influence how EasyOPC works with OPC event subscriptions.")]
        get;
        set;
    }

    /// <summary>
    /// Unlike the other three groups, this one is typed with the general machine-parameter class
    /// rather than an Alarms&amp;Events-specific one.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    EasyMachineParameters MachineParameters
    {
        [Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
        get;
        set;
    }

    /// <summary>
    /// Reset acts on this object in place. Clone it first if the earlier values are still needed.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    void Reset();
}
#endregion

}
