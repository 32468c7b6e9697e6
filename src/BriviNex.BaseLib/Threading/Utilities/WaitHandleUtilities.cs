using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Extensions;

namespace BriviNex.BaseLib.Threading.Utilities;

#region Public Classes

/// <summary>
/// Wait handle utilities.
/// </summary>
[ComVisible(false)]
public static class WaitHandleUtilities
{
    #region Public methods

    /// <summary>
    /// Waits for all of the elements in the specified array to receive a signal.
    /// </summary>
    /// <param name="waitHandles">
    /// An array of type <see cref="WaitHandle"/> containing the objects for which the current instance will wait.
    /// This array cannot contain duplicate handles.
    /// </param>
    /// <remarks>
    /// Does not have the 64b limit.
    /// </remarks>
    public static bool WaitAllBetter([ItemNotNull] [NotNull] WaitHandle[] waitHandles)
    {
        Always.RequiresAllNotNull(waitHandles);
        // An empty array is rejected up front, with ArgumentNullException rather than
        // ArgumentException.
        Always.Requires<ArgumentNullException>(waitHandles.Length != 0, "waitHandles is an array with no elements.");

        return WaitAllBetter(waitHandles, Timeout.Infinite);
    }

    /// <summary>
    /// Waits for all of the elements in the specified array to receive a signal.
    /// </summary>
    /// <param name="waitHandles">
    /// An array of type <see cref="WaitHandle"/> containing the objects for which the current instance will wait.
    /// This array cannot contain duplicate handles.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The number of milliseconds to wait, or <see cref="Timeout.Infinite"/> (-1) to wait indefinitely.
    /// </param>
    /// <remarks>
    /// Does not have the 64b limit.
    /// </remarks>
    public static bool WaitAllBetter([ItemNotNull] [NotNull] WaitHandle[] waitHandles, int millisecondsTimeout)
    {
        Always.RequiresAllNotNull(waitHandles);
        Always.Requires<ArgumentNullException>(waitHandles.Length != 0, "waitHandles is an array with no elements.");
        // The 64 passed below is the per-call handle limit of WaitHandle.WaitAll.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), "millisecondsTimeout");

        return WaitAllUnlimited(waitHandles, millisecondsTimeout,
            handles => WaitAllSta(handles, millisecondsTimeout, WaitHandle.WaitAll),
            64);
    }

    /// <summary>
    /// A single handle, or a non-STA thread, can call WaitAll directly. Only a multi-handle wait on
    /// an STA thread is moved to a pool thread.
    /// </summary>
    private static bool WaitAllSta([ItemNotNull] [NotNull] WaitHandle[] waitHandles, int millisecondsTimeout, [NotNull] Func<WaitHandle[], int, bool> waitAllDelegate)
    {
        // If there is just one handle, no problem
        if (waitHandles.Length == 1)
        {
            // WaitAll with a single handle is accepted on an STA thread.
            return waitAllDelegate(waitHandles, millisecondsTimeout);
        }

        // If we are not in an STA thread, no problem
        if (!ThreadUtilities.IsCurrentThreadSta())
        {
            // On an MTA thread, WaitAll with several handles is permitted directly.
            return waitAllDelegate(waitHandles, millisecondsTimeout);
        }

        // Apartment problem - performing WaitAll on an STA thread will raise an exception.
        return Task.Run(() => waitAllDelegate(waitHandles, millisecondsTimeout)).Result;
    }

    /// <summary>
    /// The waitAllDelegate argument is applied to every level of blocks. The timeout it uses is the
    /// one it captured, not this parameter.
    /// </summary>
    private static bool WaitAllUnlimited([ItemNotNull] [NotNull] WaitHandle[] waitHandles, int millisecondsTimeout, [NotNull] Func<WaitHandle[], bool> waitAllDelegate, int maximumWaitObjects)
    {
        // Special case: All wait handles can fit in a single wait operation
        var handleCount = waitHandles.Length;
        // This is the base case of the recursion: the handles fit in one wait.
        if (handleCount <= maximumWaitObjects)
        {
            // A result of false from the delegate means the wait timed out.
            return waitAllDelegate(waitHandles);
        }

        // Allocate an array of wait handles of the size to accomodate all the original wait handles
        var blockCount = (handleCount - 1) / maximumWaitObjects + 1;
        var combinedHandles = new WaitHandle[blockCount];
        var allBlocksSignalled = true;

        for (var blockIndex = 0; blockIndex < blockCount; blockIndex++)
        {
            // This is the block range we need to operate off of
            var offsetBegin = blockIndex * maximumWaitObjects;
            // The last block takes the remainder. For example, 130 handles with a limit of 64 give
            // (129 / 64) + 1 = 3 blocks, of 64, 64 and 2 handles.
            var offsetEnd = Math.Min(handleCount, (blockIndex + 1) * maximumWaitObjects);
            // Each block holds at least one handle, because blockCount is rounded up from
            // handleCount.
            var currentCount = offsetEnd - offsetBegin;

            // Create a secondary "block" array of size that's needed
            var handleBlock = new WaitHandle[currentCount];
            // Copies the handles, so each block's task waits on its own slice.
            for (var i = 0; i < currentCount; i++)
                handleBlock[i] = waitHandles[offsetBegin + i];

            // Perform the WaitAll for the whole block asynchronously
            var waitHandle = Parallelism.Default.Start(() =>
            {
                var blockSignalled = waitAllDelegate(handleBlock);
                if (!blockSignalled)
                    allBlocksSignalled = false;
                return blockSignalled;
            }).AsyncWaitHandle;

            // Hold on to the wait handle for each "block"
            combinedHandles[blockIndex] = waitHandle;
        }

        // Wait for all the block results.
        // (This may be a recursive call to this method, if there are still too many handles.)
        return WaitAllUnlimited(combinedHandles, millisecondsTimeout, waitAllDelegate, maximumWaitObjects) && allBlocksSignalled;
    }
    #endregion
}

#endregion
