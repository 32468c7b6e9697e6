using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// Static certificate security provider.
    /// </summary>
    /// <seealso cref="ICertificateSecurityProvider" />
    [ComVisible(false)]
    public class StaticCertificateSecurityProvider : ICertificateSecurityProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StaticCertificateSecurityProvider"/> class.
        /// </summary>
        /// <param name="parameters">The static certificate security parameters.</param>
        public StaticCertificateSecurityProvider([NotNull] StaticCertificateSecurityParameters parameters)
        {
            // The parameters hold both the certificate queries and the acceptance policy, so they
            // are required.
            Always.RequiresNotNull(parameters, nameof(parameters));

            Parameters = parameters;
        }

        /// <summary>
        /// The associated parameters.
        /// </summary>
        [NotNull]
        public StaticCertificateSecurityParameters Parameters { get; }

        #region Interface ICertificateSecurityProvider

        /// <summary>
        /// Gets the local certificates for a given sender.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>An object that represents a result.</returns>
        public ValueResult<PkiCertificateCollection> GetLocalCertificates(
            GetCertificatesInput input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // A new collection is built on every call. The caller owns it, and queries are run
            // again each time.
            var result = new PkiCertificateCollection();

            // With no queries configured, the result is a successful empty collection.
            foreach (var query in Parameters.LocalCertificateQueries)
            {
                var getCertificateResult = CertificateQuery.GetCertificate(query);
                if (!getCertificateResult.Succeeded)
                {
                    // The first failing query stops the loop. Certificates found before it are
                    // discarded, and the failure is returned as the result.
                    return ValueResult.FromFailed<PkiCertificateCollection>(getCertificateResult);
                }
                // Certificates are added in query order; the first query gives the first
                // certificate.
                result.Add(getCertificateResult.Value);
            }

            return ValueResult.Success(result);
        }

        /// <summary>
        /// Selects a local certificate given the sender.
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

            // There is no support for this, so we just return the first local certificate that was supplied.
            return localCertificates != null && localCertificates.Count > 0 ? localCertificates[0] : null;
        }

        /// <summary>
        /// Validates a remote certificate.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><see langword="true" /> if validation was successful.</returns>
        public bool ValidateRemoteCertificate(ValidateCertificateInput input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // A certificate that validated without transport policy errors is accepted; otherwise
            // the configured policy decides. The certificate and chain are not examined again.
            return input.TransportPolicyErrors == TransportPolicyErrors.None ||
                Parameters.RemoteCertificateAcceptancePolicy.AcceptAnyCertificate;
        }

        #endregion
    }
}
