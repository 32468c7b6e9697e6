/*
 * Declares the COM-visible dual interface for the parameters of publisher configuration
 * resolution. Besides the usual object members, it holds two numbers that feed the message receive
 * timeout: a multiplier and an absolute increase in milliseconds. According to their descriptions,
 * both are combined with the keep alive time. Both setters are declared to reject values outside
 * their limits.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;


[CLSCompliant(false)]
[ComVisible(true), Guid("64684BBB-2874-47A7-99D7-73EDD3E1E02F")]
[Description("Represents parameters for the OPC UA PubSub publisher configuration resolution.")]
[InterfaceKind(ComInterfaceKind.Dual)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UAPublisherConfigurationResolutionParameters
{
    #region Object
    #region CLR interface

    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    #endregion
    #endregion
    #region IUAPublisherConfigurationResolutionParameters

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
    /// ValueLimits keeps the factor between 1.0 and double.MaxValue; a value below that, such as
    /// 0.5, is declared to make the setter throw ArgumentOutOfRangeException. A factor of 1.0
    /// leaves the keep alive time unmultiplied.
    /// </summary>
    [ValueLimits(1.0, double.MaxValue)]
    double MessageReceiveTimeoutFactor { [Description("For computing the message receive timeout, determines the multiplier used to increase the keep alive time.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// The increase may range from 0.0, adding no delay, up to double.MaxValue; a negative value
    /// such as -1.0 is declared to throw ArgumentOutOfRangeException. Unlike the unitless factor,
    /// it is in milliseconds.
    /// </summary>
    [ValueLimits(0.0, double.MaxValue)]
    double MessageReceiveTimeoutIncrease { [Description("For computing the message receive timeout, determines the absolute additional delay added. In milliseconds.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    #endregion
}
