using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Provides a way to "lazily" initialize a value, with various settings for initialization mode and thread safety.
/// This class is patterned after <see cref="Lazy{T}"/>, but allows the ability to explicitly initialize instances
/// in the background.
/// </summary>
/// <typeparam name="T">
/// Specifies the type of object that is being initialized.
/// </typeparam>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[DebuggerTypeProxy(typeof(Lazy2DebuggerTypeProxy<>))]
[DebuggerDisplay("ThreadSafetyMode={ThreadSafetyMode}, IsValueCreated={IsValueCreated}, Value={ValueForDebugDisplay}")]
[Designable(false)]
[HostProtection(SecurityAction.LinkDemand, Synchronization = true, ExternalThreading = true)]
public sealed class Lazy2<T> : Object2, IInitialize<T>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="Lazy2{T}"/> class.
	/// </summary>
	public Lazy2() : this(() => (T) Activator.CreateInstance(typeof(T)), LazyThreadSafetyMode.ExecutionAndPublication)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Lazy2{T}"/> class.
	/// When lazy initialization occurs, the specified initialization function is used.
	/// </summary>
	/// <param name="valueFactory">
	/// The delegate that is invoked to produce the lazily initialized value when it is needed. May not be a <c>null</c> reference.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="valueFactory"/> is a null reference (Nothing in Visual Basic).
	/// </exception>
	public Lazy2([NotNull] Func<T> valueFactory)
		: this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), LazyThreadSafetyMode.ExecutionAndPublication)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Lazy2{T}"/> class.
	/// When lazy initialization occurs, the specified initialization function is used.
	/// </summary>
	/// <param name="valueFactory">
	/// The delegate that is invoked to produce the lazily initialized value when it is needed. May not be a <c>null</c> reference.
	/// </param>
	/// <param name="threadSafetyMode">
	/// One of the enumeration values that specifies the thread safety mode.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="valueFactory"/> is a null reference (Nothing in Visual Basic).
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="threadSafetyMode"/> contains an invalid value.
	/// </exception>
	public Lazy2([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode)
	{
		Always.RequiresNotNull(valueFactory, nameof(valueFactory));

		// Kept separately for the debugger display and proxy; the wrapped Lazy<T> receives the
		// same mode.
		ThreadSafetyMode = threadSafetyMode;
		// Lazy<T> throws ArgumentOutOfRangeException for an undefined mode, so construction fails
		// before the instance is usable.
		_lazy = new Lazy<T>(valueFactory, threadSafetyMode);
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
		// Exchange sets the flag and returns its old value, so only the first Kick on an instance
		// can start a thread. Later calls return at once, even with another priority.
		if (Interlocked.Exchange(ref _wasKicked, 1) == 0)
		{
			// No thread is started when the value already exists. The flag stays set, so a later
			// Kick does nothing either.
			if (!_lazy.IsValueCreated)
			{
				// The thread only forces creation and discards the result. With
				// ExecutionAndPublication, a concurrent Value reader waits for it rather than
				// running the factory a second time.
				Thread thread = ThreadFactory.Instance.Create(() => ObjectUtilities.Ignore(_lazy.Value));

				// Go background thread since we are Lazy-related
				thread.IsBackground = true;

				// Name
				thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, "BriviNex.Lazy2.Kick");

				// Start with specified priority
				thread.Priority = threadPriority;
				// Background, name and priority are all set before Start. As a background thread
				// it does not keep the process alive if creation is still running at exit.
				thread.Start();
			}
		}
	}


	/// <summary>
	/// Creates and returns a string representation of the <see cref="Value"/> property
	/// for this instance. If the value has been created, this method returns the result of calling
	/// <see cref="Object.ToString"/> on the value, or an empty string if the value is null;
	/// otherwise, it returns a text saying that the value has not yet been created.
	/// </summary>
	public override string ToString()
	{
		// Gives an empty string for a null value and the fixed text while the value is not
		// created.
		return IsValueCreated ? Value?.ToString() ?? "" : "Value has not yet been created.";
	}

	/// <summary>
	/// Gets if the value of the current <see cref="IInitialize{T}"/> object has been created.
	/// </summary>
	/// <value>
	/// true if the value of the current <see cref="IInitialize{T}"/> instance has been created; false if the value has not yet been created.
	/// </value>
	[ThrowsNothing]
	public bool IsValueCreated
	{
		get { return _lazy.IsValueCreated; }
	}

	/// <summary>
	/// Gets the lazily initialized value of the current <see cref="IInitialize{T}"/> object.
	/// </summary>
	/// <returns>
	/// The lazily initialized value of the current <see cref="IInitialize{T}"/> object.
	/// </returns>
	/// <exception cref="MissingMemberException">
	/// The object that is being lazily initialized does not have a public, parameterless constructor.
	/// </exception>
	/// <exception cref="MemberAccessException">
	/// Permissions to access the constructor of the object that is being lazily initialized are missing.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// The initialization function tries to access <see cref="Value"/> on this instance.
	/// </exception>
	/// <exception cref="Exception">
	/// An exception thrown by the initialization function is passed through.
	/// </exception>
	[Throws(typeof(MissingMemberException))]
	[Throws(typeof(MemberAccessException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(Exception))]
	public T Value
	{
		get { return _lazy.Value; }
	}

	/// <summary>
	/// Gets the effective thread-safety mode.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal LazyThreadSafetyMode ThreadSafetyMode { get; private set; }

	/// <summary>
	/// Gets the value that is safe for passing to debugger directly.
	/// </summary>
	/// <remarks>
	/// Debugger is also prone to produce an exception for an exception.
	/// If there is an error initializing the value, this property do not produce the exception by itself.
	/// </remarks>
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal T ValueForDebugDisplay
	{
		// IsValueCreated is false after a failed factory, so the debugger never triggers Value or
		// rethrows from it through this property.
		get { return !IsValueCreated ? default : Value; }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<T> _lazy;

	/// <summary>
	/// Holds 0 until the first Kick, then 1 for the lifetime of the instance; it is changed only
	/// through Interlocked.Exchange.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private volatile int _wasKicked;

}
