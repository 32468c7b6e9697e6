using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.DotProlog.Terms;
using System.Collections.Generic;
using System.Globalization;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// A class with static members that can be used to write front ends for a Prolog engine.
    /// </summary>
    public static class FrontEnd
    {
        #region Public Methods

        /// <summary>
        /// Prints query results to the managed tracer.
        /// </summary>
        /// <param name="results">Results to print.</param>
        /// <param name="variableNameDictionary">Variable name dictionary</param>
        public static void PrintResults([NotNull] IEnumerable<Solution> results,
            [NotNull, ElementsNotNull] IDictionary<string, Variable> variableNameDictionary)
        {
            // Contract
            Always.RequiresNotNull(results, nameof(results));
            // The value -1 means no limit on the number of solutions printed.
            Always.RequiresAllNotNull(variableNameDictionary, nameof(variableNameDictionary));
			
            // Forward
            PrintResults(results, variableNameDictionary, -1L);
        }

        /// <summary>
        /// Prints query results to the managed tracer.
        /// </summary>
        /// <param name="results">Results to print.</param>
        /// <param name="variableNameDictionary">Variable name dictionary.</param>
        /// <param name="maxCount">Maximum number of <paramref name="results"/> to print. Negative
        /// number means no limit.</param>
        public static void PrintResults([NotNull] IEnumerable<Solution> results,
            [NotNull, ElementsNotNull] IDictionary<string, Variable> variableNameDictionary, long maxCount)
        {
            // Contract
            Always.RequiresNotNull(results, nameof(results));
            Always.RequiresAllNotNull(variableNameDictionary, nameof(variableNameDictionary));

            // Check
            if (maxCount == 0)
            {
                // With zero, the results are never enumerated, so a lazily evaluated query is not
                // run at all.
                return;
            }

            // Main
            long nCount = 0;
            foreach (var result in results)
            {
                foreach (var kvp in variableNameDictionary)
                {
                    // Writes one "name = value" line per dictionary entry, in the dictionary's
                    // enumeration order, using invariant culture.
                    ManagedTracer.Instance.SafeWriteLine(
                        string.Format(CultureInfo.InvariantCulture, "{0} = {1}", kvp.Key, kvp.Value));
                }
                
                // A blank line separates one solution from the next.
                ManagedTracer.Instance.SafeWriteLine("");

                nCount++;
                // Checked after printing, so a maxCount of 3 prints three solutions and stops
                // without requesting a fourth. A negative maxCount never breaks.
                if ((maxCount >= 0) && (nCount >= maxCount))
                {
                    break;
                }
            }
        }
        
        #endregion
    }
}
