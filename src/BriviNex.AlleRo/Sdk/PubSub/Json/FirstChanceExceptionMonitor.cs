using System.Runtime.ExceptionServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Watches the first-chance exceptions thrown on the thread that creates it, until disposed, and keeps the last one.
/// </summary>
/// <remarks>
/// Lets a caller find the original cause of a failure that a library reports only through a later, less specific
/// exception.
/// </remarks>
internal sealed class FirstChanceExceptionMonitor : IDisposable
{
    /// <summary>
    /// Starts watching the first-chance exceptions of the current thread.
    /// </summary>
    public FirstChanceExceptionMonitor()
    {
        _threadId = Environment.CurrentManagedThreadId;
        AppDomain.CurrentDomain.FirstChanceException += OnFirstChanceException;
    }

    /// <summary>
    /// The last first-chance exception thrown on the watched thread, or null when there was none.
    /// </summary>
    [CanBeNull]
    public Exception LastException { get; private set; }

    /// <summary>
    /// Stops watching.
    /// </summary>
    public void Dispose()
    {
        AppDomain.CurrentDomain.FirstChanceException -= OnFirstChanceException;
    }

    private void OnFirstChanceException([CanBeNull] object sender, [NotNull] FirstChanceExceptionEventArgs e)
    {
        if (Environment.CurrentManagedThreadId == _threadId)
            LastException = e.Exception;
    }

    private readonly int _threadId;
}
