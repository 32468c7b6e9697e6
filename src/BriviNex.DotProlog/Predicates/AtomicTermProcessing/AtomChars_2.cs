using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.AtomicTermProcessing
{
    // atom_chars/2, according to ISO 13211-1:1995, 8.16.4
    // atom_chars(Atom, List): List is the list of one-character atoms of the name of Atom.
    internal class AtomChars_2 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term atom, Term list, IExecutionContext executionContext)
        {
            // A bound atom decides; otherwise the atom is built from the list, which must then be a
            // complete list of characters.
            if (!atom.IsVariable)
            {
                if (!executionContext.GetAtomName(atom, out string atomName))
                    return null;
                return executionContext.Unify(list, new NChars(atomName));
            }

            string name = executionContext.AtomFromChars(list);
            if (name == null)
                return null;
            return executionContext.Unify(atom, Atom.Add(name));
        }
    }
}
