using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Encapsulates a delegate for a method to be executed by a background thread.
    /// </summary>
    /// <doc-exclude/>
    class WorkItem
    {
        /// <exclude/>
        [NotNull]
        static readonly ContextCallback ContextCallback = state => ((WorkItem)state).Callback(((WorkItem)state).State);

        /// <exclude/>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        WaitCallback _callback;

        /// <summary>
        /// Initializes the <see cref="WorkItem" /> instance.
        /// </summary>
        /// <exclude/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public WorkItem([NotNull] WaitCallback callback, [CanBeNull] object state, [CanBeNull] ExecutionContext context)
        {
            // Only the callback is required; state and context may both be null.
            ContractUtils.RequiresNotNull(callback, "callback");
            _callback = callback;
            State = state;
            Context = context;
        }

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        static void ClassInvariant()
        {
            // ContextCallback is a static lambda shared by all work items, so running under a
            // captured context allocates no new delegate for each item.
            Contract.Invariant(ContextCallback != null);
        }

        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public WaitCallback Callback
        {
            // The getter never returns null, and the setter rejects null with an exception.
            get
            {
                ContractUtils.EnsuresNotNullResult<WaitCallback>();
                return _callback;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _callback = value;
            }
        }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        /// <exclude/>
        [CanBeNull]
        public ExecutionContext Context { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        /// <exclude/>
        [CanBeNull]
        public object State { get; set; }

        /// <summary>
        /// Execute method.
        /// </summary>
        /// <exclude/>
        [SecurityCritical]
        public void Execute()
        {
            // With a captured ExecutionContext, the callback runs inside it through the shared
            // ContextCallback, with this item as state. Without one, it runs directly on the
            // current thread's context.
            if (Context != null)
            {
                ExecutionContext.Run(Context, ContextCallback, this);
                return;
            }
            Callback(State);
        }

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(_callback != null);
        }
    }
}
