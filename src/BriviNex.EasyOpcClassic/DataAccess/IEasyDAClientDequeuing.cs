/*
 * Declares queue settings for item changes of an IEasyDAClient. On
 * ItemChangedQueueCapacityRequest, the attributes list 1 as the smallest valid value and 0 as
 * invalid. In contrast, PullItemChangedQueueCapacity on IEasyDAClient lists 0 as valid.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591

/// <summary>
/// Provides access to dequeuing for <see cref="IEasyDAClient"/> objects.
/// </summary>
[ComVisible(false)]
[Description("Provides access to dequeuing for IEasyDAClient objects.")]
[InterfaceCompositor(typeof(EasyDAClientDequeuingCompositor))]
public interface IEasyDAClientDequeuing
{
    /// <summary>
    /// Requested capacity of the queue for item changes.
    /// </summary>
    [Description("Requested capacity of the queue for item changes.")]
    [PropertyBehavior(true)]
    [DataMember]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(2147483647)]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    int ItemChangedQueueCapacityRequest { get; set; }

    /// <summary>
    /// Only PropertyBehavior is applied here, so no valid or invalid values and no unit are stated
    /// for this timeout.
    /// </summary>
    [PropertyBehavior(true)]
    int ItemChangedQueuePollingTimeout { get; set; }
}

#pragma warning restore CS1591
}
