using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Provides extension methods for <see cref="ITiming"/> interface.
/// </summary>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
public static class ITimingExtension
{
	/// <summary>
	/// Builds a periodic timer that invokes the specified action periodically.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="action">Function. Cannot be a null reference.</param>
	/// <param name="dueTime">Due time.</param>
	/// <param name="period">Periodicity interval.</param>
	/// <param name="periodicActionStatistics">
	/// Statistics to be updated with dropped and lagging events. May be a null reference.
	/// </param>
	/// ------------------------------------------------------------------------
	[NotNull]
	public static ITimerAbstraction BuildPeriodicTimer([NotNull] this ITiming timing, [NotNull] Action action, int dueTime, int period,
		[CanBeNull] PeriodicActionStatistics periodicActionStatistics)
	{
		// Both checks run before the action is wrapped, so a null argument fails here and not
		// later inside the timer callback.
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(action, nameof(action));

		// The action is wrapped so that each tick is checked against the period, and the outcome
		// goes to the statistics object when one is given. The wrapped action is then adapted to
		// the callback shape the timing abstraction expects. The period is passed both to the
		// wrapper and to the timer, so the two cannot disagree.
		return timing.CreateTimer(action.AsControlled(timing, period, periodicActionStatistics).ToTimerCallback(), state: null,
			dueTime, period);
	}

	/// <summary>
	/// Creates a timer object to execute a callback function at specified time.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <returns>A timer object.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// ------------------------------------------------------------------------
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ITimerAbstraction CreateTimer([NotNull] this ITiming timing, [NotNull] System.Threading.TimerCallback callback)
	{
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(callback, nameof(callback));

		// A null state is the only thing this overload adds; all other defaults come from the
		// overload it calls.
		return CreateTimer(timing, callback, null);
	}

	/// <summary>
	/// Creates a timer object to execute a callback function at specified time.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <param name="state">A state object to pass to the <paramref name="callback"/>.</param>
	/// <returns>A timer object.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// ------------------------------------------------------------------------
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static ITimerAbstraction CreateTimer([NotNull] this ITiming timing, [NotNull] System.Threading.TimerCallback callback,
		[CanBeNull] object state)
	{
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(callback, nameof(callback));

		// A due time of -1 means the callback never fires until the timer is changed, so this
		// overload returns a timer that is created but idle.
		return CreateTimer(timing, callback, state, -1);
	}

	/// <summary>
	/// Creates a timer object to execute a callback function at specified time.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <param name="state">A state object to pass to the <paramref name="callback"/>.</param>
	/// <param name="dueTime">Amount of time in milliseconds to delay before the <paramref name="callback"/> method invokes.</param>
	/// <returns>A timer object.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="dueTime"/> is not a valid timeout value.
	/// </exception>
	/// <exception cref="NotSupportedException">
	/// Operation is not supported.
	/// </exception>
	/// ------------------------------------------------------------------------
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(NotSupportedException))]
	public static ITimerAbstraction CreateTimer([NotNull] this ITiming timing, [NotNull] System.Threading.TimerCallback callback,
		[CanBeNull] object state, [ValueLimits(-1, long.MaxValue)] long dueTime)
	{
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(callback, nameof(callback));
		// The due time is checked here so that an out-of-range value fails with this overload's
		// parameter name, not with one from inside the timing implementation.
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime), nameof(dueTime));

		// A period of -1 makes the timer one-shot. A NotSupportedException from the implementation
		// (for example from ManualTiming) is not caught here.
		return timing.CreateTimer(callback, state, dueTime, -1);
	}

	/// <summary>
	/// Creates a timer object to execute a callback function at specified time.
	/// Returns a null reference and does not throw an exception in the case that the operation is not supported.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <param name="state">A state object to pass to the <paramref name="callback"/>.</param>
	/// <returns>A timer object or a null reference in the case that the operation is not supported.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// ------------------------------------------------------------------------
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	public static ITimerAbstraction SafeCreateTimer([NotNull] this ITiming timing, [NotNull] System.Threading.TimerCallback callback,
		[CanBeNull] object state)
	{
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(callback, nameof(callback));

		// This differs from CreateTimer only in returning null when the operation is not
		// supported.
		return SafeCreateTimer(timing, callback, state, -1);
	}

	/// <summary>
	/// Creates a timer object to execute a callback function at specified time.
	/// Returns a null reference and does not throw an exception in the case that the operation is not supported.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <param name="state">A state object to pass to the <paramref name="callback"/>.</param>
	/// <param name="dueTime">Amount of time in milliseconds to delay before the <paramref name="callback"/> method invokes.</param>
	/// <returns>A timer object or a null reference in the case that the operation is not supported.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="dueTime"/> is not a valid timeout value.
	/// </exception>
	/// ------------------------------------------------------------------------
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	public static ITimerAbstraction SafeCreateTimer([NotNull] this ITiming timing, [NotNull] System.Threading.TimerCallback callback,
		[CanBeNull] object state, [ValueLimits(-1, long.MaxValue)] long dueTime)
	{
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(callback, nameof(callback));
		// Argument errors still throw here; only a NotSupportedException is turned into a null
		// result.
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime), nameof(dueTime));

		return SafeCreateTimer(timing, callback, state, dueTime, -1);
	}

	/// <summary>
	/// Creates a timer object to execute a callback function at specified time.
	/// Returns a null reference and does not throw an exception in the case that the operation is not supported.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <param name="state">A state object to pass to the <paramref name="callback"/>.</param>
	/// <param name="dueTime">Amount of time in milliseconds to delay before the <paramref name="callback"/> method invokes.</param>
	/// <param name="period">The time in milliseconds between invocations of the <paramref name="callback"/>.
	/// Specify -1 to disable periodic signaling.</param>
	/// <returns>A timer object or a null reference in the case that the operation is not supported.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="dueTime"/> or <paramref name="period"/> is not a valid timeout value.
	/// </exception>
	/// ------------------------------------------------------------------------
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	public static ITimerAbstraction SafeCreateTimer([NotNull] this ITiming timing, [NotNull] System.Threading.TimerCallback callback,
		[CanBeNull] object state, [ValueLimits(-1, long.MaxValue)] long dueTime, [ValueLimits(-1, long.MaxValue)] long period)
	{
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(callback, nameof(callback));
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime), nameof(dueTime));
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(period), nameof(period));

		ITimerAbstraction timer;
		// The exception object is discarded on purpose. Callers of this overload only learn
		// whether a timer was created.
		var exception = timing.TryCreateTimer(callback, state, dueTime, period, out timer);
		if (exception == null)
			return timer;
		
		// A non-null exception means the timing implementation refused, so null is the only
		// outcome the caller sees.
		return null;
	}

	/// <summary>
	/// Attempts to create a timer object to execute a callback function at specified time.
	/// </summary>
	/// <param name="timing">Timing abstraction. Cannot be a null reference.</param>
	/// <param name="callback">A callback to be invoked at timer expiration.</param>
	/// <param name="state">A state object to pass to the <paramref name="callback"/>.</param>
	/// <param name="dueTime">Amount of time in milliseconds to delay before the <paramref name="callback"/> method invokes.</param>
	/// <param name="period">The time in milliseconds between invocations of the <paramref name="callback"/>.
	/// Specify -1 to disable periodic signaling.</param>
	/// <param name="timerAbstraction">Output variable: A timer object.</param>
	/// <returns>An exception object or a null reference in the case that no failure occurred.</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="dueTime"/> or <paramref name="period"/> is not a valid timeout value.
	/// </exception>
	/// ------------------------------------------------------------------------
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	public static Exception TryCreateTimer([NotNull] this ITiming timing, [NotNull] System.Threading.TimerCallback callback,
		[CanBeNull] object state, [ValueLimits(-1, long.MaxValue)] long dueTime, [ValueLimits(-1, long.MaxValue)] long period,
		[CanBeNull] out ITimerAbstraction timerAbstraction)
	{
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(callback, nameof(callback));
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime), nameof(dueTime));
		// These checks come before the try block, so argument errors propagate instead of being
		// returned as a value.
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(period), nameof(period));

		// The out parameter must be assigned on every path, including the catch path, where it
		// stays null.
		timerAbstraction = null;
		try
		{
			timerAbstraction = timing.CreateTimer(callback, state, dueTime, period);
		}
		catch (NotSupportedException exception)
		{
			// Only NotSupportedException is turned into a return value. Any other exception from
			// the implementation propagates to the caller.
			return exception;
		}
		return null;
	}
}
