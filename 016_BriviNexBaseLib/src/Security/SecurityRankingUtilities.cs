using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// Contains utilities for values of the <see cref="Sign"/> type, describing security ranking.
/// </summary>
[ComVisible(false)]
public static class SecurityRankingUtilities
{
    /// <summary>
    /// Converts the specified value of the <see cref="Sign" /> type, describing security ranking, to a string.
    /// </summary>
    /// <param name="securityRanking">Value to convert.</param>
    /// <returns>The converted result value.</returns>
    [NotNull]
    public static string SecurityRankingToString(Sign securityRanking)
    {
        // Maps the three Sign values in order to "Never", "Sometimes" and "Always".
        return securityRanking.SelectNotNull("Never", "Sometimes", "Always");
    }
}
