using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Portable;

namespace BriviNex.BaseLib.Net.Internal
{
    /// <summary>
    /// Contains utility methods for IP addresses.
    /// </summary>
    [ComVisible(false)]
    public static class IPAddressUtilities
    {
        #region Public Methods

        /// <summary>
        /// Tries to resolve a "DNS safe" host string or an IP address string into IP address.
        /// </summary>
        /// <param name="dnsSafeHostOrIPString">
        /// The host name or IP address string.
        /// </param>
        /// <param name="hostNameType">
        /// Type of the host (<see cref="UriHostNameType"/>).
        /// When <see cref="UriHostNameType.Unknown"/> is passed, it is not possible to determine whether <paramref name="dnsSafeHostOrIPString"/>
        /// is a host name or an IP address, so it is a failure.
        /// </param>
        /// <param name="ipAddress">
        /// Receives the resolved IP address.
        /// </param>
        /// <param name="preferIPv6">
        /// Prefer IPv6 address when possible.
        /// </param>
        /// <returns>
        /// The error that occurred when this method was invoked;
        /// or null if this method completed successfully.
        /// </returns>
        [CanBeNull]
        public static Exception TryResolve([NotNull] string dnsSafeHostOrIPString, UriHostNameType hostNameType,
            bool preferIPv6, [CanBeNull] out IPAddress ipAddress)
        {
            Always.RequiresNotNull(dnsSafeHostOrIPString, nameof(dnsSafeHostOrIPString));
            // Cleared first so every failure path leaves the out value null.
            ipAddress = null;

            switch (hostNameType)
            {
                case UriHostNameType.Dns:
                    // It's a host name, make some checks first
                    if (dnsSafeHostOrIPString.Length > 255)
                    {
                        // 255 characters is the DNS limit for a full host name; longer names fail
                        // here before any lookup.
                        return
                            new FormatException("The length of host name is greater than 255 characters.")
                                .SetErrorId("BriviNex.{1D3BC769}");
                    }
                    // Lookups in the predefined tables use the canonical form, but the DNS query
                    // below uses the string as passed in.
                    string canonicalHostString = HostNameUtilities.Canonicalize(dnsSafeHostOrIPString);
                    PredefinedResolutionDictionary.TryGetValue(canonicalHostString, out IPAddress predefinedIPAddress);
                    PredefinedResolutionV6Dictionary.TryGetValue(canonicalHostString, out IPAddress predefinedIPAddressV6);
                    // DNS is queried only when neither table knows the name, so a predefined name
                    // such as "localhost" never reaches the network.
                    if (predefinedIPAddress == null && predefinedIPAddressV6 == null)
                    {
                        Exception exception = DnsUtilities.TryGetHostEntry(dnsSafeHostOrIPString, out IPHostEntry hostEntry);
                        if (exception != null)
                            return exception;

                        // Only the first address of each family is kept; any further addresses are
                        // ignored.
                        predefinedIPAddress = hostEntry.AddressList?.FirstOrDefault((address) =>
                            address.AddressFamily == AddressFamily.InterNetwork);
                        predefinedIPAddressV6 = hostEntry.AddressList?.FirstOrDefault((address) =>
                            address.AddressFamily == AddressFamily.InterNetworkV6);
                    }
                    // Reached either when DNS answers with no IPv4 or IPv6 address or when
                    // AddressList is null.
                    if (predefinedIPAddress == null && predefinedIPAddressV6 == null)
                    {
                        return
                            new CustomException("No IPv4 or IPv6 address is associated with the host \"" + dnsSafeHostOrIPString + "\".")
                                .SetErrorId("BriviNex.{61CA0AC2}");
                    }
                    // IPv4 is chosen unless it is missing or IPv6 is preferred. With preferIPv6
                    // set and only IPv4 known (for example "broadcasthost"), IPv4 is still
                    // chosen.
                    ipAddress = predefinedIPAddress == null || (preferIPv6 && predefinedIPAddressV6 != null) ? predefinedIPAddressV6 : predefinedIPAddress;
                    break;
                case UriHostNameType.IPv4:
                case UriHostNameType.IPv6:
                    // It's an IP address, try to parse it
                    if (!IPAddress.TryParse(dnsSafeHostOrIPString, out ipAddress))
                    {
                        return
                            new FormatException($"The string \"{dnsSafeHostOrIPString}\" is not a valid IP address (host name type is '{hostNameType}').")
                                .SetErrorId("BriviNex.{EB7C2EA6}");
                    }
                    break;
                default:
                    // Unknown, Basic and any other type all fail, because the string cannot be
                    // told apart as a name or an address.
                    return
                        new CustomException("The host name type cannot be determined or is not supplied.")
                            .SetErrorId("BriviNex.{5097ACE3}");
            }
            // Success
            return null;
        }

        #endregion

        #region Private Data And Methods

        /// <summary>
        /// Host resolution dictionary containing predefined values that cannot be found by DNS servers.
        /// </summary>
        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static readonly Dictionary<string, IPAddress> PredefinedResolutionDictionary
            = new Dictionary<string, IPAddress> {
                {"broadcasthost", IPAddress.Broadcast},
                {"localhost", IPAddress.Loopback},
                {"localhost.localdomain", IPAddress.Loopback},
                {"localhost4", IPAddress.Loopback},
                {"localhost4.localdomain4", IPAddress.Loopback},
            };

        /// <summary>
        /// IPv6 host resolution dictionary containing predefined values that cannot be found by DNS servers.
        /// </summary>
        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static readonly Dictionary<string, IPAddress> PredefinedResolutionV6Dictionary
            = new Dictionary<string, IPAddress> {
                {"ip6-allhosts", IPAddress.Parse("ff02::3")},
                {"ip6-allnodes", IPAddress.Parse("ff02::1")},
                {"ip6-allrouters", IPAddress.Parse("ff02::2")},
                {"ip6-localhost", IPAddress.IPv6Loopback},
                {"ip6-localnet", IPAddress.Parse("fe00::0")},
                {"ip6-loopback", IPAddress.IPv6Loopback},
                {"ip6-mcastprefix", IPAddress.Parse("ff00::0")},
                {"localhost", IPAddress.IPv6Loopback},
                {"localhost.localdomain", IPAddress.IPv6Loopback},
                {"localhost6", IPAddress.IPv6Loopback},
                {"localhost6.localdomain6", IPAddress.IPv6Loopback},
            };

        #endregion
    }
}
