/*
 * Turns a Sign value that expresses a security ranking into one of the labels Never, Sometimes or
 * Always by handing all three to the SelectNotNull extension.
 */
using BriviNex.BaseLib.Extensions.Internal;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Internal
{

#region <SecurityRankingUtilities>

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Utility functions for SecurityRanking.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
public static class SecurityRankingUtilities
{

    /// <summary>Converts SecurityRanking to string.</summary>

    [NotNull]
    public static string SecurityRankingToString(Sign securityRanking)
    {
        // Which label each ranking gets depends on the order of these three arguments; reordering
        // them changes the output for every ranking.
        return securityRanking.SelectNotNull("Never", "Sometimes", "Always");
    }

}

#endregion

}
