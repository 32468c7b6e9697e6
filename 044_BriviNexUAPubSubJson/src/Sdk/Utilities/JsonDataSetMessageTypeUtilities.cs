/*
 * Maps each JsonDataSetMessageType to and from its "ua-" prefixed JSON string. Formatting and
 * parsing are inverse to each other for the four known values.
 */
using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.Utilities
{
    internal
    static class JsonDataSetMessageTypeUtilities
    {
        [NotNull]
        public static
        string FormatJson(JsonDataSetMessageType jsonDataSetMessageType)
        {
            switch (jsonDataSetMessageType)
            {
                case JsonDataSetMessageType.KeyFrame: return "ua-keyframe";
                case JsonDataSetMessageType.DeltaFrame: return "ua-deltaframe";
                case JsonDataSetMessageType.Event: return "ua-event";
                case JsonDataSetMessageType.KeepAlive: return "ua-keepalive";
                // An undefined enum value produces its ToString text, which TryParseJson does not
                // accept.
                default:
                    // We should never get here, so this is in fact a failed check - this returns an unusual value.
                    return jsonDataSetMessageType.ToString();
            }
        }

        public static
        bool TryParseJson([NotNull] string s, out JsonDataSetMessageType jsonDataSetMessageType)
        {
            switch (s)
            {
                case "ua-keyframe": jsonDataSetMessageType = JsonDataSetMessageType.KeyFrame; break;
                case "ua-deltaframe": jsonDataSetMessageType = JsonDataSetMessageType.DeltaFrame; break;
                case "ua-event": jsonDataSetMessageType = JsonDataSetMessageType.Event; break;
                case "ua-keepalive": jsonDataSetMessageType = JsonDataSetMessageType.KeepAlive; break;
                // Matching is exact and case-sensitive. Any other string, such as "UA-KEYFRAME",
                // returns false with KeyFrame as the out value.
                default: jsonDataSetMessageType = JsonDataSetMessageType.KeyFrame; return false;
            }
            return true;
        }
    } // class JsonDataSetMessageTypeUtilities
} // namespace BriviNex.UAPubSubJson.Sdk.Utilities
