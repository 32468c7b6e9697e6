using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Communication.Udp;

#region Overview
/// <summary>
/// An infinite talker/listener for UDP client. It opens a UDP client and then repeats sending to the
/// endpoint and receiving from it, asynchronously, until the Shutdown() method is called.
/// </summary>
#endregion
[ComVisible(false)]
public class UdpClientMessageChannel : TalkerListenerMessageChannel<UdpMessageChannelDescriptor, ValueTuple<IPEndPoint, byte[]>, byte[]>, IConfigurablePart
{
    #region Construction

    /// <summary>
    /// Primary constructor.
    /// </summary>
    /// <param name="channelDescriptor">
    /// An object describing the channel, i.e. source or destination.
    /// </param>
    /// <param name="timing">
    /// A timing object to use.
    /// </param>
    /// <param name="systemClock">
    /// A system clock object to use.
    /// </param>
    /// <param name="serviceProvider">
    /// A service provider to use.
    /// </param>
    public UdpClientMessageChannel([NotNull] UdpMessageChannelDescriptor channelDescriptor,
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] IServiceProvider serviceProvider)
        : base(Always.PassThroughNonNull(channelDescriptor, nameof(channelDescriptor)), Always.PassThroughNonNull(timing, nameof(timing)),
            Always.PassThroughNonNull(systemClock, nameof(systemClock)), Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Milliseconds that Say waits for the client to become connected or failed before returning a
    /// TimeoutException.
    /// </summary>
    public int ClientWaitTimeout
    {
        get { return _clientWaitTimeout; }
        set
        {
            Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
            _clientWaitTimeout = value;
        }
    }

    /// <summary>
    /// Milliseconds between a failed client open and the next open attempt; it is also passed to
    /// ChannelFailed.
    /// </summary>
    public int ErrorWaitDelay
    {
        get { return _errorWaitDelay; }
        set
        {
            Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
            _errorWaitDelay = value;
        }
    }

    public bool ExclusiveAddressUse {get; set;}

    public bool MulticastLoopback { get; set; } = true;

    /// <summary>
    /// Minimum time one failed receive takes in total; only the part not already spent inside the
    /// receive call is slept.
    /// </summary>
    public int SleepMillisecondsTimeout
    {
        get { return _sleepMillisecondsTimeout; }
        set
        {
            // 0 is valid, it means that Thread.Sleep is not called at all.
            Always.Requires(value >= 0, nameof(value));
            _sleepMillisecondsTimeout = value;
        }
    }

    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    // ReSharper disable once ConvertToAutoProperty
    public bool ReuseAddress { get; set; } = true;

    /// <summary>
    /// Applied to the client through TrySetTtl; a failure there is ignored.
    /// </summary>
    public short Ttl { get; set; } = 128;
    #endregion

    #region IConfigurablePart Members

    /// <inheritdoc />
    public object? ConfigurableObject
    {
        get { return this; }
    }

    /// <inheritdoc />
    public Type? PartType
    {
        get { return this.GetStaticType(); }
    }
    #endregion

    protected override TalkerListener<byte[]> NewTalkerListener()
    {
        return new UdpClientTalkerListener(this);
    }

    #region Private Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _clientWaitTimeout = 2000;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _errorWaitDelay = 5000;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _sleepMillisecondsTimeout = 500;
    #endregion
}
