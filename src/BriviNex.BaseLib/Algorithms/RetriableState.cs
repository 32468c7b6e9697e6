using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using TesterAttribute = BriviNex.BaseLib.Testing.TesterAttribute;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Represents state for official implementation of repeated attempts
    /// for certain operation when certain exceptions occur, with a delay between the attempts.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class RetriableState
    {
        /// <summary>
        /// Gets or sets the exception that occurred at unsuccessful connection.
        /// </summary>
        [CanBeNull]
        public System.Exception Exception
        {
            // Null means the last connection succeeded, or no attempt has failed yet.
            get { return _exception; }
            set
            {
                // The old value is kept so the change handler can see it.
                var oldException = _exception;
                _exception = value;
                // The handler runs only when the reference changes. Assigning the same exception
                // again does not recompute the delay or call OnFailed.
                if (value != oldException)
                    OnExceptionChange(oldException);
            }
        }

        /// <summary>
        /// Forces retrial even if the retrial delay has not passed.
        /// </summary>
        /// <summary>
        /// Determines how long to wait (in milliseconds) after the given failure before retrying; -1 means not to
        /// retry. This implementation allows retrying at once; derived classes base the delay on their settings.
        /// </summary>
        /// <param name="exception">The exception that caused the failure.</param>
        public virtual int DetermineRetrialDelay([NotNull] Exception exception)
        {
            return 0;
        }

        public void ForceRetrial()
        {
            // A delay of zero makes the next NeedsReconnectNow check depend only on whether an
            // exception is present.
            _retrialDelay = 0;
        }

        /// <summary>
        /// Gets a value that indicates if the situation needs a "reconnect" immediately.
        /// </summary>
        /// <returns>
        /// True if an exception is present, and if
        /// its "reconnect delay after failure" has passed since <see cref="P:FailureTick"/>.
        /// In other words, a true result means that this instance has an exception object
        /// which should be retried and is indeed eligible for retry.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This is not a property because getting the result can involve considerable computational effort.
        /// </para>
        /// </remarks>
        public virtual bool NeedsReconnectNow()
        {
            // This is always false when no exception is recorded, whatever the delay.
            return (_exception != null) && TimePlus.IsIntervalOver(FailureTick, _retrialDelay);
        }

        /// <summary>
        /// Gets the tick count when the failure occurs, or minus one when no failure occurred.
        /// </summary>
        public int FailureTick { get; private set; }

        /// <summary>
        /// Minimum delay between the individual connection attempts.
        /// </summary>
        public int RetrialDelay
        {
            get
            {
                return _retrialDelay;
            }
         }

        /// <summary>
        /// Called when an exception occurred at connection.
        /// </summary>
        /// <param name="exception">The exception that occurred.</param>
        protected virtual void OnFailed([NotNull] Exception exception)
        {
            ContractUtils.RequiresNotNull(exception, "exception");
        }

        /// <summary>
        /// Called when the exception changes.
        /// </summary>
        /// <param name="oldValue">The previous exception.</param>
        protected virtual void OnExceptionChange([CanBeNull] System.Exception oldValue)
        {
            // Reads the new value. The oldValue parameter is only informational here.
            if (Exception == null)
            {
                // -1 is the infinite-timeout convention and keeps the timeout-validity invariant
                // true while no failure exists.
                _retrialDelay = -1;
                Succeeded();
            }
            else
            {
                // The delay is recomputed for each new exception, so different failures can wait
                // for different times.
                FailureTick = Environment.TickCount;
                _retrialDelay = DetermineRetrialDelay(Exception);
                OnFailed(Exception);
            }
        }

        /// <summary>
        /// Called when a connect action succeeded.
        /// </summary>
        protected virtual void Succeeded()
        {
            // -1 marks "no failure" for FailureTick.
            FailureTick = -1;
        }

        /// <summary>
        /// Invariant checks.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The delay must always be a valid timeout value, either -1 or non-negative.
            Contract.Invariant(TimeoutUtilities.IsValidTimeout(_retrialDelay));
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Exception _exception;

        /// <summary>
        /// Starts as -1, the same state as after a success.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _retrialDelay = -1;
    }
}
