using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.OperationModel;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// Handler certificate security provider.
    /// </summary>
    [ComVisible(false)]
#pragma warning disable CA1506 // Avoid excessive class coupling
    public class HandlerCertificateSecurityProvider : ICertificateSecurityProvider
#pragma warning restore CA1506 // Avoid excessive class coupling
    {
        #region Private Fields

        [NotNull]
        private readonly CertificateSecurityHandler _certificateSecurityHandler;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HandlerCertificateSecurityProvider"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="certificateSecurityHandler"/> is <see langword="null" />.</exception>
        public HandlerCertificateSecurityProvider(
            [NotNull] CertificateSecurityHandler certificateSecurityHandler)
        {
            // The handler is stored and raises the events for every call. It must not be null,
            // because each method uses it without checking.
            Always.RequiresNotNull(certificateSecurityHandler, nameof(certificateSecurityHandler));

            _certificateSecurityHandler = certificateSecurityHandler;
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

            // New event arguments are created for each call, so results from earlier calls do not
            // carry over.
            var eventArgs = new GetCertificatesEventArgs(input.Sender, input.Target);
            // Subscribers fill in the result on the event arguments. The value is read back only
            // after the handler returns.
            _certificateSecurityHandler.OnGetLocalCertificates(eventArgs);
            // If no subscriber sets a result, this is whatever the event arguments hold by
            // default.
            return eventArgs.CertificatesResult;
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

            throw new NotImplementedException().SetErrorId("BriviNex.{DEDA212B}");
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

            var eventArgs = new ValidateCertificateEventArgs(input.Sender, input.Target, input.Certificate, input.Chain,
                input.TransportPolicyErrors);
            _certificateSecurityHandler.OnValidateRemoteCertificate(eventArgs);
            // The decision is whatever the subscribers left in ValidationResult once the event had
            // run.
            return eventArgs.ValidationResult;
        }

        #endregion
    }
}
