/*
 * Implements =.. between a term and a list. A compound becomes its functor atom followed by its
 * arguments, and a variable is built from the list. Every other term yields a one-element list.
 */
using System.Collections.Generic;
using System.Linq;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates.TermCreationAndDecomposition
{
  internal class _Univ_2 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term, Term listTerm, IExecutionContext executionContext)
    {
      if (!term.IsConstant)
      {
        Compound compound;
        if (term.TryGetCompound(out compound))
        {
          // For example, f(a,b) gives [f,a,b].
          return executionContext.Unify(listTerm, new NList(new Term[] { compound.Atom }.Concat(compound.Arguments)));
        }
        else if (term.IsVariable)
        {
          // The List must be a list
          List<Term> elements;
          if (!executionContext.GetList(listTerm, out elements))
            return null;
          // An empty list has no functor to build from, so it is a domain error.
          if (elements.Count == 0)
            return executionContext.DomainError(Atom.Add("non_empty_list"), listTerm);

          var nameTerm = elements[0];
          // A single constant such as [foo] or [3] is unified directly, so no zero-argument
          // compound is built.
          if (elements.Count == 1 && nameTerm.IsConstant)
          {
            // Unification test
            return executionContext.Unify(term, nameTerm);
          }
          else
          {
            string name;
            if (!executionContext.GetAtomName(nameTerm, out name))
              return null;
            // Otherwise the head must be an atom, and the rest become the arguments, so [f,x,y]
            // builds f(x,y).
            var constructedCompound = new Compound((Atom)name, elements.Skip(1).ToList());
            return executionContext.Unify(term, constructedCompound);
          }
        }
      }

      return executionContext.Unify(listTerm, new NList() { term });
    } // Perform
  } // _Univ_2
} // BriviNex.DotProlog.Predicates.TermCreationAndDecomposition
