using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Mapping;

#region Class

/// <summary>
/// Receiving component of an PubSub message mapping.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)] // This class is an Open base class, and as such it cannot be retro-fitted CLS-compliant any more.
public abstract class ReceiveMessageMapping : MessageMapping
{
    #region Public

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <b><see cref="ReceiveMessageMapping" /></b> class.
    /// </summary>
    /// <param name="timing">The timing.</param>
    /// <param name="systemClock">The system clock.</param>
    protected ReceiveMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
        : base(Always.PassThroughNonNull(timing), Always.PassThroughNonNull(systemClock))
    {
    }

    #endregion

    #endregion
}

#endregion
