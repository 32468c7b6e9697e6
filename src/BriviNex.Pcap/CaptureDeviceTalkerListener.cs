using System;
using System.Diagnostics;
using System.Threading;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.Pcap.SharpPcap;
using SharpPcap;

namespace BriviNex.Pcap
{

/// <summary>
/// A base class for device-based talkers/listeners.
/// </summary>
// ReSharper disable once InconsistentNaming
internal abstract class CaptureDeviceTalkerListener<TChannelDescriptor, TMessageReceive, TMessageSend>
        : TalkerListener<TMessageSend>
    where TChannelDescriptor : MessageChannelDescriptor
{
    #region Construction and disposal

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="messageChannel">The message channel.</param>
    /// <param name="createCaptureDeviceFunction">The function to call to create the capture device.</param>
    /// <param name="timing">The timing.</param>
    /// <param name="systemClock">The system clock.</param>
    protected CaptureDeviceTalkerListener(TalkerListenerMessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend> messageChannel,
        Func<ValueResult<global::SharpPcap.ICaptureDevice>> createCaptureDeviceFunction, ITiming timing, ISystemClock systemClock)
    {
        // The device is not created here; OpenDevice calls this function on the run thread.
        _createCaptureDeviceFunction = createCaptureDeviceFunction;
        _messageChannel = messageChannel;

        // Run starts in the open state, so the first pass through the loop opens the device.
        _state = State.OpenDevice;

        _systemClock = systemClock;
        _timing = timing;

        _work = true;
    }

    #endregion

    #region Protected properties

    protected global::SharpPcap.ICaptureDevice CaptureDevice { get; private set; }

    /// <summary>Gets the capture device wait timeout.</summary>
    /// <value>The capture device wait timeout.</value>
    protected abstract int CaptureDeviceWaitTimeout { get; }

    /// <summary>Gets a value indicating whether we are in receive mode (as opposed to a sender mode).</summary>
    /// <value><c>true</c> if this instance is in receive mode; otherwise, <c>false</c>.</value>
    protected abstract bool InReceiveMode { get; }

    #endregion

    #region Private fields

    /// <summary>
    /// The message channel.
    /// </summary>
    private readonly TalkerListenerMessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend> _messageChannel;

    /// <summary>
    /// The clock.
    /// </summary>
    private readonly ISystemClock _systemClock;

    /// <summary>
    /// The timing.
    /// </summary>
    private readonly ITiming _timing;

    /// <summary>
    /// The first message time.
    /// </summary>
    private DateTimeOffset _firstDateTimeOffsetReceived;

    /// <summary>
    /// The first tick.
    /// </summary>
    private long _firstTickReceived;

    /// <summary>
    /// The first system time.
    /// </summary>
    private global::SharpPcap.PosixTimeval _firstPosixTimeval;

    /// <summary>
    /// The function that will be called upon creating the new capture device.
    /// </summary>
    private readonly Func<ValueResult<global::SharpPcap.ICaptureDevice>> _createCaptureDeviceFunction = null;

    /// <summary>
    /// The exception that occurred when opening the device.
    /// </summary>
    private Exception _deviceOpenException;

    /// <summary>
    /// Serializes the opening and closing of capture devices.
    /// </summary>
    private static readonly object SerializeCaptureDeviceOpen = new object();

    #endregion
    #region Own state handling

    /// <summary>
    /// Enumeration of talker/listener states.
    /// </summary>
    private enum State
    {
        /// <summary>
        /// Nothing.
        /// </summary>
        None,

        /// <summary>
        /// The open device.
        /// </summary>
        OpenDevice,

        /// <summary>
        /// Capture.
        /// </summary>
        Capture,

        /// <summary>
        /// Wait.
        /// </summary>
        Wait,

        /// <summary>
        /// Error.
        /// </summary>
        Error
    }

    /// <summary>
    /// The state of the talker/listener.
    /// </summary>
    private State _state = State.None;

    /// <summary>
    /// The work flag.
    /// </summary>
    private volatile bool _work;

    /// <summary>
    /// The device connected event.
    /// </summary>
    private readonly ManualResetEvent _deviceConnectedEvent = new ManualResetEvent(false);

    /// <summary>
    /// The device failure event.
    /// </summary>
    private readonly ManualResetEvent _deviceFailureEvent = new ManualResetEvent(false);

    /// <summary>
    /// Set by Done; Halt blocks on it until the device is closed and the channel reports done.
    /// </summary>
    private readonly ManualResetEvent _doneEvent = new ManualResetEvent(false);

    /// <summary>
    /// The finish event.
    /// </summary>
    private readonly ManualResetEvent _finishEvent = new ManualResetEvent(false);

    /// <summary>
    /// Milliseconds to hold back the first replayed packet; Finish cuts this short.
    /// </summary>
    private int _replayInitialDelay = 1000;

    public int ReplayInitialDelay
    {
        get
        {
            return _replayInitialDelay;
        }
        set
        {
            _replayInitialDelay = value;
        }
    }

    /// <summary>
    /// When true, packets are delayed to match the spacing of their capture timestamps.
    /// </summary>
    public bool TimedReplay
    {
        get;
        set;
    }

    private State OpenDevice()
    {
        // No device yet, need to open it via lib-pcap
        _messageChannel.ChannelOpening();

        // On failure the listener goes to the error state and waits there until it is finished; it
        // never retries.
        var result = _createCaptureDeviceFunction();
        if (!result.Succeeded)
            return DeviceOpenFailure(result.Exception);

        CaptureDevice = result.Value;

        // Opening file
        try
        {
            // Lock serializes the access to lib-pcap.
            // Not necessary for Opnet/WinPcap based capture devices (which are thread-safe). Needed for NPcap.
            lock (SerializeCaptureDeviceOpen)
            {
                // Open is serialized across all listeners in the process because some pcap back
                // ends are not thread-safe.
                CaptureDevice.Open();
            }
        }
        catch (global::SharpPcap.PcapException exception)
        {
            // A zero return code gets no extra details; the exception is still reported as a
            // failure.
            var returnCode = exception.GetReturnCode();
            if (returnCode != 0)
            {
                var description = SharpPcap.PcapReturnCodes.GetMessage(returnCode);
                if (description != null)
                {
                    exception.AddDetail($"Pcap return message: {description}");
                }
                // Permission denied
                if (returnCode == -8)
                {
                    // Return code -8 is treated as permission denied.
                    exception.AddDetail("You may need elevated privileges (Linux: sudo)?");
                }
            }
            return DeviceOpenFailure(exception);
        }

        // Releases any Say call waiting for the device; it must come after Open so that sends only
        // use an open device.
        _deviceConnectedEvent.Set();
        _messageChannel.ChannelReady();

        if (!InReceiveMode)
        {
            // Sender-only listeners do not capture; they just keep the device open until finished.
            return State.Wait;
        }

        // Normal operation
        return State.Capture;
    }

    private State DeviceOpenFailure(Exception exception)
    {
        // Note: We call the function here so that it gets in front of the ChannelFailed notification.
        _messageChannel.ChannelFailed(exception);

        // Stored before the event is set, so a Say woken by the failure event sees the exception.
        _deviceOpenException = exception;
        _deviceFailureEvent.Set();
        return State.Error;
    }

    private State Error()
    {
        // No capture device, just wait till the finish event.
        _finishEvent.WaitOne();
        // Stays in the error state; the loop exits only when Finish clears the work flag.
        return State.Error;
    }

    private State Capture()
    {
        // Capturing
        _firstPosixTimeval = null;
        // Resets the time anchors so the next packet starts a new timeline.
        _firstTickReceived = -1;
        CaptureDevice.OnPacketArrival += captureDevice_OnPacketArrival;
        try
        {
            CaptureDevice.StartCapture();
            // Capture runs on pcap's own thread; this thread only blocks until Finish.
            _finishEvent.WaitOne();
        }
        finally
        {
            // Unsubscribed even if StartCapture throws, so a halted listener gets no more
            // callbacks.
            CaptureDevice.OnPacketArrival -= captureDevice_OnPacketArrival;
        }

        return State.None;
    }

    /// <summary>
    /// The wait.
    /// </summary>
    private State Wait()
    {
        _finishEvent.WaitOne();
        return State.None;
    }

    /// <summary>
    /// The perform state action.
    /// </summary>
    /// <param name="state">The state.</param>
    private State Perform(State state)
    {
        switch (state)
        {
            case State.OpenDevice:
                Thread.CurrentThread.Priority = ThreadPriority.Normal;
                return OpenDevice();
            case State.Error:
                Thread.CurrentThread.Priority = ThreadPriority.Normal;
                return Error();
            case State.Capture:
                // High priority while capturing to keep receive timestamps close to arrival.
                Thread.CurrentThread.Priority = ThreadPriority.Highest;
                return Capture();
            case State.Wait:
                Thread.CurrentThread.Priority = ThreadPriority.Normal;
                return Wait();
            default:
                return state;
        }
    }

    /// <summary>
    /// Runs this instance.
    /// </summary>
    [Throws(typeof(ObjectDisposedException))]
    public override void Run()
    {
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);
        // The work flag is volatile because Halt clears it from another thread.
        while (_work)
        {
            _state = Perform(_state);
        }

        Thread.CurrentThread.Priority = ThreadPriority.Normal;

        // Done runs here in both modes, after OpenDevice has returned: a sender's Halt that called Done itself let the
        // channel's Close dispose the events that a still opening run loop then set (ObjectDisposedException).
        Done();
    }

    #endregion

    #region Manual shutdown

    /// <summary>
    /// Finish capture.
    /// </summary>
    private void Finish()
    {
        _work = false;
        _finishEvent.Set();
    }

    /// <summary>
    /// Halts this instance.
    /// </summary>
    [Throws(typeof(ObjectDisposedException))]
    public override void Halt()
    {
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);
        // Stop capturing before Finish ends the run loop, whose Done closes the device: StopCapture uses its handle.
        if (InReceiveMode)
            CaptureDevice?.StopCapture();
        Finish();

        // Returns only after the run loop's Done has closed the device and set the done event.
        _doneEvent.WaitOne();
    }

    #endregion
    #region Message sending

    /// <summary>Sends the message.</summary>
    /// <param name="buffer">The message to be sent.</param>
    /// <returns>The exception, or <c>null</c> if the message is sent successfully.</returns>
    [return: MaybeNull]
    [Throws(typeof(ObjectDisposedException))]
    public override Exception Say(TMessageSend buffer)
    {
        Always.RequiresState<ObjectDisposedException>(!this.IsDisposed);

        // 1. Wait for the device now.
        var timeout = this.CaptureDeviceWaitTimeout;
        // Index 0 means connected, 1 means open failed; both events stay set, so later sends do
        // not wait.
        var waitResult = WaitHandle.WaitAny(new[] { _deviceConnectedEvent, _deviceFailureEvent }, timeout);
        if (waitResult == WaitHandle.WaitTimeout)
            return new TimeoutException($"The capture device talker timed out waiting {timeout} milliseconds for " +
                "the capture device.").SetErrorId("BriviNex.{95058700}");
        if (waitResult == 1)
            return _deviceOpenException;

        // 2. Then send the packet
        var captureDevice = CaptureDevice;
        // Null once Done has closed the device.
        if (captureDevice == null)
            return new CustomException("The capture device talker cannot send a message, the capture device is already gone.");

        var exception = BuildPacket(buffer, captureDevice, out var packet);
        if (exception != null)
        {
            return exception;
        }

        try
        {
            ((global::SharpPcap.IInjectionDevice)captureDevice).SendPacket(packet);
        }
        catch (global::SharpPcap.PcapException exception2)
        {
            if (packet is PacketDotNet.EthernetPacket ethernetPacket)
            {
                // Total packet length, including FCS
                var totalPacketLength = packet.TotalPacketLength + 4;
                var vlanTagged = (ethernetPacket.Type == PacketDotNet.EthernetType.VLanTaggedFrame);
                var maxEthernetFrameSize = (ethernetPacket.Type == PacketDotNet.EthernetType.VLanTaggedFrame) ? 1522 : 1518;
                // Details are added only outside 64..1518; a VLAN frame of 1519..1522 bytes gets
                // them too, plus the note below.
                if (totalPacketLength < 64 || totalPacketLength > 1518)
                {
                    exception2.AddDetail("There are many possible causes for this error. One of them is that the packet might be too long. " +
                        $"The total packet length (including FCS) was {totalPacketLength}. " +
                        $"For Ethernet, the frame size must be between {64} and {1518} (or {1522}, with VLAN tagging).");

                    // There appears to be a sharpPcap issue. https://github.com/dotpcap/sharppcap/issues/129
                    if (vlanTagged && (64 <= totalPacketLength && totalPacketLength <= maxEthernetFrameSize))
                    {
                        exception2.AddDetail("This packet uses VLAN tagging. There also appears to be a SharpPcap issue which limits " +
                            $"the size of such packets to {1518}.");
                    }
                }
            }

            return exception2;
        }

        return null;
    }

    #endregion
    #region Other methods

    /// <summary>
    ///A method that builds a "packet" (of type <see cref="PacketDotNet.Packet"/>) out of message payload.
    /// </summary>
    /// <param name="messageSend">The message.</param>
    /// <param name="captureDevice">The capture device.</param>
    /// <param name="packet">The packet.</param>
    /// <returns>The exception, or <c>null</c> if the packet is built successfully.</returns>
    [Throws(typeof(ObjectDisposedException))]
    protected abstract Exception BuildPacket(TMessageSend messageSend, global::SharpPcap.ICaptureDevice captureDevice,
            out PacketDotNet.Packet packet);

    /// <summary>
    /// Extracts the message from packet.
    /// </summary>
    /// <param name="packet">The packet.</param>
    /// <param name="messageReceived">The message received.</param>
    /// <returns>The true/false flag.</returns>
    protected abstract bool ExtractMessage(PacketDotNet.Packet packet, out TMessageReceive messageReceived);

    #endregion
    #region Private methods: performing callbacks

    /// <summary>
    /// Handles a packet that has arrived at the capture device.
    /// </summary>
    private void captureDevice_OnPacketArrival(object sender, global::SharpPcap.PacketCapture packetCapture)
    {
        // Runs on the capture thread for each packet.
        var rawCapture = packetCapture.GetPacket();

        // The first time, remember the remote time anchor.
        var firstTime = (_firstPosixTimeval == null);

        if (TimedReplay && firstTime)
        {
            // Waits before the first replayed packet; returns and drops it if finishing during the
            // wait.
            if (_finishEvent.WaitOne(this.ReplayInitialDelay))
                return;
        }

        // See https://support.microsoft.com/en-us/help/172338/info-how-the-time-of-day-clock-works-in-windows-nt
        var receivedTimeval = rawCapture.Timeval;
        long receivedTickCount;
        DateTimeOffset dateTimeOffset;
        if (firstTime)
        {
            _firstPosixTimeval = receivedTimeval;
            _firstTickReceived = _timing.GetTickCount64();
            _firstDateTimeOffsetReceived = _systemClock.UtcNow;

            receivedTickCount = _firstTickReceived;
            dateTimeOffset = _firstDateTimeOffsetReceived;
        }
        else
        {
            // Later packets are placed by their capture-time offset from the first packet, e.g. a
            // packet captured 250 ms after the first gets first tick + 250 and first time + 250
            // ms.
            var deltaMilliseconds = (long)(receivedTimeval.Date - _firstPosixTimeval.Date).TotalMilliseconds;
            receivedTickCount = _firstTickReceived + deltaMilliseconds;
            dateTimeOffset = _firstDateTimeOffsetReceived.AddMilliseconds(deltaMilliseconds);
        }

        // Sleeps until the local tick reaches the packet's target tick; packets that are already
        // late go out at once.
        if (TimedReplay && (!firstTime))
        {
            var currentTickCount = _timing.GetTickCount64();
            if (receivedTickCount > currentTickCount)
            {
                var delay = receivedTickCount - currentTickCount;
                // The cast to int assumes the gap between packets fits; a set finish event ends
                // the wait and drops the packet.
                if (_finishEvent.WaitOne((int)delay))
                    return;
            }
        }

        // Parse the raw capture into a packet
        var packet = PacketDotNet.Packet.ParsePacket(rawCapture.LinkLayerType, rawCapture.Data);

        // Extract the message payload from the packet
        var extractMessageResult = ExtractMessage(packet, out TMessageReceive messageReceived);
        // Packets the subclass does not recognize are dropped silently.
        if (!extractMessageResult)
            return;

        // Submit to the message channel
        _messageChannel.MessageReceived(receivedTickCount, dateTimeOffset, messageReceived, false);
    }

    /// <summary>
    /// The done.
    /// </summary>
    private void Done()
    {
        if (CaptureDevice != null)
            CloseDevice();

        // Reported after the device is closed, then the done event releases Halt.
        _messageChannel.ChannelDone();
        _doneEvent.Set();
    }


    protected override void FreeManagedObjects()
    {
        base.FreeManagedObjects();

        _deviceConnectedEvent.Dispose();
        _deviceFailureEvent.Dispose();
        _finishEvent.Dispose();
    }

    /// <summary>
    /// Close the device.
    /// </summary>
    private void CloseDevice()
    {
        // Notify the message channel that the channel is closing
        _messageChannel.ChannelClosing();

        // Close the actual device

        // Lock serializes the access to lib-pcap.
        // Not necessary for Opnet/WinPcap based capture devices (which are thread-safe), but needed for NPcap.
        lock (SerializeCaptureDeviceOpen)
        {
            // Close is serialized with Open across all listeners.
            CaptureDevice.Close();
        }
        CaptureDevice = null;
    }
    #endregion

    #region Debugging support

    [Conditional(Debug.ConditionString)]
    private void ObjectInvariant()
    {
        Debug.Invariant(CaptureDeviceWaitTimeout >= 0);
    }

    #endregion
}

}
