using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Represents an abstraction of the "Parallel" object from
/// .NET Framework 4.0 or 3.5 SP1 (with "Parallel Extensions to the .NET Framework 3.5" installed).
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IParallelism
{
    #region Methods

    /// <summary>
    /// Runs all actions, possibly in parallel, and returns once they have finished. Exceptions from
    /// the delegates are collected and thrown again together, so callers must not expect the first
    /// failure on its own.
    /// </summary>
    [Throws(typeof(Exception))] // The exceptions thrown by the delegates are aggregated and re-thrown
    void Perform([NotNull] IEnumerable<Action> actions);

    /// <summary>
    /// Returns the value of an operation started with Start&lt;TResult&gt;. Call Wait first.
    /// TResult must match the type used at Start.
    /// </summary>
    [CanBeNull]
    TResult Result<TResult>([NotNull] IAsyncResult asyncResult);

    /// <summary>
    /// Starts an asynchronous operation.
    /// </summary>
    /// <param name="action">The action to execute.</param>
    /// <param name="callback">An instance of <see cref="AsyncCallback"/> that is invoked upon completion.</param>
    /// <returns>
    /// An instance of <see cref="IAsyncResult"/> that can be passed
    /// to <see cref="Wait"/> to block until the operation completes and
    /// then, eventually, to <see cref="Result{TResult}"/> to obtain its return value;
    /// or, alternatively, passed to callback.
    /// </returns>
    [NotNull]
    IAsyncResult Start([NotNull] Action action, [CanBeNull] AsyncCallback callback);

    /// <summary>
    /// Same as Start, but the IAsyncResult carries a return value that Result&lt;TResult&gt; can
    /// read.
    /// </summary>
    [NotNull]
    IAsyncResult Start<TResult>([NotNull] Func<TResult> func, [CanBeNull] AsyncCallback callback);

    /// <summary>
    /// Blocks until the operation behind asyncResult has completed.
    /// </summary>
    void Wait([NotNull] IAsyncResult asyncResult);

    #endregion
}
