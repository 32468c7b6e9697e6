namespace BriviNex.BaseLib.Security.KeyManagement.Internal.Extensions
{
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

#pragma warning disable 1591    // Missing XML comment for publicly visible type or member

#pragma warning disable 419     // xmlns

/// <summary>
///Represents a collection of extension methods for the
///<see cref="ISecurityKeyProvider"/> interface.
/// </summary>
[ComVisible(false)]
public static class ISecurityKeyProviderExtension
{
    /// <summary>
    /// Returns a decorated security key provider that logs all invocations as system
    /// diagnostics trace messages.
    /// </summary>
    [NotNull]
    public static ISecurityKeyProvider Trace
    (
        [NotNull] this ISecurityKeyProvider securityKeyProvider
    )
    {
        // The argument is checked before wrapping, so a null provider fails here rather than on
        // the first traced call.
        return new TracingSecurityKeyProvider(Always.PassThroughNonNull(securityKeyProvider, "securityKeyProvider"));
    }
}
}
