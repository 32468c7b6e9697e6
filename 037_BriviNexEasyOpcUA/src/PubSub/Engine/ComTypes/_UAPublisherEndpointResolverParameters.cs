/*
 * Declares the COM-visible dual interface for the publisher endpoint resolver parameters. These
 * are three delays in milliseconds that pace resolution attempts, plus the choice of how the
 * PubSub configuration in the OPC UA server is accessed. MembersFrom names
 * _PeriodicResolverParameters. _UAPubSubResolverParameters exposes an object of this type as
 * PublisherEndpointResolverParameters.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Algorithms.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;


[CLSCompliant(false)]
[ComVisible(true), Guid("369B6E35-3357-4E40-8E15-A1D6F9BE4CBD")]
[Description("Contains parameters for the OPC UA publisher endpoint resolver object.")]
[InterfaceKind(ComInterfaceKind.Dual)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_PeriodicResolverParameters))]
public interface _UAPublisherEndpointResolverParameters
{
    #region Object
    #region CLR interface

    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    #endregion
    #endregion
    #region IUAPubSubPublisherResolverParameters

    #region Public Properties

    #region Public Properties - Main
    
    /// <summary>
    /// DispId 0 marks the default member for late-bound clients.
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
    /// The three delays are plain int milliseconds and carry no ValueLimits or Throws attributes,
    /// so this interface declares no allowed range. This one applies after a failed attempt,
    /// SuccessRetrialDelay after a successful one.
    /// </summary>
    int FailureRetrialDelay { [Description("Delay before a new resolution attempt after a failed resolution. In milliseconds.")] get; set; }
    int MaximumWaitDelay { [Description("Maximum allowed wait time before a resolution attempt. In milliseconds.")] get; set; }
    int SuccessRetrialDelay { [Description("Delay before a new resolution attempt after a successful resolution. In milliseconds.")] get; set; }
    /// <summary>
    /// An enumeration value rather than a nested parameter object, so it is set directly.
    /// </summary>
    UAPubSubConfigurationAccessMethod PubSubConfigurationAccessMethod { [Description("Selects how will be the PubSub configuration (in the OPC UA server) accessed.")] get; set; }

    #endregion
}
