namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// UA Message Types names.
    /// </summary>
    internal static class UAMessageTypes
    {
        /// <summary>
        /// The «ua-application» message type.
        /// </summary>
        public const string Application = "ua-application";

        /// <summary>
        /// The «ua-connection» message type.
        /// </summary>
        public const string Connection = "ua-connection";

        /// <summary>
        /// The «ua-data» message type.
        /// </summary>
        public const string Data = "ua-data";

        /// <summary>
        /// The «ua-endpoints» message type.
        /// </summary>
        public const string Endpoints = "ua-endpoints";

        /// <summary>
        /// The «ua-metadata» message type.
        /// </summary>
        public const string Metadata = "ua-metadata";

        /// <summary>
        /// The «ua-status» message type.
        /// </summary>
        public const string Status = "ua-status";
    }
}
