using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Mapping;

#region Class

/// <summary>
/// Represents an OPC UA PubSub message mapping.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)] // This class is an Open base class, and as such it cannot be retro-fitted CLS-compliant any more.
public abstract class MessageMapping : IMessageMapping
{
    #region Public

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <b><see cref="MessageMapping" /></b> class.
    /// </summary>
    /// <param name="timing">The timing.</param>
    /// <param name="systemClock">The system clock.</param>
    protected MessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
    {
        // Both dependencies are required for the lifetime of the mapping; the properties that
        // expose them are get-only and never null.
        Always.RequiresNotNull(timing);
        Always.RequiresNotNull(systemClock);

        SystemClock = systemClock;
        Timing = timing;
    }

    #endregion

    #region IMessageMapping Members

    /// <summary>
    /// Called by transport when it is started.
    /// </summary>
    public virtual void TransportStarted(Transport transport)
    {
        Always.RequiresNotNull(transport);
        // A mapping can be attached to only one transport at a time, so a second start without an
        // intervening stop fails here.
        Always.RequiresStateNull(Transport);

        Transport = transport;
    }

    /// <summary>
    /// Called by transport _before_ it begins shutting down.
    /// </summary>
    /// <remarks>
    /// The object is informed of a transport about to close its physical channel (in particular).
    /// </remarks>
    public virtual void TransportStopping(Transport transport)
    {
        Always.RequiresNotNull(transport);
        // Only the transport that started this mapping may stop it. Clearing it afterwards allows
        // a later TransportStarted call.
        Always.Requires(ReferenceEquals(transport, Transport));

        Transport = null;
    }

    #endregion

    #endregion

    #region Protected

    /// <summary>
    /// Gets the system clock.
    /// </summary>
    [NotNull]
    protected ISystemClock SystemClock { get; }

    /// <summary>
    /// Gets the transport.
    /// </summary>
    [CanBeNull]
    protected Transport? Transport { [Pure] get; private set; }

    /// <summary>
    /// Gets the timing.
    /// </summary>
    [NotNull]
    protected ITiming Timing { get; }

    #endregion
}

#endregion
