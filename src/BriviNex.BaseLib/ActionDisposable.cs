using System;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib
{

/// <summary>
/// Common shorthand disposable.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class ActionDisposable : IDisposable
{
    private int _disposed;

    [NotNull]
    private readonly Action _disposeAction;


    /// <summary>
    /// Constructor.
    /// </summary>
    public ActionDisposable([NotNull] Action disposeAction)
    {
        Always.RequiresNotNull(disposeAction, nameof(disposeAction));

        _disposeAction = disposeAction;
    }

    /// <summary>
    /// Does nothing when disposed.
    /// </summary>
    [NotNull]
    public static ActionDisposable Null => new ActionDisposable(() => { });


    /// <summary>
    /// Finalizer (destructor).
    /// </summary>
    ~ActionDisposable()
    {
        // On the finalizer path the action still runs, so it may run on the finalizer thread if
        // the owner never disposes.
        Dispose(false);
    }


    /// <summary>
    /// Disposes this instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Once disposed, the finalizer has nothing left to do, so it is suppressed.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Invokes the dispose action, only the first time this instance is disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // Interlocked.Exchange makes the action run at most once even when Dispose and the
        // finalizer, or two threads, race.
        if (Interlocked.Exchange(ref _disposed, 1) == 0)
        {
            _disposeAction();
        }
    }


    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
        // nothing to check here
    }
}

}
