using System;
using MQTTnet;
using BriviNex.BaseLib.Extensions.Internal;

// Note: Currently, MQTTnet v4.3 does not reliably support MQTT Filtering standard - for example "TopicA/TopicB/#" filter
// (without "/" preceding the "#") not matching "TopicA/TopicB". This utility tries to handle such and maybe other cases.

namespace BriviNex.MqttNet.Internal;

/// <summary>
/// Utility methods relating to <see cref="MqttTopicFilterComparer"/>.
/// </summary>
internal static class MqttTopicFilterComparerUtilities
{
    /// <summary>
    /// Determines whether the specified topic matches a topic filter.
    /// </summary>
    /// <param name="topic">The topic.</param>
    /// <param name="filter">The filter.</param>
    /// <returns>
    /// 	<c>true</c> if the topic matches the topic filter; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsMatch(string topic, string filter)
    {
        // Only an exact IsMatch counts; every other compare result, including invalid filters, is
        // false.
        return MqttTopicFilterComparer.Compare(topic, filter) == MqttTopicFilterCompareResult.IsMatch;
    }

    /// <summary>
    /// Determines whether the specified topic matches a topic filter, taking into account special cases that
    /// are not handled properly by <see cref="MqttTopicFilterComparer"/>.
    /// </summary>
    /// <param name="topic">The topic.</param>
    /// <param name="filter">The filter.</param>
    /// <returns>
    /// 	<c>true</c> if the topic matches the topic filter; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// At the moment, this is a very rough utility method.
    /// If yhou use it, or invent your own, you may need to tweak it.
    /// </remarks>
    public static bool IsMatchWithFix(string topic, string filter)
    {
        // MQTTnet v4.3 is not behaving properly when the filter is "TopicA/TopicB/#".
        // Therefore we need to handle this case ourselves.
        if (IsMatch(topic, filter))
            return true;

        // Retries without the trailing "/#", so "TopicA/TopicB/#" also matches the parent topic
        // "TopicA/TopicB", as the MQTT standard requires.
        if (filter.EndsWith("/#", StringComparison.Ordinal) &&
            IsMatch(topic, filter.LeftExcept(2)))
        {
            return true;
        }

        return false;
    }
}
