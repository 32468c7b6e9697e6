using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Algorithms.Internal;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Provides methods for selecting the optimum candidate.
    /// </summary>
    [ComVisible(false)]
    public static class OptimumSelector
    {
        /// <summary>
        /// Selects the preferred candidate that is eligible and makes all candidates valid.
        /// </summary>
        /// <typeparam name="T">The type of objects that candidates are consist of.</typeparam>
        /// <param name="candidates">An array of all candidates that should be considered.</param>
        /// <param name="validity">Determines whether a candidate would be valid if used.</param>
        /// <param name="eligibility">Determines whether a validity-making candidate is eligible for check of comparison.</param>
        /// <param name="preference">Determines a better of two candidates.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#"), SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "5#"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public static int FindWinner<T>(
            [NotNull] T[] candidates,
            [NotNull] CandidateCheck<T> validity,
            [NotNull] CandidateCheck<T> eligibility,
            [NotNull] CandidatePreference<T> preference)
        {
            // All four arguments are required. The returned value is an index into candidates.
            ContractUtils.RequiresNotNull(candidates, "candidates");
            ContractUtils.RequiresNotNull(validity, "validity");
            ContractUtils.RequiresNotNull(eligibility, "eligibility");
            ContractUtils.RequiresNotNull(preference, "preference");

            return default(int);
        }

        /// <summary>
        /// Performs a "dry run" of <see cref="M:FindWinner"/> for reporting purposes.
        /// </summary>
        /// <param name="selectionStatusArray">
        /// The selection status array returned by the <see cref="M:FindWinner"/> call.
        /// </param>
        /// <param name="selectionArgumentsArray">
        /// The selection status arguments array returned by the <see cref="M:FindWinner"/> call.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [NotNull]
        public static string MakeSelectionCandidateReport(
            [NotNull] CandidateSelectionStatus[] selectionStatusArray,
            [NotNull] object[] selectionArgumentsArray)
        {
            // Both arrays are required and are matched by index.
            ContractUtils.RequiresNotNull(selectionStatusArray, "selectionStatusArray");
            ContractUtils.RequiresNotNull(selectionArgumentsArray, "selectionArgumentsArray");
            // Each status entry pairs with the argument at the same index, so the lengths must be
            // equal.
            Contract.Requires(selectionStatusArray.Length == selectionArgumentsArray.Length);
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }
    }
}
