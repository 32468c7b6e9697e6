/*
 * Declares the COM-visible dual interface for the PubSub resolver parameters. It groups three
 * nested parameter objects: publisher configuration resolution, publisher endpoint resolver and
 * publisher file resource resolver. _EasyUAPubSubResolverParameters repeats this member list and
 * adds a client selector. Because COM clients bind by Guid and vtable order, reordering members
 * here breaks them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;


[CLSCompliant(false)]
[ComVisible(true), Guid("944E8BD0-A740-49F1-BCAE-6D190283E4F4")]
[Description("Contains parameters for the OPC UA PubSub resolver.")]
[InterfaceKind(ComInterfaceKind.Dual)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UAPubSubResolverParameters
{
    #region Object
    #region CLR interface

    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    #endregion
    #endregion
    #region IUAPubSubResolverParameters

    #region Public Properties

    #region Public Properties - Main

    /// <summary>
    /// DispId 0 marks the default member for late-bound clients, implemented through
    /// object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }

    #endregion
    #region Public Properties - Aliases

    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
                          [ThrowsNothing] get;
                          [CanBeNull]
                          [Throws(typeof(ArgumentException))] set; }

    #endregion

    #endregion
    #region Public Methods

    #region Public Methods - Non trivial

    /// <summary>
    /// Returns a plain object rather than a typed parameter object.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion
    #region Object - Methods overriding

    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();

    #endregion

    #endregion


    /// <summary>
    /// Each nested parameter object is marked NotNull, so callers can read it and set its
    /// properties without a null check.
    /// </summary>
    [NotNull]
    UAPublisherConfigurationResolutionParameters ConfigurationResolutionParameters{ [Description("Defines parameters for the publisher configuration resolution.")] get; set; }

    [NotNull]
    UAPublisherEndpointResolverParameters PublisherEndpointResolverParameters{ [Description("Defines parameters for the publisher endpoint resolver.")] get; set; }

    /// <summary>
    /// Typed as the general PeriodicResolverParameters, while the endpoint resolver has its own
    /// UAPublisherEndpointResolverParameters type.
    /// </summary>
    [NotNull]
    PeriodicResolverParameters PublisherFileResourceResolverParameters{ [Description("Defines parameters for the publisher file resource resolver.")] get; set; }

    #endregion
}
