using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Error codes in the <see cref="UAClientServerEngine"/> component.
    /// </summary>
    [ComVisible(false)]
    public static class UAClientServerEngineErrorCodes
    {
        /// <summary>
        /// SDK application configuration type mismatch.
        /// </summary>
        public const int SdkApplicationConfigurationTypeMismatch = 201;

        /// <summary>
        /// Could not retrieve internal application configuration stream.
        /// </summary>
        public const int CouldNotRetrieveInternalApplicationConfigurationStream = 202;

        /// <summary>
        /// No SDK application configuration available.
        /// </summary>
        public const int NoSdkApplicationConfigurationAvailable = 204;

        /// <summary>
        /// Own certificate not in trusted peers.
        /// </summary>
        public const int OwnCertificateNotInTrustedPeers = 2301;

        /// <summary>
        /// Own certificate insufficient key size.
        /// </summary>
        public const int OwnCertificateInsufficientKeySize = 2302;

        /// <summary>
        /// Own certificate domain not in certificate.
        /// </summary>
        public const int OwnCertificateDomainNotInCertificate = 2303;

        /// <summary>
        /// Own certificate application URI missing.
        /// </summary>
        public const int OwnCertificateApplicationUriMissing = 2304;

        /// <summary>
        /// Own certificate chain incomplete.
        /// </summary>
        public const int OwnCertificateChainIncomplete = 2305;

        /// <summary>
        /// Own certificate has private key missing or inaccessible.
        /// </summary>
        public const int OwnCertificatePrivateKeyMissingOrInaccessible = 2306;

    }
}
