using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.AtomicTermProcessing
{
    // atom_codes/2, according to ISO 13211-1:1995, 8.16.5
    // atom_codes(Atom, List): List is the list of character codes of the name of Atom.
    internal class AtomCodes_2 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term atom, Term list, IExecutionContext executionContext)
        {
            if (!atom.IsVariable)
            {
                if (!executionContext.GetAtomName(atom, out string atomName))
                    return null;
                return executionContext.Unify(list, new NCodes(atomName));
            }

            string name = executionContext.AggregateList(list, "", (s, term) =>
            {
                if (!executionContext.GetIntegerValue(term, out long code))
                    return null;
                // A code must denote a character.
                if (code < char.MinValue || code > char.MaxValue)
                {
                    executionContext.RepresentationError(RepresentationFlags.CharacterCode);
                    return null;
                }
                return s + (char)code;
            });
            if (name == null)
                return null;
            return executionContext.Unify(atom, Atom.Add(name));
        }
    }
}
