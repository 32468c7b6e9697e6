using System;
using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Json.Linq;
using BriviNex.UAPubSubJson.Sdk.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using Opc.Ua;

namespace BriviNex.UAPubSubJson
{
    //////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// JSON envelope (transport) mapping.
    /// </summary>
    ///
    /// <threadsafety static="true" instance="false"/>

    // Concrete type

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class JsonEnvelopeMapping : IEnvelopeMapping
    {
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Attempts to encode the variant.
        /// </summary>
        ///
        /// <param name="variant">The variant value to encode.</param>
        /// <param name="encoded">The encoded representation of the value on success.</param>
        ///
        /// <returns>
        /// <b>null</b> on success; exception object on error.
        /// </returns>
        public Exception TryEncodeVariant(Variant variant, out string encoded)
        {
            // Special case - string value passes through as-is
            if (variant.Value is string stringValue)
            {
                // A string is returned unquoted, so the result is not a JSON string literal;
                // callers comparing encodings must treat plain strings and JSON texts alike.
                encoded = stringValue;
                return null;
            }

            // Every other value goes through the JSON formatter with this instance's service
            // message context; any failure comes back as the returned exception rather than being
            // thrown.
            return JsonEncoderUtilities.TryFormatVariant(ServiceMessageContext, false, variant, out encoded);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Attempts to test for deep equality.
        /// </summary>
        ///
        /// <param name="encoded1">First argument to be compared.</param>
        /// <param name="encoded2">Second argument to be compared.</param>
        /// <param name="result">If the function succeeds, contains the result of the comparison –
        /// <b>true</b> if the arguments are deeply equal, otherwise <b>false</b>.</param>
        ///
        /// <returns>
        /// <b>null</b> on success; exception object on error.
        /// </returns>
        public Exception TryEquals(string encoded1, string encoded2, out bool result)
        {
            // null throws exception
            Always.RequiresNotNull(encoded1, nameof(encoded1));
            // Both arguments are checked before any comparison, so a null input throws even when
            // the other side is also null.
            Always.RequiresNotNull(encoded2, nameof(encoded2));

            // Shortcut for equal strings
            if (encoded1 == encoded2)
            {
                // Identical texts are equal without parsing, which also means two identical but
                // malformed texts compare equal instead of failing.
                result = true;
                return null;
            }

            // Try to parse and compare
            return JTokenUtilities.TryParseAndDeepEquals(encoded1, encoded2, out result);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Service message context.
        /// </summary>
        ///
        /// <threadsafety static="true" instance="false"/>

        // Implementation

        [NotNull]
        protected ServiceMessageContext ServiceMessageContext { get; } = new();
    }
}
