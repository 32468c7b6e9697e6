namespace BriviNex.BaseLib;

/// <summary>
/// Provides the basic disposable object implementation.
/// </summary>
/// <remarks>
/// Derived classes release their resources by overriding <see cref="FreeManagedObjects"/> and
/// <see cref="FreeUnmanagedObjects"/>, and wrap their operations in <c>DisposeGuard</c>, so that an operation never
/// overlaps the disposal, and an operation started after the disposal is refused.
/// </remarks>
/// <threadsafety static="true" instance="true"/>
[CLSCompliant(true)]
[ComVisible(false)]
public class DisposableObject : IDisposable
{
	#region IDisposable

	/// <summary>
	/// Called from outside to dispose this object, and free both managed and unmanaged resources.
	/// </summary>
	/// <remarks>
	/// This method can be called arbitrarily many times; actual disposal is executed only once.
	/// </remarks>
	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	#endregion

	#region Protected Members

	/// <summary>
	/// Returns <see langword="true"/> if this object has been disposed.
	/// </summary>
	protected bool IsDisposed => _disposed != 0;

	/// <summary>
	/// Performs an operation, unless the object has been disposed; the disposal waits until the operation ends.
	/// </summary>
	/// <param name="func">The operation.</param>
	/// <param name="throwOnDisposed">
	/// Whether an <see cref="ObjectDisposedException"/> is thrown when the object has been disposed. If not, the
	/// operation is skipped and the default value is returned.
	/// </param>
	[CanBeNull]
	[Throws(typeof(ObjectDisposedException))]
	protected TResult DisposeGuard<TResult>([NotNull] Func<TResult> func, bool throwOnDisposed = true)
	{
		Always.RequiresNotNull(func, nameof(func));

		// Fast path without locking; a stale read is caught by the re-check under the read lock.
		if (_disposed != 0)
		{
			OnObjectDisposed(throwOnDisposed);
			return default!;
		}

		try
		{
			// Once the read lock is held, the write lock taken by the disposal waits for it.
			_disposeLock.EnterReadLock();
		}
		catch (ObjectDisposedException)
		{
			// The disposal has completed (and disposed the lock) since the check above.
			OnObjectDisposed(throwOnDisposed);
			return default!;
		}

		try
		{
			if (_disposed != 0)
			{
				OnObjectDisposed(throwOnDisposed);
				return default!;
			}

			// Recursion is allowed on the lock, so the operation may call other guarded members of this object.
			return func();
		}
		finally
		{
			_disposeLock.ExitReadLock();
		}
	}

	/// <summary>
	/// Performs an operation, unless the object has been disposed; the disposal waits until the operation ends.
	/// </summary>
	/// <param name="action">The operation.</param>
	/// <param name="throwOnDisposed">
	/// Whether an <see cref="ObjectDisposedException"/> is thrown when the object has been disposed. If not, the
	/// operation is skipped.
	/// </param>
	[Throws(typeof(ObjectDisposedException))]
	protected void DisposeGuard([NotNull] Action action, bool throwOnDisposed = true)
	{
		Always.RequiresNotNull(action, nameof(action));

		DisposeGuard<object?>(() =>
		{
			action();
			return null;
		}, throwOnDisposed);
	}

	/// <summary>
	/// Performs an operation that returns a non-null result, unless the object has been disposed.
	/// </summary>
	/// <param name="func">The operation.</param>
	/// <param name="throwOnDisposed">
	/// Whether an <see cref="ObjectDisposedException"/> is thrown when the object has been disposed. If not, the
	/// operation is skipped and the default value is returned.
	/// </param>
	[NotNull]
	[Throws(typeof(ObjectDisposedException))]
	protected TResult DisposeGuardNotNull<TResult>([NotNull] Func<TResult> func, bool throwOnDisposed = true)
	{
		Always.RequiresNotNull(func, nameof(func));

		return DisposeGuard(func, throwOnDisposed)!;
	}

	/// <summary>
	/// Called from <see cref="InternalDispose"/> to dispose managed objects in the derived class.
	/// </summary>
	protected virtual void FreeManagedObjects()
	{
	}

	/// <summary>
	/// Called from <see cref="InternalDispose"/> to dispose unmanaged objects in the derived class.
	/// </summary>
	protected virtual void FreeUnmanagedObjects()
	{
	}

	/// <summary>
	/// Performs the disposal. Calls <see cref="FreeManagedObjects"/> (only when disposing explicitly) and
	/// <see cref="FreeUnmanagedObjects"/>.
	/// </summary>
	/// <param name="disposing">
	/// <see langword="true"/> when called from <see cref="Dispose"/>, <see langword="false"/> when called from a
	/// finalizer (when managed members may already be finalized).
	/// </param>
	protected virtual void InternalDispose(bool disposing)
	{
		if (disposing)
			FreeManagedObjects();
		FreeUnmanagedObjects();
	}

	/// <summary>
	/// Disposes the object once: waits for the guarded operations in progress, and calls
	/// <see cref="InternalDispose"/>.
	/// </summary>
	private protected void DisposeCore(bool disposing)
	{
		if (Interlocked.Exchange(ref _disposed, 1) != 0)
			return;

		try
		{
			_disposeLock.EnterWriteLock();
			InternalDispose(disposing);
		}
		finally
		{
			if (_disposeLock.IsWriteLockHeld)
				_disposeLock.ExitWriteLock();
			// Guarded operations started from now on see the disposed flag; the lock is no longer needed.
			_disposeLock.Dispose();
		}
	}

	#endregion

	#region Private Members

	private void OnObjectDisposed(bool throwOnDisposed)
	{
		if (throwOnDisposed)
			throw new ObjectDisposedException(GetType().FullName);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _disposed;

	/// <summary>
	/// Protects against a race condition between <c>DisposeGuard</c> and <see cref="Dispose"/>.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ReaderWriterLockSlim _disposeLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

	#endregion
}
