using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

// ReSharper disable CheckNamespace
namespace BriviNex.DotProlog.Predicates.LogicAndControl
{
    /// <preliminary/>
    /// <see href="https://eu.swi-prolog.org/man/preddesc.html?name=not"/>
    [ExportSwiPrologPredicateDescription(true, "\\+", 1)]
    //
    [UsedImplicitly]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once InconsistentNaming
    internal class _NotProvable_1 : SemiDeterministicPredicate
    {
        /// <remarks>
        /// Predicate counterpart: <see cref="Ctx._NotProvable_1(IExecutionContext, Term)"/>.
        /// </remarks>
        [Throws(typeof(PrologException))]
        // ReSharper disable once UnusedParameter.Local
        protected override Solution Perform(Term arg1, IExecutionContext executionContext)
        {
            // This is simple, but solutions will only be enumerated as necessary
            return executionContext.Engine.Call(arg1, executionContext).Any() ? null : Solution.Empty;
        }
    }
}
