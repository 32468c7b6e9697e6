/*
 * Converts OPC UA SDK exceptions into host exception types and classifies exceptions per SDK call
 * type. FromSdkServiceResultException copies a ServiceResultException into a UAServiceException
 * and converts its inner exception through GetSdkExceptionTransformedToHost, which uses
 * TransformSdkExceptionToHost. That method converts any ServiceResultException it meets back
 * through FromSdkServiceResultException, so nested SDK exceptions convert recursively.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using System.ServiceModel;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{

internal static class UAServiceExceptionUtilities
{
    /// <summary>
    /// Converts UA SDK's ServiceResultException to UAServiceException.
    /// </summary>
    [NotNull]
    internal static UAServiceException FromSdkServiceResultException(
        [NotNull] ServiceResultException sdkServiceResultException)
    {
        var exception = InternalFromSdkServiceResultException(sdkServiceResultException);
        var result = sdkServiceResultException.Result;

        // A CustomException is attached only for one three-level chain. The outer and middle
        // results have status 0x80AB0000, the innermost has 0x80000000, and none of them has a
        // namespace URI. The innermost must also have no inner result but must have localized
        // text. The attached CustomException holds that text, or an empty string when the text is
        // null.
        if (result.StatusCode == 0x80AB0000 && result.NamespaceUri == null)
        {
            var serviceResult = result.InnerResult;
            if (serviceResult?.StatusCode == 0x80AB0000 && serviceResult.NamespaceUri == null)
            {
                var innerServiceResult = serviceResult.InnerResult;
                if (innerServiceResult?.StatusCode == 0x80000000 && innerServiceResult.NamespaceUri == null &&
                    innerServiceResult.InnerResult == null && innerServiceResult.LocalizedText != null)
                {
                    var errorId = "BriviNex.{027F782F}";
                    exception.ImputeBaseExceptionAsDeducted(
                        new CustomException(innerServiceResult.LocalizedText.Text ?? string.Empty).SetErrorId(errorId));
                }
            }
        }

        return exception;
    }

    /// <summary>
    /// Sets transformedException to the input unless an aggregate is unwrapped or rebuilt, or a
    /// ServiceResultException is converted.
    /// </summary>
    internal static bool TransformSdkExceptionToHost([NotNull] Exception exception,
        UASdkCallType callType,
        [NotNull] out Exception transformedException)
    {
        transformedException = exception;
        if (exception is AggregateException aggregateException)
        {
            // A single inner exception is unwrapped, so even a false result leaves that inner
            // exception in the out value.
            if (aggregateException.InnerExceptions.Count == 1)
                return TransformSdkExceptionToHost(aggregateException.InnerException, callType, out transformedException);

            // If any inner exception gives false, the call returns false with the original
            // aggregate as the out value. Otherwise a new aggregate of the transformed inner
            // exceptions, in the same order, is returned.
            var innerExceptions = new List<Exception>();
            foreach (Exception innerException in aggregateException.InnerExceptions)
            {
                Exception innerTransformedException;
                if (!TransformSdkExceptionToHost(innerException, callType, out innerTransformedException))
                    return false;
                innerExceptions.Add(innerTransformedException);
            }
            transformedException = new AggregateException(aggregateException.Message, innerExceptions).SetErrorId("BriviNex.{BC679A14}");
            return true;
        }

        string typeName = exception.GetType().Name;

        // The match is on the simple type name, so a type named ContractException in any namespace
        // returns false.
        if (typeName == "ContractException")
            return false;
        if (exception is System.Threading.ThreadAbortException)
            return true;

        if (callType == UASdkCallType.Client)
            return false;

        if (exception is InvalidOperationException)
        {
            if (callType == UASdkCallType.Target && exception is System.Net.WebException)
                return true;
            return false;
        }

        string sourceString = exception.Source;
        // This is tested ahead of ArgumentException because ArgumentNullException derives from it.
        // It returns true only when the parameter is asyncResult and Source is exactly System.
        if (exception is ArgumentNullException argumentNullException)
        {
            if (argumentNullException.ParamName == "asyncResult" && sourceString != null)
                return sourceString.Equals("System", StringComparison.Ordinal);
            return false;
        }
        if (exception is ArgumentException)
        {
            if (sourceString != null)
                return sourceString.StartsWith("Opc.Ua.", StringComparison.Ordinal);
            return false;
        }

        // On Target calls, exceptions that the binary decoder or encoder utilities report as
        // expected skip the SystemException filter and return true.
        if (!(callType == UASdkCallType.Target &&
              (BinaryDecoderUtilities.IsExpectedException(exception) ||
               BinaryEncoderUtilities.IsExpectedException(exception))))
        {
            if (callType == UASdkCallType.Target || callType == UASdkCallType.Environment)
            {
                // For Target and Environment calls, a SystemException returns true only if it is
                // one of the types listed below.
                if (exception is System.SystemException)
                {
                    switch (exception)
                    {
                        case ArithmeticException _:
                        // InvalidCastException counts only on Target calls whose message matches
                        // Opc.Ua.*Response; in every other case it returns false.
                        case InvalidCastException _ when callType == UASdkCallType.Target &&
                                                         exception.Message != null &&
                                                         exception.Message.MatchPattern("Opc.Ua.*Response"):
                        case NotSupportedException _:
                        case TimeoutException _:
                        case UnauthorizedAccessException _:
                        case UriFormatException _:
                        case System.IO.IOException _:
                        case System.Runtime.InteropServices.ExternalException _:
                        case System.Security.SecurityException _:
                        case System.Security.Cryptography.CryptographicException _:
                        case CommunicationException _:
                        case System.Xml.XmlException _:
                            return true;
                    }
                    return false;
                }
            }
        }

        // Anything that reaches this point returns true, and a ServiceResultException is replaced
        // by its UAServiceException conversion.
        if (exception is ServiceResultException serviceResultException)
        {
            transformedException = FromSdkServiceResultException(serviceResultException);
            return true;
        }

        return true;
    }

    [CanBeNull]
    private static Exception GetSdkExceptionTransformedToHost([CanBeNull] Exception exception,
        [CanBeNull] Exception outerException)
    {
        // Skips inner exceptions that match the original outer exception in type, HelpLink,
        // Message and Source. Running out of inner exceptions returns null.
        while (true)
        {
            if (exception == null)
                return null;
            if (outerException == null ||
                exception.GetType() != outerException.GetType() || exception.HelpLink != outerException.HelpLink ||
                exception.Message != outerException.Message || exception.Source != outerException.Source)
                break;
            exception = exception.InnerException;
        }
        Exception transformedException;
        // Uses the Target call type. On a false result the found exception is returned as is.
        if (!TransformSdkExceptionToHost(exception, UASdkCallType.Target, out transformedException))
            return exception;
        return transformedException;
    }

    [NotNull]
    private static UAServiceException InternalFromSdkServiceResultException(
        [NotNull] ServiceResultException sdkServiceResultException)
    {
        // The inner exception is the first one that does not duplicate the SDK exception,
        // transformed as above, and TargetSite goes into ServiceTargetSite.
        var uaServiceResult = UAServiceResultUtilities.FromSdkServiceResult(sdkServiceResultException.Result);
        return new UAServiceException(
            GetSdkExceptionTransformedToHost(sdkServiceResultException.InnerException, sdkServiceResultException),
            sdkServiceResultException.Message, sdkServiceResultException.Data,
            sdkServiceResultException.HelpLink, sdkServiceResultException.Source,
            sdkServiceResultException.StackTrace, uaServiceResult)
        { ServiceTargetSite = sdkServiceResultException.TargetSite };
    }
}

}
