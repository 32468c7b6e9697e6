namespace BriviNex.EasyOpc.UA
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib;

    /// <summary>
    /// Contains definitions of various constants.
    /// </summary>
    internal static class EasyUADefinitions
    {
        #region Publishing Constants

        /// <summary>
        /// Publishing interval value (in milliseconds) for the Server to use.
        /// The value 0 indicates that the server should use the fastest publish interval it supports.
        /// </summary>
        public const int PublishingInterval = 0;

        /// <summary>
        /// Multiplier for publishing interval, when calculating the desired network message timeout.
        /// </summary>
        public const float AutomaticPublishingFactor = 2f;

        /// <summary>
        /// The fastest automatic publishing interval to use, in case the publshing interval is not specified or zero.
        /// </summary>
        public const int FastestAutomaticPublishingInterval = 20;

        #endregion

        #region EasyUA Definitions

        /// <summary>
        /// The host where discovery services will be run by default.
        /// </summary>
        public const string DiscoveryHost = "localhost";

        /// <summary>
        /// A list of end-points that are added into the trusted endpoint list.
        /// </summary>
        [NotNull]
        public static readonly string[] TrustedEndpointUrlStringsAdd =
        {
            // These are the 3 layouts of the OPC UA Configuration Tool's Sample UA Server, and other sample UA Servers.
            // ReSharper disable StringLiteralTypo
            "opc.tcp://opcua.demo.example:51210/UA/SampleServer",
            "http://opcua.demo.example:51211/UA/SampleServer",
            "https://opcua.demo.example:51212/UA/SampleServer",
            "opc.tcp://localhost:51210/UA/SampleServer",
            "http://localhost:51211/UA/SampleServer",
            "https://localhost:51212/UA/SampleServer",
            // ReSharper restore StringLiteralTypo
            // This is the layout of GlobalDiscoveryTestServer.exe, that we sometimes use for testing.
            "opc.tcp://localhost:4842",
        };

        #endregion
    }
}
