/*
 * Wraps an optional mutex as a disposable token that marks one exclusive execution. The internal
 * constructor accepts only a null region name or one that
 * ExclusiveExecutionRegion.IsValidRegionName approves. Dispose ends the execution by releasing the
 * mutex when it was signalled, then disposing it and dropping the reference.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Represents a (multithread or multiprocess) exclusive execution. To mark the end of intended
    /// exclusive execution, call <see cref="Dispose"/> on particular instance.
    /// </summary>
    [ComVisible(false)]

    public sealed class ExclusiveExecution : IDisposable
    {
        /// <summary>
        /// Readonly, so only the constructor can set it; Dispose reads it to decide whether
        /// ReleaseMutex is called before the mutex is disposed.
        /// </summary>
        readonly bool _signalled;

        [CanBeNull]
        Mutex _mutex;

        internal ExclusiveExecution([CanBeNull] string regionName, bool global, int millisecondsLockTimeout)
        {
            // A valid region name is non-empty and has no backslash, so "a\b" or "" fails, while
            // null passes.
            Contract.Requires<ArgumentException>(
                regionName == null || ExclusiveExecutionRegion.IsValidRegionName(regionName),
                "regionName is not a null reference or a valid region name.",
                @"
                (regionName == null) || ExclusiveExecutionRegion.IsValidRegionName(regionName)");
        }

        [NotNull]
        static string MakeMutexName([CanBeNull] string regionName, bool global)
        {
            Contract.Requires<ArgumentException>(
                regionName == null || ExclusiveExecutionRegion.IsValidRegionName(regionName),
                "regionName is not a null reference or a valid region name.",
                @"
                (regionName == null) || ExclusiveExecutionRegion.IsValidRegionName(regionName)");

            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
        /// <summary>
        /// Performs an (either implicit or explicit) end of exclusive execution.
        /// </summary>
        public void Dispose()
        {
            if (_mutex != null)
            {
                // ReleaseMutex throws when the calling thread does not own the mutex, so it runs
                // only when the wait had signalled it.
                if (_signalled)
                {
                    _mutex.ReleaseMutex();
                }
                ((IDisposable)_mutex).Dispose();
                // Clearing the field makes a second Dispose do nothing, because the null check
                // above then skips the whole block.
                _mutex = null;
            }
        }

        [SecuritySafeCritical]
        void InitMutex([NotNull] string mutexName)
        {
            ContractUtils.RequiresNotNull(mutexName, "mutexName");
        }
    }
}
