/*
 * Turns a built-in predicate of arity zero, one or two into a single-answer goal. Each sealed
 * Invoke overload runs the matching Perform and yields its solution once. When the caller asks for
 * another answer, it backtracks those bindings and ends the sequence, so there is never a second
 * solution. Subclasses override only the Perform for their own arity; any other Perform throws
 * InvalidOperationException if it is called.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DeterministicPredicate : BuiltInPredicate
{
    protected sealed override IEnumerable<Solution> Invoke(IExecutionContext executionContext)
    {
        Always.RequiresNotNull(executionContext);

        // The zero-arity Perform returns no bindings, so an empty solution stands for plain
        // success.
        var result = Solution.Empty;
        // Perform runs lazily, only on the caller's first MoveNext; an exception it throws
        // surfaces there and no solution is yielded.
        this.Perform(executionContext);
        yield return result;
        // Runs only if the enumerator is advanced again; disposing it early skips this undo.
        executionContext.Backtrack(result);
    }

    protected sealed override IEnumerable<Solution> Invoke(Term arg1, IExecutionContext executionContext)
    {
        Always.RequiresNotNull(arg1);
        Always.RequiresNotNull(executionContext);

        var result = this.Perform(arg1, executionContext);
        yield return result;
        executionContext.Backtrack(result);
    }

    protected sealed override IEnumerable<Solution> Invoke(Term arg1, Term arg2, IExecutionContext executionContext)
    {
        Always.RequiresNotNull(arg1);
        Always.RequiresNotNull(arg2);
        Always.RequiresNotNull(executionContext);

        var result = this.Perform(arg1, arg2, executionContext);
        yield return result;
        executionContext.Backtrack(result);
    }

    protected virtual void Perform([NotNull] IExecutionContext executionContext)
    {
        Always.RequiresNotNull(executionContext);

        // Reached when a zero-argument goal hits a subclass that does not override this overload.
        throw new InvalidOperationException().SetErrorId("BriviNex.{3EFBD427}");
    }

    [NotNull]
    [ItemNotNull]
    protected virtual Solution Perform([NotNull] Term arg1, [NotNull] IExecutionContext executionContext)
    {
        Always.RequiresNotNull(arg1);
        Always.RequiresNotNull(executionContext);

        throw new InvalidOperationException().SetErrorId("BriviNex.{B17FB2E3}");
    }

    [NotNull]
    [ItemNotNull]
    protected virtual Solution Perform([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] IExecutionContext executionContext)
    {
        Always.RequiresNotNull(arg1);
        Always.RequiresNotNull(arg2);
        Always.RequiresNotNull(executionContext);

        throw new InvalidOperationException().SetErrorId("BriviNex.{92733891}");
    }
}
