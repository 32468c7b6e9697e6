using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Execution
{

/// <summary>
/// Represents an execution context for a query.
/// </summary>

public class ExecutionContext : IExecutionContext
{

#region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly IList<Variable> _goalVariableList;

#endregion


#region Construction

    /// <summary>
    /// Constructor: initial query-level execution context.
    /// </summary>
    /// <param name="engine"></param>
    /// <param name="serviceProvider"></param>
    /// <param name="invocationNumber"></param>
    /// <param name="goal"></param>

    public ExecutionContext(
        [NotNull] IEngine engine,
        [NotNull] IServiceProvider serviceProvider,
        long invocationNumber,
        [NotNull] Term goal)
        : this(null, engine.PassThroughNonNull(nameof(engine)),
            serviceProvider.PassThroughNonNull(nameof(serviceProvider)), invocationNumber,
            goal.PassThroughNonNull(nameof(goal)))
    {
    }

    /// <summary>
    /// Constructor: execution context that continues with another goal in the
    /// execution flow (due to an execution port).
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="invocationNumber"></param>
    /// <param name="goal"></param>

    public ExecutionContext(
        [NotNull] IExecutionContext parent,
        long invocationNumber,
        [NotNull] Term goal)
        : this(parent.PassThroughNonNull(nameof(parent)), parent.PassThroughNonNull(nameof(parent)).Engine,
        parent.PassThroughNonNull(nameof(parent)).ServiceProvider,
        invocationNumber, goal.PassThroughNonNull(nameof(goal)))
    {
    }

    /// <summary>
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="engine"></param>
    /// <param name="serviceProvider"></param>
    /// <param name="invocationNumber"></param>
    /// <param name="goal"></param>

    private ExecutionContext(
        [CanBeNull] IExecutionContext parent,
        [NotNull] IEngine engine,
        [NotNull] IServiceProvider serviceProvider,
        long invocationNumber,
        [NotNull] Term goal)
    {
        this.Engine = engine;
        this.Goal = goal;
        this.InvocationNumber = invocationNumber;
        this.Parent = parent;
        this.ServiceProvider = serviceProvider;

        // Taken once from the goal at construction and used to trim every solution.
        _goalVariableList = goal.Variables().ToList();
    }

#endregion


#region Public properties

    /// <summary>
    /// Engine the execution is associated with.
    /// </summary>

    public IEngine Engine { get; }

    /// <summary>
    /// Goal (query) the procedure is being executed with.
    /// </summary>

    public Term Goal { get; }

    /// <summary>
    /// The number of procedure invocation within this execution. Initially, 1 is assigned,
    /// and incremented with each re-execution.
    /// </summary>

    public long InvocationNumber { get; }

    /// <summary>
    /// Parent execution context for this execution context which represents
    /// a subgoal of this execution flow.
    /// </summary>

    public IExecutionContext Parent { get; }

    /// <summary>
    /// Service provider that provides various services for the execution.
    /// </summary>

    public IServiceProvider ServiceProvider { get; }

#endregion


#region Public methods

    /// <summary>
    /// Unbinds variables.
    /// </summary>
    /// <param name="solution"></param>
    /// <note>
    /// Presently this is quite a stub. It would be nice if the execution flow could "remember"
    /// which (sub-)solutions were the resources of which variables, or something. For now the
    /// solution simply unbinds all its variables, which implies that all of them must be
    /// re-checked in the event of backtracking.
    /// </note>

    public void Backtrack(Solution solution)
    {
        solution.RequiresAllNotNull(nameof(solution));

        // Every variable is unbound, so all of them must be checked again after backtracking.
        solution.UnbindAll();
    }

    /// <summary>
    /// Executes a procedure and generates a list of solutions.
    /// </summary>
    /// <param name="procedure"></param>
    /// <returns></returns>

    [Throws(typeof(PrologException))]
    public IEnumerable<Solution> ExecuteProcedure(IProcedure procedure)
    {
        procedure.RequiresNotNull(nameof(procedure));

        // The iterator is kept in a separate method so the null check runs at call time; inside an
        // iterator it would wait until first enumeration.
        return ExecuteProcedureIterator(procedure);
    }

    /// <summary>
    /// Raises an error in this execution context.
    /// </summary>
    /// <param name="errorTerm"></param>

    [Throws(typeof(PrologException))]
    public void RaiseError(Term errorTerm)
    {
        errorTerm.RequiresNotNull(nameof(errorTerm));

        var impDef = CreateErrorParameters();
        var error = CreateError(errorTerm, impDef);
        Term raiseGoal = new Compound(ControlConstructAtoms.Throw, new List<Term> { error });
        // First() enumerates the call so the throw goal actually runs. If the call yields no
        // solution, First() throws InvalidOperationException.
        this.Engine.Call(raiseGoal, this).First();
    }

#endregion


#region Public events

    /// <summary>
    /// Event that is raised when a certain execution port is reached.
    /// </summary>

    [field: NonSerialized]
    public event EventHandler<PortReachedEventArgs> PortReached;

#endregion


#region Protected static methods

    /// <summary>
    /// Convenience method that creates an error-formatted term.
    /// </summary>
    /// <param name="errorTerm"></param>
    /// <param name="impDef"></param>
    /// <returns></returns>

    [NotNull]
    protected static Compound CreateError([NotNull] Term errorTerm, [NotNull] Term impDef)
    {
        errorTerm.RequiresNotNull(nameof(errorTerm));
        impDef.RequiresNotNull(nameof(impDef));

        // Builds error(ErrorTerm, ImpDef). With the default parameters this is error(ErrorTerm,
        // []).
        return new Compound(ExecutionAtoms.Error, new List<Term> { errorTerm, impDef });
    }

#endregion


#region Protected virtual methods

    /// <summary>
    /// Creates a context-specific parameters for an error.
    /// </summary>
    /// <returns>A Prolog list containing the parameters</returns>

    [NotNull]
    protected virtual Term CreateErrorParameters()
    {
        // Subclasses override this to add context-specific parameters. The base adds none.
        return TermAtoms.EmptyList;
    }

#endregion


#region Protected methods

    /// <summary>
    /// Raises the <see cref="PortReached" /> event.
    /// </summary>
    /// <param name="portReachedEventArgs"></param>

    protected void RaisePortReached([NotNull] PortReachedEventArgs portReachedEventArgs)
    {
        portReachedEventArgs.RequiresNotNull(nameof(portReachedEventArgs));

        // With no listeners attached this does nothing.
        this.PortReached?.Invoke(this, portReachedEventArgs);
    }

#endregion


#region Private methods

    // The solutions are produced on demand, when the result is enumerated.
    private IEnumerable<Solution> ExecuteProcedureIterator(IProcedure procedure)
    {
        // Runs only when the result is first enumerated, so Execute and the Call port happen then
        // rather than in ExecuteProcedure. Execute is called before Call is raised.
        long port1InvocationCount = 1;
        IEnumerable<Solution> solutions = procedure.Execute(this.Goal, this);
        RaisePortReached(new PortReachedEventArgs(ExecutionPort.Call, port1InvocationCount, this));

        using (IEnumerator<Solution> enumerator = solutions.GetEnumerator())
        {
            while (true)
            {
                // Stays false if ResourceError returns without throwing, so the loop then ends
                // through the Fail port.
                bool hasNext = false;
                try
                {
                    hasNext = enumerator.MoveNext();
                }
                catch (InsufficientExecutionStackException)
                {
                    this.ResourceError((Atom)"execution_stack");
                }

                if (!hasNext)
                {
                    // No more solutions
                    RaisePortReached(new PortReachedEventArgs(ExecutionPort.Fail, port1InvocationCount, this));
                    break;
                }

                Solution solution = enumerator.Current;
                RaisePortReached(new PortReachedEventArgs(ExecutionPort.Exit, port1InvocationCount, this));

                // Return it, along the goal variables; in particular this relates to the _ variable
                Solution solutionOutput = null;
                // A null solution is passed on as null, without trimming.
                if (solution != null)
                {
                    // Trimming works on a new Solution built from the result, not on the
                    // procedure's own object.
                    solutionOutput = new Solution(solution);
                    // Keeps only the goal's variables, so variables the goal never named (such as
                    // _) are dropped from the output.
                    solutionOutput.IntersectWith(_goalVariableList);
                }
                // Suspends here until the consumer asks for more, so Redo is raised only then. If
                // the consumer stops early, as First() does, neither Redo nor Fail is raised, and
                // the using block disposes the procedure's enumerator.
                yield return solutionOutput;

                // Redo
                port1InvocationCount++;
                // The count is incremented before Redo, so Redo and the following Exit or Fail
                // carry the number of the attempt. With two solutions the ports are Call 1, Exit
                // 1, Redo 2, Exit 2, Redo 3, Fail 3.
                RaisePortReached(new PortReachedEventArgs(ExecutionPort.Redo, port1InvocationCount, this));
            }
        }
    }

#endregion
}

}
