/*
 * Encodes OPC UA variants to JSON text and compares two such encoded texts for equality,
 * implementing the envelope mapping contract. Both methods report failure by returning an
 * Exception rather than throwing, with null meaning success. Encoding uses one message context
 * owned by the instance.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Json.Linq;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

using Test = BriviNex.UnitTestLib.Testers;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Implements an envelope encoding and decoding in JSON.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester(typeof(Test.DefaultCtorTester))]
    public class JsonEnvelopeMapping : IEnvelopeMapping
    {
        #region Public members

        /// <inheritdoc />
        public Exception TryEncodeVariant(Variant variant, out string encoded)
        {
            // As a shortcut, strings are never encoded.
            if (variant.Value is string stringValue)
            {
                // A string variant is handed back as its raw text and skips the JSON formatter
                // entirely.
                encoded = stringValue;
                return null;
            }

            return JsonEncoderUtilities.TryFormatVariant(this.ServiceMessageContext, false, variant, out encoded);
        }

        /// <inheritdoc />
        public Exception TryEquals(string encoded1, string encoded2, out bool result)
        {
            Always.RequiresNotNull(encoded1);
            Always.RequiresNotNull(encoded2);

            // As a shortcut, compare for textual equality first.
            if (encoded1 == encoded2)
            {
                result = true;
                return null;
            }

            // Texts that differ only in layout, such as extra whitespace, fail the fast check.
            // Both are then parsed and compared as JSON trees, and a parse failure comes back as
            // the returned exception.
            return JTokenUtilities.TryParseAndDeepEquals(encoded1, encoded2, out result);
        }

        #endregion Public members

        #region Protected properties

        [NotNull]
        protected ServiceMessageContext ServiceMessageContext { get; } = new ServiceMessageContext();

        #endregion Protected properties
    }
}
