using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution;

public class DatabasePredicate : Predicate
{
    public const bool DefaultIsDynamic = false;
    public const bool DefaultIsPublic = false;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ProcedureProperties _procedureProperties;

    public DatabasePredicate([NotNull] IEnumerable<Clause> clauses)
        : this(Always.PassThroughNonNull(clauses, nameof(clauses)), DefaultIsDynamic, DefaultIsPublic) { }

    public DatabasePredicate([NotNull] IEnumerable<Clause> clauses, bool isDynamic, bool isPublic)
    {
        Always.RequiresNotNull(clauses);

        Clauses = clauses;

        // Dynamic and Static are always opposites, as are Public and Private; the defaults give a
        // static, private predicate.
        this._procedureProperties = new ProcedureProperties()
        {
            Dynamic = isDynamic,
            Private = !isPublic,
            Public = isPublic,
            Static = !isDynamic,
        };
    }

    [NotNull]
    public IEnumerable<Clause> Clauses { get; }

    public override IProcedureProperties ProcedureProperties => this._procedureProperties;

    [Throws(typeof(PrologException))]
    public override IEnumerable<Solution> Execute(Term goal, IExecutionContext executionContext)
    {
        Always.RequiresNotNull(goal);
        Always.RequiresNotNull(executionContext);

        var engine = executionContext.Engine;
        long index = 0;
        foreach (var clause in this.Clauses)
        {
            var index2 = index;
            index++;

            var head = clause.Head;
            var unify = executionContext.Unify(goal, head);

            // If the "head" unification is successful...
            if (unify != null)
            {
                var body = clause.Body;

                // Since we have already unified the head, call the "transparent to cut" version of goal execution.
                var substitutions = engine.CallTransparentToCut(body, executionContext);

                // Set so that the head bindings are still undone before the cut stops the clause
                // loop.
                bool breakOut = false;
                foreach (var substitution in substitutions)
                {
                    // If we are dealing with a cut, break out of the foreach loop.
                    if (substitution == null)
                    {
                        breakOut = true;
                        break;
                    }

                    // The solution holds both the head bindings and the body's.
                    yield return unify + substitution;
                }

                // Undo whatever was done by the head unification
                executionContext.Backtrack(unify);

                // A cut was encountered - do not try any of the remaining clauses
                if (breakOut)
                {
                    break;
                }
            }
        }
    }
}
