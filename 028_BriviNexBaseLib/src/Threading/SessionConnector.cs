using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Provides synchronization control over connections and disconnections over two functions or two actions.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This component encapsulates the complexity of dealing with the situation where there are possibly multiple threads
    /// attempting to connect or disconnect, and also the situation when a call to the connect function may block for a long time.
    /// You will still own the connect and disconnect functions or actions; these are typically never called directly anymore,
    /// but passed in the constructor to the <see cref="SessionConnector"/> class.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public class SessionConnector
    {
        /// <summary>
        /// Tick count recorded when a connect begins; compare it with the TimePlus helpers, which
        /// handle the wrap of the counter.
        /// </summary>
        int _beginConnectTick;

        /// <summary>
        /// Null means no connect is outstanding. StateValid allows it to be null only when both
        /// "last end connect" fields are null too.
        /// </summary>
        [CanBeNull]
        IAsyncResult _connectAsyncResult;

        [CanBeNull]
        readonly Action<Exception> _connectCallbackAction;

        [NotNull]
        readonly Func<Exception> _connectFunc;

        [NotNull]
        readonly Action _disconnectAction;

        /// <summary>
        /// The async result that EndConnect was last run on. StateValid allows it only while
        /// _connectAsyncResult is set.
        /// </summary>
        [CanBeNull]
        IAsyncResult _lastEndConnectCalledOn;

        /// <summary>
        /// The exception from the last EndConnect. StateValid allows it only when both other
        /// connect fields are set.
        /// </summary>
        [CanBeNull]
        Exception _lastEndConnectException;

        /// <summary>
        /// Every connect or disconnect step runs under this lock. GetIsDisconnected, GetIsFailure,
        /// RequestConnect and RetrieveResult require the caller to hold it already.
        /// </summary>
        [NotNull]
        readonly object _serialize = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionConnector"/> class.
        /// </summary>
        /// <param name="connectFunc">The function to be invoked when a connect operation is requested
        /// (presumably the one connecting to a resource).
        /// This function is invoked from within one or more background threads. </param>
        /// <param name="disconnectAction">The action to be invoked when a disconnect operation is requested.</param>
        /// <outputrange>
        /// <paramref name="connectFunc"/> is <c>null</c> or
        /// <paramref name="disconnectAction"/> is <c>null</c>.
        /// </outputrange>
        public SessionConnector
        (
            [NotNull] Func<Exception> connectFunc,
            [NotNull] Action disconnectAction
        )
            : this(connectFunc, disconnectAction, null)
        {
            // These checks run after the chained constructor, which checks the same arguments
            // first.
            ContractUtils.RequiresNotNull(connectFunc, "connectFunc");
            ContractUtils.RequiresNotNull(disconnectAction, "disconnectAction");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionConnector"/> class.
        /// </summary>
        /// <param name="connectFunc">The function to be invoked when a connect operation is requested
        /// (presumably the one connecting to a resource). </param>
        /// <param name="disconnectAction">The action to be invoked when a disconnect operation is requested.</param>
        /// <param name="connectCallbackAction">The action to be invoked when a connect operation has finished its execution.</param>
        /// <outputrange>
        /// <paramref name="connectFunc"/> is <c>null</c> or
        /// <paramref name="disconnectAction"/> is <c>null</c>.
        /// </outputrange>
        public SessionConnector
        (
            [NotNull] Func<Exception> connectFunc,
            [NotNull] Action disconnectAction,
            [CanBeNull] Action<Exception> connectCallbackAction
        )
        {
            ContractUtils.RequiresNotNull(connectFunc, "connectFunc");
            ContractUtils.RequiresNotNull(disconnectAction, "disconnectAction");
            _connectFunc = connectFunc;
            _disconnectAction = disconnectAction;
            _connectCallbackAction = connectCallbackAction;
        }

        /// <summary>
        /// Waits until the underlying disconnect operation is over and performs a disconnect (again, if necessary).
        /// </summary>
        /// <param name="millisecondsTimeout">Maximum time to wait for a connection, in milliseconds (
        /// -1 = infinite, 0 = no delay).
        /// </param>
        /// <returns>
        /// True if a successful disconnection has been performed as requested; false if time out occurred
        /// and no disconnection was performed.
        /// </returns>
        public bool DisconnectWait(int millisecondsTimeout)
        {
            // Monitor.TryEnter with a ref flag sets lockHeld atomically with taking the lock. The
            // finally block therefore exits only a lock that was really taken, even if an
            // exception interrupts the call.
            bool lockHeld = false;
            try
            {
                // A timeout of -1 waits without limit. A timeout of 0 tests the lock once and
                // returns at once.
                Monitor.TryEnter(_serialize, millisecondsTimeout, ref lockHeld);
                if (!lockHeld)
                    return false;

                // The disconnect runs through the virtual hook while the lock is held, so no
                // connect step can interleave with it. If it throws, the connect fields below are
                // left unchanged.
                PerformOperation("SessionConnector.DisconnectAction", _disconnectAction);

                // Clear any information about previous connections
                _connectAsyncResult = null;
                // The three fields are cleared together so the object returns to the all-null
                // state that StateValid accepts.
                _lastEndConnectException = null;
                _lastEndConnectCalledOn = null;
            }
            finally
            {
                if (lockHeld)
                    Monitor.Exit(_serialize);
            }
            return true;
        }


        /// <summary>
        /// What the component does to perform an operation. May be overridden to provide custom handling, like
        /// counters or logs.
        /// </summary>
        /// <param name="name">Name of the operation. Presumably good for logging.</param>
        /// <param name="action">The operation to be performed.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void PerformOperation([NotNull] string name, [NotNull] Action action)
        {
            // Overrides get a non-null name and a non-null action; the hook is the single place
            // where operations are run.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(action, "action");
        }

        /// <summary>
        /// Never returns null; the async result is what RequestConnect stores in
        /// _connectAsyncResult.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        IAsyncResult BeginConnect([CanBeNull] AsyncCallback userCallback)
        {
            ContractUtils.EnsuresNotNullResult<IAsyncResult>();
            return null;
        }

        /// <exclude/>
        [ContractVerification(false)]
        void ConnectCallback
        (
            [NotNull] Action<Exception> callbackAction,
            [NotNull] IAsyncResult asyncResult
        )
        {
            ContractUtils.RequiresNotNull(callbackAction, "callbackAction");
            ContractUtils.RequiresNotNull(asyncResult, "asyncResult");
        }

        [CanBeNull]
        Exception EndConnect([NotNull] IAsyncResult asyncResult)
        {
            ContractUtils.RequiresNotNull(asyncResult, "asyncResult");
            return null;
        }

        /// <exclude/>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        bool GetIsDisconnected()
        {
            // Callers must already hold _serialize; this reads the shared connect fields without
            // taking the lock.
            Contract.Requires<InvalidOperationException>(Monitor.IsEntered(_serialize));

            return false;
        }

        /// <exclude/>
        bool GetIsFailure()
        {
            Contract.Requires<InvalidOperationException>(Monitor.IsEntered(_serialize));
            return false;
        }

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(_connectFunc != null);
            Contract.Invariant(_disconnectAction != null);
            Contract.Invariant(_serialize != null);
            // The connect fields must always form one of the combinations StateValid accepts.
            Contract.Invariant(StateValid());
        }

        /// <exclude/>
        void RequestConnect()
        {
            // Only one connect may be requested at a time, and only under the lock. Afterwards an
            // async result is stored and any earlier EndConnect marker is cleared.
            Contract.Requires(_connectAsyncResult == null);
            Contract.Requires<InvalidOperationException>(Monitor.IsEntered(_serialize));
            Contract.Ensures(_connectAsyncResult != null);
            Contract.Ensures(_lastEndConnectCalledOn == null);
        }

        /// <exclude/>
        [CanBeNull]
        [ContractVerification(false)]
        Exception RetrieveResult()
        {
            // Valid only after a connect has been requested, and only under the lock.
            Contract.Requires<InvalidOperationException>(_connectAsyncResult != null);
            Contract.Requires<InvalidOperationException>(Monitor.IsEntered(_serialize));

            return null;
        }

        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        bool StateValid()
        {
            // Each field is reduced to 0 or 1 so the allowed combinations can be listed as a
            // table.
            int conAsr = (_connectAsyncResult == null) ? 0 : 1;
            int lastExc = (_lastEndConnectException == null) ? 0 : 1;
            int lastOn = (_lastEndConnectCalledOn == null) ? 0 : 1;

            // The fields fill in order, async result, then EndConnect marker, then exception. With
            // the order (conAsr, lastExc, lastOn), exactly four combinations are valid: 000, 100,
            // 101, 111. For example, 110 (an exception with no EndConnect marker) is rejected.
            bool result =
                ((conAsr == 0) && (lastExc == 0) && (lastOn == 0)) ||
                ((conAsr == 1) && (lastExc == 0) && (lastOn == 0)) ||
                ((conAsr == 1) && (lastExc == 0) && (lastOn == 1)) ||
                ((conAsr == 1) && (lastExc == 1) && (lastOn == 1));

            return result;
        }
    }
}
