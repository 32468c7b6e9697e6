/*
 * Turns an Action into a run-once operation by wrapping it in a Lazy2<object> whose factory calls
 * the action and returns null. Execute reads the Lazy2 value to trigger the action, IsDone reports
 * whether that value exists, and Kick forwards to Lazy2.Kick with a thread priority.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Internal
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public class Once
    {
        [Throws(typeof(ArgumentNullException))]
        public Once([NotNull] Action action)
        {
            Always.RequiresNotNull(action, nameof(action));

            // The null return is only a placeholder; callers see completion through
            // IsValueCreated, never through the value.
            _lazy2 = new Lazy2<object>(() =>
            {
                action();
                return null;
            });
        }

        [ThrowsNothing]
        public bool IsDone
        {
            get { return _lazy2.IsValueCreated; }
        }

        [Throws(typeof(Exception))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(MemberAccessException))]
        [Throws(typeof(MissingMemberException))]
        public void Execute()
        {
            ObjectUtilities.Ignore(_lazy2.Value);
        }

        [ThrowsNothing]
        public void Kick()
        {
            // The parameterless overload uses ThreadPriority.Normal.
            Kick(ThreadPriority.Normal);
        }

        [Throws(typeof(ArgumentException))]
        public void Kick(ThreadPriority threadPriority)
        {
            _lazy2.Kick(threadPriority);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy2<object> _lazy2;
    }
}
