using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code.Extensions
{
    /// <summary>
    /// IEnumerable extension.
    /// </summary>
    public static class IEnumerableExtension
    {
        /// <summary>
        /// Converts the sequence of goals to a goal, connecting the goals
        /// with the comma operator.
        /// </summary>
        [NotNull]
        public static Term ToPrologGoal([NotNull] this IEnumerable<Term> goalSequence)
        {
            Always.RequiresNotNull(goalSequence, nameof(goalSequence));

            // Copying to an array enumerates the sequence only once and gives indexed access for
            // the recursion.
            var goalArray = goalSequence.ToArray();
            return ToPrologGoal(goalArray, goalArray.Length);
        }

        /// <summary>
        /// Converts the sequence of goals to a goal, connecting the goals
        /// with the comma operator.
        /// </summary>
        [NotNull]
        private static Term ToPrologGoal([ItemNotNull] [NotNull] IList<Term> goalList, int length)
        {
            switch (length)
            {
                case 0:
                    // An empty conjunction becomes true, so it always succeeds.
                    return CodeAtoms.True;
                case 1:
                    return goalList[0];
                default:
                    // Recursing on the prefix nests to the left, so [a, b, c] becomes ','(','(a,
                    // b), c). Recursion depth grows with the number of goals.
                    return new Compound(CodeAtoms.Comma, ToPrologGoal(goalList, length - 1), goalList[length - 1]);
            }
        }
    }
}
