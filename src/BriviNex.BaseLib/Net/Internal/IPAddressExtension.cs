using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Net.Internal
{
    /// <summary>
    /// Contains extension methods for <see cref="IPAddress"/>.
    /// </summary>
    [ComVisible(false)]
    public static class IPAddressExtension
    {
        #region Public Extension Methods

        /// <summary>
        /// Determines whether an IP address is the "any" address.
        /// </summary>
        /// <returns>True or false.</returns>
        public static bool IsAnyAny([NotNull] this IPAddress ipAddress)
        {
            Always.RequiresNotNull(ipAddress, nameof(ipAddress));

            return ipAddress.Equals(IPAddress.Any) || ipAddress.Equals(IPAddress.IPv6Any);
        }

        /// <summary>
        /// Determines whether an IP address is a link-local address.
        /// </summary>
        /// <returns>True or false.</returns>
        public static bool IsLinkLocal([NotNull] this IPAddress ipAddress)
        {
            Always.RequiresNotNull(ipAddress, nameof(ipAddress));

            // Each check returns false for the other family, so OR-ing them covers both without
            // testing AddressFamily here.
            return ipAddress.IsIpv4Apipa() || ipAddress.IsIPv6LinkLocal;
        }

        /// <summary>
        /// Determines whether an IP address is an APIPA address.
        /// </summary>
        /// <returns>True or false.</returns>
        /// <remarks>
        /// The IP address is checked for being an IPv4 address in the reserved APIPA space (from 169.254.0.0 to 169.254.255.255).
        /// It returns <see langword="false"/> if the IP address is not an IPv4 address.
        /// </remarks>
        public static bool IsIpv4Apipa([NotNull] this IPAddress ipAddress)
        {
            Always.RequiresNotNull(ipAddress, nameof(ipAddress));

            // GetAddressBytes returns 16 bytes for IPv6, so without this guard an IPv6 address
            // starting with bytes 169 and 254 would count as APIPA.
            if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
                return false;

            var bytes = ipAddress.GetAddressBytes();
            return bytes[0] == 169 && bytes[1] == 254;
        }

        /// <summary>
        /// Determines whether an IP address is an multicast address (IPv4-only).
        /// </summary>
        /// <returns>True or false.</returns>
        public static bool IsIpv4Multicast([NotNull] this IPAddress ipAddress)
        {
            Always.RequiresNotNull(ipAddress, nameof(ipAddress));

            // Masking the high nibble keeps the top four bits; 224 through 239 (0xE0 to 0xEF) all
            // give 0xE0. The family test runs first so IPv6 bytes are never inspected.
            return (ipAddress.AddressFamily == AddressFamily.InterNetwork)
                && ((ipAddress.GetAddressBytes()[0] & 0xF0) == 0xE0);
        }

        /// <summary>
        /// Determines whether an IP address is a multicast address.
        /// </summary>
        /// <returns>True or false.</returns>
        public static bool IsMulticast([NotNull] this IPAddress ipAddress)
        {
            Always.RequiresNotNull(ipAddress, nameof(ipAddress));

            return ipAddress.IsIpv4Multicast() || ipAddress.IsIPv6Multicast;
        }

        /// <summary>
        /// Converts the specified address to the corresponding any address (<see cref="IPAddress.Any"/> or <see cref="IPAddress.IPv6Any"/>).
        /// </summary>
        /// <returns>The any address, or <b>null</b> if there is no any address corresponding to the address family.</returns>
        [CanBeNull]
        public static IPAddress ToAny([NotNull] this IPAddress ipAddress)
        {
            Always.RequiresNotNull(ipAddress, nameof(ipAddress));

            // Any family other than IPv4 or IPv6 yields null, so callers must handle a null
            // result.
            switch (ipAddress.AddressFamily)
            {
                case AddressFamily.InterNetwork:
                    return IPAddress.Any;
                case AddressFamily.InterNetworkV6:
                    return IPAddress.IPv6Any;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts the specified address to a string to be used as a host part of URL.
        /// </summary>
        /// <returns>String.</returns>
        /// <remarks>
        /// The method will surround the string in square brackets if the address is IPv6,
        /// otherwise wouldn't be recognized as the host portion of a URL.
        /// </remarks>
        [NotNull]
        public static string ToHostString([NotNull] this IPAddress ipAddress)
        {
            Always.RequiresNotNull(ipAddress, nameof(ipAddress));

            string result = ipAddress.ToString();

            if (result.Contains(":"))
                result = FormattableString.Invariant($"[{result}]");

            return result;
        }

        #endregion
    }
}
