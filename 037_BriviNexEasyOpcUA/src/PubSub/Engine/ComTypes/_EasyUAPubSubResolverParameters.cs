/*
 * Declares the COM-visible dual interface through which COM clients reach the PubSub resolver
 * parameters of the easy-level objects. It repeats every member of _UAPubSubResolverParameters,
 * the interface named in MembersFrom, and adds ClientSelector. It re-declares those members
 * instead of inheriting them, so one flat interface carries them all. The Guid identifies the
 * interface to COM clients, and member order fixes the vtable layout, so neither can change
 * without breaking compiled clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;


[CLSCompliant(false)]
[ComVisible(true), Guid("26FDDFB7-1197-4B0A-9951-53B1C2847970")]
[Description("Contains OPC UA PubSub resolver implementation parameters.")]
[InterfaceKind(ComInterfaceKind.Dual)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAPubSubResolverParameters))]
public interface _EasyUAPubSubResolverParameters
{
    #region Object
    #region CLR interface

    /// <summary>
    /// Redeclared with new so that COM clients, which see only interface members, can call
    /// ToString, Equals, GetHashCode and GetType through this interface.
    /// </summary>
    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    #endregion
    #endregion
    #region IUAPubSubResolverParameters

    #region Public Properties

    #region Public Properties - Main

    /// <summary>
    /// DispId 0 makes this the default member for late-bound clients, and ImplementedThrough ties
    /// it to object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }

    #endregion
    #region Public Properties - Aliases

    /// <summary>
    /// The getter is declared never null and never throwing, so a combination without a standard
    /// name reads as an empty string; the setter may take null and is declared to throw
    /// ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
                          [ThrowsNothing] get;
                          [CanBeNull]
                          [Throws(typeof(ArgumentException))] set; }

    #endregion

    #endregion
    #region Public Methods

    #region Public Methods - Non trivial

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


    [NotNull]
    UAPublisherConfigurationResolutionParameters ConfigurationResolutionParameters{ [Description("Defines parameters for the publisher configuration resolution.")] get; set; }

    [NotNull]
    UAPublisherEndpointResolverParameters PublisherEndpointResolverParameters{ [Description("Defines parameters for the publisher endpoint resolver.")] get; set; }

    [NotNull]
    PeriodicResolverParameters PublisherFileResourceResolverParameters{ [Description("Defines parameters for the publisher file resource resolver.")] get; set; }

    /// <summary>
    /// The only member not repeated from _UAPubSubResolverParameters; it selects the client object
    /// the resolver operations use.
    /// </summary>
    [NotNull]
    EasyUAClientSelector ClientSelector{ [Description("The selector of the client object that is used for the PubSub resolver operations.")] get; set; }

    #endregion
}
