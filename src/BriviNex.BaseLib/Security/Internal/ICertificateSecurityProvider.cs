using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// Common interface for certificate security providers.
/// </summary>
[InterfaceCompositor(typeof(CertificateSecurityProviderCompositor))]
[ComVisible(false)] // Not supported for scripting
public interface ICertificateSecurityProvider
{
    /// <summary>
    /// Gets local certificates.
    /// </summary>
    /// <param name="input">
    /// Input arguments.
    /// </param>
    [CanBeNull]
    ValueResult<PkiCertificateCollection> GetLocalCertificates([NotNull] GetCertificatesInput input);

    /// <summary>
    /// Selects a local certificate.
    /// </summary>
    /// <param name="sender">
    /// The object that initiated security negotiation.
    /// </param>
    /// <param name="target">
    /// Specified target for authentication.
    /// </param>
    /// <param name="localCertificates">
    /// The list of certificates to choose from.
    /// </param>
    /// <param name="remoteCertificate">
    /// The remote certificate.
    /// </param>
    /// <param name="acceptableIssuers">
    /// The list of acceptable issuers.
    /// </param>
    /// <returns>
    /// The selected certificate.
    /// </returns>
    [CanBeNull]
    IPkiCertificate SelectLocalCertificate([NotNull] object sender, [NotNull] object target,
        [ItemNotNull] [CanBeNull] PkiCertificateCollection localCertificates, [CanBeNull] IPkiCertificate remoteCertificate,
        [ItemNotNull] [CanBeNull] string[] acceptableIssuers);

    /// <summary>
    /// Validates the provided certificate.
    /// </summary>
    /// <param name="input">
    /// Input arguments.
    /// </param>
    /// <returns>
    /// True if accepted, false otherwise.
    /// </returns>
    bool ValidateRemoteCertificate([NotNull] ValidateCertificateInput input);

}
