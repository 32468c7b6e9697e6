/*
 * Declares to COM clients the parameters of the PubSub resolver. These cover publisher
 * configuration resolution, publisher endpoint resolution and periodic resolution of publisher
 * file resources. They sit alongside StandardName and the standard object members. The
 * subscriber's own resolver parameters interface repeats these three groups and adds a client
 * selector. The interface is IUnknown-based, so member order and the Guid must stay as they are.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;

/// <summary>
/// Represents the '_UAPubSubResolverParameters' type as seen by COM.
/// </summary>
[Description("Contains parameters for the OPC UA PubSub resolver.")]
[Guid("944E8BD0-A740-49F1-BCAE-6D190283E4F4")]
[CLSCompliant(false)]
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Methods)]
[MembersFrom(typeof(_Parameters))]
public interface _UAPubSubResolverParameters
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
    /// No standard name is reported as an empty string, never null. The setter may throw
    /// ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull, Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// Each of the three parameter groups is declared non-null, so the getters can be used
    /// directly.
    /// </summary>
    [NotNull]
    UAPublisherConfigurationResolutionParameters ConfigurationResolutionParameters { [Description("Defines parameters for the publisher configuration resolution.")] get; set; }

    [NotNull]
    UAPublisherEndpointResolverParameters PublisherEndpointResolverParameters { [Description("Defines parameters for the publisher endpoint resolver.")] get; set; }

    /// <summary>
    /// The file resource resolver is configured through general periodic resolver parameters.
    /// </summary>
    [NotNull]
    PeriodicResolverParameters PublisherFileResourceResolverParameters { [Description("Defines parameters for the publisher file resource resolver.")] get; set; }
}
