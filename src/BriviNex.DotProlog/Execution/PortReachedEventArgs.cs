using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using System;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Arguments for the <see cref="Engine.PortReached"/> event.
    /// </summary>
    public class PortReachedEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="executionPort">Procedure execution port where execution stopped.</param>
        /// <param name="entryCount">Number of entries to the predicate.</param>
        /// <param name="executionContext">Current context.</param>
        public PortReachedEventArgs(ExecutionPort executionPort, long entryCount, [NotNull] IExecutionContext executionContext)
        {
            // Contract
            Always.Requires(entryCount >= 1, nameof(entryCount));
            // entryCount was checked above to be at least 1, so the first entry is 1, never 0. A
            // null context is rejected here.
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Main
            EntryCount = entryCount;
            ExecutionContext = executionContext;
            // The port is stored as given, without any check.
            ExecutionPort = executionPort;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the number of entries to the predicate.
        /// </summary>
        public long EntryCount { get; }

        /// <summary>
        /// Gets the current execution context.
        /// </summary>
        [NotNull]
        public IExecutionContext ExecutionContext { get; }

        /// <summary>
        /// Procedure execution port where stopping occurred.
        /// </summary>
        public ExecutionPort ExecutionPort { get; }

        #endregion
    }
}
