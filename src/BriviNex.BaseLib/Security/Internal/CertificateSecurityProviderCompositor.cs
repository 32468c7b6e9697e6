using System;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Internal
{
    /// <summary>
    /// Compositor of certificate security providers.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class CertificateSecurityProviderCompositor : InterfaceCompositorBase<ICertificateSecurityProvider>, ICertificateSecurityProvider
    {
        #region Interface ICertificateSecurityProvider

        /// <summary>
        /// Gets the local certificates for a given sender.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>An object that represents a result.</returns>
        public ValueResult<PkiCertificateCollection> GetLocalCertificates(GetCertificatesInput input)
        {
            // Asks each composed provider in turn and uses the first result that is not null. A
            // null result from a provider means that provider did not handle the request.
            Always.RequiresNotNull(input, nameof(input));

            return Interfaces.Select(provider => provider.GetLocalCertificates(input)).FirstNotNullOrDefault();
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

            // Same first-non-null rule as GetLocalCertificates. A provider that returns null
            // defers to the next one.
            return Interfaces.Select(provider =>
                provider.SelectLocalCertificate(sender, target, localCertificates, remoteCertificate,
                    acceptableIssuers)).FirstNotNullOrDefault();
        }

        /// <summary>
        /// Validates a remote certificate.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><see langword="true" /> if validation was successful.</returns>
        public bool ValidateRemoteCertificate(ValidateCertificateInput input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // A certificate is accepted if any provider accepts it. Any stops at the first true,
            // so providers after an accepting one are not called. With no providers, the result is
            // false.
            return Interfaces.Any(provider => provider.ValidateRemoteCertificate(input));
        }

        #endregion
    }
}
