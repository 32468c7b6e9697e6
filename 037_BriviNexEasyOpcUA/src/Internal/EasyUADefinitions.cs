/*
 * Defines fixed configuration values and builds endpoint URL strings from host names. Each of the
 * three Get…EndpointUrlStrings methods returns a new array whose URLs are formed by inserting the
 * given host between a fixed scheme and a fixed port and path. TrustedEndpointUrlStringsAdd chains
 * the results of these methods for DemoHost and DiscoveryHost, then appends one fixed local URL.
 */
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Implementation helpers and definitions.
    /// </summary>
    internal static class EasyUADefinitions
    {
        public const float AutomaticPublishingFactor = 2.0f;
        public const string DemoHost = "opcua.demo.example";
        public const string DiscoveryHost = "localhost";

        public const int FastestAutomaticPublishingInterval = 20;
        public const int PublishingInterval = 0;
        public const bool RestrictToSupportedTypes = false;

        [NotNull]
        public static string[] TrustedEndpointUrlStringsAdd
        {
            get
            {
                // A fresh array is built on each get, in the order the calls appear, so a caller
                // may change the returned array without affecting later reads. The result holds 15
                // strings: 3+2+2 for DemoHost, 3+2+2 for DiscoveryHost, plus the appended one.
                return Enumerable.Empty<string>()
                    .Concat(GetUASampleServerEndpointUrlStrings(DemoHost))
                    .Concat(GetGlobalDiscoveryServerEndpointUrlStrings(DemoHost))
                    .Concat(GetUAAlarmConditionServerEndpointUrlStrings(DemoHost))
                    .Concat(GetUASampleServerEndpointUrlStrings(DiscoveryHost))
                    .Concat(GetUAAlarmConditionServerEndpointUrlStrings(DiscoveryHost))
                    .Concat(GetUAAlarmConditionServerEndpointUrlStrings(DiscoveryHost))
                    .AppendOne("opc.tcp://localhost:4842").ToArray();
            }
        }

        [NotNull]
        public static string[] GetGlobalDiscoveryServerEndpointUrlStrings([NotNull] string host)
        {
            return new[]
            {
                "https://" + host + ":58812/GlobalDiscoveryServer/",
                "opc.tcp://" + host + ":58810/GlobalDiscoveryServer"
            };
        }

        [NotNull]
        public static string[] GetUAAlarmConditionServerEndpointUrlStrings([NotNull] string host)
        {
            return new[]
            {
                "http://" + host + ":62543/Quickstarts/AlarmConditionServer",
                "opc.tcp://" + host + ":62544/Quickstarts/AlarmConditionServer"
            };
        }

        [NotNull]
        public static string[] GetUASampleServerEndpointUrlStrings([NotNull] string host)
        {
            // Returns three URLs for the host, one per scheme, in the order http, https, opc.tcp.
            return new[]
            {
                "http://" + host + ":51211/UA/SampleServer",
                "https://" + host + ":51212/UA/SampleServer/",
                "opc.tcp://" + host + ":51210/UA/SampleServer"
            };
        }
    }
}
