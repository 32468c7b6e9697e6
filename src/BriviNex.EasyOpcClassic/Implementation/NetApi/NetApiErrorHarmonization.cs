using System;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.Engine;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    internal static class NetApiErrorHarmonization
    {
        /// <summary>
        /// Transforms the exception so it can be thrown by the EasyClient.
        /// </summary>
        /// <remarks>
        /// Makes the error message shorter, etc.
        /// </remarks>
        [NotNull]
        public static Exception TransformException(
            [NotNull] [ItemNotNull] FunctionalList<Exception> reverseExceptionPath,
            [NotNull] Func<object, object> getDataItemFunction,
            [NotNull] string methodOrEVentName)
        {
            // The head of the path is the exception being handled now; deeper inner exceptions are
            // pushed onto the front as the recursion goes down.
            Exception exception = reverseExceptionPath.Head;

            // Result ID exceptions are always replaced by a new exception with a single-line
            // message, so they are not marked as processed here.
            if (exception is Opc.ResultIDException resultIDException)
            {
                // Create a brief exception message on a single line (instead of one line followed by another).
                string exceptionMessage = "OPC NET API error - result ID: " + resultIDException.Message?.ReplaceLineBreaks("; ");
                NetApiResultException netApiResultException =
                    new NetApiResultException(exceptionMessage, resultIDException.Result, resultIDException.InnerException);
                CompleteNetApiResultException(netApiResultException);
                return netApiResultException;
            }
            else
            {
                // Make sure we are not processing exceptions multiple times
                string processedKey = typeof(NetApiErrorHarmonization) + ".Processed";
                // The marker is kept as weak data on the exception itself; if it was already set,
                // the exception and its inner chain are returned as they are, so a second pass
                // costs nothing and does not repeat the work.
                if (!exception.WeakDataAdd(processedKey, true))
                    return exception;
            }


            // Trim trailing whitespace from the message of external exceptions.
            if (exception is ExternalException externalException)
            {
                string message = externalException.Message?.TrimEnd();
                ExceptionExtension.SetInternalMessage(externalException, message);
                if (externalException is NetApiResultException netApiResultException)
                    CompleteNetApiResultException(netApiResultException);
            }

            // The inner chain is transformed recursively and put back in place, so a nested result
            // ID exception is replaced as well.
            Exception innerException = exception.InnerException;
            if (innerException != null)
                exception.SetInternalInnerException(
                    TransformException(reverseExceptionPath.Insert(innerException), getDataItemFunction, methodOrEVentName));

            return exception;
        }

        /// <summary>
        /// Converts the result ID to the corresponding HRESULT.
        /// </summary>
        private static void CompleteNetApiResultException([NotNull] NetApiResultException netApiResultException)
        {
            // For some reason, "ResultIdException" never got its "HResult" property, so we need to do this.
            if (netApiResultException.ErrorCode == - 1)
            {
                int hresult = OpcCom.Interop.GetResultID(new Opc.ResultID(netApiResultException.QualifiedName));
                netApiResultException.SetInternalHResult(hresult);
            }
        }
    }
}
