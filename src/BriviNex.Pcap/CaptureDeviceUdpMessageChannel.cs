using System;
using System.Diagnostics;
using System.Net;

using BriviNex.BaseLib.Communication.Abstract;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Communication.Udp;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;

namespace BriviNex.Pcap
{

/// <summary>
/// A message channel that can send and receive messages using a capture device (UDP).
/// </summary>
public class CaptureDeviceUdpMessageChannel
    : TalkerListenerMessageChannel<UdpMessageChannelDescriptor, (IPEndPoint RemoteEndPoint, byte[] Payload),
        byte[]>, IConfigurablePart
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CaptureDeviceUdpMessageChannel"/> class.
    /// </summary>
    /// <param name="channelDescriptor">The channel descriptor.</param>
    /// <param name="timing">The timing.</param>
    /// <param name="systemClock">The system clock.</param>
    /// <param name="serviceProvider">The service provider.</param>
    [ImplementsIConfigurableChildPart]
    public CaptureDeviceUdpMessageChannel(UdpMessageChannelDescriptor channelDescriptor, ITiming timing, ISystemClock systemClock,
        IServiceProvider serviceProvider)
        : base(Always.PassThroughNonNull(channelDescriptor, nameof(channelDescriptor)),
            Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)),
            Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the maximum time to wait for successfully creating the capture device.
    /// </summary>
    /// <value>
    /// The capture device wait timeout in milliseconds.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _captureDeviceWaitTimeout = 20 * 1000;

    /// <summary>
    /// Timeout in milliseconds that Say waits for the capture device to open or fail before giving
    /// up; 20 * 1000 is 20 seconds.
    /// </summary>
    public int CaptureDeviceWaitTimeout
    {
        [DebuggerStepThrough]
        get
        {
            return _captureDeviceWaitTimeout;
        }
        set
        {
            // Rejects values the timeout utilities do not accept, so the listener's wait never
            // receives a bad timeout.
            Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
            _captureDeviceWaitTimeout = value;
        }
    }

    /// <summary>
    /// Gets or sets the name of the capture file to replay.
    /// </summary>
    /// <value>
    /// The name of the capture file to replay.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _captureFileName = "";

    /// <summary>
    /// Null is rejected; an empty string, the default, means a live interface is used instead of a
    /// replay file.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string CaptureFileName
    {
        [DebuggerStepThrough]
        get
        {
            return _captureFileName;
        }
        [DebuggerStepThrough]
        set
        {
            // The stored name is never null, which lets the string.IsNullOrEmpty checks treat only
            // empty as "no replay".
            _captureFileName = Always.PassThroughNonNull(value, nameof(value));
        }
    }

    #endregion

    #region IConfigurablePart

    public object ConfigurableObject
    {
        get
        {
            return this;
        }
    }

    public Type PartType
    {
        get
        {
            return this.GetStaticType();
        }
    }

    #endregion
    #region TalkerListenerMessageChannel implementation

    protected override TalkerListener<byte[]> NewTalkerListener()
    {
        // The factory is passed as a delegate, so the device is created on the listener's own
        // thread when it enters its open state, not here.
        return new UdpCaptureDeviceTalkerListener(this, CreateCaptureDevice, this.Timing, this.SystemClock);
    }

    protected override void SetupTalkerListener(TalkerListener<byte[]> talkerListener)
    {
        Always.RequiresNotNull(talkerListener, nameof(talkerListener));

        base.SetupTalkerListener(talkerListener);

        var captureDeviceTalkerListener = (UdpCaptureDeviceTalkerListener) talkerListener;
        // Replay pacing is on only when a capture file name is set; live capture is delivered at
        // once.
        captureDeviceTalkerListener.TimedReplay = (!string.IsNullOrEmpty(this.CaptureFileName));
    }

    #endregion

    #region Utility functions

    /// <summary>
    /// Creates the capture device.
    /// </summary>
    /// <returns></returns>
    private ValueResult<global::SharpPcap.ICaptureDevice> CreateCaptureDevice()
    {
        // The interface name is ignored when a capture file name is set; the file takes
        // precedence.
        return CaptureDeviceFactory.Instance.CreateCaptureDevice(ChannelDescriptor.InterfaceName, this.CaptureFileName);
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
