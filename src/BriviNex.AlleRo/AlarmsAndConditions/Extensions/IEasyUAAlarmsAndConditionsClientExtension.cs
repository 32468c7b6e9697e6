/*
 * Lets callers give the shelving duration as a TimeSpan. The duration is converted to milliseconds
 * and forwarded to the interface's double-based TimedShelve.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.Extensions;

/// <summary>
/// Extends <see cref="IEasyUAAlarmsAndConditionsClient"/> with <see cref="TimeSpan">TimeSpan</see> parameters.
/// </summary>
[ExceptionContractVerification(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
public static class IEasyUAAlarmsAndConditionsClientExtension
{
    /// <summary>
    /// Timed-shelves an instance of an alarm.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static void TimedShelve([NotNull] this IEasyUAAlarmsAndConditionsClient alarmsAndConditionsClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor,
        TimeSpan shelvingTime)
    {
        // The receiver is checked explicitly, because an extension method can be invoked on a null
        // reference without an immediate exception.
        Always.RequiresNotNull(alarmsAndConditionsClient, nameof(alarmsAndConditionsClient));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

        // TotalMilliseconds keeps fractions: TimeSpan.FromSeconds(90) becomes 90000.0, and a
        // 5-tick span becomes 0.0005. No sign or range check happens before forwarding.
        alarmsAndConditionsClient.TimedShelve(endpointDescriptor, objectOrConditionNodeDescriptor, shelvingTime.TotalMilliseconds);
    }
}
