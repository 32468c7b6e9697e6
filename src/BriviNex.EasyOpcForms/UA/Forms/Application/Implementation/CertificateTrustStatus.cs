using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Trust status of a certificate.
    /// </summary>
    [Designable(true)]
    [DisplayName2("Certificate Trust Status")]
    [System.Flags]
    internal enum CertificateTrustStatus
    {
        /// <summary>
        /// No value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Own certificate
        /// </summary>
        Own = 1, // 0x0001

        /// <summary>
        /// Trusted certificate
        /// </summary>
        Trusted = 2, // 0x0002

        /// <summary>
        /// Root certificate as well as intermeadiate ones.
        /// </summary>
        Issuer = 4, // 0x0004

        /// <summary>
        /// Revoked certificate
        /// </summary>
        Revoked = 8, // 0x0008

        /// <summary>
        /// Rejected a certificate
        /// </summary>
        Rejected = 16, // 0x0010
    }
}
