using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Net.Sockets
{
    /// <summary>
    /// Static methods for <see cref="AddressFamily"/> type.
    /// </summary>
    [ComVisible(false)]
    public static class AddressFamilyExtension
    {
        /// <summary>
        /// Gets a value that indicates that the socket must listen for client activity on all host network adapters.
        /// </summary>
        /// <param name="addressFamily">The curent instance of the type.</param>
        [CanBeNull]
        public static IPAddress? GetAnyAddress(this AddressFamily addressFamily)
        {
            // Only IPv4 and IPv6 have a wildcard address; every other family returns null, which
            // callers must check.
            switch (addressFamily)
            {
                case AddressFamily.InterNetwork:
                    return IPAddress.Any;
                case AddressFamily.InterNetworkV6:
                    return IPAddress.IPv6Any;
                default:
                    return null;
            }
        }
    }
}
