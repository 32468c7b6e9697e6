/*
 * Declares to COM clients the adaptable parameters of a subscriber object. These are managed
 * security group parameters, used in retrieving security keys, and the PubSub resolver parameters,
 * along with StandardName and Reset. Reset returns the properties to their defaults. The interface
 * is IUnknown-based, so clients depend on its member order and Guid.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;

/// <summary>
/// Adaptable parameters for isolated or non-isolated OPC-UA subscriber objects.
/// </summary>
[Description("Adaptable parameters for isolated or non-isolated OPC-UA subscriber objects.")]
[Guid("494CC092-F648-4A27-8910-7DB5E10E032A")]
[CLSCompliant(false)]
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Methods)]
[MembersFrom(typeof(_UAPublisherSubscriberAdaptableParameters))]
public interface _EasyUASubscriberAdaptableParameters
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
    /// An empty string, never null, means the combination has no standard name. The setter may
    /// throw ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull, Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// Declared non-null, so callers can read nested settings without a null check.
    /// </summary>
    [NotNull]
    ManagedSecurityGroupParameters ManagedSecurityGroupParameters { [Description("Parameters of managed security groups used to retrieve security keys.")] get; set; }

    /// <summary>
    /// Unlike the instance and shared parameter interfaces, this Reset carries no annotation that
    /// it never throws.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    void Reset();

    /// <summary>
    /// Holds the same resolver parameter groups as the resolver parameters interface, plus the
    /// client selector.
    /// </summary>
    [NotNull]
    EasyUAPubSubResolverParameters ResolverParameters { [Description("Defines OPC UA PubSub resolver parameters.")] get; set; }
}
