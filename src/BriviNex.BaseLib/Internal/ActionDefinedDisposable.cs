using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// <c>ActionDefinedDisposable</c> represents a wrapper around a disposable object where a code unit specified
/// divides the disposing.
/// </summary>
/// <example>
/// <code use="..\BRIVINEX_IMPORTANT_NOTES.txt#DisposableObjectIdioms">
/// public class Example
/// {
///     public void Method()
///     {
///         // Create disposable resource
///         ISampleDisposableApi resource = InstantiateResource();
///
///         using (new ActionDefinedDisposable(() => resource.Dispose()))
///         {
///             // Some code that may throw exceptions...
///         }
///     }
/// }
/// </code>
/// </example>
[CLSCompliant(true)]
[ComVisible(false)]
public class ActionDefinedDisposable : IDisposable
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of this class given an <c>Action</c> delegate.
    /// </summary>
    /// <param name="disposeAction">
    /// Delegate (without parameters) that represents the action to take when disposing.
    /// </param>
    public ActionDefinedDisposable([NotNull] Action disposeAction) :
        this(_ => disposeAction())
    {
        // The wrapping lambda in the chained constructor captures disposeAction, so a null here
        // would only fail later at dispose time; this check runs after the chained call but still
        // before any use.
        Always.RequiresNotNull(disposeAction);
    }

    /// <summary>
    /// Initializes a new instance of this class given an <c>Action{T}</c> delegate.
    /// </summary>
    /// <param name="disposeAction">
    /// Delegate (with one parameter) that represents the action to take when disposing.
    /// </param>
    public ActionDefinedDisposable([NotNull] Action<ActionDefinedDisposable> disposeAction)
    {
        // The delegate receives this instance, so a derived class or caller can tell which
        // disposable triggered the action.
        Always.RequiresNotNull(disposeAction);

        _disposeAction = disposeAction;
    }

    #endregion

    #region Dispose pattern

    /// <summary></summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _disposed;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Action<ActionDefinedDisposable> _disposeAction;

    /// <summary>
    /// Destructor.
    /// </summary>
    ~ActionDefinedDisposable()
    {
        // Runs when the object was never disposed explicitly, so the action still runs once, on
        // the finalizer thread, with disposing false.
        Dispose(false);
    }

    /// <summary>
    /// Executes tasks defined by freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // After an explicit dispose the finalizer has nothing left to do, because the exchange
        // below already blocks a second run.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Executes tasks defined by freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // Atomically swaps the flag from 0 to 1, so the action runs at most once even if Dispose
        // and the finalizer, or two threads, race. Repeat calls do nothing.
        if (Interlocked.Exchange(ref _disposed, 1) == 0)
            _disposeAction(this);
    }

    #endregion

    #region Instance-based invariance checking

    /// <summary>
    /// Holds the invariant for the contract tooling only; it has no runtime effect.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Invariant: _disposeAction != null
    }

    #endregion

    #region Empty (no-op) disposable

    /// <summary>
    /// A "do nothing" disposable.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ActionDefinedDisposable Null => new ActionDefinedDisposable(() => { });

    #endregion
}
