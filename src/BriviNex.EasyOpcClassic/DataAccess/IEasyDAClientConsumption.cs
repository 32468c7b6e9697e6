/*
 * Declares the settings for reaching a client through a communication binding: the Binding to use,
 * a connection retrial period, and a fault event. InterfaceCompositor ties
 * EasyDAClientConsumptionCompositor to this interface. The attributes list ConnectionRetrialPeriod
 * values from 0 to int.MaxValue (2147483647) as valid. They list -1 and int.MinValue as invalid,
 * paired with ArgumentOutOfRangeException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591

/// <summary>
/// Provides access to consumption for <see cref="IEasyDAClient"/> objects.
/// </summary>
[ComVisible(false)]
[Description("Provides access to consumption for IEasyDAClient objects.")]
[InterfaceCompositor(typeof(EasyDAClientConsumptionCompositor))]
[SuppressMessage("Design", "CA1040:AvoidEmptyInterfaces", Justification = "OPCF requirement.")]
public interface IEasyDAClientConsumption
{
    /// <summary>
    /// The client binding used for communication with the provider.
    /// </summary>
    [Description("The client binding used for communication with the provider.")]
    [DataMember]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    Binding ClientBinding { get; set; }

    /// <summary>
    /// Connection retrial period (in milliseconds).
    /// </summary>
    [Description("Connection retrial period (in milliseconds).")]
    [PropertyBehavior(true)]
    [DataMember]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(2147483647)]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    int ConnectionRetrialPeriod { get; set; }

    /// <summary>
    /// Declared with the non-generic EventHandler, so handlers receive a plain EventArgs that
    /// carries no fault detail.
    /// </summary>
    event EventHandler ConnectionFaulted;
}

#pragma warning restore CS1591
}
