/*
 * Runs one UDP socket for a UdpClientMessageChannel as a state machine driven by Run on a worker
 * thread. Each loop pass hands the current State to Perform, which moves from OpenClient to
 * ReceiveDatagram on success, or to ErrorWait and back to OpenClient on failure. Say runs on
 * caller threads and first waits on the connected and failure events that OpenClient and
 * ClientOpenFailure set, then sends to the descriptor's endpoint. Received datagrams are handed to
 * a FIFO queue that calls the channel's MessageReceived, so the receive loop keeps going. Halt
 * clears the work flag and closes the socket to release a blocked receive.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Net.Sockets;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;

// ReSharper disable InconsistentNaming
// ReSharper disable InlineOutVariableDeclaration
#pragma warning disable CA1031 // Do not catch general exception types

namespace BriviNex.BaseLib.Communication.Udp;

[DesignableAttribute(false)]
[InheritTesters(false)]
internal class UdpClientTalkerListener : TalkerListener<byte[]>
{
    /// <summary>
    /// Set by OpenClient once a configured client is stored; Say waits on it before sending.
    /// </summary>
    [NotNull]
    private readonly ManualResetEvent _clientConnectedEvent = new ManualResetEvent(false);

    /// <summary>
    /// Set by ClientOpenFailure and reset after a successful open; while set, Say returns the
    /// stored open exception at once.
    /// </summary>
    [NotNull]
    private readonly ManualResetEvent _clientFailureEvent = new ManualResetEvent(false);

    /// <summary>
    /// The last open failure, stored before the failure event is set so that a Say woken by that
    /// event reads it.
    /// </summary>
    [CanBeNull]
    private Exception? _clientOpenException;

    /// <summary>
    /// Delivers received datagrams to the channel in arrival order, with room for
    /// ReceiveMessageQueueSize entries.
    /// </summary>
    [NotNull]
    private readonly FifoExecution _fifoExecution = new FifoExecution(ReceiveMessageQueueSize);

    /// <summary>
    /// Signalled by Finish so that a pending ErrorWait returns early.
    /// </summary>
    [NotNull]
    private readonly ManualResetEvent _finishEvent = new ManualResetEvent(false);

    /// <summary>
    /// Tick count of the last open failure; ErrorWait measures ErrorWaitDelay from this point.
    /// </summary>
    private long _errorWaitStartTick;

    // time services
    [NotNull]
    private readonly ISystemClock _systemClock = DefaultSystemClock.Instance;

    [NotNull]
    private readonly ITiming _timing = SystemTiming.Instance;

    /// <summary>
    /// Read and replaced on each pass of the Run loop.
    /// </summary>
    private State _state;

    /// <summary>
    /// Non-null from a successful OpenClient until CloseClient disposes it.
    /// </summary>
    [CanBeNull]
    private UdpClient? _udpClient;

    [NotNull]
    private readonly UdpClientMessageChannel _udpClientMessageChannel;

    [NotNull]
    private readonly UdpMessageChannelDescriptor _udpMessageChannelDescriptor;

    /// <summary>
    /// Volatile so that the Run loop sees the false written by Finish, which Halt can call from
    /// another thread.
    /// </summary>
    private volatile bool _work;


    public UdpClientTalkerListener([NotNull] UdpClientMessageChannel udpClientMessageChannel)
        : base()
    {
        // Starting in OpenClient makes the first Run pass create and configure the socket.
        _state = State.OpenClient;
        _udpClientMessageChannel = udpClientMessageChannel;
        _udpMessageChannelDescriptor = _udpClientMessageChannel.ChannelDescriptor;
        _work = true;
    }

    /// <summary>
    /// Reports the failure and the retry delay to the channel, then stamps the time that ErrorWait
    /// counts from.
    /// </summary>
    private State ClientOpenFailure([NotNull] Exception exception)
    {
        _udpClientMessageChannel.ChannelFailed(exception, _udpClientMessageChannel.ErrorWaitDelay);
        _errorWaitStartTick = _timing.GetTickCount64();
        _clientOpenException = exception;
        _clientFailureEvent.Set();
        return State.ErrorWait;
    }

    /// <summary>
    /// The channel is told before the socket is disposed; callers make sure _udpClient is not null.
    /// </summary>
    private void CloseClient()
    {
        _udpClientMessageChannel.ChannelClosing();
        _udpClient!.Dispose();
        _udpClient = null;
    }

    // Note: This method modifies the UdpClient object, even by TryReceive().
    // The call to WeakCheck ensures that failure in the graceful part does not prevent UDP client from
    // being used to send and receive, and the user still gets feedback about the error via ChannelFailed().
    [CanBeNull]
    private Exception? ConfigureClient([NotNull] UdpClient udpClient)
    {
        // The destination's address family picks the any-address used for binding and the socket
        // option levels below.
        IPEndPoint destinationEndPoint = _udpMessageChannelDescriptor.EndPoint;
        IPAddress destinationIPAddress = destinationEndPoint.Address;
        AddressFamily addressFamily = destinationIPAddress.AddressFamily;

        // Only the presence of a MulticastAddresses list marks the client as multicast, even when
        // the list is empty.
        bool multicast = _udpMessageChannelDescriptor.MulticastAddresses != null;

        // Fire-and-forget, don't care about the result.
        WeakCheck(udpClient.TrySetEnableBroadcast(true));

        // In theory, the following can also fail with exception. But it never did, so not checking.

        WeakCheck(udpClient.TrySetExclusiveAddressUse(_udpClientMessageChannel.ExclusiveAddressUse));

        // Negation of UseLoopback does not work on Linux, because there, this needs to be set before binding.
        // Actually, not really.
        WeakCheck(udpClient.TrySetMulticastLoopback(_udpClientMessageChannel.MulticastLoopback));

        WeakCheck(udpClient.TrySetTtl(_udpClientMessageChannel.Ttl));

        Socket socket = udpClient.Client;

        // Bind address defaults to the any-address of the family and is replaced only for a
        // loopback destination with a named interface.
        IPAddress localIPAddress = addressFamily.GetAnyAddress();
        Exception? exception;

        // An empty or null interface name leaves interfaceIndex at 0, which skips all interface
        // handling below.
        exception = ResolveInterfaceName(_udpMessageChannelDescriptor.InterfaceName, out int interfaceIndex);
        if (exception != null)
            return exception;

        if (interfaceIndex != 0)
        {
            if (!multicast)
            {
                // Not a multicast client, the interface is chosen automatically.
                // But in case of loopback, the interface name user provides will take precedence over the endpoint address.
                if (IPAddress.IsLoopback(destinationIPAddress))
                {
                    // No need to call trySetSocketOption()
                    exception = NetworkInformationUtilities.TryFindNetworkInterface(
                        networkInterface => networkInterface.GetIndex() == interfaceIndex,
                        out NetworkInterface? networkInterface1);
                    if (exception != null)
                        return exception;
                    if (networkInterface1 == null)
                    {
                        return new CustomException($"Network interface with index {interfaceIndex} not found in UDP client talker/listener \"{_udpMessageChannelDescriptor.EndPoint}\".")
                            .SetErrorId(@"BriviNex.{F2DD6F82}");
                    }
                        
                    // A loopback unicast destination with a named interface binds to that
                    // interface's first unicast address of the same family.
                    IPAddress? ipAddress = networkInterface1.FindFirstIPUnicastAddress(addressFamily);
                    if (ipAddress == null)
                    {
                        return new CustomException(
                                $"No IP unicast address with address family '{addressFamily}' found in network interface \"{networkInterface1.Name}\" in UDP client talker/listener \"{_udpMessageChannelDescriptor.EndPoint}\".")
                            .SetErrorId(@"BriviNex.{BA6F0714}");
                    }
                    localIPAddress = ipAddress;
                }
            }
            else
            {
                // Multicast client, but the consumer explicitly specified a network interface
                if (addressFamily == AddressFamily.InterNetworkV6)
                {
                    // For IPv6 the multicast interface option takes the interface index as it is.
                    if ((exception = socket.TrySetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.MulticastInterface, interfaceIndex)) != null)
                        return exception;
                }
                else
                {
                    // For IPv4 the index is passed in network byte order; on a little-endian host
                    // index 3 becomes 0x03000000.
                    if ((exception = socket.TrySetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.HostToNetworkOrder(interfaceIndex))) != null)
                        return exception;
                }
            }
        }

        if (multicast)
        {
            // Address reuse is set before the bind below, so it takes effect for the bound port.
            if ((exception = socket.TrySetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, _udpClientMessageChannel.ReuseAddress)) != null)
                return exception;
        }

        // A LocalPort of -1 means the destination port: endpoint port 5000 with LocalPort -1 binds
        // port 5000, while LocalPort 7000 binds 7000.
        int localPort = _udpMessageChannelDescriptor.LocalPort == -1 ? destinationEndPoint.Port : _udpMessageChannelDescriptor.LocalPort;
        var localEndPoint = new IPEndPoint(localIPAddress, localPort);
        // An address-in-use error on a unicast client gets a detail naming the port and address.
        if ((exception = socket.TryBind(localEndPoint)) != null)
        {
            // SocketError.AddressAlreadyInUse can happen for non-multicast client only, too..
            if (exception is SocketException socketException && socketException.SocketErrorCode == SocketError.AddressAlreadyInUse && _udpMessageChannelDescriptor.MulticastAddresses == null)
                exception.AddDetail($"UDP unicast: Port {localPort} on address {localIPAddress} is already in use by another UDP connection in this or another program.");
            return exception;
        }

        if (multicast)
        {
            // Groups are joined after binding, IPv6 through JoinMulticastGroup and IPv4 through
            // AddMembership, both with the resolved interface index; the first failure stops the
            // loop.
            foreach (IPAddress destinationMulticastIPAddress in _udpMessageChannelDescriptor.MulticastAddresses!)
            {
                if (destinationMulticastIPAddress.AddressFamily == AddressFamily.InterNetworkV6)
                    exception = udpClient.TryJoinMulticastGroup(interfaceIndex, destinationMulticastIPAddress);
                else
                    exception = socket.TrySetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(destinationMulticastIPAddress, interfaceIndex));
                if (exception != null)
                    return exception;
            }
        }

        // Null means success; OpenClient disposes the client on any returned exception.
        return null;
    }

    /// <summary>
    /// Closes the socket if one is open, then reports the channel done.
    /// </summary>
    private void Done()
    {
        if (_udpClient != null)
            CloseClient();
        _udpClientMessageChannel.ChannelDone();
    }

    /// <summary>
    /// Waits only for the rest of the delay: with ErrorWaitDelay 5000 and 1200 ms already passed,
    /// it waits about 3800 ms unless Finish signals first.
    /// </summary>
    private State ErrorWait()
    {
        long remainder = TickCountUtilities.TimeoutSince(_errorWaitStartTick, _udpClientMessageChannel.ErrorWaitDelay, _timing.GetTickCount64());
        _finishEvent.WaitOne((int)remainder);
        return State.OpenClient;
    }

    /// <summary>
    /// Internal finish.
    /// </summary>
    private void Finish()
    {
        // The flag is cleared before the event is set, so a loop woken from ErrorWait sees false
        // and exits.
        _work = false;
        _finishEvent.Set();
    }

    public override void Run()
    {
        while (_work)
        {
            // Each state step runs inside DisposeGuard and its result becomes the next state.
            _state = DisposeGuard(() => Perform(_state), false);
        }
        // Priority is restored because the ReceiveDatagram step raises it to Highest.
        Thread.CurrentThread.Priority = ThreadPriority.Normal;
        // Receiving channels finish here; send-only channels get Done from InternalHalt, because
        // their loop already ended in OpenClient.
        if (_udpMessageChannelDescriptor.CanReceive)
            Done();
    }

    public override void Halt()
    {
        DisposeGuard(InternalHalt);
    }

    private void InternalHalt()
    {
        // Stops the loop first, so the step that returns after the socket is closed is the last
        // one.
        Finish();

        // ReSharper disable once InconsistentlySynchronizedField
        UdpClient? udpClient = _udpClient;
        // The field is read once into a local so that a concurrent CloseClient cannot null it
        // between the check and the call.
        if (udpClient != null)
        {
            // Will cause the TryReceive() method, which is awaiting, to return immediately - with an error, which is to be ignored.
            udpClient.TryClose();
        }

        // If no receiving is to be performed, Done() will be called from Run() method.
        if (!_udpMessageChannelDescriptor.CanReceive)
            Done();
    }

    [CanBeNull]
    public override Exception? Say([NotNull] byte[] buffer)
    {
        return DisposeGuard(() => InternalSay(buffer));
    }

    [CanBeNull]
    private Exception? InternalSay([NotNull] byte[] buffer)
    {
        int waitTimeout = _udpClientMessageChannel.ClientWaitTimeout;
        // WaitAny returns 0 for connected, 1 for failure, or WaitTimeout after ClientWaitTimeout
        // milliseconds (2000 by default).
        int index = WaitHandle.WaitAny(new WaitHandle[]{_clientConnectedEvent, _clientFailureEvent}, waitTimeout);

        if (index == WaitHandle.WaitTimeout)
        {
            return new TimeoutException($"The UDP talker timed out waiting {waitTimeout} milliseconds for the UDP client.")
                .SetErrorId(@"BriviNex.{061AF7FC}");
        }

        // An open failure reported before any success is returned to the caller unchanged.
        if (index == 1)
            return _clientOpenException;

        // ReSharper disable once InconsistentlySynchronizedField
        UdpClient? udpClient = _udpClient;
        // The client is null again after Done has closed it.
        if (udpClient == null)
        {
            return new CustomException("The UDP talker cannot send a message, the UDP client is already gone.")
                .SetErrorId(@"BriviNex.{9A72BABB}");
        }

        // Note: We don't need to wait for at least one talker connection - multicast message sent if no client waiting will still be received by the client.
        return udpClient.TrySend(buffer, buffer.Length, _udpMessageChannelDescriptor.EndPoint);
    }

    /// <summary>
    /// Disposes the three wait handles after the base class frees its objects.
    /// </summary>
    protected override void FreeManagedObjects()
    {
        base.FreeManagedObjects();
        _clientConnectedEvent.Dispose();
        _clientFailureEvent.Dispose();
        _finishEvent.Dispose();
    }

    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    private State OpenClient()
    {
        _udpClientMessageChannel.ChannelOpening();
        IPAddress address = _udpMessageChannelDescriptor.EndPoint.Address;
        AddressFamily addressFamily = address.AddressFamily;

        // Only IPv4 and IPv6 endpoints are accepted; other families fail without creating a
        // socket.
        switch (addressFamily)
        {
            case AddressFamily.InterNetwork:
            case AddressFamily.InterNetworkV6:
                break;
            default:
                return ClientOpenFailure(new CustomException(@$"UDP client message channel requires endpoint address family IPv4 or IPv6. Address family of the endpoint address {address} is {addressFamily}.")
                    .SetErrorId(@"BriviNex.{48E0FC48}"));
        }

        Exception? exception;

        // Create a new UDP client
        exception = UdpClientUtilities.TryNew(addressFamily, out UdpClient? udpClient);
        if (exception != null)
            return ClientOpenFailure(exception);

        // Configure the UDP client
        if ((exception = ConfigureClient(udpClient!)) != null)
        {
            // The half-configured socket is disposed before the failure is reported, so each retry
            // starts from a new client.
            udpClient!.Dispose();
            return ClientOpenFailure(exception);
        }

        // Success
        _clientFailureEvent.Reset();
        // The client is stored before the connected event is set, so a Say woken by that event
        // finds it.
        _clientOpenException = null;
        _udpClient = udpClient;
        _clientConnectedEvent.Set();
        _udpClientMessageChannel.ChannelReady();
        // A send-only channel needs no loop after opening; Finish ends Run and the state becomes
        // None.
        if (!_udpMessageChannelDescriptor.CanReceive)
            Finish();
        if (_udpMessageChannelDescriptor.CanReceive)
            return State.ReceiveDatagram;
        else
            return State.None;
    }

    /// <summary>
    /// Sets the thread priority for each working state; None and any other value are returned
    /// unchanged.
    /// </summary>
    private State Perform(State state)
    {
        switch (state)
        {
            default:
                return state;
            case State.OpenClient:
                Thread.CurrentThread.Priority = ThreadPriority.Normal;
                return OpenClient();
            case State.ErrorWait:
                Thread.CurrentThread.Priority = ThreadPriority.Normal;
                return ErrorWait();
            case State.ReceiveDatagram:
                Thread.CurrentThread.Priority = ThreadPriority.Highest;
                return ReceiveDatagram();
        }
    }

    private State ReceiveDatagram()
    {
        // In v5.x, we did not check operation status.
        // Local endpoint specification should have no effect:
        // https://socketsbook.com/learn-about-sockets/all-about-sockets/udp-sockets/2430-beginning-socket-receivefrom-in-udp
        IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Any, 0);
        byte[] dgram;

        long start = _timing.GetTickCount64();
        // Blocks until a datagram arrives or InternalHalt closes the socket, which shows up here
        // as an error.
        Exception? exception = _udpClient!.TryReceive(ref localEndPoint, out dgram);
        // Tick count and UTC time taken right after the receive are passed along as the datagram's
        // receive time.
        long receiveEndTick = _timing.GetTickCount64();
        DateTimeOffset receivedEndDateTimeOffset = _systemClock.UtcNow;

        // ReSharper disable once InvertIf
        if (exception != null)
        {
            // Failed receives are padded to at least SleepMillisecondsTimeout: with 500 and a
            // failure after 120 ms it sleeps 380 ms; after 500 ms or more it does not sleep.
            _udpClientMessageChannel.ChannelReceiveFailure(exception);
            // Sleep extra in order to prevent flooding network, memory, ... in case of error
            long tickSpan = receiveEndTick - start;

            // We don't know if we need to sleep, because e.g. SocketError.ConnectionReset is normal
            // on loopback for UDP, so we just rely on timeout here.
            int sleepTimeout = _udpClientMessageChannel.SleepMillisecondsTimeout;
            if (tickSpan < sleepTimeout)
                Thread.Sleep((int)(sleepTimeout - tickSpan));

            return State.ReceiveDatagram;
        }

        // Captures this call's own endpoint, data and times, so queued callbacks never share
        // values.
        void FifoCallback(object _ignored)
        {
            _udpClientMessageChannel.MessageReceived(receiveEndTick, receivedEndDateTimeOffset, new ValueTuple<IPEndPoint, byte[]>(localEndPoint, dgram), false);
        }

        // Queueing returns at once, so the thread goes straight back to receiving.
        _fifoExecution.Queue(FifoCallback);

        return State.ReceiveDatagram;
    }

    /// <summary>
    /// Only an empty or null name yields index 0 without error; a lookup result of -1 or 0 becomes
    /// an exception.
    /// </summary>
    [CanBeNull]
    private Exception? ResolveInterfaceName([NotNull] string interfaceName, out int interfaceIndex)
    {
        interfaceIndex = 0;
        if (String.IsNullOrEmpty(interfaceName))
            return null;

        Exception? exception = NetworkInformationUtilities.TryResolveInterfaceName(interfaceName, out interfaceIndex);
        if (exception != null)
            return exception;

        if (interfaceIndex == -1)
        {
            return new CustomException($"Network interface \"{interfaceName}\" not found in UDP client talker/listener \"{_udpMessageChannelDescriptor.EndPoint}\".")
                .SetErrorId(@"BriviNex.{A7AEC4A7}");
        }

        if (interfaceIndex == 0)
        {
            return new CustomException($"Cannot determine interface index for network interface \"{interfaceName}\" in UDP client talker/listener \"{_udpMessageChannelDescriptor.EndPoint}\".")
                .SetErrorId(@"BriviNex.{C038C610}");
        }

        return null;
    }

    /// <summary>
    /// Accepts the result of an optional option setter and does nothing with it, so such failures
    /// never stop configuration.
    /// </summary>
    private void WeakCheck([CanBeNull] Exception? exception)
    {
    }

    #region Nested type: State
    /// <summary>
    /// None is the idle state left after a send-only open; Perform returns it unchanged.
    /// </summary>
    private enum State
    {
        None,
        OpenClient,
        ReceiveDatagram,
        ErrorWait
    }
    #endregion

    #region Private Constants
    /// <summary>
    /// Capacity given to the FIFO queue of received datagrams.
    /// </summary>
    private const int ReceiveMessageQueueSize = 10000;
    #endregion
}
