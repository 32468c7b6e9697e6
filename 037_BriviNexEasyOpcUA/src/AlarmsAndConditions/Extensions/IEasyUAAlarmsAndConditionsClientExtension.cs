/*
 * Lets callers give a timed shelving period as a TimeSpan rather than milliseconds: the extension
 * checks its reference arguments, then forwards the request to the client's own TimedShelve with
 * the span converted to total milliseconds.
 */
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
// ReSharper disable IdentifierTypo

using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.Extensions
{
    /// <summary>
    /// Contains extension methods for <see cref="IEasyUAAlarmsAndConditionsClient"/>.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation, ExceptionContractVerification]
    public static class IEasyUAAlarmsAndConditionsClientExtension
    {
        /// <summary>
        /// A shelving operation where time is specified as <see cref="TimeSpan"/>.
        /// </summary>
        /// <exception cref="UAException"></exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static void TimedShelve([NotNull] this IEasyUAAlarmsAndConditionsClient alarmsAndConditionsClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor,
            TimeSpan shelvingTime)
        {
            // Each reference argument is checked before the client is called, so a null is
            // reported under its own parameter name; the TimeSpan is a struct and needs no check.
            Always.RequiresNotNull(alarmsAndConditionsClient, nameof(alarmsAndConditionsClient));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));

            // TotalMilliseconds is a double that keeps fractions, so 1.5 seconds is passed as
            // 1500; a zero or negative span is passed through unchanged, as no range check is made
            // here.
            alarmsAndConditionsClient.TimedShelve
                (endpointDescriptor, objectOrConditionNodeDescriptor, shelvingTime.TotalMilliseconds);
        }
    }
}
