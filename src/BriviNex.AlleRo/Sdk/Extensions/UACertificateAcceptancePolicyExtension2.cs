using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions for UACertificateAcceptancePolicy.
    /// </summary>
    internal static class UACertificateAcceptancePolicyExtension2
    {
        /// <summary>
        /// Applies the acceptance policy on a SDK certificate validator.
        /// </summary>
        /// <param name="uaCertificateAcceptancePolicy"></param>
        /// <param name="trustedIssuersCertificateStore">The certificate store to use for trusted issuers. A URI specifier,
        /// or a file path.</param>
        /// <param name="trustedPeersCertificateStore">The certificate store to use for trusted peers. A URI specifier,
        /// or a file path.</param>
        /// <param name="rejectedCertificateStore">The certificate store to use for rejected certificates. A URI specifier,
        /// or a file path.</param>
        /// <param name="sdkCertificateValidator"></param>
        [ThrowsNothing]
        public static void ApplyToSdkCertificateValidator([NotNull] this UACertificateAcceptancePolicy uaCertificateAcceptancePolicy, [NotNull] string trustedIssuersCertificateStore,
            [NotNull] string trustedPeersCertificateStore, [NotNull] string rejectedCertificateStore, [NotNull] CertificateValidator sdkCertificateValidator)
        {
            // Issuers and peers get the same options derived from the policy, so expiry and
            // revocation suppression apply equally to both chains.
            var trustedIssuerCertificates = new CertificateTrustList().UpdateFrom(trustedIssuersCertificateStore,
                uaCertificateAcceptancePolicy.GetSdkCertificateValidationOptions());

            var trustedPeerCertificates = new CertificateTrustList().UpdateFrom(trustedPeersCertificateStore,
                uaCertificateAcceptancePolicy.GetSdkCertificateValidationOptions());

            // The rejected store only records certificates, so it takes the default options and
            // ignores the policy.
            var rejectedCertificateStore2 = new CertificateStoreIdentifier().UpdateFrom(rejectedCertificateStore,
                CertificateValidationOptions.Default);

            // The stores are replaced first; the SHA1 and key size settings below are set
            // afterwards so this update does not leave them at other values.
            sdkCertificateValidator.Update(trustedIssuerCertificates, trustedPeerCertificates, rejectedCertificateStore2);

            sdkCertificateValidator.RejectSHA1SignedCertificates = !uaCertificateAcceptancePolicy.AllowSha1SignedCertificates;
            var minimumCertificateKeySize = uaCertificateAcceptancePolicy.MinimumCertificateKeySize;
            // The validator takes a ushort, so larger policy values are clamped to 65535 instead
            // of wrapping; for example 70000 becomes 65535, not 4464.
            sdkCertificateValidator.SetMinimumCertificateKeySizeDirect(minimumCertificateKeySize <= ushort.MaxValue
                ? (ushort)minimumCertificateKeySize
                : ushort.MaxValue);
        }

        /// <summary>
        /// Returns a combination of certificate validation options that correspond to the values in the policy.
        /// </summary>
        [ThrowsNothing]
        public static CertificateValidationOptions GetSdkCertificateValidationOptions(
            [NotNull] this UACertificateAcceptancePolicy uaCertificateAcceptancePolicy)
        {
            // Default suppresses nothing; each policy check that is switched off adds one
            // suppression flag.
            var result = CertificateValidationOptions.Default;
            // With time checking off, expired certificates are accepted.
            if (!uaCertificateAcceptancePolicy.CheckTimeValidAndNested)
            {
                result |= CertificateValidationOptions.SuppressCertificateExpired;
            }
            // With revocation status not required, an unknown revocation status is accepted.
            if (!uaCertificateAcceptancePolicy.RequireRevocationStatusKnown)
                result |= CertificateValidationOptions.SuppressRevocationStatusUnknown;
            return result;
        }
    }
}
