using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading.Utilities;

#region Public Classes

/// <summary>
/// Simplified interface to constructing <see cref="Timer"/> objects.
/// </summary>
[ComVisible(false)]
public static class TimerUtilities
{
    #region Public methods

    /// <summary>
    /// Creates a timer object with an infinite due time and period, using the timer object itself as the state.
    /// The timer does not fire until its due time or period is changed.
    /// </summary>
    /// <param name="timerCallback">The timer callback delegate.</param>
    /// <returns>An instance of <see cref="Timer"/> published.</returns>
    [NotNull]
    [Pure]
    [MustUseReturnValue]
    public static Timer Create([NotNull] TimerCallback timerCallback)
    {
        // The Timer is created with no due time or period, so it never fires until Change is
        // called. The caller owns it and must dispose it.
        Always.RequiresNotNull(timerCallback);
        return new Timer(timerCallback);
    }
    #endregion
}

#endregion
