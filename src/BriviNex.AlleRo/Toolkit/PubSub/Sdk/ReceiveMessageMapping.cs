using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;


/// <summary>
/// Base implementation of the receive message mapping, not specific enough to have any methods or properties of its own.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class ReceiveMessageMapping : MessageMapping
{
    /// <summary>
    /// Constructor.
    /// </summary>
    protected ReceiveMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
        : base(Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)))
    {
    }
}
