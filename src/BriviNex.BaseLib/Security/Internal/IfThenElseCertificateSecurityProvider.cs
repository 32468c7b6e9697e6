using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// If-Then-Else decorator for certificate security providers.
    /// </summary>
    [ComVisible(false)]
    public class IfThenElseCertificateSecurityProvider : ICertificateSecurityProvider
    {
        #region Private Fields

        /// <summary>
        /// Evaluated again on every call, not once at construction, so the chosen branch can change
        /// between calls.
        /// </summary>
        [NotNull]
        private readonly Func<bool> _condition;

        [NotNull]
        private readonly ICertificateSecurityProvider _elseCertificateSecurityProvider;

        [NotNull]
        private readonly ICertificateSecurityProvider _thenCertificateSecurityProvider;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="IfThenElseCertificateSecurityProvider"/> class.
        /// </summary>
        /// <param name="condition">The condition to be evaluated.</param>
        /// <param name="thenCertificateSecurityProvider">The certificate security provider to be used if the condition is <see langword="true"/>.</param>
        /// <param name="elseCertificateSecurityProvider">The certificate security provider to be used if the condition is <see langword="false"/>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="condition" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="thenCertificateSecurityProvider" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="elseCertificateSecurityProvider" /> is <see langword="null" />.</exception>
        public IfThenElseCertificateSecurityProvider(
            [NotNull] Func<bool> condition,
            [NotNull] ICertificateSecurityProvider
                thenCertificateSecurityProvider,
            [NotNull] ICertificateSecurityProvider
                elseCertificateSecurityProvider)
        {
            // All three are checked up front, since the branch is picked later without any null
            // test.
            Always.RequiresNotNull(condition, nameof(condition));
            Always.RequiresNotNull(thenCertificateSecurityProvider, nameof(thenCertificateSecurityProvider));
            Always.RequiresNotNull(elseCertificateSecurityProvider, nameof(elseCertificateSecurityProvider));

            _condition = condition;
            _elseCertificateSecurityProvider = elseCertificateSecurityProvider;
            _thenCertificateSecurityProvider = thenCertificateSecurityProvider;
        }

        #region Interface ICertificateSecurityProvider

        /// <summary>
        /// Gets the local certificates for a given sender.
        /// This interface member is part of the <see cref="ICertificateSecurityProvider" />.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>An object that represents a result.</returns>
        public ValueResult<PkiCertificateCollection> GetLocalCertificates(GetCertificatesInput input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // The condition is evaluated on each call. GetLocalCertificates and
            // ValidateRemoteCertificate can therefore reach different branches if the condition
            // changes between them.
            return GetCertificateSecurityProvider().GetLocalCertificates(input);
        }

        /// <summary>
        /// Selects a local certificate given the sender.
        /// This interface member is part of the <see cref="ICertificateSecurityProvider" />.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="target">The associated target.</param>
        /// <param name="localCertificates">The local certificates.</param>
        /// <param name="remoteCertificate">The remote certificate.</param>
        /// <param name="acceptableIssuers">The acceptable issuers.</param>
        /// <returns>The selected local certificate.</returns>
        public IPkiCertificate SelectLocalCertificate(object? sender, object target,
            PkiCertificateCollection? localCertificates, IPkiCertificate? remoteCertificate, string[]? acceptableIssuers)
        {
            Always.RequiresNotNull(sender, nameof(sender));
            Always.RequiresNotNull(target, nameof(target));
            Always.RequiresNullOrAllNotNull(localCertificates, nameof(localCertificates));
            Always.RequiresNullOrAllNotNull(acceptableIssuers, nameof(acceptableIssuers));

            // Argument checks run here before branching, so both branches see only checked input.
            return GetCertificateSecurityProvider().SelectLocalCertificate(sender, target, localCertificates,
                remoteCertificate, acceptableIssuers);
        }

        /// <summary>
        /// Validates a remote certificate.
        /// This interface member is part of the <see cref="ICertificateSecurityProvider" />.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><see langword="true" /> if validation was successful.</returns>
        public bool ValidateRemoteCertificate(ValidateCertificateInput input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // The whole result comes from the chosen branch; no fallback to the other branch is
            // tried.
            return GetCertificateSecurityProvider().ValidateRemoteCertificate(input);
        }

        #endregion

        /// <summary>
        /// Selects one of the decorated certificate security providers (<see cref="ICertificateSecurityProvider"/>)
        /// based on the current value of the condition (<see cref="_condition"/>).
        /// </summary>
        [NotNull]
        private ICertificateSecurityProvider GetCertificateSecurityProvider()
        {
            // Calls the condition delegate exactly once per operation. An exception it throws
            // reaches the caller.
            return _condition() ? _thenCertificateSecurityProvider : _elseCertificateSecurityProvider;
        }
    }
}
