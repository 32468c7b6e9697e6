using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Performs an action once and only once, regardless how many time <see cref="Execute"/> is invoked.
/// Thread-safe.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public class Once
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy2<object> _lazy2;

	/// <summary>
	/// Initializes a new instance of the <see cref="Once"/> class.
	/// </summary>
	/// <param name="action">
	/// Action to be executed. May not be <c>null</c> reference.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="action"/> is null.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public Once([NotNull] Action action)
	{
		Always.RequiresNotNull(action, nameof(action));

		// Lazy2 uses ExecutionAndPublication here, so concurrent Execute calls run the action once
		// and the others block until it finishes.
		_lazy2 = new Lazy2<object>(()=>
		{
			// If the action throws, Lazy<T> caches the exception. Later Execute calls rethrow it
			// without running the action again, and IsDone stays false.
			action();
			// Returning null is all the factory needs; IsDone looks only at whether creation
			// finished, not at the value.
			return null;
		});
	}

	/// <summary>
	/// Gets a value indicating whether the action has been done.
	/// </summary>
	/// <value>
	/// <c>true</c> if the action has been done; otherwise, <c>false</c>.
	/// </value>
	[ThrowsNothing]
	public bool IsDone
	{
		get { return _lazy2.IsValueCreated; }
	}

	/// <summary>
	/// Waits until the action has been done; in other words, if the action is already done, returns immediately; otherwise
	/// waits for the action to be done first.
	/// </summary>
	/// <exception cref="Exception">
	/// Exception thrown is passed through from the underlying action.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// The action tries to execute this instance itself.
	/// </exception>
	/// <exception cref="MemberAccessException">
	/// Default constructor (to create object instance) is inaccessible.
	/// </exception>
	/// <exception cref="MissingMemberException">
	/// Default constructor (to create object instance) is missing.
	/// </exception>
	[Throws(typeof(Exception))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(MemberAccessException))]
	[Throws(typeof(MissingMemberException))]
	public void Execute()
	{
		// Reading Value is what runs the action or waits for it; the null result is discarded.
		ObjectUtilities.Ignore(_lazy2.Value);
	}

	/// <summary>
	/// Kicks the value instance in the background, so that it's no longer lazily initialized.
	/// Does nothing if initialization is already done.
	/// </summary>
	/// <exception cref="OutOfMemoryException">
	/// There is insufficient memory available to start a new thread.
	/// </exception>
	[ThrowsNothing]
	public void Kick()
	{
		Kick(ThreadPriority.Normal);
	}

	/// <summary>
	/// Kicks the value instance in the background, so that it's no longer lazily initialized, with specified thread priority.
	/// Does nothing if initialization is already done.
	/// </summary>
	/// <param name="threadPriority">Thread priority to use when creating and starting the thread.</param>
	/// <exception cref="OutOfMemoryException">
	/// There is insufficient memory available to start a new thread.
	/// </exception>
	/// <exception cref="ArgumentException">
	/// State of the thread is invalid
	/// </exception>
	[Throws(typeof(ArgumentException))]
	public void Kick(ThreadPriority threadPriority)
	{
		// Only the first Kick starts a thread. An action already done or already kicked is not run
		// again.
		_lazy2.Kick(threadPriority);
	}
}
