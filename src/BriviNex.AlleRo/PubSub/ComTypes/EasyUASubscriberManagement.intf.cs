/*
 * Declares the COM-visible default interface for the subscriber's static, process-wide settings:
 * the default adaptable parameters for non-isolated subscribers, the shared parameters and a
 * shared subscriber instance. Through MembersFrom(_Widget) it first repeats the general widget
 * members (display string, custom reference, cloning, service lookup, value equality), then adds
 * the subscriber-specific properties. The Guid and the IUnknown interface type fix its COM
 * identity and binding.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Widgets.ComTypes;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes;

#pragma warning disable 108

/// <summary>
/// Allows static management and configuration of the EasyUASubscriber object.
/// </summary>
[ComVisible(true)]
[CLSCompliant(false)]
[MembersFrom(typeof(_Widget))]
[InterfaceKind(ComInterfaceKind.DefaultInterface)]
[Description("Allows static management and configuration of the EasyUASubscriber object.")]
[Guid("B40CCFD3-C5B2-4E9A-ADCB-075C89FFB45C")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _EasyUASubscriberManagement
{
    [JetBrains.Annotations.NotNull]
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
    /// DispId(0) makes DisplayString the default COM member, which a client reads when it uses the
    /// object without naming a member; ImplementedThrough routes it to object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// The getter is declared non-null while the setter accepts null, so reading the value after
    /// assigning null still yields a non-null string by contract.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string CustomReference
    {
        [Description("Can be used to distinguish otherwise equal widgets.")]
        get;
        [CanBeNull]
        set;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    [CanBeNull]
    [Description("Gets the service object of the specified type.")]
    [Throws(typeof(ArgumentNullException))]
    object GetService([JetBrains.Annotations.NotNull] Type serviceType);

    [CanBeNull]
    [Description("Gets the service object of the specified type, given by type name.")]
    object GetServiceByName([CanBeNull] string serviceTypeName);

    [Description("Determines whether this instance has the same value as a given other instance.")]
    bool ValueEquals([CanBeNull] object other);

    /// <summary>
    /// Assigning null is declared to throw ArgumentNullException, both by Throws on the setter and
    /// by the Testing.InvalidValue entry; SharedParameters below follows the same rule.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
    Engine.EasyUASubscriberAdaptableParameters AdaptableParameters
    {
        [Description("Contains default adaptable parameters for non-isolated subscribers.")]
        get;
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    /// <summary>
    /// Read-only: the shared subscriber is exposed through its _EasyUASubscriber interface and
    /// cannot be replaced through this interface.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    _EasyUASubscriber SharedInstance
    {
        [Description("A default, shared instance of the subscriber object.")]
        get;
    }

    [JetBrains.Annotations.NotNull]
    [Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
    Engine.EasyUASubscriberSharedParameters SharedParameters
    {
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        get;
        [Throws(typeof(ArgumentNullException))]
        set;
    }
}

#pragma warning restore 108
