using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Threading.Utilities;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// Synchronizing decorator for a certificate security interaction.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SynchronizingCertificateSecurityInteraction : ICertificateSecurityInteraction, ICloneable
    {
        #region Private Fields

        /// <summary>
        /// The wrapped interaction that receives every call once the lock is held. Clones share
        /// this same instance rather than copying it.
        /// </summary>
        [NotNull]
        private readonly ICertificateSecurityInteraction _innerCertificateSecurityInteraction;

        /// <summary>
        /// The lock object is private and per instance, so only calls through this decorator are
        /// serialized. Two decorators wrapping the same inner interaction each have their own lock
        /// and do not exclude each other.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingCertificateSecurityInteraction"/> class.
        /// </summary>
        /// <param name="innerCertificateSecurityInteraction">The certificate security interaction to be decorated.</param>
        /// <exception cref="ArgumentNullException"><paramref name="innerCertificateSecurityInteraction"/> is <see langword="null" />.</exception>
        public SynchronizingCertificateSecurityInteraction(
            [NotNull] ICertificateSecurityInteraction
                innerCertificateSecurityInteraction)
        {
            // Checked here so that both constructors, including the cloning one, reject a null
            // inner interaction.
            Always.RequiresNotNull(innerCertificateSecurityInteraction, nameof(innerCertificateSecurityInteraction));

            _innerCertificateSecurityInteraction = innerCertificateSecurityInteraction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingCertificateSecurityInteraction"/> class,
        /// cloning from an existing instance.
        /// </summary>
        /// <param name="synchronizingCertificateSecurityInteraction">
        /// The <see cref="SynchronizingCertificateSecurityInteraction"/> instance from which to clone.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="synchronizingCertificateSecurityInteraction"/> is <see langword="null" />.</exception>
        public SynchronizingCertificateSecurityInteraction(
            [NotNull] SynchronizingCertificateSecurityInteraction synchronizingCertificateSecurityInteraction)
            : this(
                Always.PassThroughNonNull(synchronizingCertificateSecurityInteraction, nameof(synchronizingCertificateSecurityInteraction))
                    ._innerCertificateSecurityInteraction)
        {
        }

        #region Interface ICertificateSecurityInteraction

        /// <summary>
        /// Asks whether a remote certificate should be accepted.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        /// <param name="caption">The caption for use e.g. in a message box.</param>
        /// <param name="target">The object (such as an OPC server) on which the operation is performed.</param>
        /// <param name="certificate">The certificate associated with <paramref name="target" />.</param>
        /// <param name="chain">The certificate chain associated with <paramref name="target" />.</param>
        /// <param name="transportPolicyErrors">The transport policy validation errors associated with <paramref name="target" />.</param>
        /// <param name="defaultAccept">Whether to accept the certificate, i.e. answer <see langword="true" /> to this method.</param>
        /// <param name="millisecondsTimeout">
        /// The maximum period of time to wait, in milliseconds. The value of 0 causes no waiting, the value of -1
        /// causes infinite timeout.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="serviceProvider" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="caption" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="target" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="certificate" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="chain" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="millisecondsTimeout" /> is invalid.</exception>
        public bool AcceptRemoteCertificate(IServiceProvider serviceProvider, string caption,
            object target, IPkiCertificate certificate, PkiChain chain, TransportPolicyErrors transportPolicyErrors,
            bool defaultAccept, int millisecondsTimeout)
        {
            // All arguments are checked before the lock is tried, so invalid input throws right
            // away instead of waiting.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(caption, nameof(caption));
            Always.RequiresNotNull(target, nameof(target));
            Always.RequiresNotNull(certificate, nameof(certificate));
            Always.RequiresNotNull(chain, nameof(chain));
            // The timeout must be valid for Monitor.TryEnter: 0 means do not wait, -1 means wait
            // forever.
            Always.Requires<ArgumentOutOfRangeException>(
                TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // lockTaken is set only by TryEnter. The finally block relies on it to release only a
            // lock this call actually holds.
            bool lockTaken = default;
            try
            {
                // The lock lets only one caller at a time reach the inner interaction, such as a
                // prompt shown to a person. Other callers wait up to millisecondsTimeout.
                Monitor.TryEnter(_serialize, millisecondsTimeout, ref lockTaken);
                if (!lockTaken)
                {
                    // If the lock is not obtained within the timeout, the caller gets its own
                    // default answer and the inner interaction is never asked.
                    return defaultAccept; // Does not wait for lock.
                }

                // The same timeout is passed on to the inner call. The total wait can therefore
                // reach the lock wait plus the inner wait; for example, 5000 ms can become about
                // 10000 ms.
                return _innerCertificateSecurityInteraction.AcceptRemoteCertificate(serviceProvider, caption, target,
                    certificate, chain, transportPolicyErrors, defaultAccept, millisecondsTimeout);
            }
            finally
            {
                // Exiting a monitor that is not held throws SynchronizationLockException. The
                // guard also covers an exception thrown by TryEnter before the lock was taken.
                if (lockTaken)
                {
                    Monitor.Exit(_serialize);
                }
            }
        }

        /// <summary>
        /// Supplies the local certificates.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        /// <param name="caption">The caption for use e.g. in a message box.</param>
        /// <param name="millisecondsTimeout">
        /// The maximum period of time to wait, in milliseconds. The value of 0 causes no waiting, the value of -1
        /// causes infinite timeout.
        /// </param>
        /// <returns>The supplied certificates.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="serviceProvider" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="caption" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="target" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="defaultCertificates" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="millisecondsTimeout" /> is invalid.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="defaultCertificates" /> is <see langword="null" /> or contains a <see langword="null" /> item.</exception>
        public PkiCertificateCollection SupplyLocalCertificates(IServiceProvider serviceProvider,
            string caption, object target, PkiCertificateCollection defaultCertificates, int millisecondsTimeout)
        {
            // Validation happens before locking, as in AcceptRemoteCertificate.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(caption, nameof(caption));
            Always.RequiresNotNull(target, nameof(target));
            // Rejects both a null collection and a collection with null items, because that
            // collection may be returned unchanged below.
            Always.RequiresAllNotNull(defaultCertificates, nameof(defaultCertificates));
            Always.Requires<ArgumentOutOfRangeException>(
                TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            bool lockTaken = default;
            try
            {
                // Serializes with AcceptRemoteCertificate through the same lock, so at most one of
                // either call runs the inner interaction at a time.
                Monitor.TryEnter(_serialize, millisecondsTimeout, ref lockTaken);
                if (!lockTaken)
                {
                    // On timeout, the caller's defaults are returned as they are; the same
                    // collection instance is handed back.
                    return defaultCertificates; // Does not wait for lock.
                }
                return _innerCertificateSecurityInteraction.SupplyLocalCertificates(serviceProvider, caption, target,
                    defaultCertificates, millisecondsTimeout);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_serialize);
                }
            }
        }

        #endregion

        #region Interface System.ICloneable

        /// <summary>
        /// Creates a new instance of the class, cloning all relevant attributes from the current instance.
        /// </summary>
        /// <returns>A new instance of the class.</returns>
        public virtual object Clone()
        {
            // Delegates to DeepClone, which builds a new instance through the copy constructor.
            return DeepClone();
        }

        #endregion

        /// <summary>
        /// Creates a new instance of the class, cloning all relevant attributes from the current instance.
        /// </summary>
        [NotNull]
        private SynchronizingCertificateSecurityInteraction DeepClone()
        {
            // The copy shares the inner interaction but gets a new lock. Calls through the clone
            // are not serialized against calls through this instance.
            return new SynchronizingCertificateSecurityInteraction(this);
        }
    }
}
