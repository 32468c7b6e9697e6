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
///<see cref="ISecurityMethodsProvider"/> interface.
/// </summary>
[ComVisible(false)]
public static class ISecurityMethodsProviderExtension
{
    /// <summary>
    /// Returns a decorated security methods provider that caches
    /// (by keeping a reference) the last prepared <see cref="SenderSecurityMethods"/>
    /// or <see cref="ReceiverSecurityMethods"/> object and returning it
    /// from subsequent calls of the <see cref="ISecurityMethodsProvider.GetSecurityMethods"/>
    /// method, if the <see cref="ISecurityMethodsProvider.Conditions"/> are not changed.
    /// </summary>
    [NotNull]
    public static ISecurityMethodsProvider Cache
    (
        [NotNull] this ISecurityMethodsProvider securityMethodsProvider
    )
    {
        // Apply Cache before Trace when both are wanted if every call, including cache hits,
        // should be logged; in the other order only calls that reach the inner provider are
        // logged.
        return new CachingSecurityMethodsProvider(Always.PassThroughNonNull(securityMethodsProvider, "securityMethodsProvider"));
    }

    /// <summary>
    /// Returns a decorated security methods provider that logs all invocations as system
    /// diagnostics trace messages.
    /// </summary>
    [NotNull]
    public static ISecurityMethodsProvider Trace
    (
        [NotNull] this ISecurityMethodsProvider securityMethodsProvider
    )
    {
        // The argument is checked before wrapping, so a null provider fails here rather than on
        // the first traced call.
        return new TracingSecurityMethodsProvider(Always.PassThroughNonNull(securityMethodsProvider, "securityMethodsProvider"));
    }
}
}
