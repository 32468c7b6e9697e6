/*
 * Wraps another certificate security interaction so that only one call at a time reaches it
 * through this wrapper. Both methods take the same lock object, so an accept call and a supply
 * call also exclude each other. Each waits for the lock for at most millisecondsTimeout and, when
 * the wait runs out, returns the caller's default instead of calling the inner interaction.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// A decorator of a <see cref="ICertificateSecurityInteraction"/>, which synchronizes calls to its public interface.
/// </summary>
/// <remarks><para>Proper use is to wrap the decorator independently around each instance of the interaction. A synchronizing
/// decorator around a nonsynchronizing interaction, shared by multiple threads, is the equivalent of providing
/// client-side synchronization (locking the entire sequence of calls to the interaction).</para></remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
public class SynchronizingCertificateSecurityInteraction : ICertificateSecurityInteraction
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SynchronizingCertificateSecurityInteraction"/> class.
    /// </summary>
    public SynchronizingCertificateSecurityInteraction([NotNull] ICertificateSecurityInteraction innerCertificateSecurityInteraction)
    {
        Diagnostics.Always.RequiresNotNull(innerCertificateSecurityInteraction, nameof(innerCertificateSecurityInteraction));
        _innerCertificateSecurityInteraction = innerCertificateSecurityInteraction;
    }

    /// <summary>
    /// The copy shares the inner interaction but gets its own lock object, so calls through a clone
    /// and through the original are not serialized against each other.
    /// </summary>
    public SynchronizingCertificateSecurityInteraction([NotNull] SynchronizingCertificateSecurityInteraction synchronizingCertificateSecurityInteraction)
        : this(Diagnostics.Always.PassThroughNonNull(synchronizingCertificateSecurityInteraction, nameof(synchronizingCertificateSecurityInteraction))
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

        // lockTaken starts false and is set only by TryEnter, so the finally block exits the
        // monitor only when this thread actually acquired it, including when an exception
        // interrupts the call.
        var lockTaken = false;

        try
        {
            // The same timeout bounds the lock wait and is then passed on to the inner call, so
            // the total can exceed it: with 5000 ms, waiting 4000 ms for the lock still hands the
            // inner call the full 5000 ms, about 9000 ms in all. With -1 the wait is unbounded;
            // with 0 the lock is tried once.
            Monitor.TryEnter(_serialize, millisecondsTimeout, ref lockTaken);
            // On timeout the caller's defaultAccept becomes the answer without the inner
            // interaction being asked.
            if (!lockTaken)
                return defaultAccept;

            return _innerCertificateSecurityInteraction.AcceptRemoteCertificate(serviceProvider, caption, target,
                certificate, chain, transportPolicyErrors, defaultAccept, millisecondsTimeout);
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(_serialize);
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

        var lockTaken = false;

        try
        {
            Monitor.TryEnter(_serialize, millisecondsTimeout, ref lockTaken);
            // Likewise, the caller's defaultCertificates are returned unchanged when the lock
            // could not be obtained.
            if (!lockTaken)
                return defaultCertificates;

            return _innerCertificateSecurityInteraction.SupplyLocalCertificates(serviceProvider, caption, target,
                defaultCertificates, millisecondsTimeout);
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(_serialize);
        }
    }

    /// <summary>
    /// Produces a wrapper around the same inner interaction via the copy constructor.
    /// </summary>
    public virtual object Clone()
    {
        return DeepClone();
    }

    [NotNull]
    private SynchronizingCertificateSecurityInteraction DeepClone()
    {
        return new SynchronizingCertificateSecurityInteraction(this);
    }

    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly ICertificateSecurityInteraction _innerCertificateSecurityInteraction;
    /// <summary>
    /// The one lock shared by both methods of this instance.
    /// </summary>
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly object _serialize = new object();
}
