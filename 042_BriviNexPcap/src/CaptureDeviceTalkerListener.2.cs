/*
 * Runs a SharpPcap capture device as a message talker/listener driven by a small state machine.
 * Run loops Perform, which opens the device and then either captures (receive mode) or idles (send
 * mode) until Halt sets the finish event. In receive mode, each captured packet goes to the
 * derived ExtractMessage, and matches are handed to the message channel with a tick. Timed replay
 * can delay packets to match their capture spacing. In send mode, Say waits until the device has
 * opened or failed, then sends a packet built by the derived BuildPacket.
 */
using System;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;

using PacketDotNet;

using SharpPcap;

// ReSharper disable ElementNameDoesntMatchTypeParameterName
// ReSharper disable StaticMemberInGenericType

namespace BriviNex.Pcap
{
#pragma warning disable 1591

/// <summary>
/// Capture device talker listener.
/// </summary>
/// <remarks>
/// This class assumes that a capture device (SharpPcap) talks only to one listener at a time.
/// </remarks>
internal abstract class CaptureDeviceTalkerListener<TMessageReceive, TMessageSend> : TalkerListener<TMessageSend>
{
    [NotNull]
    private readonly Func<ValueResult<ICaptureDevice>> _createCaptureDeviceFunction;
    /// <summary>
    /// Static lock for Open and Close, shared by every instance with the same type arguments.
    /// </summary>
    [NotNull]
    private static readonly object SerializeCaptureDeviceOpen = new object();

    private enum State
    {
        None,
        OpenDevice,
        Capture,
        Wait,
        Error,
    }

    /// <summary>
    /// Set before _deviceFailureEvent is signalled, so Say can return it once it sees the failure.
    /// </summary>
    [CanBeNull]
    private Exception _deviceOpenException;
    [NotNull]
    private readonly ManualResetEvent _deviceConnectedEvent = new ManualResetEvent(false);
    [NotNull]
    private readonly ManualResetEvent _deviceFailureEvent = new ManualResetEvent(false);
    [NotNull]
    private readonly ManualResetEvent _finishEvent = new ManualResetEvent(false);
    /// <summary>
    /// Timestamp of the first captured packet; null means the next arriving packet counts as the
    /// first.
    /// </summary>
    [CanBeNull]
    private PosixTimeval _firstPosixTimeval;
    /// <summary>
    /// Environment.TickCount at the first packet's arrival; later ticks are offset from this value.
    /// </summary>
    private int _firstTickReceived;
    /// <summary>
    /// Defaults to 1000 milliseconds; the setter rejects negative values.
    /// </summary>
    private int _replayInitialInitialDelay = 1000;
    [NotNull]
    private readonly MessageChannel<TMessageReceive, TMessageSend> _messageChannel;
    private State _state;
    private volatile bool _work;

    protected CaptureDeviceTalkerListener([NotNull] MessageChannel<TMessageReceive, TMessageSend> messageChannel,
        [NotNull] Func<ValueResult<ICaptureDevice>> createCaptureDeviceFunction)
    {
        _createCaptureDeviceFunction = createCaptureDeviceFunction;
        _messageChannel = messageChannel;
        _state = State.OpenDevice;
        _work = true;
    }

    public int ReplayInitialDelay
    {
        get
        {
            return _replayInitialInitialDelay;
        }
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);
            _replayInitialInitialDelay = value;
        }
    }

    /// <summary>
    /// When true, the first packet is held for ReplayInitialDelay and each later packet until its
    /// capture offset has elapsed.
    /// </summary>
    public bool TimedReplay { get; set; }

    public override void Run()
    {
        // Each step returns the next state; Capture, Wait and Error block on _finishEvent, so the
        // loop ends after Finish clears _work.
        while (_work)
        {
            _state = Perform(_state);
        }
        // In receive mode the device is closed here, on the Run thread, after capture has stopped;
        // in send mode Halt calls Done instead.
        if (InReceiveMode)
        {
            Done();
        }
    }

    public override void Halt()
    {
        // Clears _work and signals _finishEvent, releasing Capture, Wait, Error and any replay
        // delay.
        Finish();
        if (InReceiveMode)
        {
            var captureDevice = CaptureDevice;
            // Stopping capture lets Run finish and call Done on its own thread.
            captureDevice?.StopCapture();
        }
        else
        {
            Done();
        }
    }

    public override Exception Say(TMessageSend buffer)
    {
        var timeout = this.CaptureDeviceWaitTimeout;
        // Blocks until the device has opened or failed, at most CaptureDeviceWaitTimeout
        // milliseconds.
        var result = WaitHandle.WaitAny(new ManualResetEvent[]
        {
            _deviceConnectedEvent,
            _deviceFailureEvent,
        }, timeout);
        if (result == WaitHandle.WaitTimeout)
        {
            return new TimeoutException(
                $"The capture device talker timed out waiting {timeout} milliseconds for the capture device.");
        }
        // Index 1 is _deviceFailureEvent, so the stored open exception is returned.
        if (result == 1)
        {
            return _deviceOpenException;
        }

        var captureDevice = CaptureDevice;
        if (captureDevice == null)
        {
            return new CustomException(
                "The capture device talker cannot send a message, the capture device is already gone.");
        }

        Packet packet;
        var exception = BuildPacket(buffer, captureDevice, out packet);
        if (exception != null)
        {
            return exception;
        }

        try
        {
            captureDevice.SendPacket(packet);
        }
        catch (PcapException exception1)
        {
            var ethernetPacket = packet as EthernetPacket;
            if (ethernetPacket != null)
            {
                // Adds 4 bytes for the frame check sequence, which the total length in the message
                // is said to include.
                var totalLength = packet.TotalPacketLength + 4;

                const int MaximumIeeeEthernetFrameSize = 1518;
                const int MaximumIeeeEthernetFrameSizeWithVlanTag = 1522;

                const int MinimumIeeeEthernetFrameSize = 64;

                var hasVlanTag = ((int)ethernetPacket.Type == (int)EthernetPacketType.VLanTaggedFrame);
                const int MaximumEthernetFrameSize = MaximumIeeeEthernetFrameSizeWithVlanTag;

                // Details are added only outside 64 to 1518 bytes; the failure itself is still
                // returned either way.
                if (totalLength < MinimumIeeeEthernetFrameSize || totalLength > MaximumIeeeEthernetFrameSize)
                {
                    exception1.AddDetail("There are many possible causes for this error. One of them is that " +
                        "the packet might be too long. " +
                        $"The total packet length (including FCS) was {totalLength}. " +
                        $"For Ethernet, the frame size must be between {MinimumIeeeEthernetFrameSize} and {MaximumIeeeEthernetFrameSize} " +
                        $"(or {MaximumIeeeEthernetFrameSizeWithVlanTag}, with VLAN tagging).");
                    // Given the outer check, this holds only for VLAN-tagged frames of 1519 to
                    // 1522 bytes.
                    if (hasVlanTag && MinimumIeeeEthernetFrameSize <= totalLength &&
                        totalLength <= MaximumEthernetFrameSize)
                    {
                        exception1.AddDetail("This packet uses VLAN tagging. " +
                            $"There also appears to be a SharpPcap issue which limits the size of such packets to {MaximumIeeeEthernetFrameSize}.");
                    }
                }
            }
            return exception1;
        }

        return null;
    }

    [CanBeNull]
    protected ICaptureDevice CaptureDevice { get; private set; }

    protected abstract int CaptureDeviceWaitTimeout { get; }

    [CanBeNull]
    protected abstract Exception BuildPacket([NotNull] TMessageSend messageSend, [NotNull] ICaptureDevice captureDevice,
        [CanBeNull] out Packet packet);

    protected abstract bool ExtractMessage([NotNull] Packet packet,
        [CanBeNull] out TMessageReceive messageReceived);

    protected override void FreeManagedObjects()
    {
        base.FreeManagedObjects();

        _deviceConnectedEvent.Dispose();
        _deviceFailureEvent.Dispose();
        _finishEvent.Dispose();
    }

    private State Capture()
    {
        // Resets the replay baseline so the first packet of this capture starts timing afresh.
        _firstPosixTimeval = null;
        _firstTickReceived = -1;
        // Handler is attached before StartCapture so no early packet is missed, and removed in
        // finally even if StartCapture throws.
        CaptureDevice.OnPacketArrival += captureDevice_OnPacketArrival;
        try
        {
            CaptureDevice.StartCapture();

            // Blocks this thread until Finish; packets arrive meanwhile on the capture device's
            // events.
            _finishEvent.WaitOne();
        }
        finally
        {
            CaptureDevice.OnPacketArrival -= captureDevice_OnPacketArrival;
        }
        // None is returned unchanged by Perform, so Run idles on it until _work is already false.
        return State.None;
    }

    private void CloseDevice()
    {
        // The channel is told before the device is closed, then the property is cleared so Say and
        // Done see it gone.
        _messageChannel.ChannelClosing();

        lock (SerializeCaptureDeviceOpen)
        {
            CaptureDevice.Close();
        }

        CaptureDevice = null;
    }

    private State DeviceOpenFailure([NotNull] Exception exception)
    {
        // Reports the failure to the channel, then stores it and signals waiting senders, in that
        // order so Say finds the exception set.
        _messageChannel.ChannelFailed(exception, BriviNex.BaseLib.Communication.Kind.Unknown);
        _deviceOpenException = exception;
        _deviceFailureEvent.Set();
        return State.Error;
    }

    private void Done()
    {
        if (CaptureDevice != null)
        {
            CloseDevice();
        }
        _messageChannel.ChannelDone();
    }

    private State Error()
    {
        // After a failed open, nothing happens until Halt signals the finish event.
        _finishEvent.WaitOne();
        return State.Error;
    }

    private void Finish()
    {
        _work = false;
        _finishEvent.Set();
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    private void captureDevice_OnPacketArrival([NotNull] object sender, [NotNull] CaptureEventArgs captureEventArgs)
    {
        var rawCapture = captureEventArgs.Packet;

        var first = _firstPosixTimeval == null;

        // A finish signal during the initial delay drops the packet instead of delivering it.
        if (TimedReplay && first)
        {
            if (_finishEvent.WaitOne(_replayInitialInitialDelay))
            {
                return;
            }
        }

        var posixTimeval = rawCapture.Timeval;
        var tick = 0;
        if (first)
        {
            _firstPosixTimeval = posixTimeval;
            _firstTickReceived = Environment.TickCount;
            tick = _firstTickReceived;
        }
        else
        {
            // Example: first packet arrived at tick 50000; a packet captured 2.5 s after it gets
            // tick 52500, regardless of when it actually arrives.
            tick = _firstTickReceived + (int)(posixTimeval.Date - _firstPosixTimeval.Date).TotalMilliseconds;
        }

        if (TimedReplay && !first)
        {
            // Wait before time before delivering message.
            var currentTick = Environment.TickCount;
            // A packet whose computed tick has already passed is delivered at once.
            if (tick > currentTick)
            {
                // This tick is in the future; wait for it.
                var millisecondsTimeout = tick - currentTick;
                // Returns without delivering if Halt is called while waiting.
                if (_finishEvent.WaitOne(millisecondsTimeout))
                {
                    return;
                }
            }
        }

        var packet = PacketDotNet.Packet.ParsePacket(rawCapture.LinkLayerType, rawCapture.Data);
        TMessageReceive messageReceived;
        // Packets for which ExtractMessage returns false are skipped silently.
        if (!ExtractMessage(packet, out messageReceived))
        {
            // There was no message, apparently. For example, the sender might have sent an arbitrary packet
            // that is not this protocol, or there might have been leftover packets on the network.
            return;
        }
        _messageChannel.MessageReceived(tick, messageReceived);
    }

    private State OpenDevice()
    {
        _messageChannel.ChannelOpening();

        // Creation failure is reported the same way as an open failure, with no device stored.
        var valueResult = _createCaptureDeviceFunction();
        if (!valueResult.Succeeded)
        {
            return DeviceOpenFailure(valueResult.Exception);
        }
        
        CaptureDevice = valueResult.Value;

        try
        {
            lock (SerializeCaptureDeviceOpen)
            {
                CaptureDevice.Open();
            }
        }
        catch (PcapException exception)
        {
            // The privilege hint is only added when the message ends with this return code.
            if (exception.Message.EndsWith(" Return code: -8", StringComparison.CurrentCulture))
            {
                exception.AddDetail("You may need elevated privileges (Linux: sudo)?");
            }
            return DeviceOpenFailure(exception);
        }

        // Unblocks any Say call waiting for the device before reporting readiness to the channel.
        _deviceConnectedEvent.Set();
        _messageChannel.ChannelReady();

        // Receive mode captures until Finish; send mode just waits, with Say doing the sending.
        return InReceiveMode ? State.Capture : State.Wait;
    }

    private State Perform(State state)
    {
        switch (state)
        {
            case State.OpenDevice:
                return OpenDevice();
            case State.Error:
                return Error();
            case State.Capture:
                return Capture();
            case State.Wait:
                return Wait();
            default:
                return state;
        }
    }

    private State Wait()
    {
        _finishEvent.WaitOne();
        return State.None;
    }

    protected abstract bool InReceiveMode { get; }
}

#pragma warning restore 1591
} // namespace BriviNex.Pcap
