using System;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.MqttNet.Utilities;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides utility methods for
/// <see cref="MQTTnet.MqttTopicFilterComparer"/>.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

internal static class MqttTopicFilterComparerUtilities
{
    #region Public methods

    ////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// True if topic matches filter.
    /// </summary>
    /// <param name="topic">
    /// The topic name.
    /// </param>
    /// <param name="filter">
    /// The topic filter.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool IsMatch(string topic, string? filter)
    {
        // Any result other than IsMatch counts as no match, so an invalid filter or topic gives
        // false rather than an error.
        return MQTTnet.MqttTopicFilterComparer.Compare(topic, filter) == MQTTnet.MqttTopicFilterCompareResult.IsMatch;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// True if topic matches filter.
    /// </summary>
    /// <param name="topic">
    /// The topic name.
    /// </param>
    /// <param name="filter">
    /// The topic filter.
    /// </param>
    /// <remarks>
    /// <para>
    /// This method also returns true in case the <paramref name="filter"/> ends with "/#" and the
    /// <paramref name="filter"/> without that suffix matches the <paramref name="topic"/>.
    /// </para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool IsMatchWithFix(string topic, string filter)
    {
        // Try the library comparison first; the suffix fallback below only widens the result and
        // never turns a match into a non-match.
        if (IsMatch(topic, filter))
        {
            return true;
        }

        // Fix for a bug in MQTTnet.
        if (filter.EndsWith("/#", StringComparison.Ordinal) && IsMatch(topic, filter.LeftExcept(2)))
        {
            // Here the filter without its "/#" matched, so "a/b/#" also accepts the parent topic
            // "a/b", as the multi-level wildcard includes the parent level.
            return true;
        }

        return false;
    }

    #endregion
}
