using BriviNex.BaseLib.Algorithms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Threading.Tasks;

// ReSharper disable InconsistentlySynchronizedField
// ReSharper disable ExceptionNotDocumentedOptional
// ReSharper disable NotResolvedInText
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// A repetitive resolver which also implements a reusable "serial resolve" algorithm and a timing algorithm.
    /// </summary>
    /// <typeparam name="TValue">
    /// The type of values.
    /// </typeparam>
    /// <remarks>
    /// <para>These parameters are not part of the abstract API provided by
    /// <see cref="IRepetitiveResolver{TValue}"/>, so the internal behavior is not controlled by the user.
    /// Inheritors are free to expose these parameters on their own.</para>
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class PeriodicResolver<TValue> : IRepetitiveResolver<TValue>
    {
        /// <summary>
        /// The parameters related to periodic resolving.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PeriodicResolverParameters _periodicResolverParameters;
        /// <summary>
        /// Our timer object. Corresponds to all values present in the list.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITimerAbstraction _timer;
        /// <summary>
        /// The timing object we are using.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ITiming _timing;
        /// <summary>
        /// The actual resolve method.
        /// </summary>
        /// <param name="valueList">
        /// The values that need to be resolved.
        /// </param>
        /// <returns>
        /// Result with details of resolve of each value (each additional level is the result object itself).
        /// </returns>
        [NotNull]
        [ItemNotNull]
        protected abstract ValueResult<ValueResult<TValue>>[] ResolveValues([NotNull, ItemNotNull] IReadOnlyList<TValue> valueList);
        /// <summary>
        /// A list of values we should be resolving. Each value has one or many (unknown) associated action delegates that
        /// should be called after resolving, and that take the result as their argument.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly HandleManager<(TValue value, Action<ValueResult<TValue>> resolvedAction)> _handleManager = new();
        /// <summary>
        /// A time (in ticks) when we have last run the resolving lambda function.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _lastResolveTick = -1;
        /// <summary>
        /// Retrial delay used in last resolve.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _lastRetrialDelay = -1;
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="periodicResolverParameters">
        /// The parameters related to periodic resolving.
        /// </param>
        /// <param name="timing">
        /// The timing object to use.
        /// </param>
        protected PeriodicResolver([NotNull] PeriodicResolverParameters periodicResolverParameters, [NotNull] ITiming timing)
        {
            Always.RequiresNotNull(periodicResolverParameters, nameof(periodicResolverParameters));
            Always.RequiresNotNull(timing, nameof(timing));

            _periodicResolverParameters = periodicResolverParameters;
            _timing = timing;
        }
        #region IRepetitiveResolver<TValue> Members
        /// <inheritdoc/>
        public object BeginResolving(TValue value, Action<ValueResult<TValue>> resolvedAction)
        {
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(resolvedAction, nameof(resolvedAction));

            lock (_handleManager)
            {
                // A tick of -1 means no resolve has run yet, and a missing timer means every earlier
                // registration has ended; either way this registration schedules an immediate resolve
                // instead of waiting for a retrial delay.
                bool haveNoValues = _lastResolveTick == -1 || _timer == null;
                if (haveNoValues)
                {
                    // No resolve is pending, resolve as soon as possible
                    SetTimer(0);
                }
                else
                {
                    int maximumWaitDelay = _periodicResolverParameters.MaximumWaitDelay;
                    // The unsigned cast makes -1 the largest value, so a wait delay of -1 never
                    // shortens a timer, and a last retrial delay of -1 always counts as longer
                    // than any non-negative wait delay.
                    if ((uint)maximumWaitDelay < (uint)_lastRetrialDelay)
                    {
                        // Only apply wait delay if it's smaller than the retrial delay we already have
                        long timeout = TickCountUtilities.TimeoutSince(_lastResolveTick, maximumWaitDelay, _timing.GetTickCount64());
                        // TimeoutSince gives the time left until the wait delay measured from the
                        // last resolve runs out, so a new value waits no longer than the wait
                        // delay allows.
                        SetTimer(timeout);
                    }
                }

                // The handle is an int from the handle manager; EndResolving depends on this and
                // rejects any other handle type.
                return _handleManager.AllocateHandle((value, resolvedAction));
            }
        }

        /// <inheritdoc/>
        public void EndResolving(object handle)
        {
            Always.RequiresNotNull(handle, nameof(handle));
            Always.Requires(handle is int, nameof(handle));

            lock (_handleManager)
            {
                // The timer is disposed only when the last registration goes away, so other values
                // keep being resolved on schedule.
                _handleManager.FreeExistingHandle((int)handle);

                if (_handleManager.IsEmpty())
                    ResetTimer();
            }
        }
        #endregion
        #region Public Events
        /// <inheritdoc/>
        [field: NonSerialized]
        public event ExceptionEventHandler Access;
        #endregion
        /// <summary>
        /// Disables resolving. Any future Begin/EndResolving calls would reenable it.
        /// </summary>
        private void ResetTimer()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Runs under the handle manager lock, taken in TimerCallback, so registrations cannot
        /// change while results are matched to the list by index.
        /// </summary>
        private void ResolveList([NotNull] IReadOnlyList<(TValue value, Action<ValueResult<TValue>> resolvedAction)> list)
        {
            ValueResult<ValueResult<TValue>>[] resultResults = ResolveValues(list.Select(tuple => tuple.value).ToList());
            // Taken after ResolveValues returns, so the next wait delay is measured from the end
            // of this resolve.
            _lastResolveTick = _timing.GetTickCount64();
            // Duplicate exceptions are removed through the hash set; none gives null, one is
            // passed on as is, and several become an aggregate.
            Exception exception = ExceptionUtilities.NoneOrSingleOrAggregate(
                resultResults.Where(result => !result.Succeeded)
                .Select(result => result.Exception).ToHashSet());
            // Signal client that we have just tried to resolve all values
            Access?.Invoke(this, new ExceptionEventArgs(exception));

            int listCount = list.Count;
            List<Action> actions = new();
            // Results are matched to list entries by position, so ResolveValues must return one
            // result per value, in the same order.
            for (int index = 0; index < listCount; index++)
            {
                ValueResult<ValueResult<TValue>> resolveResult = resultResults[index];
                // Only successful results reach the callbacks; a failure is reported through the
                // Access event alone.
                if (resolveResult.Succeeded)
                {
                    Action<ValueResult<TValue>> resolvedAction = list[index].resolvedAction;
                    actions.Add(() => resolvedAction.Invoke(resolveResult.Value));
                }
            }
            // Callbacks still run under the lock, so a callback that calls BeginResolving or
            // EndResolving from another thread and waits for it can block.
            ParallelUtilities.OptimizedForEach(actions, action => action());

            // A failure of any single value puts the whole list on the failure retrial delay.
            int retrialDelay = (exception == null)
                ? _periodicResolverParameters.SuccessRetrialDelay
                : _periodicResolverParameters.FailureRetrialDelay;
            // Saved so that BeginResolving can tell whether the wait delay would come sooner than
            // the pending retrial.
            _lastRetrialDelay = retrialDelay;
            SetTimer(retrialDelay);
        }

        private void SetTimer(long dueTime)
        {
            // A due time of -1 stops the timer but keeps it alive, so a later SetTimer can reuse
            // it.
            if (dueTime == -1)
            {
                _timer?.Disable();
                return;
            }

            // The timer is created lazily on first use and again after ResetTimer has disposed it.
            _timer ??= _timing.CreateTimer(TimerCallback);
            _timer.Once(dueTime);
        }

        private void TimerCallback([CanBeNull] object state)
        {
            lock (_handleManager)
            {
                // A snapshot of all registered values and callbacks; values registered more than
                // once get resolved once per registration.
                ResolveList(_handleManager.GetObjectDictionary().Values.ToList());
            }
        }
    }
}
