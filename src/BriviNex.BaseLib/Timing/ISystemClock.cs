using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Represents a system clock.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface ISystemClock
{
    #region Properties

    /// <summary>
    /// A <see cref="DateTimeOffset"/> value representing the current time.
    /// </summary>
    DateTimeOffset UtcNow { get; }

    #endregion
}
