using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// A decorator of a <see cref="ICertificateSecurityInteraction"/>, which memoizes the interaction.
/// </summary>
/// <remarks><para>The decorator assumes that the interaction is idempotent (same inputs always generate the same
/// outputs). Proper use is to wrap the decorator independently around each instance of the interaction.</para></remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
public class MemoizingCertificateSecurityInteraction : ICertificateSecurityInteraction
{
    /// <summary>
    /// The wrapped interaction is fixed for the lifetime of this decorator; each decorator keeps
    /// its own cache.
    /// </summary>
    public MemoizingCertificateSecurityInteraction([NotNull] ICertificateSecurityInteraction innerCertificateSecurityInteraction)
    {
        Diagnostics.Always.RequiresNotNull(innerCertificateSecurityInteraction, nameof(innerCertificateSecurityInteraction));
        _innerCertificateSecurityInteraction = innerCertificateSecurityInteraction;
    }

    /// <summary>
    /// Copy constructor shares the inner interaction but starts with empty caches, so a clone never
    /// reuses cached answers.
    /// </summary>
    public MemoizingCertificateSecurityInteraction([NotNull] MemoizingCertificateSecurityInteraction memoizingCertificateSecurityInteraction)
        : this(Diagnostics.Always.PassThroughNonNull(memoizingCertificateSecurityInteraction, nameof(memoizingCertificateSecurityInteraction))
            ._innerCertificateSecurityInteraction)
    {
    }

    public bool AcceptRemoteCertificate(
        IServiceProvider serviceProvider,
        string caption,
        object target,
        IPkiCertificate certificate,
        PkiChain chain,
        TransportPolicyErrors transportPolicyErrors,
        bool defaultAccept,
        int millisecondsTimeout)
    {
        Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Diagnostics.Always.RequiresNotNull(caption, nameof(caption));
        Diagnostics.Always.RequiresNotNull(target, nameof(target));
        Diagnostics.Always.RequiresNotNull(certificate, nameof(certificate));
        Diagnostics.Always.RequiresNotNull(chain, nameof(chain));
        Diagnostics.Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // One lock per method serializes cache creation and lookup; the two methods can run at the
        // same time.
        lock (_serializeAcceptRemoteCertificate)
        {
            // The cache is created lazily on the first call, inside the lock. The lambda captures
            // defaultAccept and millisecondsTimeout, which are not part of the key, so the cache is
            // created again whenever either of them changes.
            if (_memoizedAcceptRemoteCertificate == null || defaultAccept != _memoizedDefaultAccept ||
                millisecondsTimeout != _memoizedAcceptTimeout)
            {
                _memoizedDefaultAccept = defaultAccept;
                _memoizedAcceptTimeout = millisecondsTimeout;
                // Initialize the memoized function that will be storing the cached results
                _memoizedAcceptRemoteCertificate = new MemoizedComputation<
                    (IServiceProvider serviceProvider, string caption, object target, IPkiCertificate certificate, PkiChain chain,
                        TransportPolicyErrors transportPolicyErrors), bool>(
                    tuple =>
                        _innerCertificateSecurityInteraction.AcceptRemoteCertificate(tuple.serviceProvider, tuple.caption,
                            tuple.target, tuple.certificate, tuple.chain, tuple.transportPolicyErrors, defaultAccept,
                            millisecondsTimeout),
                    new Collections.Generic.Internal.FunctionDefinedEqualityComparer<
                        (IServiceProvider serviceProvider, string caption, object target, IPkiCertificate certificate,
                        PkiChain chain, TransportPolicyErrors transportPolicyErrors)>(
                        (first, second) =>
                            ReferenceEquals(first.serviceProvider, second.serviceProvider) &&
                            first.caption == second.caption &&
                            first.target == second.target &&
                            first.certificate.Equals(second.certificate) &&
                            first.chain.Equals(second.chain) &&
                            first.transportPolicyErrors == second.transportPolicyErrors,
                        tuple => new object[] { tuple.caption, tuple.target, tuple.certificate }.HashCodeOfElements()
                    )
                );
            }

            // argument "(tuple) =>" could possibly (due to current C# compiler limitations) require explicit type.
            // In that case, which is not the case here, use "((IServiceProvider serviceProvider, string caption, ...) tuple) =>" instead.

            return _memoizedAcceptRemoteCertificate.Yield((serviceProvider, caption, target, certificate, chain,
                transportPolicyErrors));
        }
    }

    public PkiCertificateCollection SupplyLocalCertificates(
        IServiceProvider serviceProvider,
        string caption,
        object target,
        PkiCertificateCollection defaultCertificates,
        int millisecondsTimeout)
    {
        Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Diagnostics.Always.RequiresNotNull(caption, nameof(caption));
        Diagnostics.Always.RequiresNotNull(target, nameof(target));
        Diagnostics.Always.RequiresAllNotNull(defaultCertificates, nameof(defaultCertificates));
        Diagnostics.Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // The lock stays held while the inner interaction runs, so a second caller waits even for
        // a different key.
        lock (_serializeSupplyLocalCertificates)
        {
            // The lambda captures millisecondsTimeout, which is not part of the key, so the cache
            // is created again whenever it changes.
            if (_memoizedSupplyLocalCertificates == null || millisecondsTimeout != _memoizedSupplyTimeout)
            {
                _memoizedSupplyTimeout = millisecondsTimeout;
                // Initialize the memoized function that will be storing the cached results
                _memoizedSupplyLocalCertificates = new MemoizedComputation
                    <(IServiceProvider serviceProvider, string caption, object target, PkiCertificateCollection defaultCertificates), PkiCertificateCollection>(
                    tuple => _innerCertificateSecurityInteraction.SupplyLocalCertificates(
                        tuple.serviceProvider, tuple.caption, tuple.target, tuple.defaultCertificates, millisecondsTimeout));
            }

            // argument "(tuple) =>" could possibly (due to current C# compiler limitations) require explicit type.
            // In that case, which is not the case here, use "((IServiceProvider serviceProvider, string caption, ...) tuple) =>" instead.

            return _memoizedSupplyLocalCertificates.Yield((serviceProvider, caption, target, defaultCertificates));
        }
    }

    /// <summary>
    /// Virtual, so derived types can return their own clone.
    /// </summary>
    public virtual object Clone()
    {
        return DeepClone();
    }

    [NotNull]
    private MemoizingCertificateSecurityInteraction DeepClone()
    {
        return new MemoizingCertificateSecurityInteraction(this);
    }

    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly ICertificateSecurityInteraction _innerCertificateSecurityInteraction;

    [CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MemoizedComputation<(IServiceProvider serviceProvider, string caption, object target, IPkiCertificate certificate,
        PkiChain chain, TransportPolicyErrors transportPolicyErrors), bool>? _memoizedAcceptRemoteCertificate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _memoizedDefaultAccept;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _memoizedAcceptTimeout;

    [CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MemoizedComputation<(IServiceProvider serviceProvider, string caption, object target, PkiCertificateCollection defaultCertificates), PkiCertificateCollection>?
        _memoizedSupplyLocalCertificates;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _memoizedSupplyTimeout;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object _serializeAcceptRemoteCertificate = new object();

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object _serializeSupplyLocalCertificates = new object();
}
