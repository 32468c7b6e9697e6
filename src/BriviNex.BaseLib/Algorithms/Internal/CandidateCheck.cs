using System;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// Determines whether a candidate item is eligible or not.
    /// If it is not eligible, specifies a reason.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate bool CandidateCheck<in TCandidate>([JetBrains.Annotations.CanBeNull] TCandidate candidate,
        int index, [JetBrains.Annotations.CanBeNull] out string reason);

    /// <summary>
    /// A criterion that specifies which candidate is preferred and which is not.
    /// It returns something that is comparable.
    /// Optionally, also return a detail.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [JetBrains.Annotations.NotNull]
    public delegate TPreference CandidatePreference<in TCandidate, out TPreference>(
        [JetBrains.Annotations.CanBeNull] TCandidate candidate, int index,
        [JetBrains.Annotations.CanBeNull] out string detail)
        where TPreference : IComparable<TPreference>;
    
    /// <summary>
    /// Candidate item selection status.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CandidateSelectionStatus
    {
        /// <summary>
        /// Candidate was not eligible.
        /// </summary>
        NotEligible,

        /// <summary>
        /// Candidate was eligible, but did not "win" (been accepted).
        /// </summary>
        EligibleNotAccepted,

        /// <summary>
        /// Candidate was eligible and accepted, but there is another candidate that is better.
        /// </summary>
        AcceptedNotWinner,

        /// <summary>
        /// Candidate was eligible and accepted, and is the best candidate.
        /// </summary>
        Winner,

        /// <summary>
        /// Candidate was not eligible (the same as <see cref="NotEligible"/>).
        /// </summary>
        Ineligible = NotEligible
    }
}
