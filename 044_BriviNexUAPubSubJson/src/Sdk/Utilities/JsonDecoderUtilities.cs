using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Newtonsoft.Json;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;

// ReSharper disable once CheckNamespace
namespace BriviNex.UAPubSubJson.Sdk.Utilities
{
    /// <summary>
    ///   Contains utility methods related to using <see cref="JsonDecoder"/>.
    /// </summary>
    public static
    class JsonDecoderUtilities
    {
        /// <summary>
        ///   Determines whether given token looks like it represents a data value.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     The role of the method is only to indicate whether it is worthwhile trying to parse the
        ///     token as the data value. It does not guarantee that parsing succeeds. The check is
        ///     of heuristic nature, and will surely produce some false positives.
        ///   </para>
        ///   <para>
        ///     More specifically, the method returns true if the token is a dictionary that has
        ///     at least one out of "Value", "Status", "SourceTimestamp", "SourcePicoSeconds",
        ///     "ServerTimestamp" and "ServerPicoSeconds" members.
        ///   </para>
        /// </remarks>
        public static
        Sign IsDataValue([CanBeNull] object token)
        {
            // Anything other than a Dictionary<string, object> counts as Negative, and that
            // includes null, arrays and primitive tokens.
            var dictionary = token as Dictionary<string, object>;
            if (dictionary == null)
            {
                // Negative means the token is not an object at all. Zero, further down, means it
                // is an object with no recognized member.
                return Sign.Negative;
            }

            // One recognized member is enough for Positive. For example, {"Status":0} qualifies
            // even without "Value".
            if (dictionary.ContainsKey("Value") ||
                dictionary.ContainsKey("Status") ||
                dictionary.ContainsKey("SourceTimestamp") ||
                dictionary.ContainsKey("SourcePicoSeconds") ||
                dictionary.ContainsKey("ServerTimestamp") ||
                dictionary.ContainsKey("ServerPicoSeconds"))
            {
                return Sign.Positive;
            }

            // Token is actually a dictionary, but has none of the recognized keys
            return Sign.Zero;
        }

        /// <summary>
        ///   Determines whether given exception is an exception that we expect in this project situation and
        ///   causes us to return an operation status.
        /// </summary>
        public static
        bool IsExpectedException([NotNull] Exception exception)
        {
            // Exceptions outside this list are rethrown by callers, not turned into a status.
            Always.RequiresNotNull(exception, nameof(exception));

            return
                exception is FormatException ||  // If floating-point constant syntax is wrong
                exception is System.IO.IOException ||
                exception is JsonException ||
                exception is OverflowException ||    // Big integer in the string
                exception is ServiceResultException;    // Size that is out of bounds (either action could possibly throw this)
        }

        /// <summary>
        ///   Determines whether the specified token looks like it represents a non-reversible form of
        ///   of the data value (e.g. <c>{"Value":{"Body":1}}</c>).
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     The role of the method is only to indicate whether it is worthwhile trying to parse the
        ///     token in a specific way. It does not guarantee that parsing succeeds. The check is
        ///     of heuristic nature.
        ///   </para>
        /// </remarks>
        public static
        Sign IsNonReversibleDataValue([CanBeNull] object token)
        {
            // This uses the same check as IsDataValue, so both methods always return the same Sign
            // for the same token.
            return IsDataValue(token);
        }

        /// <summary>
        ///   Determines whether the specified token looks like it represents a reversible form of
        ///   of the variant (e.g. <c>{"Type":5,"Body":1}</c>).
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     The role of the method is only to indicate whether it is worthwhile trying to parse the
        ///     token in a specific way. It does not guarantee that parsing succeeds. The check is
        ///     of heuristic nature.
        ///   </para>
        /// </remarks>
        public static
        Sign IsReversibleVariant([CanBeNull] object token)
        {
            // This method never returns Sign.Zero. A dictionary without "Type" counts as Negative.
            var dictionary = token as Dictionary<string, object>;
            if (dictionary == null)
            {
                return Sign.Negative;
            }

            // Only the "Type:" is required for a valid reversible variant.
            if (!dictionary.ContainsKey("Type"))
            {
                // An object with no "Type" member is never treated as a reversible variant, even
                // when it has a "Body".
                return Sign.Negative;
            }

            // Variant probably is reversible
            return Sign.Positive;
        }
    } // class JsonDecoderUtilities
} // namespace BriviNex.UAPubSubJson.Sdk.Utilities
