using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Debugging;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Represents an execution context that informs a debugger about the ports reached.
    /// </summary>
    /// <seealso cref="BriviNex.DotProlog.Execution.IExecutionContext" />
    public class DebuggerExecutionContext : IExecutionContext
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerExecutionContext">The inner execution context.</param>
        /// <param name="debugger">The debugger.</param>
        public DebuggerExecutionContext([NotNull] IExecutionContext innerExecutionContext,
            [NotNull] IDebugger debugger)
        {
            // Decorates another context: every member forwards to the inner one, and only port
            // events pass through the debugger on their way out.
            Always.RequiresNotNull(innerExecutionContext, nameof(innerExecutionContext));
            Always.RequiresNotNull(debugger, nameof(debugger));

            InnerExecutionContext = innerExecutionContext;
            Debugger = debugger;

            // The handler is attached in the constructor and never detached, so the inner context
            // holds this wrapper alive for as long as the inner context lives.
            InnerExecutionContext.PortReached += BaseExecutionContextOnPortReached;
        }

        /// <summary>
        /// The inner execution context that actually does the work.
        /// </summary>
        /// <value>
        /// The inner execution context.
        /// </value>
        [NotNull]
        public IExecutionContext InnerExecutionContext { get; }

        /// <summary>
        /// The debugger that we inform and query of debugging events.
        /// </summary>
        /// <value>
        /// The debugger.
        /// </value>
        [NotNull]
        public IDebugger Debugger { get; }

        /// <summary>
        /// The engine.
        /// </summary>
        /// <value>
        /// The engine.
        /// </value>
        public IEngine Engine => InnerExecutionContext.Engine;

        /// <summary>
        /// The goal.
        /// </summary>
        /// <value>
        /// The goal.
        /// </value>
        public Term Goal => InnerExecutionContext.Goal;

        /// <summary>
        /// Gets the invocation number.
        /// </summary>
        /// <value>
        /// The invocation number.
        /// </value>
        public long InvocationNumber => InnerExecutionContext.InvocationNumber;

        /// <summary>
        /// The parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public IExecutionContext Parent => InnerExecutionContext.Parent;

        /// <summary>
        /// Gets an object that provides custom support to this instance.
        /// </summary>
        /// <value>
        /// An object that provides custom support to this instance.
        /// </value>
        public IServiceProvider ServiceProvider => InnerExecutionContext.ServiceProvider;

        /// <summary>
        /// Backtracks to give another solution.
        /// </summary>
        /// <param name="solution">The extra knowledge produced by the current solution.</param>
        public void Backtrack(Solution solution)
        {
            // Every element of the solution must be non-null, not just the solution itself.
            Always.RequiresAllNotNull(solution, nameof(solution));

            InnerExecutionContext.Backtrack(solution);
        }

        /// <summary>
        /// Raises a Prolog-level error.
        /// </summary>
        /// <param name="errorTerm">The error term. Unified with the first argument of the catching <c>catch/3</c>.</param>
        /// <exception cref="BriviNex.DotProlog.PrologException">Prolog-level error.</exception>
        public void RaiseError(Term errorTerm)
        {
            Always.RequiresNotNull(errorTerm, nameof(errorTerm));

            InnerExecutionContext.RaiseError(errorTerm);
        }

        /// <summary>
        /// Executes the specified procedure.
        /// </summary>
        /// <param name="procedure">The procedure.</param>
        /// <returns>
        /// Enumerates solutions.
        /// </returns>
        [Throws(typeof(PrologException))]
        public IEnumerable<Solution> ExecuteProcedure(IProcedure procedure)
        {
            Always.RequiresNotNull(procedure, nameof(procedure));

            // Execution is handed entirely to the inner context; the debugger hears about it only
            // through the port events the inner context raises.
            return InnerExecutionContext.ExecuteProcedure(procedure);
        }

        /// <summary>
        /// Occurs when a port is reached.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PortReachedEventArgs> PortReached;

        /// <summary>
        /// Raises the <see cref="E:PortReached" /> event.
        /// </summary>
        /// <param name="portReachedEventArgs">The <see cref="PortReachedEventArgs" /> instance containing the
        /// event data.</param>
        protected void RaisePortReached([NotNull] PortReachedEventArgs portReachedEventArgs)
        {
            Always.RequiresNotNull(portReachedEventArgs, nameof(portReachedEventArgs));

            // With no subscribers the event is skipped, yet the debugger has already been told by
            // then.
            PortReached?.Invoke(this, portReachedEventArgs);
        }

        /// <summary>
        /// Event handler which occurs when <see cref="InnerExecutionContext" /> raises
        /// the <see cref="BriviNex.DotProlog.Execution.IExecutionContext.PortReached" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="portReachedEventArgs">The <see cref="BriviNex.DotProlog.Execution.PortReachedEventArgs" /> instance containing the event data.</param>
        private void BaseExecutionContextOnPortReached(
            [NotNull] object sender, [NotNull] PortReachedEventArgs portReachedEventArgs)
        {
            // Inform the debugger, maybe query.
            Debugger.Spy(portReachedEventArgs.ExecutionPort, portReachedEventArgs.EntryCount,
                portReachedEventArgs.ExecutionContext);

            // The debugger is called first and the event is raised afterwards, so listeners see a
            // port only after the debugger's spy call has returned; if Spy throws, they never see
            // it.
            RaisePortReached(portReachedEventArgs);
        }
    }
}
