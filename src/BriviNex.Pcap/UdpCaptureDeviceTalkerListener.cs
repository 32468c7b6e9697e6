using System.Linq;
using System.Net;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Communication.Udp;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net.Ip;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using SharpPcap;
using PacketDotNet;
using PacketDotNet.Utils.Converters;

namespace BriviNex.Pcap;

/// <summary>
/// Listener at a capture device level, for handling UDP messages.
/// </summary>
/// <remarks>
/// Allows multiple <see cref="CaptureDeviceUdpMessageChannel"/> operations to happen at once on
/// one capture device, disregarding the limitation of not being able to receive on a capture device
/// when another thread is sending on that capture device. One instance of the <see cref="UdpCaptureDeviceTalkerListener"/>
/// is used for both sending and receiving, for all <see cref="CaptureDeviceUdpMessageChannel"/> operations
/// on the same capture device.
/// </remarks>
internal class UdpCaptureDeviceTalkerListener :
    CaptureDeviceTalkerListener<UdpMessageChannelDescriptor, ValueTuple<IPEndPoint, byte[]>, byte[]>
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public UdpCaptureDeviceTalkerListener(CaptureDeviceUdpMessageChannel captureDeviceUdpMessageChannel,
        Func<ValueResult<ICaptureDevice>> createCaptureDeviceFunction, ITiming timing, ISystemClock systemClock) : base(
        Check.PassThroughNonNull(captureDeviceUdpMessageChannel, nameof(captureDeviceUdpMessageChannel)),
        Check.PassThroughNonNull(createCaptureDeviceFunction, nameof(createCaptureDeviceFunction)),
        Check.PassThroughNonNull(timing, nameof(timing)),
        Check.PassThroughNonNull(systemClock, nameof(systemClock)))
    {
        _captureDeviceUdpMessageChannel = captureDeviceUdpMessageChannel;
        _udpMessageChannelDescriptor = captureDeviceUdpMessageChannel.ChannelDescriptor;
    }

    #endregion

    #region Implementation of CaptureDeviceListener<UdpMessageChannelDescriptor, ValueTuple<IPEndPoint, byte[]>, byte[]>

    /// <summary>
    /// Capture device wait timeout, in milliseconds.
    /// </summary>
    protected override int CaptureDeviceWaitTimeout => _captureDeviceUdpMessageChannel.CaptureDeviceWaitTimeout;

    /// <summary>
    /// Builds a packet to be sent: the payload in a UDP datagram to the channel's endpoint, over IP in an Ethernet frame
    /// from the device. Multicast IPv4 goes to its mapped group MAC address, everything else to the broadcast address.
    /// </summary>
    protected override Exception? BuildPacket(byte[] messageSend, ICaptureDevice captureDevice, out Packet? packet)
    {
        var endPoint = _udpMessageChannelDescriptor.EndPoint;
        var sourcePort = _udpMessageChannelDescriptor.LocalPort == -1 ? endPoint.Port : _udpMessageChannelDescriptor.LocalPort;
        var udpPacket = new UdpPacket((ushort)sourcePort, (ushort)endPoint.Port) { PayloadData = messageSend };

        var sourceAddress = (captureDevice as global::SharpPcap.LibPcap.PcapDevice)?.Interface?.Addresses
            .Select(address => address.Addr?.ipAddress)
            .FirstOrDefault(address => address != null && address.AddressFamily == endPoint.AddressFamily);
        IPPacket ipPacket = endPoint.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
            ? new IPv6Packet(sourceAddress ?? IPAddress.IPv6Any, endPoint.Address)
            : new IPv4Packet(sourceAddress ?? IPAddress.Any, endPoint.Address);
        ipPacket.PayloadPacket = udpPacket;
        udpPacket.UpdateUdpChecksum();
        if (ipPacket is IPv4Packet ipv4Packet)
            ipv4Packet.UpdateIPChecksum();

        var destinationAddressBytes = endPoint.Address.GetAddressBytes();
        var destinationMacAddress = (endPoint.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) && (destinationAddressBytes[0] & 0xF0) == 0xE0
            ? new System.Net.NetworkInformation.PhysicalAddress(new byte[] { 0x01, 0x00, 0x5E, (byte)(destinationAddressBytes[1] & 0x7F), destinationAddressBytes[2], destinationAddressBytes[3] })
            : new System.Net.NetworkInformation.PhysicalAddress(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
        var ethernetPacket = new EthernetPacket(captureDevice.MacAddress ?? System.Net.NetworkInformation.PhysicalAddress.None,
            destinationMacAddress, ipPacket is IPv6Packet ? EthernetType.IPv6 : EthernetType.IPv4)
        {
            PayloadPacket = ipPacket
        };
        packet = ethernetPacket;
        return null;
    }

    /// <summary>
    /// Extracts a message from a packet.
    /// </summary>
    protected override bool ExtractMessage(PacketDotNet.Packet packet,
        out (IPEndPoint, byte[]) messageReceived)
    {
        // Cleared first so every rejecting return leaves a default tuple.
        messageReceived = default((IPEndPoint, byte[]));

        var ipPacket = packet.Extract<IPPacket>();
        if (ipPacket is null)
        {
            // Not an IP packet
            return false;
        }

        // Fragmented datagrams go through the reassembler, so a UDP packet is only produced once
        // the final piece has arrived.
        var udpPacket = ExtractUdpPacket(ipPacket);
        if (udpPacket is null)
        {
            // Not a UDP packet
            return false;
        }

        // Only the port is checked here; the local address plays no part in filtering.
        if (udpPacket.DestinationPort != _udpMessageChannelDescriptor.EndPoint.Port)
        {
            // Destination port does not match
            return false;
        }

        // With no multicast list every destination address passes; with a list, only listed
        // destinations pass.
        if ((_udpMessageChannelDescriptor.MulticastAddresses is not null) &&
            !_udpMessageChannelDescriptor.MulticastAddresses.Any(address => ipPacket.DestinationAddress.Equals(address)))
        {
            // Destination address is not on the multicast address list
            return false;
        }

        // The packet passed all filtering
        var sourceIPAddress = ipPacket.SourceAddress;
        // The datagram's source address and port are returned so replies can be sent back to the
        // sender.
        var sourceIPEndPoint = new IPEndPoint(sourceIPAddress, udpPacket.SourcePort);
        messageReceived = (sourceIPEndPoint, udpPacket.PayloadData);
        return true;
    }

    /// <summary>
    /// Whether the listener is in receive mode.
    /// </summary>
    protected override bool InReceiveMode => _udpMessageChannelDescriptor.CanReceive;

    #endregion

    #region Private methods

    private UdpPacket? ExtractUdpPacket(IPv4Packet ipv4Packet)
    {
        // The MF flag is bit 0 of the flags field; offset 0 with MF clear means an unfragmented
        // datagram.
        var fragmentOffset = (short)ipv4Packet.FragmentOffset;
        var moreFragments = (ipv4Packet.FragmentFlags & 1) != 0;
        if ((fragmentOffset == 0) && !moreFragments)
        {
            // Not a reassembled fragment
            // Dissect as a normal UDP packet
            return ipv4Packet.Extract<UdpPacket>();
        }

        // Reassemble
        var bytes = _ipDatagramReassembler.FragmentArrival(ipv4Packet.SourceAddress, ipv4Packet.DestinationAddress,
            (byte)ipv4Packet.Protocol, ipv4Packet.Id, fragmentOffset, ipv4Packet.PayloadPacket?.Bytes ?? ipv4Packet.PayloadData,
            moreFragments);
        // Null means more fragments are still awaited; the datagram is then skipped for now.
        if (bytes is not null)
        {
            // The reassembled bytes begin with the UDP header from the first fragment.
            return new UdpPacket(new PacketDotNet.Utils.ByteArraySegment(bytes));
        }

        return null;
    }

    private UdpPacket? ExtractUdpPacket(IPv6Packet ipv6Packet)
    {
        // Find fragment extension header
        var fragmentOffset = (short)0;
        var moreFragments = false;
        // These defaults mean "not fragmented" when no fragment header is found.
        var identifier = 0;
        var extensionHeaders = ipv6Packet.ExtensionHeaders;
        foreach (var extensionHeader in extensionHeaders)
        {
            if (extensionHeader.Header == ProtocolType.IPv6FragmentHeader)
            {
                var byteArraySegment = extensionHeader.Payload;
                // Big-endian 16 bits: offset in the top 13 bits, M flag in bit 0; e.g. 0x00B9
                // gives offset 23 and more fragments set.
                var fragmentOffsetAndMoreFragments =
                    EndianBitConverter.Big.ToUInt16(byteArraySegment.Bytes, byteArraySegment.Offset);
                moreFragments = ((fragmentOffsetAndMoreFragments & 1) != 0);
                fragmentOffset = (short)(fragmentOffsetAndMoreFragments >> 3);
                identifier =
                    EndianBitConverter.Big.ToInt32(byteArraySegment.Bytes, byteArraySegment.Offset + 2);
                break;
            }
        }

        if ((fragmentOffset == 0) && !moreFragments)
        {
            // Not a reassembled fragment
            // Dissect as a normal UDP packet
            return ipv6Packet.Extract<UdpPacket>();
        }

        // Reassemble
        var bytes = _ipDatagramReassembler.FragmentArrival(ipv6Packet.SourceAddress, ipv6Packet.DestinationAddress,
            0, identifier, fragmentOffset, ipv6Packet.PayloadPacket?.Bytes ?? ipv6Packet.PayloadData,
            moreFragments);
        if (bytes is not null)
        {
            return new UdpPacket(new PacketDotNet.Utils.ByteArraySegment(bytes));
        }

        return null;
    }

    private UdpPacket? ExtractUdpPacket(IPPacket ipPacket)
    {
        return ipPacket switch
        {
            IPv4Packet ipv4Packet => ExtractUdpPacket(ipv4Packet),
            IPv6Packet ipv6Packet => ExtractUdpPacket(ipv6Packet),
            _ => ipPacket.Extract<UdpPacket>(), // protocol-independent route (doesn't reassemble)
        };
    }

    #endregion

    #region Instance data

    private readonly CaptureDeviceUdpMessageChannel _captureDeviceUdpMessageChannel;
    private readonly UdpMessageChannelDescriptor _udpMessageChannelDescriptor;
    /// <summary>
    /// One reassembler per listener holds partial datagrams across calls.
    /// </summary>
    private readonly IPDatagramReassembler _ipDatagramReassembler = new();

    #endregion
}
