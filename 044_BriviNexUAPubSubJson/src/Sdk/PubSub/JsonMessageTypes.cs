/*
 * Constant strings telling data messages apart from metadata messages.
 */
namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    internal static class JsonMessageTypes
    {
        public const string UAData = "ua-data";
        public const string UAMetadata = "ua-metadata";
    }
}
