using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Maintains periodic action statistics.
/// </summary>
/// ------------------------------------------------------------------------------------------------
/// <seealso cref="ITimingExtension.BuildPeriodicTimer"/>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PeriodicActionStatistics
{
	/// <summary>
	/// Number of dropped events.
	/// </summary>
	/// <remarks>
	/// Used for <see cref="DroppedCount"/> and <see cref="OnDropped"/>.
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _droppedCount;

	/// <summary>
	/// Number of lagging events.
	/// </summary>
	/// <remarks>
	/// Used for <see cref="LaggedCount"/> and <see cref="OnLagged"/>.
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _laggedCount;

	/// <summary>
	/// Number of overruns.
	/// </summary>
	/// <remarks>
	/// Used for <see cref="OverrunCount"/> and <see cref="OnOverrun"/>.
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _overrunCount;

	/// <summary>
	/// Number of dropped events.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <seealso cref="OnDropped"/>
	public long DroppedCount { get => _droppedCount; }

	/// <summary>
	/// Number of lagging events.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <seealso cref="OnLagged"/>
	public long LaggedCount { get => _laggedCount; }

	/// <summary>
	/// Number of overruns.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <seealso cref="OnOverrun"/>
	public long OverrunCount { get => _overrunCount; }

	/// <summary>
	/// Call this when a dropped event is detected.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <seealso cref="ITimingExtension.BuildPeriodicTimer"/>
	public void OnDropped()
	{
		// The counters may be bumped from timer callbacks on several thread-pool threads at once.
		// Interlocked keeps each increment atomic, whereas a plain increment could lose counts.
		Interlocked.Increment(ref _droppedCount);
	}

	/// <summary>
	/// Call this when a lagging event is detected.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <seealso cref="ITimingExtension.BuildPeriodicTimer"/>
	public void OnLagged()
	{
		// Interlocked for the same reason as the dropped counter.
		Interlocked.Increment(ref _laggedCount);
	}

	/// <summary>
	/// Call this when an overrun is detected.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <seealso cref="ITimingExtension.BuildPeriodicTimer"/>
	public void OnOverrun()
	{
		// Interlocked for the same reason as the dropped counter.
		Interlocked.Increment(ref _overrunCount);
	}
}
