using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine.Internal;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Provides utility methods for OPC UA Security Policy
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UASecurityPolicyUtilities
{
    /// <summary>
    /// Determines whether the specified Security Policy is obsolete.
    /// </summary>
    /// <param name="securityPolicyUriString">The Security Policy URI.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("System.Reliability",
        "CA2000: Dispose objects before losing scope", Justification = "False positive.")]
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsObsolete([JetBrains.Annotations.NotNull] string securityPolicyUriString)
    {
        // Matching ignores case, but the whole URI must match: extra whitespace or a trailing
        // slash means the policy is not counted as obsolete.
        Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

        return
            string.Compare(securityPolicyUriString,
                "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15",
                StringComparison.OrdinalIgnoreCase) == 0 ||
            string.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Basic256",
                StringComparison.OrdinalIgnoreCase) == 0 ||
            string.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Https",
                StringComparison.OrdinalIgnoreCase) == 0;
    } // IsObsolete

    /// <summary>
    /// Converts the Security Policy display name to a URI string.
    /// </summary>
    /// <param name="displayName">Name of the display.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static string DisplayNameToUriString([JetBrains.Annotations.NotNull] string displayName)
    {
        Always.RequiresNotNull(displayName, nameof(displayName));

        // Display names use hyphens where the internal names use underscores, so hyphens are
        // turned back before the lookup.
        return UASecurityPolicyUtilities2.NameToUriString(displayName.Replace('-', '_'));
    } // DisplayNameToUriString

    /// <summary>
    /// Converts the Security Policy URI.
    /// </summary>
    /// <param name="securityPolicyUriString">The Security Policy URI.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static string UriStringToDisplayName([JetBrains.Annotations.NotNull] string securityPolicyUriString)
    {
        Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

        // The reverse of DisplayNameToUriString: underscores in the name become hyphens for
        // display.
        return UASecurityPolicyUtilities2.UriStringToName(securityPolicyUriString).Replace('_', '-');
    } // UriStringToDisplayName
} // UASecurityPolicyUtilities
