using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

// ReSharper disable once CheckNamespace
namespace BriviNex.DotProlog.Predicates.LogicAndControl
{
    /// <preliminary/>
    /// <see href="https://eu.swi-prolog.org/man/preddesc.html?name=false"/>
    [ExportSwiPrologPredicateDescription("false", 0)]
    //
    [UsedImplicitly]
    internal class False_0 : BuiltInPredicate
    {
        /// <remarks>
        /// This method may return solutions lazily.
        /// </remarks>
        protected override IEnumerable<Solution> Invoke(IExecutionContext executionContext)
        {
            // Always yields no solutions, so the goal fails without binding anything.
            return Failure();
        }
    }
}
