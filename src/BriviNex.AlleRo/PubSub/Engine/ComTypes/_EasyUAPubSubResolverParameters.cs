/*
 * Declares to COM clients the parameters of the PubSub resolver implementation. It has the three
 * resolver parameter groups of _UAPubSubResolverParameters (configuration resolution, publisher
 * endpoint resolution and periodic file resource resolution), plus a selector for the client
 * object used in resolver operations. As an IUnknown-based interface, its member order and Guid
 * define the binding that built clients use.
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
///  Represents the '_EasyUAPubSubResolverParameters' type as seen by COM.
/// </summary>
[Description("Contains OPC UA PubSub resolver implementation parameters.")]
[Guid("26FDDFB7-1197-4B0A-9951-53B1C2847970")]
[CLSCompliant(false)]
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Methods)]
[MembersFrom(typeof(_UAPubSubResolverParameters))]
public interface _EasyUAPubSubResolverParameters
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
    /// Reading never throws and yields an empty string when no standard name applies. Setting is
    /// declared to possibly throw ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull, Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// All four parameter properties below are declared non-null, so each getter always returns an
    /// object to work with.
    /// </summary>
    [NotNull]
    UAPublisherConfigurationResolutionParameters ConfigurationResolutionParameters { [Description("Defines parameters for the publisher configuration resolution.")] get; set; }

    [NotNull]
    UAPublisherEndpointResolverParameters PublisherEndpointResolverParameters { [Description("Defines parameters for the publisher endpoint resolver.")] get; set; }

    /// <summary>
    /// Typed as general periodic resolver parameters rather than a type specific to file resources.
    /// </summary>
    [NotNull]
    PeriodicResolverParameters PublisherFileResourceResolverParameters { [Description("Defines parameters for the publisher file resource resolver.")] get; set; }

    /// <summary>
    /// Not present on _UAPubSubResolverParameters; it selects which client object the resolver
    /// operations run through.
    /// </summary>
    [NotNull]
    EasyUAClientSelector ClientSelector { [Description("The selector of the client object that is used for the PubSub resolver operations.")] get; set; }
}
