/*
 * Converts exceptions to `ServiceResult` objects and picks the worse of two results.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of <b>ServiceResult</b>.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public static class ServiceResultUtilities
{
    [NotNull]
    public static ServiceResult CreateFrom([NotNull] Exception exception)
    {
        Always.RequiresNotNull(exception, nameof(exception));

        // The inner exception becomes the inner result, the status is always `Bad`, and the
        // message becomes the additional info.
        var innerResult = exception.InnerException;
        StatusCode statusCode = StatusCodes.Bad;
        LocalizedText additionalInfo = exception.Message;

        return new ServiceResult(innerResult, statusCode, additionalInfo);
    }

    /// <summary>
    /// Precedence is: bad first, then bad second, then uncertain first, then second. For example,
    /// (Uncertain, Good) returns first, while (Good, Uncertain) returns second.
    /// </summary>
    [CanBeNull]
    public static ServiceResult WorsePreferringFirst([CanBeNull] ServiceResult first, [CanBeNull] ServiceResult second)
    {
        if (ServiceResult.IsBad(first))
            return first;

        if (ServiceResult.IsBad(second))
            return second;

        // At this point, first cannot be bad

        if (ServiceResult.IsUncertain(first))
            return first;

        return second;
    }
}
