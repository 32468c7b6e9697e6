using System.Text;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// Provides methods for selecting the optimum candidate.
/// </summary>
[ComVisible(false)]
public static class OptimumSelector
{
	/// <summary>
	/// Selects the most preferred of the eligible candidates.
	/// </summary>
	/// <typeparam name="TCandidate">The type of the candidates.</typeparam>
	/// <typeparam name="TPreference">The type of the preference; a greater preference is better.</typeparam>
	/// <param name="candidates">All candidates that should be considered.</param>
	/// <param name="eligibility">Determines whether a candidate is eligible (and if not, why).</param>
	/// <param name="preference">Determines the preference of an eligible candidate.</param>
	/// <param name="candidateSelectionStatuses">Receives the selection status of each candidate, by index.</param>
	/// <param name="selectionDetails">
	/// Receives the detail of each candidate, by index: the reason of ineligibility for an ineligible candidate, and
	/// the preference (followed by its detail, if any) for an eligible one.
	/// </param>
	/// <returns>
	/// The index of the winner, or -1 if no candidate is eligible. Of candidates with the same preference, the one
	/// with the lowest index wins.
	/// </returns>
	[Throws(typeof(ArgumentNullException))]
	public static int FindWinner<TCandidate, TPreference>(
		[NotNull] IReadOnlyList<TCandidate> candidates,
		[NotNull] CandidateCheck<TCandidate> eligibility,
		[NotNull] CandidatePreference<TCandidate, TPreference> preference,
		[NotNull] out CandidateSelectionStatus[] candidateSelectionStatuses,
		[NotNull] out object[] selectionDetails)
		where TPreference : IComparable<TPreference>
	{
		Always.RequiresNotNull(candidates, nameof(candidates));
		Always.RequiresNotNull(eligibility, nameof(eligibility));
		Always.RequiresNotNull(preference, nameof(preference));

		int count = candidates.Count;
		candidateSelectionStatuses = new CandidateSelectionStatus[count];
		selectionDetails = new object[count];

		int winnerIndex = -1;
		TPreference winnerPreference = default;
		for (int index = 0; index < count; index++)
		{
			TCandidate candidate = candidates[index];
			if (!eligibility(candidate, index, out string reason))
			{
				candidateSelectionStatuses[index] = CandidateSelectionStatus.NotEligible;
				selectionDetails[index] = reason;
				continue;
			}

			TPreference candidatePreference = preference(candidate, index, out string detail);
			candidateSelectionStatuses[index] = CandidateSelectionStatus.AcceptedNotWinner;
			selectionDetails[index] = string.IsNullOrEmpty(detail)
				? candidatePreference
				: (object)FormattableString.Invariant($"{candidatePreference} ({detail})");

			// Only a strictly better candidate replaces the current winner.
			if ((winnerIndex == -1) || (candidatePreference.CompareTo(winnerPreference) > 0))
			{
				winnerIndex = index;
				winnerPreference = candidatePreference;
			}
		}

		if (winnerIndex != -1)
			candidateSelectionStatuses[winnerIndex] = CandidateSelectionStatus.Winner;
		return winnerIndex;
	}

	/// <summary>
	/// Makes a report (one line per candidate) of the outcome of a <see cref="FindWinner{TCandidate,TPreference}"/>
	/// call.
	/// </summary>
	/// <param name="selectionStatusArray">The candidate selection statuses returned by the call.</param>
	/// <param name="selectionArgumentsArray">The selection details returned by the call.</param>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	public static string MakeSelectionCandidateReport(
		[NotNull] CandidateSelectionStatus[] selectionStatusArray,
		[NotNull] object[] selectionArgumentsArray)
	{
		Always.RequiresNotNull(selectionStatusArray, nameof(selectionStatusArray));
		Always.RequiresNotNull(selectionArgumentsArray, nameof(selectionArgumentsArray));
		// Each status pairs with the detail at the same index.
		if (selectionStatusArray.Length != selectionArgumentsArray.Length)
			throw new ArgumentException("The status and detail arrays must have the same length.", nameof(selectionArgumentsArray));

		var stringBuilder = new StringBuilder();
		for (int index = 0; index < selectionStatusArray.Length; index++)
		{
			stringBuilder.Append(FormattableString.Invariant($"[{index}] {selectionStatusArray[index]}"));
			object detail = selectionArgumentsArray[index];
			if (detail is not null)
				stringBuilder.Append(FormattableString.Invariant($": {detail}"));
			stringBuilder.AppendLine();
		}
		return stringBuilder.ToString();
	}
}
