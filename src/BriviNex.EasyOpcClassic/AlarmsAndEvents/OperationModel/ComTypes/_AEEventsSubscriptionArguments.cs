/*
 * Declares the COM contract for the arguments of an Alarms&Events event subscription. These are a
 * server descriptor, the subscription parameters, a flag for refreshing after each connection and
 * a caller state object. Both descriptor-like members are annotated non-null, and assigning null
 * is declared to raise ArgumentNullException. Clone returns an untyped copy, and MemberwiseClone
 * returns a shallow, typed one. The GUID and member order are the binary layout that COM clients
 * depend on.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

// ReSharper disable InheritdocConsiderUsage

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{

#region Enums

// None
#endregion

#region Interfaces

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.")]
[Guid("13AF6838-C205-49EE-84F5-D7C997C9D752")]
[InterfaceKind(ComInterfaceKind.ForOle)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_OperationArguments))]
public interface
    _AEEventsSubscriptionArguments
{
    /// <summary>
    /// The members of object are declared again, since a COM interface exposes only what it lists.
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
    /// This may hold any caller object, including null.
    /// </summary>
    [CanBeNull]
    object State
    {
        [Description("An arbitrary object associated with the Handle.")]
        get;
        set;
    }

    /// <summary>
    /// The shallow copy shares the server descriptor and subscription parameters with the source.
    /// Changing one of those objects through the copy also affects the original.
    /// </summary>
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationArguments MemberwiseClone();

    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    ServerDescriptor ServerDescriptor
    {
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        get;
        set;
    }

    /// <summary>
    /// Assigning null is declared to raise ArgumentNullException, the same as for ServerDescriptor.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    AESubscriptionParameters SubscriptionParameters
    {
        [Description("Subscription parameters to be used when the subscription is created.")]
        get;
        set;
    }

    [PropertyBehavior(true)]
    bool RefreshWhenActive
    {
        [Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")]
        get;
        set;
    }
}
#endregion

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
