using System;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BriviNex.EasyOpc.UA.Json.Linq;

internal class JTokenUtilities
{
    #region Private Static Fields

    /// <summary>
    /// The settings are shared by every parse. Comments and line info are dropped so that two texts
    /// differing only in comments or layout yield equal tokens.
    /// </summary>
    [NotNull]
    private static readonly JsonLoadSettings JsonLoadSettings = new JsonLoadSettings
    {
        LineInfoHandling = LineInfoHandling.Ignore,
        CommentHandling = CommentHandling.Ignore,
    };
    #endregion

    #region Assertions

    public static bool ParseAndDeepEquals([NotNull] string json1, [NotNull] string json2)
    {
        // A parse failure throws here. Callers that must not throw use TryParseAndDeepEquals
        // instead.
        JToken jToken1 = JToken.Parse(json1, JsonLoadSettings);
        JToken jToken2 = JToken.Parse(json2, JsonLoadSettings);

        // The comparison is structural, so whitespace and key order in objects do not matter, but
        // the order of items in arrays does.
        bool deepEquals = JToken.DeepEquals(jToken1, jToken2);

        return deepEquals;
    }

    /// <summary>
    /// Tries to parse the given JSON; returns the parsed token as a method output parameter,
    /// recovering from an unsuccessful attempt by returning the exception.
    /// </summary>
    [CanBeNull]
    public static Exception TryParse([NotNull] string json, [CanBeNull] out JToken jToken)
    {
        try
        {
            // Only JsonException is caught. Any other exception, such as one raised for a null
            // input, still propagates to the caller.
            jToken = JToken.Parse(json, JsonLoadSettings);
        }
        catch (JsonException exception)
        {
            // The token is cleared on failure so that a null token always goes together with a
            // non-null returned exception.
            jToken = null;
            return exception;
        }

        // No exception
        return null;
    }

    /// <summary>
    /// Tries to parse and deep compare given values; returns the evaluation result as a method output parameter,
    /// recovering from an unsuccessful attempt by returning the exception.
    /// </summary>
    [CanBeNull]
    public static Exception TryParseAndDeepEquals([NotNull] string json1, [NotNull] string json2, out bool deepEquals)
    {
        try
        {
            deepEquals = ParseAndDeepEquals(json1, json2);
        }
        catch (JsonException exception)
        {
            // A parse failure reports false for equality. Callers must check the returned
            // exception to tell a parse failure apart from an actual difference.
            deepEquals = false;
            return exception;
        }

        // No exception
        return null;
    }
    #endregion
}
