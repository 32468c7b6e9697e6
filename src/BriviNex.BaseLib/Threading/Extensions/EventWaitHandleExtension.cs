using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Threading.Extensions;

#region Type Attributes

[ComVisible(false)]

#endregion
public static class EventWaitHandleExtension
{

#region Extension Methods

/// <summary>
/// Sets the state of the event to signaled, allowing one or more waiting threads to proceed, if the <see cref="EventWaitHandle"/>
/// handle has not been closed or disposed.
/// </summary>
/// <returns>
/// <b>true</b> if the operation succeeds; otherwise <b>false</b>. Note: if the handle is valid but it is a manual-reset, notification event and it is
/// Set the return value is <b>true</b>.
/// </returns>
public static bool SafeSet([NotNull] this EventWaitHandle eventWaitHandle)
{
    // A null handle still throws; only a disposed handle is turned into false.
    Always.RequiresNotNull(eventWaitHandle, nameof(eventWaitHandle));

    try
    {
        // Exceptions: ObjectDisposedException.
        return eventWaitHandle.Set();
    }
    catch (ObjectDisposedException)
    {
        // A disposed handle means nobody can be waiting any more, so the signal is dropped.
        return false;
    }
}

#endregion
}
