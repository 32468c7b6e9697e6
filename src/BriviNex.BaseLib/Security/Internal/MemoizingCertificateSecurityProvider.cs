using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// Memoizing decorator for a certificate security provider.
    /// </summary>
    [ComVisible(false)]
    public class MemoizingCertificateSecurityProvider : ICertificateSecurityProvider
    {
        [NotNull]
        private readonly ICertificateSecurityProvider _innerProvider;

        /// <summary>
        /// Caches results of GetLocalCertificates by input. Whether two inputs count as equal is
        /// decided by how GetCertificatesInput compares.
        /// </summary>
        [NotNull]
        private readonly MemoizedComputation<GetCertificatesInput, ValueResult<PkiCertificateCollection>> _memoizedGetLocalCertificates;

        /// <summary>
        /// Caches accept or reject decisions by input, so a rejection is repeated too, without
        /// asking the inner provider again.
        /// </summary>
        [NotNull]
        private readonly MemoizedComputation<ValidateCertificateInput, bool> _memoizedValidateRemoteCertificate;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoizingCertificateSecurityProvider"/> class.
        /// </summary>
        /// <param name="innerProvider">The provider to be decorated.</param>
        public MemoizingCertificateSecurityProvider([NotNull] ICertificateSecurityProvider innerProvider)
        {
            Always.RequiresNotNull(innerProvider, nameof(innerProvider));

            _innerProvider = innerProvider;

            // The lambdas call the inner provider only when the memoized computation needs a value
            // it does not already hold.
            _memoizedGetLocalCertificates = MemoizedComputation.FromFunc<GetCertificatesInput, ValueResult<PkiCertificateCollection>>((input) =>
                _innerProvider.GetLocalCertificates(input));

            _memoizedValidateRemoteCertificate = MemoizedComputation.FromFunc<ValidateCertificateInput, bool>((input) =>
                _innerProvider.ValidateRemoteCertificate(input));
        }

        /// <summary>
        /// Gets the local certificates for a given sender.
        /// This interface member is part of the <see cref="ICertificateSecurityProvider" />.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>An object that represents a result.</returns>
        public ValueResult<PkiCertificateCollection> GetLocalCertificates(GetCertificatesInput input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // Repeated equal inputs return the cached result instead of calling the inner provider
            // again.
            return _memoizedGetLocalCertificates.Yield(input);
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

            // Not memoized: every call goes directly to the inner provider.
            return _innerProvider.SelectLocalCertificate(sender, target, localCertificates, remoteCertificate,
                acceptableIssuers);
        }

        /// <summary>
        /// Validates a remote certificate.
        /// This interface member is part of the <see cref="ICertificateSecurityProvider" />.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><see langword="true" /> if validation was successful.</returns>
        public bool ValidateRemoteCertificate(ValidateCertificateInput input)
        {
            // Null is checked before the cache is consulted, so a null input never reaches the
            // cache.
            return _memoizedValidateRemoteCertificate.Yield(Always.PassThroughNonNull(input, nameof(input)));
        }
    }
}
