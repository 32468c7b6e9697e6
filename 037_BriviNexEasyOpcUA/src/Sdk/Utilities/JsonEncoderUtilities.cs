using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// Utilities related to the <see cref="JsonEncoder"/> class.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class JsonEncoderUtilities
    {
        /// <summary>
        /// Creates a <see cref="JsonEncoder"/> instance.
        /// </summary>
        /// <param name="context">UA SDK service message context.</param>
        /// <param name="encoding">Encoding type.</param>
        /// <param name="specificationVersion10503OrLater">A value indicating whether the formatting is prescribed by OPC UA specification version 1.05.03 or later (as opposed to the previous version).</param>
        /// <param name="writer">Writer to write to, or null to write to an internal buffer.</param>
        /// <param name="topLevelIsArray">A value indicating whether the top level is an array.</param>
        [NotNull]
        public static JsonEncoder Create([NotNull] ServiceMessageContext context, JsonEncodingType encoding,
            bool specificationVersion10503OrLater, [CanBeNull] StreamWriter? writer = null, bool topLevelIsArray = false)
        {
            // Checked here because Create is public and the other public entry points rely on it.
            Always.RequiresNotNull(context, nameof(context));

            JsonEncoder sdkEncoder = new JsonEncoder(context, encoding, writer, topLevelIsArray);

            // The namespace options are set only for the newer encoding types; Reversible and the
            // deprecated non-reversible form keep the encoder defaults.
            if (encoding != JsonEncodingType.Reversible && encoding != JsonEncodingType.NonReversible_Deprecated)
            {
                // Only Compact leaves namespace URIs off; every other newer type forces them.
                sdkEncoder.ForceNamespaceUri = encoding != JsonEncodingType.Compact;
                // Index 1 is written as a URI only under the newer formatting rules.
                sdkEncoder.ForceNamespaceUriForIndex1 = specificationVersion10503OrLater;
            }

            return sdkEncoder;
        }

        public static bool IsExpectedException([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // Only I/O, service-result and XML errors count as expected; the Try methods return
            // them and rethrow anything else.
            return exception is IOException || exception is ServiceResultException || exception is XmlException;
        }

        /// <summary>
        /// If possible, formats a UA variant into a string.
        /// </summary>
        /// <param name="serviceMessageContext">Context of client-server communication.</param>
        /// <param name="encoding">Encoding type.</param>
        /// <param name="specificationVersion10503OrLater">A value indicating whether the formatting is prescribed by OPC UA specification version 1.05.03 or later (as opposed to the previous version).</param>
        /// <param name="variant">UA variant.</param>
        /// <param name="formattedString">Formatted string, or null if failed to be formatted.</param>
        /// <returns>Null if successful, exception otherwise.</returns>
        [CanBeNull]
        public static Exception TryFormatVariant([NotNull] ServiceMessageContext serviceMessageContext,
            JsonEncodingType encoding, bool specificationVersion10503OrLater,
            Variant variant, [CanBeNull] out string? formattedString)
        {
            Always.RequiresNotNull(serviceMessageContext, nameof(serviceMessageContext));

            // A null field name writes the variant as the body of the top-level object.
            return TryFormatToString(serviceMessageContext, encoding, specificationVersion10503OrLater,
                encoder => encoder.WriteVariant(null, variant), out formattedString);
        }

        /// <summary>
        /// Formats to a string.
        /// </summary>
        /// <param name="serviceMessageContext">Context of client-server communication.</param>
        /// <param name="encoding">Encoding type.</param>
        /// <param name="specificationVersion10503OrLater">A value indicating whether the formatting is prescribed by OPC UA specification version 1.05.03 or later (as opposed to the previous version).</param>
        /// <param name="formattingAction">Formatting action.</param>
        [NotNull]
        private static string FormatToString([NotNull] ServiceMessageContext serviceMessageContext,
            JsonEncodingType encoding,
            bool specificationVersion10503OrLater, [NotNull] Action<JsonEncoder> formattingAction)
        {
            using JsonEncoder sdkEncoder = Create(serviceMessageContext, encoding, specificationVersion10503OrLater);
            // The encoder is disposed by the using declaration even when the action throws.
            formattingAction.Invoke(sdkEncoder);
            // The text is taken only after the action has finished writing.
            string codedString = sdkEncoder.CloseAndReturnText();
            // Take off the top-level braces written by the encoder.
            return codedString.Mid(1, codedString.Length - 2);
        }

        /// <summary>
        /// Formats to a string. Expected exceptions are not thrown to the caller, but returned to the caller instead.
        /// </summary>
        /// <param name="serviceMessageContext">Context of client-server communication.</param>
        /// <param name="encoding">Encoding type.</param>
        /// <param name="specificationVersion10503OrLater">A value indicating whether the formatting is prescribed by OPC UA specification version 1.05.03 or later (as opposed to the previous version).</param>
        /// <param name="formattingAction">Formatting action.</param>
        /// <param name="formattedString">Formatted string, or null if failed to be formatted.</param>
        /// <returns>Null if successful, exception otherwise.</returns>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification =
                "Not known which particular expected exception would be thrown. Unexpected exceptions are rethrown."
        )]
        private static Exception? TryFormatToString(
            [NotNull] ServiceMessageContext serviceMessageContext, JsonEncodingType encoding,
            bool specificationVersion10503OrLater, [NotNull] Action<JsonEncoder> formattingAction,
            [CanBeNull] out string? formattedString)
        {
            // Set before the call so that on a returned exception the output stays null.
            formattedString = null;
            try
            {
                formattedString = FormatToString(serviceMessageContext, encoding, specificationVersion10503OrLater,
                    formattingAction);
            }
            catch (Exception exception)
            {
                // Expected failures become the return value; others are rethrown with their
                // original stack.
                if (IsExpectedException(exception))
                    return exception;
                // Rethrows without resetting the stack trace.
                throw;
            }
            // Null means success, and formattedString then holds the text without braces.
            return null;
        }
    }
}
