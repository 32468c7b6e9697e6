using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Threading.Extensions;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Time measuring abstraction that is based on system clock.
/// </summary>
/// <remarks>
/// This class is a <see href="http://en.wikipedia.org/wiki/Singleton_pattern">singleton</see>.
/// </remarks>
/// ------------------------------------------------------------------------------------------------
/// <seealso cref="ITiming"/>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[System.ComponentModel.ImmutableObject(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SystemTiming : ITiming
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// ------------------------------------------------------------------------
	[ThrowsNothing]
	public SystemTiming()
	{ }

	/// <summary>
	/// Singleton instance of this class.
	/// </summary>
	/// ------------------------------------------------------------------------
	[NotNull]
	public static readonly SystemTiming Instance = new SystemTiming();

	#region // Time Measuring

	/// <summary>
	/// Creates a timer abstraction to execute a callback function at specified time.
	/// </summary>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <param name="state">A state object to pass to the <paramref name="callback"/> method.
	/// If unused, specify null reference.</param>
	/// <param name="dueTime">Amount of time in milliseconds to delay before the <paramref name="callback"/> method invokes.</param>
	/// <param name="period">The time in milliseconds between invocations of the <paramref name="callback"/> method.
	/// Specify -1 to disable periodic signaling.</param>
	/// <returns>A timer abstraction object.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="dueTime"/> or <paramref name="period"/> is not a valid timeout value.
	/// </exception>
	/// <exception cref="NotSupportedException">
	/// <paramref name="period"/> exceeds the maximum accepted value (4 294 967 294 milliseconds)
	/// </exception>
	/// ------------------------------------------------------------------------
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(NotSupportedException))]
	public ITimerAbstraction CreateTimer(System.Threading.TimerCallback callback, [CanBeNull] object state,
		[ValueLimits(-1, long.MaxValue)] long dueTime, [ValueLimits(-1, long.MaxValue)] long period)
	{
		// The limit checks below assume dueTime and period already lie in the valid timeout range.
		Always.RequiresNotNull(callback, nameof(callback));
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime), nameof(dueTime));
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(period), nameof(period));

		// Due Time parameter
		if (dueTime > uint.MaxValue - 1)
			throw new NotSupportedException("Timer timeout too large.").SetErrorId("BriviNex.{B4E778B0}");

		// Period parameter
		if (period > uint.MaxValue - 1)
			throw new NotSupportedException("Timer period too large.").SetErrorId("BriviNex.{2E0C4F6C}");

		// Before reaching here both values are capped at uint.MaxValue - 1, that is 4 294 967 294
		// ms, because System.Threading.Timer does not accept larger finite values.
		return new System.Threading.Timer(o =>
			{
				// The callback runs through SafeInvoke so that an exception from it is handled
				// there instead of escaping onto the timer's thread-pool thread.
				new Action(() =>
					{
						callback(o);
					}).SafeInvoke();
			}, state, dueTime, period).AsAbstraction();
	}

	/// <summary>
	/// Serialization object.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly object Serialize = new();

	/// <summary>
	/// Base 64-bit tick count value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static long _baseTickCount64;

	/// <summary>
	/// Last output 32-bit tick count.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int _lastTickCount;

	/// <summary>
	/// Gets a monotonic tick count, in milliseconds.
	/// </summary>
	/// ------------------------------------------------------------------------
	[ThrowsNothing]
	public long GetTickCount64()
	{
		// Environment.TickCount is a 32-bit count that wraps after about 49.7 days. It is sampled
		// before taking the lock.
		var tickCount = Environment.TickCount;
		// The lock keeps the wrap detection and the update of the static fields atomic across all
		// instances, since the fields are static.
		lock (Serialize)
		{
			// A value lower than the last one seen is taken as a wrap, and the base grows by 2^32.
			// This assumes the method is called at least once every wrap period; otherwise a whole
			// wrap is missed.
			if ((uint)tickCount < (uint)_lastTickCount)
				_baseTickCount64 += uint.MaxValue + 1L;
			_lastTickCount = tickCount;
			// The cast to uint reads a negative int as its value in 0 to 2^32-1. For example, a
			// tick count of -1 adds 4 294 967 295, not -1.
			return _baseTickCount64 + (uint)tickCount;
		}
	}
	#endregion
}
