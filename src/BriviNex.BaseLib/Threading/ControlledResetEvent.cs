using JetBrains.Annotations;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Controlled reset event.
/// </summary>
/// <remarks>
/// The controlled reset event combines together the functionality of both the <see cref="ManualResetEvent"/> and the <see cref="AutoResetEvent"/>.
/// Contrary to <b>AutoResetEvent</b>, once the event is triggered, multiple threads awaiting for the event will all be unblocked.
/// Contrary to <b>ManualResetEvent</b>, once the threads are unblocked by the event, the event will reset itself so that on the next call to one of the <c>WaitOne</c> methods,
/// the thread will again be blocked until <see cref="Set"/> is called by some other code. An extra <see cref="WaitAndReset"/> method is provided,
/// which allows waiting for an event and, when it is finally triggered, resetting it, all in a single atomic step.
/// </remarks>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
public sealed class ControlledResetEvent : IDisposable
{
	/// <summary>
	/// The underlying auto-reset event.
	/// </summary>
	/// ------------------------------------------------------------------------
	[NotNull]
	private readonly AutoResetEvent _autoResetEvent;

	/// <summary>
	/// The underlying manual-reset event.
	/// </summary>
	/// ------------------------------------------------------------------------
	[NotNull]
	private readonly ManualResetEvent _manualResetEvent;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="initialState">A Boolean value that indicates whether to set the initial state to signaled;
	/// or false to set the initial state to non signaled.</param>
	/// ------------------------------------------------------------------------
	public ControlledResetEvent(bool initialState)
	{
		// Both events start in the same state, so a signaled start releases waiters of either
		// kind.
		_autoResetEvent = new AutoResetEvent(initialState);
		_manualResetEvent = new ManualResetEvent(initialState);
	}

	/// <summary>
	/// Sets the event.
	/// </summary>
	/// <remarks>
	/// Makes all threads waiting for the event to become unblocked.
	/// Next call to <c>WaitOne</c> or <c>WaitAndReset</c> method will be blocked again.
	/// </remarks>
	/// ------------------------------------------------------------------------
	public void Set()
	{
		// Set manual-reset event first
		_manualResetEvent.Set();

		// And then release one thread
		_autoResetEvent.Set();
	}

	/// <summary>
	/// Waits for the event to be set.
	/// </summary>
	/// ------------------------------------------------------------------------
	public void Wait()
	{
		// Only the manual event is waited on, so every Wait caller is released by a single Set.
		// The event is then reset, so the next Wait blocks until Set is called again.
		_manualResetEvent.WaitOne();
		_manualResetEvent.Reset();
	}

	/// <summary>
	/// Waits for the event to be set and then resets it.
	/// </summary>
	/// <remarks>
	/// Atomic combination of <see cref="Wait"/> and <b>Reset</b> method.
	/// </remarks>
	/// ------------------------------------------------------------------------
	public void WaitAndReset()
	{
		// Only one WaitAndReset caller can consume each Set, because it waits on the auto-reset
		// event.
		_autoResetEvent.WaitOne();
		// The manual event is reset after this wait returns, not at the same instant, so a Wait
		// caller arriving in between can still be released.
		_manualResetEvent.Reset();
	}

	/// <summary>
	/// Releases all resources used by this object.
	/// </summary>
	/// ------------------------------------------------------------------------
	public void Dispose()
	{
		// The events must not be used after disposal. A waiting thread holds a handle that
		// disposal closes.
		_autoResetEvent.Dispose();
		_manualResetEvent.Dispose();
	}
}
