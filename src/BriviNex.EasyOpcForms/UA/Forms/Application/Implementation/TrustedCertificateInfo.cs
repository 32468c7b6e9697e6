using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Information about a certificate in the stores of the application, with its trust status.
    /// </summary>
    [DisplayName("Trusted Certificate Info")]
    internal class TrustedCertificateInfo : PkiCertificateInfo
    {
        public TrustedCertificateInfo([NotNull] IPkiCertificate pkiCertificate, CertificateTrustStatus trustStatus, bool isDefault)
            : base(pkiCertificate)
        {
            TrustStatus = trustStatus;
            IsDefault = isDefault;
        }

        /// <summary>
        /// Whether the certificate is one the application currently uses as its own.
        /// </summary>
        [Description("Whether the certificate is one the application currently uses as its own.")]
        [DisplayName("Is Default")]
        public bool IsDefault { get; }

        /// <summary>
        /// The stores the certificate is in, and whether it is revoked.
        /// </summary>
        [Description("The stores the certificate is in, and whether it is revoked.")]
        [DisplayName("Trust Status")]
        public CertificateTrustStatus TrustStatus { get; }
    }
}
