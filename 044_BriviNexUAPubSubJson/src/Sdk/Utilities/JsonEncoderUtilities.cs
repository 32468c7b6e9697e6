using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;

// ReSharper disable once CheckNamespace
namespace BriviNex.UAPubSubJson.Sdk.Utilities
{
    /// <summary>
    ///   Contains utility methods related to using <see cref="JsonEncoder"/>.
    /// </summary>
    public static
    class JsonEncoderUtilities
    {
        /// <summary>
        ///   Creates a JSON encoder with read properties set immediately after creation, and correct for
        ///   UAPubSubJSON. 
        /// </summary>
        [NotNull]
        public static
        JsonEncoder Create(
            [NotNull] ServiceMessageContext context,
            bool useReversibleEncoding,
            [CanBeNull] StreamWriter writer = null,
            bool topLevelIsArray = false)
        {
            // Every encoder used by these helpers should be created here, so that
            // ForceNamespaceUri always tracks the reversible setting.
            Always.RequiresNotNull(context, nameof(context));

            // Setting of ForceNamespaceUri that whether or not the browse name's namespace URI is output with its index.
            // It must be set to true if the encoding is non-reversible.
            return new JsonEncoder(context, useReversibleEncoding, writer, topLevelIsArray)
            {
                ForceNamespaceUri = !useReversibleEncoding
            };
        }

        /// <summary>
        /// Determines whether given exception is an exception that we expect in this project situation and
        /// causes us to return an operation status.
        /// </summary>
        public static
        bool IsExpectedException([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // This list is narrower than the decoder's: format, JSON and overflow exceptions are
            // not expected here and propagate.
            return
                exception is System.IO.IOException ||
                exception is ServiceResultException;    // Value that is out of bounds (either action could possibly throw this)
        }

        /// <summary>
        ///   Formats the variant in the type-aware way.
        /// </summary>
        [CanBeNull]
        public static
        Exception TryFormatVariant([NotNull] ServiceMessageContext serviceMessageContext, bool useReversibleEncoding, Variant variant, [CanBeNull] out string formattedString)
        {
            Always.RequiresNotNull(serviceMessageContext, nameof(serviceMessageContext));

            // The variant is written with a null field name, and FormatToString strips the
            // enclosing delimiters. The result is the bare JSON value text.
            return TryFormatToString(serviceMessageContext, useReversibleEncoding,
                delegate(JsonEncoder encoder)
                {
                    encoder.WriteVariant(null, variant);
                },
                out formattedString);
        }

        /// <summary>
        /// Formats a string using given formatting action.
        /// </summary>
        [NotNull]
        private static
        string FormatToString(
            [NotNull] ServiceMessageContext serviceMessageContext, bool useReversibleEncoding,
            [NotNull] Action<JsonEncoder> formattingAction)
        {
            // The encoder has no writer, so the text is collected internally and read back through
            // CloseAndReturnText.
            using (var encoder = Create(serviceMessageContext, useReversibleEncoding))
            {
                formattingAction(encoder);

                // The fragment must have at least two characters. For example, text of length 7
                // gives 5 characters starting at index 1.
                var jsonFragment = encoder.CloseAndReturnText();

                // The encoder output is enclosed in one leading and one trailing delimiter character; remove them
                // to fit the result in formattedString.
                return jsonFragment.Mid(1, jsonFragment.Length - 2);
            }
        }

        /// <summary>
        ///   Tries to format a string using given formatting action.
        /// </summary>
        [CanBeNull]
        private static
        Exception TryFormatToString(
            [NotNull] ServiceMessageContext serviceMessageContext,
            bool useReversibleEncoding,
            [NotNull] Action<JsonEncoder> formattingAction, [CanBeNull] out string formattedString)
        {
            // Set before trying, so that on any failure the caller sees null rather than partial
            // text.
            formattedString = null;
            try
            {
                formattedString = FormatToString(serviceMessageContext, useReversibleEncoding, formattingAction);
            }
            catch (Exception exception)
            {
                // Expected exceptions come back as the return value, and a null return means
                // success. Any other exception is rethrown unchanged.
                if (IsExpectedException(exception))
                    return exception;
                throw;
            }

            return null;
        }
    } // class JsonEncoderUtilities
} // namespace BriviNex.UAPubSubJson.Sdk.Utilities
