using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Represents the method that processes candidate for sequential checking.
    /// </summary>
    /// <typeparam name="T">Type of candidate.</typeparam>
    /// <param name="candidate">Value of the candidate.</param>
    /// <param name="index">Index of the candidate in the array (0-based).</param>
    /// <param name="reason">If the candidate is not accepted, contains the reason.</param>
    /// <returns><see langword="true"/> if the candidate is accepted, <see langword="false"/> otherwise.</returns>
    [ComVisible(false)]
    public delegate bool CandidateCheck<in T>(
        [CanBeNull] T candidate, int index, [CanBeNull] out string reason);

    /// <summary>
    /// Represents the method that processes candidate for sequential preference check.
    /// </summary>
    /// <typeparam name="T">Type of candidate.</typeparam>
    /// <param name="candidate">Value of the candidate.</param>
    /// <param name="index">Index of the candidate in the array (0-based).</param>
    /// <param name="detail">Contains value or description of the kind of preference.</param>
    /// <returns>A numeric representation of the candidate preference. The greater it is the higher it is preferred.</returns>
    [ComVisible(false)]
    public delegate int CandidatePreference<in T>(
        [CanBeNull] T candidate, int index, [CanBeNull] out string detail);
}
