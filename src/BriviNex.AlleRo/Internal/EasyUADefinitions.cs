using System;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Networking.ValueDomains;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Common definitions used by the OPC UA EasyOPC components.
    /// </summary>
    [ComVisible(false)]
    public static class EasyUADefinitions
    {
        /// <summary>
        /// Publishing factor for subscriptions operating in automatic mode.
        /// </summary>
        public const float AutomaticPublishingFactor = 2;

        /// <summary>
        /// The demo host where various publicly available servers are available.
        /// </summary>
        public const string DemoHost = "uaserver.example";

        /// <summary>
        /// The host name for a discovery server running on the local host.
        /// </summary>
        public const string DiscoveryHost = "localhost";

        /// <summary>
        /// The fastest publishing interval used in automatic mode.
        /// </summary>
        public const int FastestAutomaticPublishingInterval = 20; // ms

        /// <summary>
        /// The “fast” publishing interval.
        /// </summary>
        public const int PublishingInterval = 0;

        /// <summary>
        /// A flag specifying whether to restrict our client only to the supported types.
        /// </summary>
        public const bool RestrictToSupportedTypes = false;

        /// <summary>
        /// Array of additional trusted endpoint URL strings: the default endpoint URL strings for well-known servers.
        /// </summary>
        [NotNull, ItemNotNull]
        public static string[] TrustedEndpointUrlStringsAdd =>
            Enumerable.Empty<string>()
                .Concat(GetUASampleServerEndpointUrlStrings(DemoHost))
                .Concat(GetGlobalDiscoveryServerEndpointUrlStrings(DemoHost))
                .Concat(GetUAAlarmConditionServerEndpointUrlStrings(DemoHost))
                .Concat(GetUASampleServerEndpointUrlStrings(DiscoveryHost))
                .Concat(GetUAAlarmConditionServerEndpointUrlStrings(DiscoveryHost))
                .Concat(GetUAAlarmConditionServerEndpointUrlStrings(DiscoveryHost))
                .AppendOne("opc.tcp://localhost:4842")
                .ToArray();

        /// <summary>
        /// Returns an array of all OPC UA Global Discovery Server endpoint URL strings for a specific host.
        /// </summary>
        /// <param name="host">Host name.</param>
        /// <returns>Array of endpoint URL strings.</returns>
        [NotNull, ItemNotNull]
        public static string[] GetGlobalDiscoveryServerEndpointUrlStrings(
            [ValueDomain(typeof(DnsComputerNameValueDomain))] [NotNull] string host)
        {
            host.RequiresNotNull(nameof(host));

            return new[]
            {
                "https://" + host + ":58812/GlobalDiscoveryServer/",
                "opc.tcp://" + host + ":58810/GlobalDiscoveryServer",
            };
        }

        /// <summary>
        /// Returns an array of all OPC UA UA_AlarmCondition endpoint URL strings for a specific host.
        /// </summary>
        /// <param name="host">Host name.</param>
        /// <returns>Array of endpoint URL strings.</returns>
        [NotNull, ItemNotNull]
        public static string[] GetUAAlarmConditionServerEndpointUrlStrings(
            [NotNull, ValueDomain(typeof(DnsComputerNameValueDomain))] string host)
        {
            host.RequiresNotNull(nameof(host));

            // Two addresses are returned: http on port 62543 and opc.tcp on port 62544, both using
            // the path Quickstarts/AlarmConditionServer.
            return new[]
            {
                "http://" + host + ":62543/Quickstarts/" + "AlarmConditionServer",
                "opc.tcp://" + host + ":62544/Quickstarts/AlarmConditionServer",
            };
        }

        // ReSharper disable once CommentTypo
        /// <summary>
        /// Returns an array of all OPC UA UA_SampleServer endpoint URL strings for a specific host.
        /// </summary>
        /// <param name="host">Host name.</param>
        /// <returns>Array of endpoint URL strings.</returns>
        [NotNull, ItemNotNull]
        public static string[] GetUASampleServerEndpointUrlStrings(
            [NotNull, ValueDomain(typeof(DnsComputerNameValueDomain))] string host)
        {
            host.RequiresNotNull(nameof(host));

            return new[]
            {
                "http://" + host + ":51211/UA/SampleServer",
                "https://" + host + ":51212/UA/SampleServer/",
                "opc.tcp://" + host + ":51210/UA/SampleServer",
            };
        }
    }
}
