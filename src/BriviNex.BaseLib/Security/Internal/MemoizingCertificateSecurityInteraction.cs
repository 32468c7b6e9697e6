/*
 * Wraps another certificate security interaction and reuses its answers, keeping one
 * MemoizedComputation per operation. Each memo is keyed only on some of the arguments, and the
 * remaining arguments (defaultAccept and the timeout for remote acceptance; the default
 * certificates and the timeout for local certificates) are captured by the lambda that calls the
 * inner interaction. Each call therefore first compares those captured values with the ones the
 * current memo was built from and rebuilds the memo when any of them differ. Each operation has
 * its own lock, so calls to the same operation run one at a time while the two operations do not
 * block each other. A clone shares the inner interaction but starts with no memoized results.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Internal
{
#region <MemoizingCertificateSecurityInteraction>

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Certificate security interaction that memoizes the result of the previous call,
/// returning the same result if parameters are the same.
/// </summary>
/////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MemoizingCertificateSecurityInteraction : ICertificateSecurityInteraction, ICloneable
{
    #region Construction

    /// <summary>Creates an instance with specified values of properties.</summary>
    public MemoizingCertificateSecurityInteraction(
        [NotNull] ICertificateSecurityInteraction innerCertificateSecurityInteraction)
    {
        // The inner interaction is required up front because every memo built later calls into it.
        Always.RequiresNotNull(innerCertificateSecurityInteraction, nameof(innerCertificateSecurityInteraction));

        _innerCertificateSecurityInteraction = innerCertificateSecurityInteraction;
    }

    /// <summary>Creates an instance by copying property values from another instance.</summary>
    public MemoizingCertificateSecurityInteraction(
        [NotNull] MemoizingCertificateSecurityInteraction memoizingCertificateSecurityInteraction) :
        this(Always.PassThroughNonNull(memoizingCertificateSecurityInteraction,
            nameof(memoizingCertificateSecurityInteraction))._innerCertificateSecurityInteraction)
    {
    }

    #endregion

    #region Implementation of "ICertificateSecurityInteraction"

    /// <summary>Decides whether the remote certificate is accepted, reusing the previous result for the same parameters.</summary>
    public bool AcceptRemoteCertificate(IServiceProvider serviceProvider, string caption,
        object target, IPkiCertificate certificate, PkiChain chain, TransportPolicyErrors transportPolicyErrors,
        bool defaultAccept, int millisecondsTimeout)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(caption, nameof(caption));
        Always.RequiresNotNull(target, nameof(target));
        Always.RequiresNotNull(certificate, nameof(certificate));
        Always.RequiresNotNull(chain, nameof(chain));
        // All arguments are validated before the lock is taken, so an invalid call never replaces
        // the current memo.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // The check-and-rebuild and the Yield call happen under one lock; Yield runs inside it, so
        // while the inner interaction is working, other callers of this method wait.
        lock (_serializeAcceptRemoteCertificate)
        {
            if (_memoizedAcceptRemoteCertificate == null || defaultAccept != _memoizedDefaultAccept ||
                millisecondsTimeout != _memoizedAcceptTimeout)
            {
                // The lambda captures defaultAccept and millisecondsTimeout from this call; they are
                // not part of the key, so the memo is rebuilt whenever either of them changes.
                _memoizedDefaultAccept = defaultAccept;
                _memoizedAcceptTimeout = millisecondsTimeout;
                // The comparer matches the provider by reference, caption by string equality,
                // target by reference (its static type is object), certificate and chain by
                // Equals, and policy errors by value. The hash uses only caption, target and
                // certificate, so keys that differ only in provider, chain or errors land in the
                // same bucket and are then told apart by the comparer.
                _memoizedAcceptRemoteCertificate =
                    new MemoizedComputation<(IServiceProvider, string, object, IPkiCertificate, PkiChain, TransportPolicyErrors
                        ), bool>(
                        tuple =>
                            _innerCertificateSecurityInteraction.AcceptRemoteCertificate(
                                tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, tuple.Item6,
                                defaultAccept, millisecondsTimeout),
                        new FunctionDefinedEqualityComparer<(IServiceProvider, string, object, IPkiCertificate, PkiChain,
                            TransportPolicyErrors)>(
                            (first, second) =>
                                ReferenceEquals(first.Item1, second.Item1) && first.Item2 == second.Item2 &&
                                first.Item3 == second.Item3 && first.Item4.Equals(second.Item4) &&
                                first.Item5.Equals(second.Item5) && first.Item6 == second.Item6,
                            tuple => new[] { tuple.Item2, tuple.Item3, tuple.Item4 }.HashCodeOfElements()));
            }

            // The tuple built here is the lookup key; defaultAccept and millisecondsTimeout are
            // not part of it and reach the inner call only through the lambda.
            return _memoizedAcceptRemoteCertificate.Yield((serviceProvider, caption, target, certificate, chain,
                transportPolicyErrors));
        }
    }

    /// <summary>Supplies local certificates, reusing the previous result for the same parameters.</summary>
    public PkiCertificateCollection SupplyLocalCertificates(IServiceProvider serviceProvider,
        string caption, object target, PkiCertificateCollection defaultCertificates, int millisecondsTimeout)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(caption, nameof(caption));
        Always.RequiresNotNull(target, nameof(target));
        Always.RequiresAllNotNull(defaultCertificates, nameof(defaultCertificates));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // A separate lock from the remote-certificate path, so a slow certificate supply does not
        // hold up remote-certificate acceptance.
        lock (_serializeSupplyLocalCertificates)
        {
            // The null test comes first and short-circuits, so on the first call SequenceEqual is
            // never given the still-null stored collection.
            if (_memoizedSupplyLocalCertificates == null ||
                !defaultCertificates.SequenceEqual(_memoizedDefaultCertificates) ||
                millisecondsTimeout != _memoizedSupplyTimeout)
            {
                // The key has no comparer and holds only provider, caption and target;
                // defaultCertificates and the timeout come from this call, and the memo is rebuilt
                // whenever either of them changes; the certificates are compared by element.
                _memoizedDefaultCertificates = defaultCertificates;
                _memoizedSupplyTimeout = millisecondsTimeout;
                // The lambda captures this call's defaultCertificates and millisecondsTimeout,
                // which is why the memo is discarded when either one changes.
                _memoizedSupplyLocalCertificates =
                    new MemoizedComputation<(IServiceProvider, string, object), PkiCertificateCollection>(
                        tuple =>
                            _innerCertificateSecurityInteraction.SupplyLocalCertificates(tuple.Item1, tuple.Item2,
                                tuple.Item3, defaultCertificates, millisecondsTimeout));
            }

            // With no comparer given, the tuple key is compared with the default ValueTuple
            // equality, which applies each item's own Equals to the provider, caption and target.
            return _memoizedSupplyLocalCertificates.Yield((serviceProvider, caption, target));
        }
    }

    #endregion

    #region ICloneable

    /// <summary>Creates a copy of the instance.</summary>
    public virtual object Clone()
    {
        // Virtual so that derived classes can return their own type; this implementation returns a
        // new wrapper that shares the inner interaction.
        return DeepClone();
    }

    [NotNull]
    private MemoizingCertificateSecurityInteraction DeepClone()
    {
        return new MemoizingCertificateSecurityInteraction(this);
    }

    #endregion

    #region Private fields

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ICertificateSecurityInteraction _innerCertificateSecurityInteraction;

    /// <summary>
    /// Guards the remote-certificate memo and the two values it was built from, which are read and
    /// replaced together.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serializeAcceptRemoteCertificate = new object();

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [CanBeNull]
    private MemoizedComputation<(IServiceProvider, string, object, IPkiCertificate, PkiChain, TransportPolicyErrors), bool>
        _memoizedAcceptRemoteCertificate;

    /// <summary>
    /// The defaultAccept value captured by the current remote-certificate memo; it is compared on
    /// every call to decide whether to rebuild.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _memoizedDefaultAccept;

    /// <summary>
    /// The timeout captured by the current remote-certificate memo; a different timeout on the next
    /// call forces a rebuild.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _memoizedAcceptTimeout;

    /// <summary>
    /// Guards the local-certificate memo together with the stored default certificates and timeout.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serializeSupplyLocalCertificates = new object();

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [CanBeNull]
    private MemoizedComputation<(IServiceProvider, string, object), PkiCertificateCollection>
        _memoizedSupplyLocalCertificates;

    /// <summary>
    /// The default certificates captured by the current local-certificate memo, compared element by
    /// element with each new call's collection.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [CanBeNull]
    private PkiCertificateCollection _memoizedDefaultCertificates;

    /// <summary>
    /// The timeout captured by the current local-certificate memo; a different value on the next
    /// call forces a rebuild.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _memoizedSupplyTimeout;

    #endregion
}

#endregion
}
