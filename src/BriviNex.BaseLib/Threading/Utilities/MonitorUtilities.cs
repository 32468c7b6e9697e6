using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading.Utilities;

#region Public Classes

/// <summary>
/// Monitor utilities.
/// </summary>
[ComVisible(false)]
public static class MonitorUtilities
{
    #region Public methods

    /// <summary>
    /// Determines whether the calling thread is the one that owns the lock on the specified obj.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns>
    /// <b>true</b> if the lock is owned by the calling thread; otherwise, <b>false</b>.
    /// </returns>
    public static bool IsOwned([NotNull] object obj)
    {
        Always.RequiresNotNull(obj);

        try
        {
            // Pulse throws SynchronizationLockException when the caller does not hold the lock, so
            // it serves as an ownership probe. A side effect is that one waiting thread, if any,
            // is moved to the ready queue.
            Monitor.Pulse(obj);
        }
        catch (SynchronizationLockException)
        {
            return false; // not owned
        }
        return true; // owned
    }

    /// <summary>
    /// Determines whether the specified object has no other thread owning it.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns>
    /// <b>true</b> if there is no other thread owning obj; otherwise, <b>false</b>.
    /// </returns>
    public static bool TestEnter([NotNull] object obj)
    {
        Always.RequiresNotNull(obj);

        var result = false;
        try
        {
            // A zero timeout makes this a non-blocking probe. The result is already stale when
            // returned, since the lock is released at once.
            Monitor.TryEnter(obj, 0, ref result);
            return result;
        }
        finally
        {
            // The lock is released only if it was actually taken, so a failed probe never calls
            // Exit on an unowned monitor.
            if (result)
            {
                Monitor.Exit(obj);
            }
        }
    }
    #endregion
}

#endregion
