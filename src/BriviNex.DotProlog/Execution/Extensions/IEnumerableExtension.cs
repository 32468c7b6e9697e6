using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;
using Diagnostics = BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Execution.Extensions
{
    /// <summary>
    /// Contains extension methods for the <see cref = "IEnumerable{T}" /> of <see cref = "Solution" /> interface.
    /// </summary>
    public static class IEnumerableExtension
    {
        /// <summary>
        /// Merges this collection of <see cref = "Solution" />s with the given <paramref name = "solution" />.
        /// </summary>
        /// <param name = "results">
        /// Collection to operate on.
        /// </param>
        /// <param name = "solution">
        /// <see cref = "Solution" /> to merge each item of the collection with.
        /// </param>
        /// <returns>
        /// Collection with merged <see cref = "Solution" />s, or <see langword = "null" />
        /// in non-deterministic mode in case of backtracking.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "results" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "solution" /> is <see langword = "null" />,
        /// or any of the items is <see langword ="null"/>.
        /// </exception>
        [NotNull]
        public static IEnumerable<Solution> Merge([NotNull, ItemCanBeNull] this IEnumerable<Solution> results, [NotNull, ItemNotNull] Solution solution)
        {
            Diagnostics.Always.RequiresNotNull(results, nameof(results));
            // RequiresAllNotNull also checks the items of solution, which is itself a collection.
            Diagnostics.Always.RequiresAllNotNull(solution, nameof(solution));

            foreach (var result in results)
            {
                // A null result is passed on once and ends the merge, so nothing after it is read
                // from results. Because this is an iterator, the checks above run only on the
                // first MoveNext.
                if (result == null)
                {
                    yield return null;
                    break;
                }

                // Each result is combined with Solution's + operator, with solution on the left.
                yield return solution + result;
            }
        }
    }
}
