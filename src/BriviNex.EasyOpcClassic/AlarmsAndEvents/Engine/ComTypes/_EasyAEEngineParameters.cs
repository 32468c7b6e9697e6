/*
 * Declares the COM contract for engine-level Alarms&Events parameters: garbage collection period,
 * worker sleep delay, default event queue size and maximum client age. Like the other parameter
 * interfaces here, it is IUnknown-based with a fixed GUID. Member order and GUID are part of what
 * compiled COM clients depend on. The description attribute states that these values are shared by
 * all client instances.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Runtime.InteropServices;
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
[Description("Contains parameters that are perpetually shared among all instances of the OPC Alarms&Events client object.")]
[Guid("CA789341-2F42-4D8B-9BBD-26BCB78722D7")]
[InterfaceKind(ComInterfaceKind.ForOle)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_EasyEngineParameters))]
public interface
    _EasyAEEngineParameters
{
    /// <summary>
    /// The members of object are declared again so that COM clients can reach them, since a COM
    /// interface inherits no base members.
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
    /// Null may be assigned, but the annotations promise that reads return a non-null string.
    /// </summary>
    [NotNull]
    string StandardName
    {
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        [CanBeNull]
        set;
    }

    int GarbageCollectionPeriod
    {
        [Description("Garbage collection period. Number of milliseconds.")]
        get;
        set;
    }

    int WorkerSleepDelay
    {
        [Description("Worker sleep delay. Number of milliseconds.")]
        get;
        set;
    }

    /// <summary>
    /// This value is a count of events, not a time in milliseconds like the other properties of
    /// this interface.
    /// </summary>
    int DefaultEventQueueSize
    {
        [Description("Default event queue size.")]
        get;
        set;
    }

    /// <summary>
    /// Like the periods above, this is in milliseconds; for example, 60000 is one minute.
    /// </summary>
    int MaxClientAge
    {
        [Description("Maximum client age. Number of milliseconds.")]
        get;
        set;
    }
}
#endregion

}
