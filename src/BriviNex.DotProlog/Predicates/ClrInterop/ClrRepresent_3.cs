using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    // clr_represent(Object, Associations, Representation): Object is the CLR object the
    // representation term describes (see ClrRepresentationFunctors); the object is created and
    // initialized from the representation.
    internal class ClrRepresent_3 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term objectTerm, Term associationsTerm, Term representationTerm,
            IExecutionContext executionContext)
        {
            Solution solution = ClrInteropUtilities.RepresentationToClrObject(representationTerm, associationsTerm,
                executionContext, out object value);
            if (solution == null)
                return null;

            return solution + executionContext.Unify(objectTerm, new ClrObject(value));
        }
    }
}
