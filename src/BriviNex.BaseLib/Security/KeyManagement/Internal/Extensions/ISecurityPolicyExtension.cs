namespace BriviNex.BaseLib.Security.KeyManagement.Internal.Extensions
{
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;
using BriviNex.BaseLib.Utilities;

#pragma warning disable 1591    // Missing XML comment for publicly visible type or member

#pragma warning disable 419     // xmlns


/// <summary>
///Represents a collection of extension methods for the
///<see cref="ISecurityPolicy"/> interface.
/// </summary>
[ComVisible(false)]
public static class ISecurityPolicyExtension
{
    /// <summary>
    /// Returns a key size specification of the instance.
    /// </summary>
    public static int GetKeySize
    (
        [NotNull] this ISecurityPolicy securityPolicy
    )
    {
        // CodeContracts
        Always.RequiresNotNull(securityPolicy, "securityPolicy");

        // The combined key length is the signing key, then the encrypting key, then the key nonce;
        // for example 32 + 32 + 16 gives 64 + 16 = 80 bytes. The sum is not checked for overflow.
        return securityPolicy.SigningKeySize + securityPolicy.EncryptingKeySize + securityPolicy.KeyNonceSize;
    }

    /// <summary>
    /// Gets the URI.
    /// </summary>
    [CanBeNull]
    public static Uri GetUri
    (
        [NotNull] this ISecurityPolicy securityPolicy
    )
    {
        // Returns null instead of throwing when the policy's string is not a valid URI, so callers
        // must handle a null result.
        return UriUtilities.SafeCreate(Always.PassThroughNonNull(securityPolicy, "securityPolicy").UriString);
    }

    /// <summary>
    /// Returns a decorated security policy that logs all invocations as system
    /// diagnostics trace messages.
    /// </summary>
    [NotNull]
    public static ISecurityPolicy Trace([NotNull] this ISecurityPolicy securityPolicy)
    {
        return new TracingSecurityPolicy(Always.PassThroughNonNull(securityPolicy, "securityPolicy"));
    }
}
}
