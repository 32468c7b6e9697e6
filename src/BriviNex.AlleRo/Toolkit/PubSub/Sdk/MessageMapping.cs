using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Base implementation of the message mapping.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class MessageMapping : IMessageMapping
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="timing"></param>
    /// <param name="systemClock"></param>
    protected MessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
    {
        Always.RequiresNotNull(timing, nameof(timing));
        Always.RequiresNotNull(systemClock, nameof(systemClock));

        SystemClock = systemClock;
        Timing = timing;
    }

    /// <inheritdoc />
    public virtual void TransportStarted(Transport transport)
    {
        Always.RequiresNotNull(transport, nameof(transport));
        // A mapping serves at most one transport at a time; starting a second transport before the
        // first is stopped fails.
        Always.RequiresStateNull(Transport, nameof(Transport));

        Transport = transport;
    }

    /// <inheritdoc />
    public virtual void TransportStopping(Transport transport)
    {
        Always.RequiresNotNull(transport, nameof(transport));
        // Stopping requires the exact same transport instance that was started, which keeps start
        // and stop calls paired.
        Always.Requires(transport == Transport, nameof(transport));

        // Clearing the transport lets TransportStarted accept a transport again, so the same
        // mapping can be restarted.
        Transport = null;
    }

    /// <summary>
    /// The system clock.
    /// </summary>
    [NotNull]
    protected ISystemClock SystemClock { get; }

    /// <summary>
    /// The transport.
    /// </summary>
    [CanBeNull]
    protected Transport? Transport { [Pure] get; private set; }

    /// <summary>
    /// The platform timing.
    /// </summary>
    [NotNull]
    protected ITiming Timing { get; }
}
