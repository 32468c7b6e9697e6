using System.Net.NetworkInformation;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Communication.Ethernet;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using SharpPcap;
using PacketDotNet;

namespace BriviNex.Pcap;

// ReSharper disable once InconsistentNaming

/// <summary>
/// Listener at a capture device level, for handling ethernet messages.
/// </summary>
/// <remarks>
/// <para>
/// Allows multiple <see cref="CaptureDeviceEthernetMessageChannel"/> operations to happen at once on
/// one capture device, disregarding the limitation of not being able to receive on a capture device
/// when another thread is sending on that capture device. One instance of the <see cref="EthernetCaptureDeviceTalkerListener"/>
/// is used for both sending and receiving, for all <see cref="CaptureDeviceEthernetMessageChannel"/> operations
/// on the same capture device.
/// </para>
/// </remarks>
// ReSharper restore once InconsistentNaming

internal class EthernetCaptureDeviceTalkerListener :
    CaptureDeviceTalkerListener<EthernetMessageChannelDescriptor, ValueTuple<PhysicalAddress, byte[]>,
        byte[]>
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public EthernetCaptureDeviceTalkerListener(CaptureDeviceEthernetMessageChannel captureDeviceEthernetMessageChannel,
        Func<ValueResult<ICaptureDevice>> createCaptureDeviceFunction, ITiming timing, ISystemClock systemClock) : base(
        Check.PassThroughNonNull(captureDeviceEthernetMessageChannel,
            nameof(captureDeviceEthernetMessageChannel)),
        Check.PassThroughNonNull(createCaptureDeviceFunction, nameof(createCaptureDeviceFunction)),
        Check.PassThroughNonNull(timing, nameof(timing)), Check.PassThroughNonNull(systemClock, nameof(systemClock)))
    {
        // The channel is kept so the wait timeout is read from it on each access rather than
        // copied here.
        _captureDeviceEthernetMessageChannel = captureDeviceEthernetMessageChannel;
        // The descriptor is cached once; every send and receive filter below reads its address,
        // VID, PCP and EtherType.
        _ethernetMessageChannelDescriptor = captureDeviceEthernetMessageChannel.ChannelDescriptor;
    }

    #endregion

    #region Implementation of CaptureDeviceListener

    /// <summary>
    /// Capture device wait timeout, in milliseconds.
    /// </summary>
    protected override int CaptureDeviceWaitTimeout => _captureDeviceEthernetMessageChannel.CaptureDeviceWaitTimeout;

    /// <summary>
    /// Builds a packet to be sent.
    /// </summary>
    protected override Exception? BuildPacket(byte[] messageSend, ICaptureDevice captureDevice, out Packet? packet)
    {
        // Cleared first so every error return leaves the out value null.
        packet = null;

        var vid = _ethernetMessageChannelDescriptor.Vid;
        var ethernetPacket = new EthernetPacket(captureDevice.MacAddress, _ethernetMessageChannelDescriptor.MacAddress,
            (EthernetType)_ethernetMessageChannelDescriptor.EtherType);
        // A VID of -1 means untagged; the EtherType then goes straight into the Ethernet header.
        if (vid == -1)
        {
            // No VLAN

            ethernetPacket.PayloadData = messageSend;
            packet = ethernetPacket;
        }
        else if (vid == 0xFFF)
        {
            // Reserved "wildcard" or invalid packet dissector VID
            return new CustomException($@"Cannot transmit VID 0x{vid:X3}; reserved for implementation use.")
                .SetErrorId($@"{nameof(BriviNex)}.{{FC1DDCC9-BD61-407E-997F-57F885F3DA90}}");
        }
        else
        {
            // VLAN
            var ieee8021QPacket =
                new Ieee8021QPacket(new PacketDotNet.Utils.ByteArraySegment(new byte[Ieee8021QFields.HeaderLength]))
                {
                    VlanIdentifier = (ushort)vid,
                    PriorityControlPoint = (IeeeP8021PPriority)_ethernetMessageChannelDescriptor.Pcp,
                    Type = (EthernetType)_ethernetMessageChannelDescriptor.EtherType
                };

            // The payload is set on the tag packet so the EtherType written into the tag describes
            // it, not the outer frame.
            ieee8021QPacket.PayloadData = messageSend;

            // The tag is nested as the payload and the outer type set to VLAN-tagged, so on the
            // wire the tag follows the MAC addresses and the configured EtherType follows the tag.
            ethernetPacket.PayloadPacket = ieee8021QPacket;
            ethernetPacket.Type = EthernetType.VLanTaggedFrame;
            packet = ethernetPacket;
        }

        // Null means success; a failure is returned as an exception object instead of being
        // thrown.
        return null;
    }

    /// <summary>
    /// Extracts a message from a packet.
    /// </summary>
    protected override bool ExtractMessage(PacketDotNet.Packet packet,
        out (PhysicalAddress, byte[]) messageReceived)
    {
        // Cleared first so every rejecting return leaves a default tuple.
        messageReceived = default((PhysicalAddress, byte[]));

        var ethernetPacket = packet.Extract<EthernetPacket>();
        if (ethernetPacket == null)
        {
            // Not an Ethernet packet
            return false;
        }

        // A multicast channel address is matched against the destination, a unicast one against
        // the sender, so a unicast channel only receives from its peer.
        var macAddress = _ethernetMessageChannelDescriptor.MacAddress;
        if (macAddress.IsEthernetMulticast())
        {
            // It's multicast
            if (!ethernetPacket.DestinationHardwareAddress.Equals(macAddress))
            {
                // Doesn't have matching destination MAC address
                return false;
            }
        }
        else
        {
            // Unicast
            if (!ethernetPacket.SourceHardwareAddress.Equals(macAddress))
            {
                // Doesn't have matching source MAC address
                return false;
            }
        }

        short vid;
        byte[] data;
        var etherType = ethernetPacket.Type;
        // For a tagged frame the VID and inner EtherType come from the tag; the outer type would
        // always be the VLAN marker and never match the channel.
        if (etherType == EthernetType.VLanTaggedFrame)
        {
            // VLAN
            var ieee8021QPacket = new Ieee8021QPacket(ethernetPacket.PayloadPacket.BytesSegment);
            vid = (short)ieee8021QPacket.VlanIdentifier;
            data = ieee8021QPacket.PayloadData;
            etherType = ieee8021QPacket.Type;
        }
        else
        {
            // No VLAN
            vid = -1;
            data = ethernetPacket.PayloadData;
        }

        // Compared after unwrapping the tag, so tagged and untagged frames are both checked
        // against the inner EtherType.
        if ((int)etherType != _ethernetMessageChannelDescriptor.EtherType)
        {
            // Different EtherType
            return false;
        }

        // A channel VID of 0xFFF accepts any VID, untagged (-1) included; this is why that VID is
        // refused for sending.
        if ((_ethernetMessageChannelDescriptor.Vid != 0xFFF) &&
            (vid != _ethernetMessageChannelDescriptor.Vid))
        {
            return false;
        }

        // The packet matches
        var sourcePhysicalAddress = ethernetPacket.SourceHardwareAddress;
        // The sender's MAC address is returned so replies can be addressed to it.
        messageReceived = (sourcePhysicalAddress, data);
        return true;
    }

    /// <summary>
    /// Whether the listener is in receive mode.
    /// </summary>
    protected override bool InReceiveMode => _ethernetMessageChannelDescriptor.CanReceive;

    #endregion

    #region Instance data

    private readonly CaptureDeviceEthernetMessageChannel _captureDeviceEthernetMessageChannel;
    private readonly EthernetMessageChannelDescriptor _ethernetMessageChannelDescriptor;

    #endregion
}
