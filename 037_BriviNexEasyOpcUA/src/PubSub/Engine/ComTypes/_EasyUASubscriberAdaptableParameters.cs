/*
 * Declares the COM-visible dual interface for subscriber adaptable parameters. It repeats the
 * members of _UAPublisherSubscriberAdaptableParameters, named in MembersFrom, including
 * ManagedSecurityGroupParameters. It also adds ResolverParameters, which nests an
 * EasyUAPubSubResolverParameters object of the kind described by _EasyUAPubSubResolverParameters.
 * As with the sibling interfaces, compiled COM clients bind to the Guid and the declaration order.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;


[CLSCompliant(false)]
[ComVisible(true), Guid("494CC092-F648-4A27-8910-7DB5E10E032A")]
[Description("Adaptable parameters for isolated or non-isolated OPC-UA subscriber objects.")]
[InterfaceKind(ComInterfaceKind.Dual)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAPublisherSubscriberAdaptableParameters))]
public interface _EasyUASubscriberAdaptableParameters
{
    #region Object
    #region CLR interface

    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    #endregion
    #endregion
    #region IUASubscriberAdaptableParameters

    #region Public Properties

    #region Public Properties - Main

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

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion
    #region Public Methods - Trivial

    /// <summary>
    /// Unlike the resolver interfaces, this one exposes Reset to restore defaults; it carries no
    /// ThrowsNothing mark, while the instance and shared subscriber interfaces do.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    void Reset();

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
    /// Same member as in _UAPublisherSubscriberAdaptableParameters, repeated so that COM clients
    /// also find it on this interface.
    /// </summary>
    [NotNull]
    ManagedSecurityGroupParameters ManagedSecurityGroupParameters{ [Description("Parameters of managed security groups used to retrieve security keys.")] get; set; }

    /// <summary>
    /// Marked NotNull, so the getter is declared never to return null and callers can set nested
    /// properties without a null check.
    /// </summary>
    [NotNull]
    EasyUAPubSubResolverParameters ResolverParameters { [Description("Defines OPC UA PubSub resolver parameters.")] get; set; }

    #endregion
}
