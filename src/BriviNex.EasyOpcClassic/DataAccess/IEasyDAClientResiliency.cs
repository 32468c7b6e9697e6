/*
 * Declares resiliency settings for an IEasyDAClient: a delay tied to pull errors and a
 * notification method. The attributes on PullErrorSpinDelay list 1 through int.MaxValue as valid.
 * They list 0, -1 and int.MinValue as invalid with ArgumentOutOfRangeException, so a zero delay is
 * not among the accepted values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591

/// <summary>
/// Provides access to resiliency for <see cref="IEasyDAClient"/> objects.
/// </summary>
[ComVisible(false)]
[Description("Provides access to resiliency for IEasyDAClient objects.")]
[InterfaceCompositor(typeof(EasyDAClientResiliencyCompositor))]
[SuppressMessage("Design", "CA1040:AvoidEmptyInterfaces", Justification = "OPCF requirement.")]
public interface IEasyDAClientResiliency
{
    /// <summary>
    /// Pull error spin delay (in milliseconds).
    /// </summary>
    [Description("Pull error spin delay (in milliseconds).")]
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(2147483647)]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    int PullErrorSpinDelay { get; set; }

    /// <summary>
    /// The only method here; it takes no arguments and returns nothing, so callers pass no data
    /// with the notification.
    /// </summary>
    void TargetStateLost();
}

#pragma warning restore CS1591
}
