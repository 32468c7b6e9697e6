using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// A candidate selection status.
    /// </summary>
    [ComVisible(false)]
    public enum CandidateSelectionStatus
    {
        /// <summary>
        /// Candidate isn't valid.
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// Candidate is valid.
        /// </summary>
        ValidNotEligible = 1,
        /// <summary>
        /// Candidate is valid and is eligible.
        /// </summary>
        EligibleNotAccepted = 2,
        /// <summary>
        /// Candidate is valid, is eligible and is accepted.
        /// </summary>
        AcceptedNotWinner = 3,
        /// <summary>
        /// Candidate is valid, is eligible, is accepted and is the winner.
        /// </summary>
        Winner = 4
    }
}
