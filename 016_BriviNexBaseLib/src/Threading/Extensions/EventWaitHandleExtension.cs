using System;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading.Extensions;

/// <summary>
/// Defines extensions for the <see cref="EventWaitHandle"/> class.
/// </summary>
[ComVisible(false)]
public static class EventWaitHandleExtension
{
    /// <summary>
    /// Sets the state of the event to signaled, allowing one or more waiting threads to proceed.
    /// Returns false if the handle is already closed (without raising an exception).
    /// </summary>
    /// <param name="eventWaitHandle">The event wait handle.</param>
    public static bool SafeSet([NotNull] this EventWaitHandle eventWaitHandle)
    {
        Always.RequiresNotNull(eventWaitHandle, nameof(eventWaitHandle));
        try
        {
            // Only a disposed handle maps to false; the handle's other failures still throw.
            return eventWaitHandle.Set();
        }
        catch (ObjectDisposedException)
        {
            return false;
        }
    }

}
