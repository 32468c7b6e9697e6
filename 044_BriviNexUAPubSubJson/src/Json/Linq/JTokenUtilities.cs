using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BriviNex.UAPubSubJson.Json.Linq
{
    /// <summary>
    /// Contains methods on the <see cref="JToken"/> class.
    /// </summary>
    internal class JTokenUtilities
    {
        /// <summary>
        /// Parses <paramref name="json1"/> as a new instance of the <see cref="JToken"/> class
        /// and returns a <see cref="bool"/> indicating whether it is deeply equal to <paramref name="jToken2"/>.
        /// </summary>
        /// <param name="json1">JSON to compare.</param>
        /// <param name="jToken2">The other object to compare with.</param>
        /// <returns>Whether equality is found.</returns>
        public static bool ParseAndDeepEquals([NotNull] string json1, [NotNull] JToken jToken2)
        {
            // Comments and line info are ignored, so two texts that differ only in comments or
            // layout compare as equal.
            var jToken1 = JToken.Parse(json1, JsonLoadSettings);
            return JToken.DeepEquals(jToken1, jToken2);
        }

        /// <summary>
        /// Parses <paramref name="json1"/> and <paramref name="json2"/> as new instances of the
        /// <see cref="JToken"/> class and returns a <see cref="bool"/> indicating whether they are deeply equal.
        /// </summary>
        /// <param name="json1">JSON to compare.</param>
        /// <param name="json2">The other JSON to compare with.</param>
        /// <returns>Whether equality is found.</returns>
        public static bool ParseAndDeepEquals([NotNull] string json1, [NotNull] string json2)
        {
            var jToken1 = JToken.Parse(json1, JsonLoadSettings);
            var jToken2 = JToken.Parse(json2, JsonLoadSettings);
            return JToken.DeepEquals(jToken1, jToken2);
        }

        /// <summary>
        /// Tries to parse a string and, if successful, returns the resulting <see cref="JToken"/>.
        /// </summary>
        /// <param name="json">The JSON text to parse.</param>
        /// <param name="jToken">The parsed <see cref="JToken"/>, or a <c>null</c> reference upon exception.</param>
        /// <returns>The thrown exception, or <c>null</c> if the parsing succeeded.</returns>
        [CanBeNull]
        public static System.Exception TryParse([NotNull] string json, [CanBeNull] out JToken jToken)
        {
            // Only JsonException is caught; other exceptions, such as one for a null argument,
            // propagate to the caller.
            try
            {
                jToken = JToken.Parse(json, JsonLoadSettings);
            }
            catch (JsonException e)
            {
                jToken = null;
                return e;
            }
            return null;
        }

        /// <summary>
        /// Tries to parse a string and, if successful, determines whether it is deeply equal to the given <see cref="JToken"/>.
        /// </summary>
        /// <param name="json1">JSON to compare.</param>
        /// <param name="jToken2">The other object to compare with.</param>
        /// <param name="deepEquals">The value, or <c>false</c> upon exception.</param>
        /// <returns>The thrown exception, or <c>null</c> if the parsing succeeded.</returns>
        [CanBeNull]
        public static System.Exception TryParseAndDeepEquals([NotNull] string json1, [NotNull] JToken jToken2, out bool deepEquals)
        {
            try
            {
                // A parse failure is returned instead of thrown, and deepEquals is then false, so
                // false alone does not tell a mismatch from invalid JSON.
                deepEquals = ParseAndDeepEquals(json1, jToken2);
            }
            catch (JsonException e)
            {
                deepEquals = false;
                return e;
            }
            return null;
        }

        /// <summary>
        /// Tries to parse two strings and, if successful, determines whether they are deeply equal.
        /// </summary>
        /// <param name="json1">JSON to compare.</param>
        /// <param name="json2">The other JSON to compare with.</param>
        /// <param name="deepEquals">The value, or <c>false</c> upon exception.</param>
        /// <returns>The thrown exception, or <c>null</c> if the parsing succeeded.</returns>
        [CanBeNull]
        public static System.Exception TryParseAndDeepEquals([NotNull] string json1, [NotNull] string json2, out bool deepEquals)
        {
            try
            {
                deepEquals = ParseAndDeepEquals(json1, json2);
            }
            catch (JsonException e)
            {
                deepEquals = false;
                return e;
            }
            return null;
        }

        /// <summary>
        /// These settings are shared by every parse in this class, so all comparisons treat
        /// comments and line info in the same way.
        /// </summary>
        [NotNull]
        static readonly JsonLoadSettings JsonLoadSettings = new()
        {
            CommentHandling = CommentHandling.Ignore,
            LineInfoHandling = LineInfoHandling.Ignore,
        };
    }
}
