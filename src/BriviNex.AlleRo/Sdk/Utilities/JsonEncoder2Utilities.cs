/*
 * Builds `JsonEncoder2` instances set up for a chosen JSON encoding and uses them to format a
 * `Variant` as a JSON string. `TryFormatVariant` passes a write action to `TryFormatToString`,
 * which calls `FormatToString`. `FormatToString` creates an encoder with `Create`, runs the
 * action, closes the encoder and trims one character from each end of the text. `IOException`,
 * `ServiceResultException` and `XmlException` are returned to the caller instead of thrown; any
 * other exception propagates.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua2;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of various types, relating to JSON encoder.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public static class JsonEncoder2Utilities
{
    [NotNull]
    public static JsonEncoder2 Create([NotNull] ServiceMessageContext context, JsonEncodingType encoding, bool specificationVersion10503OrLater, [CanBeNull] StreamWriter writer = null, bool topLevelIsArray = false)
    {
        Always.RequiresNotNull(context, nameof(context));

        var encoder = new JsonEncoder2(context, encoding, writer, topLevelIsArray);
        // Namespace URI flags are left at the encoder's defaults for `Compact` and `Verbose`; they
        // are set only for the other encoding types.
        if (encoding != JsonEncodingType.Compact && encoding != JsonEncodingType.Verbose)
        {
            // This is false only for `Reversible`, so every other encoding that reaches here
            // writes namespace URIs.
            encoder.ForceNamespaceUri = encoding != JsonEncodingType.Reversible;
            // Index 1 is forced to a URI only when the caller states specification version 1.05.03
            // or later.
            encoder.ForceNamespaceUriForIndex1 = specificationVersion10503OrLater;
        }

        return encoder;
    }

    public static bool IsExpectedException([NotNull] Exception exception)
    {
        Always.RequiresNotNull(exception, nameof(exception));

        return exception is IOException || exception is ServiceResultException || exception is XmlException;
    }

    /// <returns>
    ///   The encountered exception if there was an expected exception;
    ///   otherwise, <c>null</c>.
    /// </returns>
    [CanBeNull]
    public static Exception TryFormatVariant([NotNull] ServiceMessageContext serviceMessageContext, JsonEncodingType encoding, bool specificationVersion10503OrLater, Variant variant, [CanBeNull] out string formattedString)
    {
        Always.RequiresNotNull(serviceMessageContext, nameof(serviceMessageContext));

        // Passing a null field name writes the variant as an unnamed value.
        return TryFormatToString(serviceMessageContext, encoding, specificationVersion10503OrLater, encoder => encoder.WriteVariant(null, variant), out formattedString);
    }

    [NotNull]
    private static string FormatToString([NotNull] ServiceMessageContext serviceMessageContext, JsonEncodingType encoding, bool specificationVersion10503OrLater, [NotNull] Action<JsonEncoder2> formattingAction)
    {
        // ReSharper disable once UseAwaitUsing
        using (var encoder = Create(serviceMessageContext, encoding, specificationVersion10503OrLater))
        {
            formattingAction.Invoke(encoder);
            // EncodeVariant encodes the variant, including the enclosing braces.
            // Remove them.
            var text = encoder.CloseAndReturnText();
            // Start 1 with length `Length - 2` drops the opening and closing brace; for a
            // 10-character text, the inner 8 characters remain.
            return text.Mid(1, text.Length - 2);
        }
    }

    /// <returns>
    ///   The encountered exception if there was an expected exception;
    ///   otherwise, <c>null</c>.
    /// </returns>
    [CanBeNull]
    private static Exception TryFormatToString([NotNull] ServiceMessageContext serviceMessageContext, JsonEncodingType encoding, bool specificationVersion10503OrLater, [NotNull] Action<JsonEncoder2> formattingAction, [CanBeNull] out string formattedString)
    {
        // On an expected failure, the out value stays null while the exception is returned.
        formattedString = null;
        try
        {
            formattedString = FormatToString(serviceMessageContext, encoding, specificationVersion10503OrLater, formattingAction);
        }
        catch (Exception exception)
        {
            // A bare `throw` keeps the original stack trace for exceptions outside the expected
            // set.
            if (IsExpectedException(exception))
                return exception;
            throw;
        }
        return null;
    }
}
