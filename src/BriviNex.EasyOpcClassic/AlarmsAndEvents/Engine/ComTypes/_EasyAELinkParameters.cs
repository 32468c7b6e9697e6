/*
 * Declares the COM contract for parameters of Alarms&Events event subscription links. These are
 * the retrial delay, the buffer size and the fastest and slowest notification rates. The interface
 * is IUnknown-based with a fixed GUID. Its member order and signatures make up the binary layout
 * that compiled COM clients use.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.ComTypes;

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
[Description("Contains parameters that influence operations that target a specific OPC item.")]
[Guid("776CD206-1C58-4E31-A753-CFE977A3FC57")]
[InterfaceKind(ComInterfaceKind.ForOle)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface
    _EasyAELinkParameters
{
    /// <summary>
    /// The members of object are declared again, since a COM interface carries no inherited
    /// members.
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
    /// Null may be written, but reads are annotated as non-null.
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
    /// This is in milliseconds; for example, 30000 waits thirty seconds between retrials.
    /// </summary>
    int LinkRetrialDelay
    {
        [Description("Link retrial delay. Number of milliseconds.")]
        get;
        set;
    }

    int BufferSize
    {
        [Description("Subscription buffer size.")]
        get;
        set;
    }

    /// <summary>
    /// Both rates are intervals in milliseconds, so the fastest is the smaller number, for example
    /// 100 against 5000. This interface does not enforce that order.
    /// </summary>
    int FastestNotificationRate
    {
        [Description("Fastest notification rate. Number of milliseconds.")]
        get;
        set;
    }

    int SlowestNotificationRate
    {
        [Description("Slowest notification rate. Number of milliseconds.")]
        get;
        set;
    }
}
#endregion

}
