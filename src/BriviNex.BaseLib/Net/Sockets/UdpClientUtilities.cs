using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Net.Sockets;

/// <summary>
/// An utility class for <see cref="UdpClient"/>.
/// </summary>
[ComVisible(false)]
[PublicAPI]
public static class UdpClientUtilities
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UdpClient"/> class for receiving DNS-enabled UDP network traffic
    /// on the specified interface.
    /// </summary>
    /// <param name="localEP">An <see cref="IPEndPoint"/> value that represents the local interface used to send packets.</param>
    /// <param name="udpClient">New instance of the <see cref="UdpClient"/> class or null.</param>
    /// <returns>
    /// Null if the client was successfully created. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryNew([NotNull] IPEndPoint localEP, [CanBeNull] out UdpClient? udpClient)
    {
        Always.RequiresNotNull(localEP);

        // udpClient is set to null before the try, so it stays null whenever an exception is
        // returned.
        udpClient = null;
        try
        {
            udpClient = new UdpClient(localEP);
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UdpClient"/> class for receiving DNS-enabled UDP network traffic.
    /// </summary>
    /// <param name="udpClient">New instance of the <see cref="UdpClient"/> class or null.</param>
    /// <returns>
    /// Null if the client was successfully created. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryNew([CanBeNull] out UdpClient? udpClient)
    {
        udpClient = null;
        try
        {
            udpClient = new UdpClient();
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UdpClient"/> class for the specified <see cref="AddressFamily"/>.
    /// </summary>
    /// <param name="family">The <see cref="AddressFamily"/> that determines the addressing scheme that the underlying socket uses.</param>
    /// <param name="udpClient">New instance of the <see cref="UdpClient"/> class or null.</param>
    /// <returns>
    /// Null if the client was successfully created. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryNew(AddressFamily family, [CanBeNull] out UdpClient? udpClient)
    {
        // Only IPv4 and IPv6 are accepted. Any other family fails the precondition instead of
        // reaching the constructor.
        Always.Requires(family == AddressFamily.InterNetwork || family == AddressFamily.InterNetworkV6, nameof(family));

        udpClient = null;
        try
        {
            // Only SocketException is caught. Other exceptions from the constructor propagate to
            // the caller.
            udpClient = new UdpClient(family);
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }
}
