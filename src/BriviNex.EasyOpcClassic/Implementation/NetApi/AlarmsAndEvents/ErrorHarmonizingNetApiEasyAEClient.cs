/*
 * Wraps an inner alarms-and-events client in the error-transforming base class and hands each
 * exception transformation to the NetApi harmonization routine; the empty NamespaceDoc class only
 * carries namespace documentation.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    internal class ErrorHarmonizingNetApiEasyAEClient : ErrorTransformingEasyAEClient
    {
        public ErrorHarmonizingNetApiEasyAEClient([NotNull] IEasyAEClient innerClient) :
            base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        /// <summary>
        /// The operand count is accepted to match the override but is not passed on, so the result
        /// does not depend on it.
        /// </summary>
        public override Exception TransformException(FunctionalList<Exception> reverseExceptionPath, Func<object, object> getDataItemFunction, int operandCount, string methodOrEventName = "")
        {
            // Forwards the reversed exception path, data-item lookup and name unchanged and
            // returns the routine's exception as is.
            return NetApiErrorHarmonization.TransformException(reverseExceptionPath, getDataItemFunction, methodOrEventName);
        }
    }

    #region NamespaceDoc
    /// <summary>
    /// <para>
    ///   The NetApi.AlarmsAndEvents namespace provides implementation of the functionality of the
    ///   EasyOpc.AlarmsAndEvents.EasyAEClient class and its support classes.
    /// </para>
    /// </summary>
    class NamespaceDoc
    {
    }

    #endregion
}
