using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Non-generic base class for classes implementing <see cref="Lazy{T}"/>-like behavior, driven
/// by (forced) background thread processing.
/// </summary>
/// <remarks>
/// This class is never used explicitly by applications, and serves to undercut type instantiation, so that
/// type <see cref="ThreadBackground{T}"/> in particular is not instantiated automatically. Type
/// <see cref="ThreadBackground{T}"/>, since it has to create a thread and outlast the thread's lifetime,
/// should <b>never</b> be instantiated automatically.
/// </remarks>
[CLSCompliant(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class ThreadBackground: Background
{
    #region Construction

    /// <summary>
    /// The internal constructor keeps code outside the assembly from deriving from or creating this
    /// non-generic type directly.
    /// </summary>
    internal ThreadBackground()
    {
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Signals that demand for a background thread will take place (enters the game) and returns whether it is allowed.
    /// </summary>
    protected static bool EnterConcurrencyLevel()
    {
        // The counter is increased even when the limit is exceeded, so every call must be paired
        // with LeaveConcurrencyLevel whatever the result.
        int value = Interlocked.Increment(ref _concurrencyLevel);
        if (value > _peakConcurrencyLevel)
        {
            // This peak update is not atomic, so under contention it may miss a higher value. It
            // is diagnostic only.
            _peakConcurrencyLevel = value;
        }
        // For example, with 8 processors, the ninth concurrent entry returns false.
        return value <= MaximumConcurrencyLevel;
    }

    /// <summary>
    /// Signals that demand for a background thread no longer exists (leaves the game).
    /// </summary>
    protected static void LeaveConcurrencyLevel()
    {
        // Decrementing is the only way the count drops; an unpaired Enter permanently lowers the
        // number of threads available to all instances.
        Interlocked.Decrement(ref _concurrencyLevel);
    }

    #endregion

    #region Private static fields

    /// <summary>
    /// Determines number of concurrent threads that can be spawned for background processing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly int MaximumConcurrencyLevel = Math.Max(1, Environment.ProcessorCount);

    /// <summary>
    /// Current count of background threads.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static int _concurrencyLevel;

    /// <summary>
    /// The highest count of background threads ever reached in this application.
    /// </summary>
    [UsedImplicitly]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static int _peakConcurrencyLevel;

    #endregion
}
