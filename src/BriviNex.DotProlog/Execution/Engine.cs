/*
 * Runs Prolog goals for a program: a term is checked, rewritten into an executable goal, looked up
 * in the complete database and executed in a fresh child execution context wrapped for the
 * debugger. The control constructs (call, catch, conjunction, disjunction, if-then, if-then-else,
 * cut, fail, throw, true) are implemented here as lazy sequences of solutions and registered in a
 * provider that the complete database also consults. A null item in a solution sequence is the cut
 * marker: cut emits one empty solution followed by null, and the composite constructs pass null
 * items up to their caller rather than combining them. The engine keeps one invocation counter
 * that numbers every execution context it creates, whether made through CreateExecutionContext or
 * for each executed goal.
 */
namespace BriviNex.DotProlog.Execution
{

#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Debugging;
using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Evaluation;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Syntax;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

#endregion

[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class Engine : DisposableObject, IEngine
{
#region Private and Internal Methods

[ItemCanBeNull, NotNull]
private static IEnumerable<Solution> Execute_Cut_0([NotNull] Term goal,
    [NotNull] IExecutionContext executionContext)
{
    // The empty solution lets cut succeed once; the null that follows is the cut marker for
    // whatever consumes the sequence.
    yield return Solution.Empty;
    yield return null;
}

[NotNull]
private static IEnumerable<Solution> Execute_Fail_0([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    // No solutions at all, so callers see failure without any exception.
    return Array.Empty<Solution>();
}

[NotNull, Throws(typeof(PrologException))]
private static IEnumerable<Solution> Execute_Throw_1([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    // ExecuteThrow is not an iterator, so the ball is thrown as soon as throw/1 is dispatched, not
    // on the first enumeration.
    return ExecuteThrow(goal.GetArgument(0), executionContext);
}

[NotNull]
private static IEnumerable<Solution> Execute_True_0([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    yield return Solution.Empty;
}

[NotNull, Throws(typeof(PrologException))]
private static IEnumerable<Solution> ExecuteThrow([NotNull] Term b, [NotNull] IExecutionContext executionContext)
{
    if (b.IsVariable)
    {
        // An unbound ball is an instantiation error; the empty result is returned only if this
        // call comes back without throwing.
        executionContext.InstantiationError();
        return Array.Empty<Solution>();
    }

    // The thrown exception carries the ball term, which ExecuteCatch later unifies with its
    // catcher.
    throw new PrologException(b).SetErrorId("BriviNex.{0878F3D2}");
}

[ItemNotNull, NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> ExecuteCall([NotNull] Term g, [NotNull] IExecutionContext executionContext)
{
    // Unlike CallTransparentToCut, this goes through IEngine.Call.
    return ((IEngine)this).Call(g, executionContext);
}

[ItemNotNull, NotNull]
private IEnumerable<Solution> ExecuteCatch([NotNull] Term goal, [NotNull] Term catcher, [NotNull] Term recovery,
    [NotNull] IExecutionContext executionContext)
{
    // Only MoveNext sits inside the try, because C# forbids yield return in a try block that has a
    // catch clause. Exceptions raised while the recovery goal runs are not caught here.
    // The goal is called on the first MoveNext, inside the try below, so that an error raised at
    // once by the call, such as an unknown procedure, is caught too.
    var e = Enumerable.Repeat(goal, 1).SelectMany(g => ((IEngine)this).Call(g, executionContext));
    // After an exception the enumerator is never advanced again, so the goal's remaining solutions
    // are dropped.
    using var enumerator = e.GetEnumerator();
    while (true)
    {
        var moveResult = false;
        Solution ballSolution = null;
        try
        {
            moveResult = enumerator.MoveNext();
        }
        catch (PrologException ex)
        {
            var ball = ex.Ball;
            // A null result means the ball does not unify with the catcher, in which case the
            // original exception is rethrown unchanged to outer handlers.
            ballSolution = executionContext.Unify(ball, catcher);
            if (ballSolution == null) // no unification of catcher with the ball?
                throw;
        }

        if (ballSolution != null)
        {
            var recoveryEnumerator = ((IEngine)this).Call(recovery, executionContext);

            foreach (var recoveryResult in recoveryEnumerator)
                yield return ballSolution + recoveryResult;

            // Bindings from the catcher unification are undone once recovery is exhausted, and the
            // loop ends because the failed goal cannot be resumed.
            ballSolution.UnbindAll();
            break;
        }
        else if (!moveResult)
        {
            break;
        }

        var solution = enumerator.Current;
        // Solutions of the goal pass through unchanged while no exception occurs.
        yield return solution;
    }
}

[ItemCanBeNull, NotNull]
private IEnumerable<Solution> ExecuteConjunction([NotNull] Term first, [NotNull] Term second,
    [NotNull] IExecutionContext executionContext)
{
    // Both conjuncts are called transparent to cut, so a cut inside either one yields a null
    // marker in this sequence.
    var f = CallTransparentToCut(first, executionContext);
    foreach (var firstResult in f)
    {
        if (firstResult == null)
        {
            // A cut marker from the first conjunct is forwarded and the second conjunct is not run
            // for it.
            yield return null;
            continue;
        }

        // The second conjunct is called again for every solution of the first; if the first yields
        // 2 solutions and the second 3 for each, six combined solutions result.
        var s = CallTransparentToCut(second, executionContext);
        foreach (var secondResult in s)
        {
            if (secondResult == null)
                yield return null;
            else
                yield return firstResult + secondResult;
        }
    }
}

[NotNull]
private IEnumerable<Solution> ExecuteDisjunction([NotNull] Term first, [NotNull] Term second,
    [NotNull] IExecutionContext executionContext)
{
    // All solutions of the left branch come before any of the right branch, which is only called
    // once the left is exhausted.
    var firstSolutions = CallTransparentToCut(first, executionContext);
    foreach (var solution in firstSolutions)
        yield return solution;
    var secondSolutions = CallTransparentToCut(second, executionContext);
    foreach (var solution in secondSolutions)
        yield return solution;
}

[NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> ExecuteIfThen([NotNull] Term @if, [NotNull] Term then,
    [NotNull] IExecutionContext executionContext)
{
    // The condition is evaluated right away, when this method is called, and at most one of its
    // solutions is kept.
    var ifSolution = ((IEngine)this).Succeeds(@if, executionContext);
    // The condition's bindings are merged into every solution of the then-branch; a failed
    // condition gives no solutions.
    if (ifSolution != null)
        return CallTransparentToCut(then, executionContext).Merge(ifSolution);
    else
        return Array.Empty<Solution>();
}

[NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> ExecuteIfThenElse([NotNull] Term @if, [NotNull] Term then, [NotNull] Term @else,
    [NotNull] IExecutionContext executionContext)
{
    var ifSolution = ((IEngine)this).Succeeds(@if, executionContext);
    if (ifSolution != null)
        return CallTransparentToCut(then, executionContext).Merge(ifSolution);
    else
        return CallTransparentToCut(@else, executionContext);
}

[NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> Execute_Call_1([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    return ExecuteCall(goal.GetArgument(0), executionContext);
}

[NotNull]
private IEnumerable<Solution> Execute_Catch_3([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    return ExecuteCatch(goal.GetArgument(0), goal.GetArgument(1), goal.GetArgument(2), executionContext);
}

[ItemCanBeNull, NotNull]
private IEnumerable<Solution> Execute_Comma_2([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    return ExecuteConjunction(goal.GetArgument(0), goal.GetArgument(1), executionContext);
}

[NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> Execute_RightArrow_2([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    return ExecuteIfThen(goal.GetArgument(0), goal.GetArgument(1), executionContext);
}

[NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> Execute_Semicolon_2([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    var first = goal.GetArgument(0);
    var second = goal.GetArgument(1);
    // A left argument of the form (C -> T) makes (C -> T ; E) an if-then-else; any other left
    // argument gives a plain disjunction.
    if (first.IsCompound && (first.Functor == ControlConstructFunctors.RightArrow_2)) // if-then-else?
        return ExecuteIfThenElse(first.GetArgument(0), first.GetArgument(1), second, executionContext);
    else
        return ExecuteDisjunction(first, second, executionContext);
}
#endregion
#region Constructors and Destructors

/// <summary>
/// Every shorter constructor chains down to the four-argument one, filling in the static defaults.
/// </summary>
public Engine() : this(DefaultProgram, DefaultDebugger, DefaultSyntaxProvider)
{
}

public Engine([NotNull] IDebugger debugger) : this(DefaultProgram,
    Always.PassThroughNonNull(debugger, nameof(debugger)), DefaultSyntaxProvider)
{
}

public Engine([NotNull] IProgram program) : this(Always.PassThroughNonNull(program, nameof(program)),
    DefaultDebugger, DefaultSyntaxProvider)
{
}

public Engine([NotNull] IProgram program, [NotNull] IDebugger debugger) : this(
    Always.PassThroughNonNull(program, nameof(program)), Always.PassThroughNonNull(debugger, nameof(debugger)),
    DefaultSyntaxProvider)
{
}

public Engine([NotNull] IProgram program, [NotNull] IDebugger debugger, [NotNull] ISyntaxProvider syntaxProvider) :
    this(
        Always.PassThroughNonNull(program, nameof(program)), Always.PassThroughNonNull(debugger, nameof(debugger)),
        Always.PassThroughNonNull(syntaxProvider, nameof(syntaxProvider)), DefaultServiceContainer)
{
}

public Engine([NotNull] IProgram program, [NotNull] IDebugger debugger, [NotNull] ISyntaxProvider syntaxProvider,
    [NotNull] IServiceProvider serviceProvider)
{
    Always.RequiresNotNull(program, nameof(program));
    Always.RequiresNotNull(debugger, nameof(debugger));
    Always.RequiresNotNull(syntaxProvider, nameof(syntaxProvider));
    Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

    Debugger = debugger;
    Program = program;
    ServiceProvider = serviceProvider;
    SyntaxProvider = syntaxProvider;

    // ControlConstructs must be created before the complete database, which is built from it, the
    // built-in predicates and the program's modules.
    Environment = CreateStandardEnvironment();
    ControlConstructs = CreateControlConstructs();
    CompleteDatabase = new CompleteDatabase(ControlConstructs, DefaultBuiltInPredicates, Program.ModuleDictionary);
}

#endregion
#region Public Properties

/// <summary>
/// Each engine gets its own evaluator instance.
/// </summary>
public IEvaluator Evaluator { get; } = new Evaluator();

/// <summary>
/// Post-incremented per new context, so the first context gets number 0 and later ones count up by
/// one.
/// </summary>
private long _currentInvocationNumber;

#endregion
#region Implementation of IEngine

/// <summary>
///     Gets the complete database of this engine.
/// </summary>
/// <remarks>
///     All internal execution (lookups) of this engine is done through this database.
/// </remarks>
[NotNull]
public ICompleteDatabase CompleteDatabase { get; }

/// <summary>
///     Gets the program debugger.
/// </summary>
[NotNull]
public IDebugger Debugger { get; }

/// <summary>
///     Gets the program.
/// </summary>
public IProgram Program { get; }

/// <summary>
///     Gets the environment.
/// </summary>
public IEnvironment Environment { get; }

public IServiceProvider ServiceProvider { get; }

public ISyntaxProvider SyntaxProvider { get; }

/// <summary>
///     Gets the default set of built-in predicates.
/// </summary>
[NotNull]
public static IProcedureProvider DefaultBuiltInPredicates => BuiltInPredicates.Default;

/// <summary>
///     Gets the default program.
/// </summary>
[NotNull]
public static IProgram DefaultProgram => BriviNex.DotProlog.Code.Program.Empty;

/// <summary>
///     Gets the default program debugger.
/// </summary>
[NotNull]
public static IDebugger DefaultDebugger => NullDebugger.Default;

/// <summary>
///     Gets the default service container.
/// </summary>
[NotNull]
public static IServiceContainer DefaultServiceContainer
{
    get
    {
        var serviceContainer = new ServiceContainer();
        serviceContainer.AddService(typeof(IGetTypeService), SystemGetTypeService.Instance);
        serviceContainer.AddService(typeof(IGetTypesService), SystemGetTypesService.Instance);
        return serviceContainer;
    }
}

/// <summary>
///     Gets the default syntax provider.
/// </summary>
[NotNull]
public static ISyntaxProvider DefaultSyntaxProvider => BriviNex.DotProlog.Syntax.SyntaxProvider.Standard;

/// <summary>
///     Calls the specified term transparent to cut.
/// </summary>
[Throws(typeof(ObjectDisposedException))]
[Throws(typeof(PrologException))]
public IEnumerable<Solution> CallTransparentToCut(Term term, IExecutionContext executionContext)
{
    Always.RequiresNotNull(term, nameof(term));
    Always.RequiresNotNull(executionContext, nameof(executionContext));
    // A context made by another engine is rejected, because goals are looked up in this engine's
    // database.
    Always.Requires(executionContext.Engine == this, "Prolog execution context does not belong to this engine.");

    // The actual work is deferred to InternalCallTransparentToCut through DisposeGuardNotNull,
    // which is declared to throw ObjectDisposedException.
    return DisposeGuardNotNull(() => InternalCallTransparentToCut(term, executionContext));
} // CallTransparentToCut

[Throws(typeof(ObjectDisposedException))]
public IExecutionContext CreateExecutionContext(IServiceProvider serviceProvider, Term goal)
{
    Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
    Always.RequiresNotNull(goal, nameof(goal));

    // Top-level contexts draw from the same counter that ExecuteGoal uses for nested ones.
    return DisposeGuardNotNull(() => new ExecutionContext(this, serviceProvider, _currentInvocationNumber++, goal));
}

#endregion

#region Internal methods

/// <summary>
///     Gets a value indicating the collection of control constructs.
/// </summary>
[NotNull]
protected IProcedureProvider ControlConstructs { get; }

/// <summary>
/// The index lists name the arguments that are themselves goals, which ConvertToGoal rewrites
/// recursively; constructs without a list, such as call/1 and catch/3, have their arguments left as
/// they are.
/// </summary>
[NotNull]
protected virtual IProcedureProvider CreateControlConstructs() =>
    new IntrinsicProcedureProvider
    {
        { ControlConstructFunctors.Call_1, new ControlConstruct(Execute_Call_1) },
        { ControlConstructFunctors.Catch_3, new ControlConstruct(Execute_Catch_3) },
        {
            ControlConstructFunctors.Comma_2,
            new ControlConstruct(Execute_Comma_2, new List<int> { 0, 1 })
        },
        { ControlConstructFunctors.Cut_0, new ControlConstruct(Execute_Cut_0) },
        { ControlConstructFunctors.Fail_0, new ControlConstruct(Execute_Fail_0) },
        {
            ControlConstructFunctors.RightArrow_2,
            new ControlConstruct(Execute_RightArrow_2, new List<int> { 0, 1 })
        },
        {
            ControlConstructFunctors.Semicolon_2,
            new ControlConstruct(Execute_Semicolon_2, new List<int> { 0, 1 })
        },
        { ControlConstructFunctors.Throw_1, new ControlConstruct(Execute_Throw_1) },
        { ControlConstructFunctors.True_0, new ControlConstruct(Execute_True_0) }
    };

[NotNull]
protected virtual IEnvironment CreateStandardEnvironment()
{
    return new Environment(BriviNex.DotProlog.Execution.Environment.DefaultFlags);
}

/// <param name="goal">
///     Valid only when returning <c>true</c>; contains a goal for normal execution.
/// </param>
protected bool ConvertToGoal([NotNull] Term term, [CanBeNull] out Term goal)
{
    Always.RequiresNotNull(term, nameof(term));
    // Cleared up front so every false return leaves goal null.
    goal = null;

    if (term.IsVariable)
    {
        // Convert to a call/ 1 goal
        goal = new Compound(ControlConstructAtoms.Call, new List<Term> { term });
        return true;
    }

    if (term.IsAtom || term.IsCompound)
    {
        var signature = term.Functor;
        var controlConstruct = (IControlConstruct)ControlConstructs.FindProcedure(signature);
        if (controlConstruct != null)
        {
            var goalArgumentIndexes = controlConstruct.GoalArgumentIndexes;
            if (goalArgumentIndexes.Count == 0)
            {
                goal = term;
                return true;
            }

            var arguments = term.Arguments;

            // Conversion writes into a copy of the arguments, leaving the input term unchanged.
            var newArguments = arguments.ToArray();
            foreach (var goalArgumentIndex in goalArgumentIndexes)
            {
                var argument = arguments[goalArgumentIndex];
                // Recursion handles nested control constructs; for example (X, foo) becomes
                // ','(call(X), foo), while a non-callable argument such as the 1 in (foo, 1) makes
                // the whole conversion fail.
                var convertedSuccessfully = ConvertToGoal(argument, out newArguments[goalArgumentIndex]);
                if (!convertedSuccessfully)
                    return false;
            }

            // The goal is rebuilt with the construct's name and the converted arguments, so its
            // functor stays the same.
            goal = new NTerm((string)signature.Atom, newArguments);
            return true;
        }

        // A callable term that is not a control construct is used as is; the database lookup
        // decides whether it exists.
        goal = term;
        return true;
    }

    // Any term that is neither a variable, atom nor compound, for instance a number, cannot become
    // a goal.
    return false;
}

protected override void FreeManagedObjects()
{
    // The environment is the only object released here.
    Environment.Dispose();
} // FreeManagedObjects

[Throws(typeof(PrologException))]
protected virtual void ProcedureNotFound([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    Always.RequiresNotNull(goal, nameof(goal));
    Always.RequiresNotNull(executionContext, nameof(executionContext));

    var functor = goal.Functor;
    // The predicate indicator has the form Name/Arity, for example foo/2 for a goal foo(A, B).
    var predicateIndicator = new NTerm("/") { functor.Atom, (long)functor.Arity };
    // The switch is on the constant UnknownFlag.Error, so the existence error branch is the one
    // that runs.
    switch (UnknownFlag.Error)
    {
    case UnknownFlag.Error:
        executionContext.ExistenceError(ObjectTypes.Procedure, predicateIndicator);
        break;

    case UnknownFlag.Warning:
    case UnknownFlag.Fail:
        break;
    }
}

[NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> ExecuteGoal([NotNull] Term goal, [NotNull] IExecutionContext executionContext)
{
    // The lookup covers the control constructs, the built-in predicates and the program's modules.
    if (!CompleteDatabase.SearchProcedure(goal, out var name, out var procedure))
    {
        ProcedureNotFound(goal, executionContext); // error
        // Reached only if ProcedureNotFound returns instead of throwing, so the goal simply fails.
        return Array.Empty<Solution>();
    }

    // Each executed goal gets a child context with the next invocation number, wrapped so the
    // debugger observes the procedure's execution.
    IExecutionContext innerExecutionContext = new DebuggerExecutionContext(
        new ExecutionContext(executionContext, _currentInvocationNumber++, goal), Debugger);
    return innerExecutionContext.ExecuteProcedure(procedure);
}

[NotNull, Throws(typeof(PrologException))]
private IEnumerable<Solution> InternalCallTransparentToCut([NotNull] Term term,
    [NotNull] IExecutionContext executionContext)
{
    // The variable check must come first, since an unbound term should raise an instantiation
    // error, not a type error.
    if (term.IsVariable)
    {
        executionContext.InstantiationError();
        return Array.Empty<Solution>();
    }

    if (!term.IsCallable)
    {
        executionContext.TypeError(ValidTypes.Callable, term);
        return Array.Empty<Solution>();
    }

    var converted = ConvertToGoal(term, out var goal);
    if (!converted)
    {
        // When one of its goal arguments cannot be converted, the type error names the whole term,
        // not the offending argument.
        executionContext.TypeError(ValidTypes.Callable, term);
        return Array.Empty<Solution>();
    }

    return ExecuteGoal(goal, executionContext);
}

#endregion Private and Internal methods
} // class Engine
} // namespace BriviNex.DotProlog.Execution
