using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.DotProlog.Predicates.LogicAndControl
{
    /// <preliminary/>
    /// <see href="https://eu.swi-prolog.org/man/preddesc.html?name=once"/>
    [ExportSwiPrologPredicateDescription(true, "once", 1)]
    //
    [UsedImplicitly]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class Once_1 : SemiDeterministicPredicate
    {
        /// <remarks>
        /// Predicate counterpart: <see cref="Ctx.Once_1(IExecutionContext, Term)"/>.
        /// </remarks>
        [Throws(typeof(PrologException))]
        protected override Solution Perform(Term arg1, IExecutionContext executionContext)
        {
            // Both arguments are checked before the engine is asked to run the goal.
            Always.RequiresNotNull(arg1, "arg1");
            Always.RequiresNotNull(executionContext, "executionContext");

            // This is simple, but solutions will only be enumerated as necessary
            return executionContext.Engine.Call(arg1, executionContext).FirstOrDefault();
        }
    }
}
