/*
 * Declares the COM-visible dual interface for the values that differ between OPC UA publishers and
 * subscribers, namely the managed security group parameters used to retrieve security keys.
 * _EasyUASubscriberAdaptableParameters repeats these members and adds resolver parameters. The
 * Guid and the member order form the binary contract with COM clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;


[CLSCompliant(false)]
[ComVisible(true), Guid("B567F45D-4581-40FC-9555-FA826E3477AD")]
[Description("Values that differentiate the OPC-UA publishers and subscribers.")]
[InterfaceKind(ComInterfaceKind.Dual)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UAPublisherSubscriberAdaptableParameters
{
    #region Object
    #region CLR interface

    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    #endregion
    #endregion
    #region IUAPublisherSubscriberAdaptableParameters

    #region Public Properties

    #region Public Properties - Main

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }

    #endregion
    #region Public Properties - Aliases

    /// <summary>
    /// Empty rather than null when the combination has no standard name; the setter is declared to
    /// throw ArgumentException.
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
    #region Public Methods - Trivial

    /// <summary>
    /// Declared without ThrowsNothing, so unlike the instance and shared subscriber parameters,
    /// Reset makes no promise about exceptions.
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
    /// NotNull on this nested object lets callers set its properties directly after reading it.
    /// </summary>
    [NotNull]
    ManagedSecurityGroupParameters ManagedSecurityGroupParameters{ [Description("Parameters of managed security groups used to retrieve security keys.")] get; set; }

    #endregion
}
