using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code.Extensions
{
    /// <summary>
    /// Extension methods for the IEnumerable interface.
    /// </summary>

    public static class IEnumerableExtension2
    {

        /// <summary>
        /// Gets the term that serves as a goal in the body of some Prolog rule.
        /// </summary>
        /// <param name="goalSequence">The sequence of goals.</param>
        /// <returns>
        /// A Prolog term.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        public static Term ToPrologGoal([NotNull] this IEnumerable<Term> goalSequence)
        {
            Always.RequiresNotNull(goalSequence, nameof(goalSequence));

            Term[] goalArray = goalSequence.ToArray();
            // Convert to an array first so the sequence is read once and indexing is cheap in the
            // recursion.
            return ToPrologGoal(goalArray, goalArray.Length);
        }

        [NotNull]
        private static Term ToPrologGoal([NotNull] [ItemNotNull] IList<Term> goalList, int length)
        {
            // Goals nest to the left. For [a, b, c] the result is ','(','(a, b), c). An empty
            // sequence gives true.
            switch (length)
            {
                case 0:
                    return CodeAtoms.True;
                case 1:
                    return goalList[0];
                default:
                    // Recursion depth grows with the goal count, so very long sequences can use
                    // deep stack.
                    return new Compound(CodeAtoms.Comma, new List<Term>(2){ToPrologGoal(goalList, length - 1), goalList[length - 1]});
            }
        }
    }
}
