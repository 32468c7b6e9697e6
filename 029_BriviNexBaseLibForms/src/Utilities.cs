using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperatingSystem;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Utility methods.
    /// </summary>
    [ComVisible(false)]
    public static class Utilities
    {
        /// <summary>
        /// Performs an action, but only if a license is available.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool PerformLicensedAction([NotNull] Action licensedAction)
        {
            // The action must not be null, whether or not a license turns out to be available.
            ContractUtils.RequiresNotNull(licensedAction, "licensedAction");
            return default(bool);
        }

        /// <summary>
        /// Performs a simple, pre-connection test (a &quot;ping&quot;).
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="hostNameOrAddress"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   <para>
        ///     <paramref name="hostNameOrAddress"/> is an empty string.
        ///   </para>
        /// </exception>
        public static bool PingTest([NotNull] string hostNameOrAddress, bool reportSuccess)
        {
            ContractUtils.RequiresNotNull(hostNameOrAddress, "hostNameOrAddress");
            // The null test lets a null argument be reported only by the previous line as
            // ArgumentNullException. This line fires only for an empty string and raises
            // ArgumentException.
            Contract.Requires<ArgumentException>((hostNameOrAddress == null) || !String.IsNullOrEmpty(hostNameOrAddress),
                "Host name or address must not be an empty string.");
            return default(bool);
        }

        /// <summary>
        /// Performs a simple, pre-connection TCP/IP test.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="hostName"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///   <para><paramref name="port"/> is less than <b>IPEndPoint.MinPort</b>.</para>
        ///   <para>-or-</para>
        ///   <para><paramref name="port"/> is greater than <b>IPEndPoint.MaxPort</b>.</para>
        /// </exception>
        public static bool TcpConnectTest([NotNull] string hostName, Int32 port, bool reportSuccess)
        {
            ContractUtils.RequiresNotNull(hostName, "hostName");
            // The port must lie in IPEndPoint.MinPort..IPEndPoint.MaxPort (0..65535), or
            // ArgumentOutOfRangeException is raised.
            Contract.Requires<ArgumentOutOfRangeException>(
                ((IPEndPoint.MinPort <= port) && (port <= IPEndPoint.MaxPort)));
            return default(bool);
        }
    }
}
