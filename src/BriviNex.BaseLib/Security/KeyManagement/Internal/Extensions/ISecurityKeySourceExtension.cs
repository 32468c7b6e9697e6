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
///<see cref="ISecurityKeySource"/> interface.
/// </summary>
[ComVisible(false)]
public static class ISecurityKeySourceExtension
{
    /// <summary>
    /// Returns a decorated security key source that logs all invocations as system
    /// diagnostics trace messages.
    /// </summary>
    [NotNull]
    public static ISecurityKeySource Trace
    (
        [NotNull] this ISecurityKeySource securityKeySource
    )
    {
        // The argument is checked before wrapping, so a null source fails here rather than on the
        // first traced call.
        return new TracingSecurityKeySource(Always.PassThroughNonNull(securityKeySource, "securityKeySource"));
    }
}
}
