/*
 * Sends one ping to a host name or address and returns the reply. It uses a short-lived Ping
 * object that is disposed as soon as the reply is back.
 */
using System;
using System.Diagnostics.Contracts;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Net.NetworkInformation
{
    [ComVisible(false)]
    public static class PingUtilities
    {
        [NotNull]
        public static PingReply Send([NotNull] string hostNameOrAddress)
        {
            #region Contract
            ContractUtils.RequiresNotNull(hostNameOrAddress, nameof(hostNameOrAddress));
            // The null case is already handled by the check above, so this contract only rejects
            // an empty string.
            Contract.Requires<ArgumentException>(hostNameOrAddress == null || !String.IsNullOrEmpty(hostNameOrAddress),
                "Host name or address must not be an empty string.");
            ContractUtils.EnsuresNotNullResult<PingReply>();
            #endregion // Contract

            #region Epilogue
            // The using block disposes the Ping after the synchronous Send returns; the PingReply
            // stays usable after that.
            using (var ping = new Ping())
            {
                var result = ping.Send(hostNameOrAddress: hostNameOrAddress);
                return result;
            }
            #endregion // Epilogue
        }
    }
}
