using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// Certificate security provider built on top of a certificate security interaction.
    /// </summary>
    [ComVisible(false)]
#pragma warning disable CA1506 // Avoid excessive class coupling
    public class InteractionCertificateSecurityProvider : ICertificateSecurityProvider
#pragma warning restore CA1506 // Avoid excessive class coupling
    {
        #region Private Fields

        /// <summary>
        /// Receives the prompts for local certificates and for remote certificate acceptance.
        /// </summary>
        [NotNull]
        private readonly ICertificateSecurityInteraction _certificateSecurityInteraction;

        /// <summary>
        /// Supplies the defaults that are offered to the interaction, or returned if the defaults
        /// cannot be obtained.
        /// </summary>
        [NotNull]
        private readonly Func<GetCertificatesInput, ValueResult<PkiCertificateCollection>>
            _getDefaultLocalCertificatesFunction;

        [NotNull]
        private readonly IServiceProvider _serviceProvider;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionCertificateSecurityProvider"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="certificateSecurityInteraction">The certificate security interaction.</param>
        /// <param name="getDefaultLocalCertificatesFunction">The get default local certificates function.</param>
        /// <param name="parameters">The associated parameters.</param>
        /// <exception cref="ArgumentNullException"><paramref name="serviceProvider" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="certificateSecurityInteraction" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="getDefaultLocalCertificatesFunction" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parameters" /> is <see langword="null" />.</exception>
        public InteractionCertificateSecurityProvider(
            [NotNull] IServiceProvider serviceProvider,
            [NotNull] ICertificateSecurityInteraction certificateSecurityInteraction,
            [NotNull] Func<GetCertificatesInput, ValueResult<PkiCertificateCollection>> getDefaultLocalCertificatesFunction,
            [NotNull] InteractionCertificateSecurityParameters parameters)
        {
            // Each dependency is used later without checks, so all are required here.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(certificateSecurityInteraction, nameof(certificateSecurityInteraction));
            Always.RequiresNotNull(getDefaultLocalCertificatesFunction, nameof(getDefaultLocalCertificatesFunction));
            Always.RequiresNotNull(parameters, nameof(parameters));

            _certificateSecurityInteraction = certificateSecurityInteraction;
            _getDefaultLocalCertificatesFunction = getDefaultLocalCertificatesFunction;
            Parameters = parameters;
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// The associated parameters.
        /// </summary>
        [NotNull]
        public InteractionCertificateSecurityParameters Parameters { get; }

        #region Interface ICertificateSecurityProvider

        /// <summary>
        /// Gets the local certificates for a given sender.
        /// This interface member is part of the <see cref="ICertificateSecurityProvider" />.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>An object that represents a result.</returns>
        public ValueResult<PkiCertificateCollection> GetLocalCertificates(GetCertificatesInput input)
        {
            // The default certificates must be fetched before the interaction is asked, because
            // they become its default answer.
            Always.RequiresNotNull(input, nameof(input));

            // Gets the default result first.
            var getDefaultLocalCertificatesResult = _getDefaultLocalCertificatesFunction(input);
            // A failed default result is passed through as it is, and the interaction is not asked
            // at all.
            if (!getDefaultLocalCertificatesResult.Succeeded)
            {
                return getDefaultLocalCertificatesResult;
            }

            // These defaults are what a synchronizing interaction gives back when it times out
            // waiting for its lock.
            var defaultLocalCertificates = getDefaultLocalCertificatesResult.Value;

            // The caption shows the sender's ToString text, for example in a message box title.
            var caption = $"Local certificates for: {input.Sender}";
            var getLocalCertificatesResultValue = _certificateSecurityInteraction.SupplyLocalCertificates(_serviceProvider,
                caption, input.Target, defaultLocalCertificates, Parameters.GetLocalCertificatesTimeout);

            // ReSharper disable once UseNullPropagationWhenPossible
            if (getLocalCertificatesResultValue != null)
                return ValueResult.Success(getLocalCertificatesResultValue);

            // A null answer from the interaction counts as "not handled", so a compositor can try
            // other providers.
            return null; // Not handled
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

            throw new NotImplementedException().SetErrorId("BriviNex.{C4930B48}");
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

            // The caption is built from the sender's ToString text, as in GetLocalCertificates.
            var caption = $"Validate remote certificate for: {input.Sender}";
            // The default answer passed is false: if the interaction answers with the default, for
            // example after a lock timeout, the certificate is rejected.
            return _certificateSecurityInteraction.AcceptRemoteCertificate(_serviceProvider, caption, input.Target,
                input.Certificate, input.Chain, input.TransportPolicyErrors, false, Parameters.ValidateRemoteCertificateTimeout);
        }

        #endregion
    }
}
