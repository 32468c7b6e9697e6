using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Net.Sockets;

/// <summary>
/// Extension methods for <b>UdpClient</b>.
/// </summary>
[ComVisible(false)]
[PublicAPI]
public static class UdpClientExtension
{
    /// <summary>
    /// Tries closing a connection to a remote host and perform other necessary cleanup.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <returns>
    /// Null if the operation succeeded. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryClose ([NotNull] this UdpClient udpClient)
    {
        Always.RequiresNotNull(udpClient);

        try
        {
            // Only SocketException is caught. Any other exception from Close reaches the caller.
            udpClient.Close();
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries establishing a connection to a remote host.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="endPoint">An IPEndPoint that represents the host and port to which to connect.</param>
    /// <returns>
    /// Null if the operation succeeded. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryConnect ([NotNull] this UdpClient udpClient, [NotNull] IPEndPoint endPoint)
    {
        Always.RequiresNotNull(udpClient);
        Always.RequiresNotNull(endPoint);

        try
        {
            udpClient.Connect(endPoint);
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries adding a general form of an UdpClient to a multicast group on a specified interface.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="ifindex">The index of the interface to join or drop membership on.</param>
    /// <param name="multicastAddr">An IPAddress containing the IP address of the multicast group to join or drop.</param>
    /// <returns>
    /// Null if the operation succeeded. ArgumentException for invalid arguments.
    /// SocketException if other socket error was encountered.
    /// </returns>
    [CanBeNull]
    public static Exception? TryJoinMulticastGroup ([NotNull] this UdpClient udpClient, int ifindex,
        [NotNull] IPAddress multicastAddr)
    {
        Always.RequiresNotNull(udpClient);
        // Index 0 is allowed, so ifindex only has to be non-negative.
        Always.Requires<ArgumentOutOfRangeException>(ifindex >= 0, nameof(ifindex));
        Always.RequiresNotNull(multicastAddr);

        try
        {
            udpClient.JoinMulticastGroup(ifindex, multicastAddr);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (SocketException exception)
        {
            // The detail names the operation, so the returned exception still says what failed
            // after it has been passed on.
            exception.AddDetail("Operation attempted: JoinMulticastGroup.");
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries adding an UdpClient to a multicast group.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="multicastAddr">An IPAddress containing the IP address of the multicast group to join or drop.</param>
    /// <returns>
    /// Null if the operation succeeded. ArgumentException for invalid arguments.
    /// SocketException if other socket error was encountered.
    /// </returns>
    [CanBeNull]
    public static Exception? TryJoinMulticastGroup([NotNull] this UdpClient udpClient, [NotNull] IPAddress multicastAddr)
    {
        Always.RequiresNotNull(udpClient);
        Always.RequiresNotNull(multicastAddr);

        try
        {
            udpClient.JoinMulticastGroup(multicastAddr);
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (SocketException exception)
        {
            exception.AddDetail("Operation attempted: JoinMulticastGroup.");
            return exception;
        }
        return null;
    }

    /// <summary>
    /// %Receives a datagram from the network as <see cref="byte"/> array.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="remoteEP">
    /// The source address is optionally returned as an IPEndPoint object.
    /// Pass null if no endpoint information is necessary.
    /// </param>
    /// <param name="dgram">The <see cref="byte"/> array with received datagram data assigned on output.</param>
    /// <returns>
    /// Null if the operation succeeded. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TryReceive ([NotNull] this UdpClient udpClient, [CanBeNull] ref IPEndPoint? remoteEP,
        [CanBeNull] out byte[]? dgram)
    {
        Always.RequiresNotNull(udpClient);

        // The out value is set before the try, so dgram is null whenever an exception is returned.
        dgram = null;
        try
        {
            // Receive blocks until a datagram arrives. remoteEP is overwritten with the sender's
            // endpoint on success.
            dgram = udpClient.Receive(ref remoteEP);
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries sending a datagram to a remote host.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="dgram">A byte buffer containing the data to be transmitted.</param>
    /// <param name="bytes">The number of bytes from dgram to transmit.</param>
    /// <returns>
    /// Null if the operation succeeded. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TrySend([NotNull] this UdpClient udpClient, [NotNull] byte[] dgram, int bytes)
    {
        Always.RequiresNotNull(udpClient);
        Always.RequiresNotNull(dgram);

        try
        {
            // bytes is not checked against dgram's length here. Only SocketException is turned
            // into a return value, so any other exception from Send propagates.
            udpClient.Send(dgram, bytes);
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries sending a datagram to a remote host.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="dgram">A byte buffer containing the data to be transmitted.</param>
    /// <param name="bytes">The number of bytes from dgram to transmit.</param>
    /// <param name="endPoint">The remote host/port to which data are being sent, or null if TryConnect was called.</param>
    /// <returns>
    /// Null if the operation succeeded. Exception object otherwise.
    /// </returns>
    [CanBeNull]
    public static Exception? TrySend ([NotNull] this UdpClient udpClient, [NotNull] byte[] dgram, int bytes,
        [CanBeNull] IPEndPoint? endPoint)
    {
        Always.RequiresNotNull(udpClient);
        Always.RequiresNotNull(dgram);

        try
        {
            // NotSupportedException is caught as well, because this overload of Send can fail that
            // way on top of socket errors.
            udpClient.Send(dgram, bytes, endPoint);
        }
        catch (NotSupportedException exception)
        {
            return exception;
        }
        catch (SocketException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries setting whether a UdpClient can send or receive broadcast packets.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="value">Value to be set.</param>
    /// <returns>
    /// Null if the operation succeeded. SocketException if setting the value was not successful.
    /// </returns>
    [CanBeNull]
    public static Exception? TrySetEnableBroadcast([NotNull] this UdpClient udpClient, bool value)
    {
        Always.RequiresNotNull(udpClient);

        try
        {
            udpClient.EnableBroadcast = value;
        }
        catch (SocketException exception)
        {
            exception.AddDetail("Operation attempted: Set EnableBroadcast.");
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries setting whether a UdpClient will share a given UDP port with other applications.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="value">Value to be set.</param>
    /// <returns>
    /// Null if the operation succeeded. ObjectDisposedException if UpdClient is closed or disposed.
    /// SocketException if setting the value was not successful.
    /// </returns>
    [CanBeNull]
    public static Exception? TrySetExclusiveAddressUse([NotNull] this UdpClient udpClient, bool value)
    {
        Always.RequiresNotNull(udpClient);

        try
        {
            udpClient.ExclusiveAddressUse = value;
        }
        catch (ObjectDisposedException exception)
        {
            return exception;
        }
        catch (SocketException exception)
        {
            exception.AddDetail("Operation attempted: Set ExclusiveAddressUse.");
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries setting whether the underlying socket TtlValue will send outgoing multicast packets via loopback.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="value">Value to be set.</param>
    /// <returns>
    /// Null if the operation succeeded. NotSupportedException if the UpdClient is an IPv4 client and the host operating system is Windows XP
    /// or later. ObjectDisposedException if <b>Close</b> method was called. SocketException if setting the value was not successful.
    /// </returns>
    [CanBeNull]
    public static Exception? TrySetMulticastLoopback([NotNull] this UdpClient udpClient, bool value)
    {
        Always.RequiresNotNull(udpClient);

        try
        {
            udpClient.MulticastLoopback = value;
        }
        catch (NotSupportedException exception)
        {
            exception.AddDetail("Operation attempted: Set MulticastLoopback.");
            return exception;
        }
        catch (ObjectDisposedException exception)
        {
            return exception;
        }
        catch (SocketException exception)
        {
            exception.AddDetail("Operation attempted: Set MulticastLoopback.");
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries setting the time-to-live (TTL) value.
    /// </summary>
    /// <param name="udpClient">UdpClient object.</param>
    /// <param name="value">Value to be set.</param>
    /// <returns>
    /// Null if the operation succeeded. NotSupportedException if the underlying Socket is an IPv6 socket.
    /// ObjectDisposedException if the underlying Socket has been closed. SocketException if setting the value was not successful.
    /// </returns>
    [CanBeNull]
    public static Exception? TrySetTtl ([NotNull] this UdpClient udpClient, short value)
    {
        Always.RequiresNotNull(udpClient);
        // The range 0 to 255 is enforced before the setter, so an out-of-range value throws
        // instead of being returned.
        Always.Requires<ArgumentOutOfRangeException>(value is >= 0 and <= 255, nameof(value));

        try
        {
            udpClient.Ttl = value;
        }
        catch (NotSupportedException exception)
        {
            exception.AddDetail("Operation attempted: Set Ttl.");
            return exception;
        }
        catch (ObjectDisposedException exception)
        {
            return exception;
        }
        catch (SocketException exception)
        {
            exception.AddDetail("Operation attempted: Set Ttl.");
            return exception;
        }
        return null;
    }
}
