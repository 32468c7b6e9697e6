/*
 * Adds explanatory text to exceptions passed through the subscriber's exception-transforming path.
 * TransformException first calls InternalProcessError, which marks the root exception as processed
 * through a weak-data key. A second pass over the same exception therefore returns it unchanged,
 * with no duplicated details. On the first pass, InternalProcessError may add a configuration hint
 * to the deepest exception for one specific error id. TransformException then appends the
 * operation name and, when nonzero, the process-wide internal error and warning counts to the root
 * exception. The exception returned is the same object that arrived at the head of the path, with
 * details added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// <i>[This class is under development and is not ready to be used.]</i>
    /// AlleRo subscriber that encloses particular method invocations
    /// in try-catch block and intercepts the exceptions that are caught.
    /// </summary>
    [DisplayName("Error Enhancing AlleRo Subscriber")]
    internal class ErrorEnhancingEasyUASubscriber : ErrorTransformingEasyUASubscriber
    {
        // ----------------------------------------------------------------------
        //
        //  Construction
        //
        // ----------------------------------------------------------------------

        public ErrorEnhancingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
            : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber))) { }

        // ----------------------------------------------------------------------
        //
        //  Other methods
        //
        // ----------------------------------------------------------------------

        public override Exception TransformException(
            FunctionalList<Exception> reverseExceptionPath,
            Func<object, object> getDataItemFunction, 
            int operandCount,
            string methodOrEventName = "")
        {
            #region Assumptions

            // This is a behavior contract of the interface we implement; if it is not satisfied,
            // we can't rely on the 'Head' below.
            Debug.Assert(reverseExceptionPath.Count != 0);

            #endregion

            // The head of the reverse path is the outermost exception. That is the one returned
            // and the one that receives the operation details.
            var rootException = reverseExceptionPath.Head;
            // A false result means this exception was already marked by an earlier call.
            var processingResult = InternalProcessError(reverseExceptionPath, getDataItemFunction, methodOrEventName, null, 0);

            // If already processed
            if (!processingResult)
            {
                // Nothing more to do.
                return rootException;
            }

            // Root method or event
            var operationIdentification = methodOrEventName;
            // An operandCount of -1 means no count is shown. For example, "PullMultiple" with 3
            // becomes "PullMultiple[3]", while "DataSetMessage" with -1 stays "DataSetMessage".
            if (operandCount != -1)
            {
                operationIdentification += $"[{operandCount}]";
            }

            // An empty name with a count still yields text such as "[2]", so the detail is added
            // in that case too.
            if (!String.IsNullOrEmpty(operationIdentification))
            {
                rootException.AddDetail($"The subscriber method called (or event/callback invoked) was '{operationIdentification}'.");
            }

            // Diagnostics counters
            if (DiagnosticsUtilities.TotalInternalErrorCount != 0 || DiagnosticsUtilities.TotalInternalWarningCount != 0)
            {
                // This detail is added only when at least one of the two global counters is
                // nonzero.
                rootException.AddDetail($"Total internal error(s): {DiagnosticsUtilities.TotalInternalErrorCount}, total internal warning(s): {DiagnosticsUtilities.TotalInternalWarningCount}");
            }

            // No new exception is created. The caller gets the original root exception with
            // details attached.
            return rootException;
        }

        private bool InternalProcessError(
            [NotNull, ItemNotNull] FunctionalList<Exception> reverseExceptionPath,
            [NotNull] Func<object, object> getDataItemFunction,
            [NotNull] string methodOrEventName,
            [CanBeNull] List<((int attemptNumber, int attemptCount) eventCounters, object eventTag)> engineActivityEventList,
            int depth)
        {
            #region Assumptions

            // This is a behavior contract of the interface we implement; if it is not satisfied,
            // we can't rely on the 'Head' below.
            Debug.Assert(reverseExceptionPath.Count != 0);

            #endregion

            var rootException = reverseExceptionPath.Head;

            #region "Already Processed" indicator in 'rootException'

            // The marker key includes the runtime type's name. Each transformer type therefore
            // keeps its own marker on the same exception.
            var weakProcessedKey = this.GetStaticType() + ".Processed";
            // A false return is taken to mean the key is already present. Processing then stops,
            // so details are not added twice.
            if (!rootException.WeakDataAdd(weakProcessedKey, true))
            {
                return false;
            }

            #endregion

            // Deepest exception
            var tailException = reverseExceptionPath.Last();

            #region UAEasySubscriberErrorException

            // Only exceptions carrying this exact error id get the configuration hint below.
            if (rootException.GetErrorId() == "{22B83D92}") // ClientErrorId.UAEasySubscriberError     
            {
                // The descriptor is fetched through the caller's data-item function. The case
                // below matches only when that item is a UADataSetSubscriptionDescriptor, so null
                // or any other type adds nothing.
                switch (getDataItemFunction.Invoke("DataSetSubscriptionDescriptor"))
                {
                    case UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor:
                        {
                            var communicationParameters = dataSetSubscriptionDescriptor.CommunicationParameters;
                            if (communicationParameters != null)
                            {
                                // from DataSetSubscriptionDescriptor
                                var securityKeyServiceTemplate = ((UAPubSubCommunicationParameters)communicationParameters).SecurityKeyServiceTemplate; // no need to clone
                                // The template must exist but report IsNull. A null template skips
                                // the hint.
                                if (securityKeyServiceTemplate != null && securityKeyServiceTemplate.IsNull)
                                {
                                    // from DataSetSubscriptionDescriptor
                                    Collection<UAEndpointDescriptor> securityKeyServices = ((UAPubSubCommunicationParameters)communicationParameters).SecurityKeyServices; // no need to clone
                                    // The hint applies only when the services collection is
                                    // present and empty. A null collection or any configured
                                    // service skips it.
                                    if (securityKeyServices != null && securityKeyServices.Count == 0)
                                    {
                                        var custom = "There is no security key service template, and no security key services are configured in the communication parameters for the dataset subscription.";
                                        // The hint goes on the deepest exception, not the root. It
                                        // stays next to the underlying failure.
                                        tailException.AddDetail(custom);
                                    }
                                }
                            }

                            break;
                        }
                }
            }

            #endregion

            // True tells TransformException that this call did the marking, so the root-level
            // details should be added.
            return true;
        }
    }
}
