/*
 * Converts loosely typed values to a requested type for OPC callers and exposes the fixed list of
 * URL schemes that OPC recognizes. Conversion failures are rethrown as OpcException wrapping an
 * OpcResultException, so callers handle a single exception kind. The static constructor runs
 * before any member is first used, so the XML-DA default port is registered before scheme data is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc
{
/// <summary>
/// Provides various static methods that have broad applicability.
/// </summary>
/// <remarks>
/// <para><b>Version Information</b></para>
/// <para>This API is supported and has the same behavior in (namely) all versions of BriviNex EasyOPC Classic Edition.</para>
/// </remarks>
/// <platform>BriviNex EasyOPC Classic Edition</platform>
internal static class OpcUtilities
{
    [CanBeNull]
    public static T ConvertTo<T>([CanBeNull] object value)
    {
        // The local function captures value and T so the message names both the source runtime
        // type and the target type.
        Exception CreateException(Exception innerException)
        {
            return OpcException.Create(new OpcResultException(
                String.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.Utilities_ConvertTo_CannotConvert, value?.GetType(), typeof(T)), innerException));
        }

        // TryChangeType reports failure by returning an exception rather than throwing; a non-null
        // one becomes the inner exception.
        Exception exception = ObjectUtilities.TryChangeType(value, out T result);
        if (exception != null)
        {
            throw CreateException(exception);
        }
        return result;
    }

    [NotNull]
    public static T ConvertToNonNull<T>([CanBeNull] object value)
    {
        // Null is rejected here, with its own error id, before ConvertTo is attempted.
        if (value == null)
        {
            throw OpcException.Create(
                new OpcResultException(Resource1.Utilities_ConvertToNonNull_NullResult).SetErrorId("BriviNex.{7466ED80}"));
        }
        return ConvertTo<T>(value);
    }

    [NotNull, ItemNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly string[] StandardSchemes =
    {
        // Foundation
        "dcom", "http", "https",
        // OPC
        OpcSchemes.OpcAE, OpcSchemes.OpcBatch, OpcSchemes.OpcDA, OpcSchemes.OpcHda, OpcSchemes.OpcXmlDA,
    };

    [NotNull]
    [ThrowsNothing]
    internal static IEnumerable<string> GetStandardSchemes()
    {
        return StandardSchemes;
    }

    // *** Static constructor

    static OpcUtilities()
    {
        // Makes "opc.xmlda" URLs without an explicit port resolve to port 80 through UriUtilities.
        UriUtilities.RegisterDefaultPort(OpcSchemes.OpcXmlDA, 80);
    }
}
}
