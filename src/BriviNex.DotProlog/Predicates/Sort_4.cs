/*
 * Sorts a list either by whole elements or by one argument of each compound element, in ascending
 * or descending order. It can drop elements whose keys are equal, then unifies the result with the
 * fourth argument. Checks run in a fixed order: key integer, order atom, list, then argument
 * existence. Each check returns null when it fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates
{
  internal class Sort_4 : SemiDeterministicPredicate
  {
    protected override Solution Perform(Term keyTerm, Term orderTerm, Term listTerm, Term sortedTerm,
        IExecutionContext executionContext)
    {
      long keyValue;
      if (!executionContext.GetIntegerValue(keyTerm, out keyValue))
        return null;
      // A key of 0 means sort by the whole element, and a key of k above 0 selects argument k,
      // counting from 1.
      if (keyValue < 0)
        return executionContext.DomainError(Atom.Add("not_less_than_zero"), keyTerm);

      string order;
      if (!executionContext.GetAtomName(orderTerm, out order))
        return null;

      bool descendingOrder;
      bool distinctList;
      // The order atom sets the direction and whether equal keys collapse: @< and @> keep one
      // element per key, while @=< and @>= keep all of them.
      switch (order)
      {
        case "@<":
          descendingOrder = false;
          distinctList = true;
          break;

        case "@=<":
          descendingOrder = false;
          distinctList = false;
          break;

        case "@>":
          descendingOrder = true;
          distinctList = true;
          break;

        case "@>=":
          descendingOrder = true;
          distinctList = false;
          break;

        default:
          executionContext.DomainError(Atom.Add("order"), orderTerm);
          return null;
      }

      List<Term> list;
      if (!executionContext.GetList(listTerm, out list))
        return null;

      // Check the "argument exists" rule
      if (keyValue != 0)
      {
        foreach (var element in list)
        {
          Compound compound;
          if (!executionContext.GetCompound(element, out compound))
            return null;
          // Every element must be a compound with at least keyValue arguments, and the index must
          // fit in an int for the later cast. For example, key 3 on f(a,b) fails here because 2 >=
          // 2.
          if (keyValue - 1 > int.MaxValue || keyValue - 1 >= compound.Arity)
            return executionContext.ExistenceError(ObjectTypes.Argument, keyTerm, element);
        }
      }

      // Produce the right key
      Func<Term, Term> keyFn = element =>
      {
        if (keyValue != 0)
          return element.GetCompound().GetArgument((int)(keyValue - 1));
        else
          return element;
      };

      IOrderedEnumerable<Term> orderedList = descendingOrder ?
          list.OrderByDescending(x => keyFn(x)) : // Perform descending order of values
          list.OrderBy(x => keyFn(x)); // Perform ascending order of values

      IEnumerable<Term> resultList;
      if (distinctList)
      {
        // Remove elements that match in value (not in term order def).
        FunctionDefinedEqualityComparer<Term> eqComparer = new FunctionDefinedEqualityComparer<Term>
            ((x, y) => keyFn(x).Equals(keyFn(y)),
            (term => keyFn(term).GetHashCode()));
        // Distinct yields the first element seen for each key in the already ordered sequence,
        // comparing keys through Equals and GetHashCode.
        resultList = orderedList.Distinct(eqComparer);
      }
      else
        resultList = orderedList;

      var sorted = new NList(resultList);
      return executionContext.Unify(sortedTerm, sorted);
    } // Perform
  } // Sort_4
} // BriviNex.DotProlog.Predicates
