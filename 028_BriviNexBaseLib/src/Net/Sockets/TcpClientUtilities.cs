/*
 * Checks whether a TCP connection to a host and port can be opened by really connecting and then
 * closing at once. The ResourceDescriptor overload only passes its HostName and Port to the string
 * overload. The string overload reports the result as a bool instead of throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Net.Sockets
{
    [ComVisible(false)]
    public static class TcpClientUtilities
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool CanCreate([NotNull] ResourceDescriptor resourceDescriptor)
        {
            #region Contract
            ContractUtils.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));
            #endregion // Contract
            // Passes the descriptor's host and port on, so its port is held to the same range
            // check.
            return CanCreate(hostName: resourceDescriptor.HostName, port: resourceDescriptor.Port);
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Net.Sockets.TcpClient")]
        public static bool CanCreate([NotNull] string hostName, int port)
        {
            #region Contract
            ContractUtils.RequiresNotNull(hostName, nameof(hostName));
            // Ports must lie within IPEndPoint's range, 0 to 65535; for example, 70000 fails the
            // contract.
            Contract.Requires<ArgumentOutOfRangeException>(port >= IPEndPoint.MinPort && port <= IPEndPoint.MaxPort);
            #endregion // Contract

            #region Epilogue
            TcpClient tcpClient = null;
            try
            {
                // This TcpClient constructor resolves the host and connects synchronously, so the
                // call blocks until it connects or fails.
                tcpClient = new TcpClient(hostname: hostName, port: port);
                return true;
            }
            catch
            {
                // Any exception, such as a failed lookup, a refused connection or a timeout, gives
                // false, so the caller cannot tell which one happened.
                return false;
            }
            finally
            {
                // If the constructor threw, tcpClient is still null and nothing is closed. After a
                // successful connect, the socket is closed before true reaches the caller.
                tcpClient?.Close();
            }
            #endregion // Epilogue
        }
    }
}
