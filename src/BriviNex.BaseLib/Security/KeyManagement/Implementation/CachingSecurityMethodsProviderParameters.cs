using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.KeyManagement.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation;

/// <summary>
/// Parameters of the <see cref="CachingSecurityMethodsProvider"/>.
/// </summary>
internal class CachingSecurityMethodsProviderParameters
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public CachingSecurityMethodsProviderParameters()
    {
    }

    /// <summary>
    /// Expiration timespan for failed attempt to create receiver security methods,
    /// i.e. when the security token id is presumed to be invalid.
    /// If not specified, 1 second is used.
    /// </summary>
    /// <remarks>
    /// The purpose of this parameter is to avoid DDoS attacks on the server where
    /// it would be overwhelmed by failed requests which create entries in cache.
    /// </remarks>
    public TimeSpan FailedReceiverSecurityMethodsExpirationTimeSpan { get; set; } = TimeSpan.FromMilliseconds(1000);

    /// <summary>
    /// Expiration timespan for failed attempt to create sender security methods,
    /// i.e. when the clock is presumed to be not synchronized with the server clock.
    /// If not specified, 1 second is used.
    /// </summary>
    /// <remarks>
    /// The purpose of this parameter is to avoid DDoS attacks on the server where
    /// it would be overwhelmed by failed requests which create entries in cache.
    /// </remarks>
    public TimeSpan FailedSenderSecurityMethodsExpirationTimeSpan { get; set; } = TimeSpan.FromMilliseconds(1000);

    /// <summary>
    /// Maximum number of <see cref="ReceiverSecurityMethods"/> cache entries.
    /// </summary>
    public int MaximumReceiverSecurityMethodsEntries { get; set; } = 10;

    /// <summary>
    /// Maximum number of <see cref="SenderSecurityMethods"/> cache entries.
    /// </summary>
    public int MaximumSenderSecurityMethodsEntries { get; set; } = 10;

    /// <summary>
    /// Default instance of parameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly CachingSecurityMethodsProviderParameters Default = new();
}
