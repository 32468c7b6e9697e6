using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Net;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Utilities.
    /// </summary>
    [ComVisible(false)]
    public static class Utilities
    {
        /// <summary>
        /// Performs the specified action only if a valid license exists, otherwise it does nothing.
        /// </summary>
        /// <param name="licensedAction">The action to be performed if a valid license exists.</param>
        /// <returns><b>true</b> if the action was performed, otherwise <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool PerformLicensedAction([NotNull] Action licensedAction)
        {
            // A null action is rejected before any license check takes place.
            Contract.Requires<ArgumentNullException>(licensedAction != null, nameof(licensedAction));

            return default;
        }

        /// <summary>
        /// Test whether communication with the host is possible via the network (the ICMP "ping").
        /// </summary>
        /// <param name="hostNameOrAddress">The DNS host name or numeric IP address of the host.</param>
        /// <param name="reportSuccess"><b>true</b> to report a success using a message box; otherwise,
        /// the success is silent (but the exceptions are still thrown).
        /// </param>
        /// <returns>
        /// <b>true</b> if successful; <b>false</b> if failed (for example, due to a network error or a timeout).
        /// </returns>
        public static bool PingTest([NotNull] string hostNameOrAddress, bool reportSuccess)
        {
            Contract.Requires<ArgumentNullException>(hostNameOrAddress != null, nameof(hostNameOrAddress));
            // An empty host name is rejected separately from null, with its own exception type.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(hostNameOrAddress),
                "Host name or address must not be an empty string.");

            return default;
        }

        /// <summary>
        /// Test whether communication with the host is possible via the network using a TCP connect
        /// to the given port number.
        /// </summary>
        /// <param name="hostName">The network name (or address) of the server.</param>
        /// <param name="port">Port to connect to.</param>
        /// <param name="reportSuccess"><b>true</b> to report a success using a message box; otherwise,
        /// the success is silent (but the exceptions are still thrown).
        /// </param>
        /// <returns>
        /// <b>true</b> if successful; <b>false</b> if failed (for example, due to a network error or a timeout).
        /// </returns>
        /// <seealso cref="IPEndPoint"/>
        public static bool TcpConnectTest([NotNull] string hostName, int port, bool reportSuccess)
        {
            Contract.Requires<ArgumentNullException>(hostName != null, nameof(hostName));
            // The port must lie in the range IPEndPoint accepts, 0 to 65535 inclusive.
            Contract.Requires<ArgumentOutOfRangeException>((IPEndPoint.MinPort <= port) && (port <= IPEndPoint.MaxPort));

            return default;
        }
    }
}
