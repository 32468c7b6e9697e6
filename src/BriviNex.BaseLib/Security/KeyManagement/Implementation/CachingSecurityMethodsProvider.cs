using System.Diagnostics;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation;

/// <summary>
/// Security methods provider that adds caching to the behavior of an inner security methods provider.
/// </summary>
/// <remarks>
/// <para>
/// This type is primarily intended for inner use. You are expected to use it only if you need to create a security
/// methods provider with advanced customization.
/// </para>
/// </remarks>
internal class CachingSecurityMethodsProvider : ISecurityMethodsProvider
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerSecurityMethodsProvider">
    /// Provider of security methods that this component will access for real, but cache the results to improve
    /// overall speed.
    /// </param>
    public CachingSecurityMethodsProvider([NotNull] ISecurityMethodsProvider innerSecurityMethodsProvider)
    {
        _innerSecurityMethodsProvider = innerSecurityMethodsProvider;

        // Built lazily on first use, so the size limit is read from the parameters at that moment,
        // not when the constructor runs.
        _initializeObtainReceiverSecurityMethodsTypedMemoryCache =
            new(() => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumReceiverSecurityMethodsEntries })
                .AsTyped<(string SecurityGroupId, uint SecurityTokenId), ValueResult<ReceiverSecurityMethods>>());

        // Kept separate from the receiver cache, so a flood of sender keys cannot evict receiver
        // entries, and receiver keys cannot evict sender entries.
        _initializeObtainSenderSecurityMethodsTypedMemoryCache =
            new(() => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumSenderSecurityMethodsEntries })
                .AsTyped<(string SecurityGroupId, double Tick), ValueResult<SenderSecurityMethods>>());
    }

    /// <summary>
    /// Obtains the security methods for the receiver side (valid for specific security token ID).
    /// </summary>
    /// <param name="securityGroupId">
    /// Identifier of the security group that applies to OPC tunneling with data-block security.
    /// </param>
    /// <param name="securityTokenId">
    /// Identifier of the security token.
    /// The receiver must make sure that this value identifies its own security token.
    /// </param>
    /// <returns>
    /// Security methods to use for the receiver, or an error.
    /// </returns>
    public ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(string securityGroupId, uint securityTokenId) =>
        ObtainReceiverSecurityMethodsTypedMemoryCache.GetOrCreateNotNull((securityGroupId, securityTokenId), entry =>
        {
            // The cache has a SizeLimit, so every entry must declare a size or MemoryCache throws.
            // A size of 1 makes the limit a count of entries, e.g. at most 10 with the default
            // parameters.
            entry.SetSize(1);
            var result = _innerSecurityMethodsProvider.ObtainReceiverSecurityMethods(securityGroupId, securityTokenId);
            if (!result.Succeeded)
            {
                // Failures are cached too, so repeated bad requests are answered from the cache
                // instead of reaching the inner provider. They expire after the configured span (1
                // second by default), measured from now, so they free their slot quickly.
                // Successful entries get no expiration and leave only when the size limit evicts
                // them.
                entry.SetAbsoluteExpiration(_parameters.FailedReceiverSecurityMethodsExpirationTimeSpan);
            }
            // Both successes and failures are stored, so every distinct key still takes one slot
            // until it expires or is evicted.
            return result;
        }).TypedClone();

    /// <summary>
    /// Obtains the security methods for the sender side (valid at specific Coordinated Universal Time).
    /// </summary>
    /// <param name="securityGroupId">
    /// Identifier of the security group that applies to OPC tunneling with data-block security.
    /// </param>
    /// <param name="tick">
    /// Current time, expressed as seconds from the Coordinated Universal Time zero at midnight, 1 January 1 AD.
    /// </param>
    /// <returns>
    /// Security methods to use for the sender, or an error.
    /// </returns>
    public ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(string securityGroupId, double tick) =>
        ObtainSenderSecurityMethodsTypedMemoryCache.GetOrCreateNotNull((securityGroupId, tick), entry =>
        {
            entry.SetSize(1);
            // The key includes the exact tick, so only calls with an equal double value share an
            // entry. Ticks that differ by any amount each create their own entry.
            var result = _innerSecurityMethodsProvider.ObtainSenderSecurityMethods(securityGroupId, tick);
            if (!result.Succeeded)
            {
                // Same rule as for receivers: a failed result holds its slot only briefly.
                entry.SetAbsoluteExpiration(_parameters.FailedSenderSecurityMethodsExpirationTimeSpan);
            }
            return result;
        }).TypedClone();

    /// <summary>
    /// The inner provider of security methods.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ISecurityMethodsProvider _innerSecurityMethodsProvider;

    /// <summary>
    /// Wraps the receiver cache so it is created only when first needed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(string SecurityGroupId, uint SecurityTokenId), ValueResult<ReceiverSecurityMethods>>> _initializeObtainReceiverSecurityMethodsTypedMemoryCache;

    /// <summary>
    /// Wraps the sender cache so it is created only when first needed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(string SecurityGroupId, double Tick), ValueResult<SenderSecurityMethods>>> _initializeObtainSenderSecurityMethodsTypedMemoryCache;

    /// <summary>
    /// This is the shared Default instance, so changes made to Default before the first lookup
    /// affect every provider created this way.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly CachingSecurityMethodsProviderParameters _parameters = CachingSecurityMethodsProviderParameters.Default;

    /// <summary>
    /// Returns the cache for calls to <see cref="ObtainReceiverSecurityMethods"/> method.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(string SecurityGroupId, uint SecurityTokenId), ValueResult<ReceiverSecurityMethods>> ObtainReceiverSecurityMethodsTypedMemoryCache =>
        _initializeObtainReceiverSecurityMethodsTypedMemoryCache.Value;

    /// <summary>
    /// Returns the cache for calls to <see cref="ObtainSenderSecurityMethods"/> method.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(string SecurityGroupId, double Tick), ValueResult<SenderSecurityMethods>> ObtainSenderSecurityMethodsTypedMemoryCache =>
        _initializeObtainSenderSecurityMethodsTypedMemoryCache.Value;
}
