using BriviNex.BaseLib.Threading;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Manual version of time measuring abstraction.
/// </summary>
/// <remarks>
/// The application specifically sets the time on this object. It does not change unless the application sets it again.
/// </remarks>
/// ------------------------------------------------------------------------------------------------
/// <seealso cref="ITiming"/>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ImmutableObject(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ManualTiming : ITiming
{
	/// <summary>
	/// 64-bit tick count.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _tick;

	/// <summary>
	/// Advance to a new time.
	/// </summary>
	/// <param name="tick">A new time.</param>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="tick"/> is negative.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// <paramref name="tick"/> is less than current tick count.
	/// </exception>
	/// ------------------------------------------------------------------------
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(InvalidOperationException))]
	public void AdvanceTo([ValueLimits(0, long.MaxValue)] long tick)
	{
		// Negative ticks are refused, which keeps the range consistent with a tick counter that
		// starts at zero.
		Always.Requires<ArgumentOutOfRangeException>(tick >= 0, nameof(tick));
		// Time may only move forward or stay put, which keeps GetTickCount64 monotonic. Equal
		// values are allowed, so repeating the same tick is not an error.
		Always.RequiresState((tick >= _tick));

		_tick = tick;
	}

	/// <summary>
	/// Not implemented in this abstraction.
	/// </summary>
	/// ------------------------------------------------------------------------
	/// <exception cref="ArgumentNullException">
	/// <paramref name="callback"/> is a null reference.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="dueTime"/> or <paramref name="period"/> is not a valid timeout value.
	/// </exception>
	/// <exception cref="NotSupportedException">
	/// This operation is not supported.
	/// </exception>
	/// ------------------------------------------------------------------------
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(NotSupportedException))]
	public ITimerAbstraction CreateTimer(TimerCallback callback, object state, [ValueLimits(-1, long.MaxValue)] long dueTime,
		[ValueLimits(-1, long.MaxValue)] long period)
	{
		// A null callback still reports ArgumentNullException before the NotSupportedException, so
		// argument errors look the same as in other implementations.
		Always.RequiresNotNull(callback, nameof(callback));

		// To be precise, this cannot be reasonably implemented.
		throw new NotSupportedException().SetErrorId("BriviNex.{B07F34B5}");
	}

	/// <summary>
	/// Gets a monotonic tick count, in milliseconds.
	/// </summary>
	/// ------------------------------------------------------------------------
	public long GetTickCount64()
	{
		// The value changes only through AdvanceTo, so two reads with no advance in between always
		// return equal values.
		return _tick;
	}
}
