using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    // clr_object(Term): succeeds when Term is a CLR object (the null reference included).
    internal class ClrObject_1 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term term, IExecutionContext executionContext)
        {
            return TrueOrFalse(term.IsClrObject);
        }
    }
}
