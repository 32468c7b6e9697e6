using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{

#region ActionDefinedDisposable type

/// <summary>
/// An IDisposable with the action defined by a parameter to a constructor.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class ActionDefinedDisposable: IDisposable
{
    /// <summary>
    /// A convenience method that provides a null disposable.
    /// </summary>
    /// <remarks>
    /// A dummy IDisposable is returned.
    /// <para>
    /// Using this can improve elegance of the source code in certain situations. For example, when a C# using
    /// statement is made conditional.
    /// </para>
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ActionDefinedDisposable Null => new ActionDefinedDisposable(() => { });

    /// <summary>
    /// Initializes a new instance of the ActionDefinedDisposable class.
    /// </summary>
    /// <param name="disposeAction">The method to call when disposing (without a parameter).</param>
    public ActionDefinedDisposable([NotNull] Action disposeAction):
        this(_ => disposeAction())
    {
        Always.RequiresNotNull(disposeAction, "disposeAction");
    }

    /// <summary>
    /// Initializes a new instance of the ActionDefinedDisposable class.
    /// </summary>
    /// <param name="disposeAction">The method to call when disposing (with a parameter).</param>
    public ActionDefinedDisposable([NotNull] Action<ActionDefinedDisposable> disposeAction)
    {
        Always.RequiresNotNull(disposeAction, "disposeAction");
        this._disposeAction = disposeAction;
    }

    /// <summary>
    /// Corresponds to <c>IDisposable.Dispose()</c>.
    /// </summary>
    public void Dispose()
    {
        // GC.SuppressFinalize runs after the action, so the finalizer stays registered if the
        // action throws.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    
    /// <summary>
    /// Dispose/finalize pattern method that performs the actual work of releasing the unmanaged and,
    /// optionally, managed resources.
    /// </summary>
    /// <param name="disposing">True if the object instance is being disposed, false if it is being finalized.</param>
    /// <remarks>If you derive another class from this class and override this method, make sure that in the override
    /// you call this method implementation using the <c>base.Dispose(disposing)</c> syntax.</remarks>
    protected virtual void Dispose(bool disposing)
    {
        // Check whether the object has not yet been disposed.
        if (Interlocked.Exchange(ref this._disposed, 1) == 0)
        {
            // Release all managed resources.
            this._disposeAction(this);
        }
    }

    /// <summary>
    /// Destructor (C# finalizer) of the ActionDefinedDisposable class.
    /// </summary>
    ~ActionDefinedDisposable()
    {
        // An instance that is never disposed still runs its action once, when it is finalized.
        Dispose(false);
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _disposed;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Action<ActionDefinedDisposable> _disposeAction;

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

#endregion

}
