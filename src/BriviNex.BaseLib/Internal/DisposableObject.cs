using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    ///     Provides the basic disposable object implementation.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.82.0.11, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DisposableObject : IDisposable
    {
        #region Constructor and Finalizer

        /// <summary>
        ///     Destructor of this <see cref="DisposableObject"/> instance. The <see cref="Dispose()"/>
        ///     method must ensure that this destructor will not be called automatically by the garbage
        ///     collector.
        /// </summary>
        ~DisposableObject()
        {
            // Runs only when Dispose() was never called, so managed members may already be
            // finalized; passing false skips FreeManagedObjects.
            Dispose(false);
        }

        #endregion

        #region Additional Implementation of IDisposable

        /// <summary>
        ///     Called from outside to dispose this object, and free both managed and unmanaged resources.
        /// </summary>
        /// <remarks>
        ///     This method can be called arbitrarily many times; actual disposal is executed only once.
        /// </remarks>
        public void Dispose()
        {
            // Disposal comes first so finalization is suppressed only once the resources have been
            // released.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Implementation of <see cref="IDisposable.Dispose"/>.
        /// </summary>
        /// <remarks>
        ///     Use C# destructor syntax for finalization code.
        /// </remarks>
        private void Dispose(bool disposing)
        {
            // Be careful about repeated calls
            if (Interlocked.Exchange(ref _disposed, 1) == 0)
            {
                try
                {
                    // Waits until every guarded operation holding the read lock has finished, so
                    // InternalDispose never overlaps one.
                    _disposeLock.EnterWriteLock();
                    InternalDispose(disposing);
                }
                finally
                {
                    // EnterWriteLock can throw before the lock is taken, so release only what is
                    // actually held.
                    if (_disposeLock.IsWriteLockHeld)
                    {
                        _disposeLock.ExitWriteLock();
                    }
                    // The lock is disposed even when InternalDispose throws; since _disposed is
                    // already 1, no later call reaches it again.
                    _disposeLock.Dispose();
                }
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        ///     Returns <see langword="true"/> if this object has been disposed.
        /// </summary>
        protected bool IsDisposed
        {
            get { return _disposed != 0; }
        }

        /// <summary>
        ///     Checks if the object has not been already disposed, and if so, performs an atomic operation.
        /// </summary>
        [CanBeNull]
        protected TResult DisposeGuard<TResult>([NotNull] Func<TResult> func, bool throwOnDisposed)
        {
            Always.RequiresNotNull(func, nameof(func));

            // Fast path without locking; a stale read is caught by the re-check under the read
            // lock.
            if (_disposed == 1)
            {
                OnObjectDisposed(throwOnDisposed);
                return default;
            }

            try
            {
                // A dispose that sets _disposed between the fast check and this point is caught by
                // the re-check below; once the read lock is held, the write lock in Dispose waits
                // for it.
                _disposeLock.EnterReadLock();

                // Double-check
                if (_disposed != 0)
                {
                    OnObjectDisposed(throwOnDisposed);
                    return default;
                }

                // Recursion is allowed on the lock, so func may call other guarded members of this
                // object, but calling Dispose from inside func fails because the write lock cannot
                // be taken while a read lock is held.
                return func();
            }
            finally
            {
                // Once disposal has finished, EnterReadLock on the disposed lock throws, so the
                // lock may not be held here.
                if (_disposeLock.IsReadLockHeld)
                {
                    _disposeLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        ///     Checks if the object has not been already disposed, and if so, performs an atomic operation.
        /// </summary>
        protected void DisposeGuard([NotNull] Action action, bool throwOnDisposed)
        {
            Always.RequiresNotNull(action, nameof(action));

            // Wraps the action as a function returning null so both overloads share one locking
            // path.
            DisposeGuard<object>(() => { action(); return null; }, throwOnDisposed);
        }

        /// <summary>
        ///     Checks if the object has not been already disposed, and if so, performs an atomic operation.
        /// </summary>
        [NotNull]
        protected TResult DisposeGuardNotNull<TResult>([NotNull] Func<TResult> func, bool throwOnDisposed)
        {
            Always.RequiresNotNull(func, nameof(func));

            // Forwards unchanged; when disposed and throwOnDisposed is false, the result is still
            // default, null for reference types.
            return DisposeGuard<TResult>(func, throwOnDisposed);
        }

        /// <summary>
        ///     Called from overridden <see cref="InternalDispose"/> to dispose managed objects in the derived class.
        /// </summary>
        protected virtual void FreeManagedObjects()
        {

        }

        /// <summary>
        ///     Called from overridden <see cref="InternalDispose"/> to dispose unmanaged objects in the derived class.
        /// </summary>
        protected virtual void FreeUnmanagedObjects()
        {

        }

        /// <summary>
        ///     Called from <see cref="Dispose"/> to perform dispose. Calls <see cref="FreeManagedObjects"/>
        ///     and <see cref="FreeUnmanagedObjects"/> methods to provide support for customization.
        /// </summary>
        protected virtual void InternalDispose(bool disposing)
        {
            // Managed members are freed only on an explicit Dispose(); unmanaged ones are freed on
            // both paths.
            if (disposing)
            {
                FreeManagedObjects();
            }
            FreeUnmanagedObjects();
        }
        #endregion

        #region Private Methods

        private void OnObjectDisposed(bool throwOnDisposed)
        {
            // With throwOnDisposed false the guard returns default silently instead of raising.
            if (throwOnDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{ECECCF5D}");
            }
        }

        #endregion

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _disposed;

        /// <summary>
        ///     Protects against a race condition between <c>DisposeGuard()</c> and <c>Dispose()</c>.
        /// </summary>
        [NotNull][DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReaderWriterLockSlim _disposeLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        #endregion
    }
}
