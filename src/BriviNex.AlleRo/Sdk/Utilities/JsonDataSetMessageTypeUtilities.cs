/*
 * Maps JSON data-set message types to and from their wire strings "ua-keyframe", "ua-deltaframe",
 * "ua-event" and "ua-keepalive".
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class JsonDataSetMessageTypeUtilities
    {
        [NotNull]
        public static string FormatJson(this JsonDataSetMessageType jsonDataSetMessageType)
        {
            switch (jsonDataSetMessageType)
            {
                case JsonDataSetMessageType.KeyFrame:
                    return "ua-keyframe";
                case JsonDataSetMessageType.DeltaFrame:
                    return "ua-deltaframe";
                case JsonDataSetMessageType.Event:
                    return "ua-event";
                case JsonDataSetMessageType.KeepAlive:
                    return "ua-keepalive";
                default:
                    // Values outside the four named cases fall back to the enum's own name, which
                    // TryParseJson does not accept, so only the four fixed strings round-trip.
                    return jsonDataSetMessageType.ToString();
            }
        }

        #region Parsing

        /// <summary>
        /// Matching is exact and ordinal, so "UA-KEYFRAME" returns false. On failure, the out value
        /// is set to the enum default.
        /// </summary>
        public static bool TryParseJson([NotNull] string s, out JsonDataSetMessageType jsonDataSetMessageType)
        {
            // Note this needs to be case-sensitive.
            switch (s)
            {
                case "ua-keyframe":
                    jsonDataSetMessageType = JsonDataSetMessageType.KeyFrame;
                    break;
                case "ua-deltaframe":
                    jsonDataSetMessageType = JsonDataSetMessageType.DeltaFrame;
                    break;
                case "ua-event":
                    jsonDataSetMessageType = JsonDataSetMessageType.Event;
                    break;
                case "ua-keepalive":
                    jsonDataSetMessageType = JsonDataSetMessageType.KeepAlive;
                    break;
                default:
                    jsonDataSetMessageType = default;
                    return false;
            }

            return true;
        }
        #endregion
    }
}
