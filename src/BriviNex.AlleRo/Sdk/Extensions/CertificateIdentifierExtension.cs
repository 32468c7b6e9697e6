using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Extension methods for <see cref="CertificateIdentifier"/>.
/// </summary>
static class CertificateIdentifierExtension
{
    /// <summary>
    /// Finds the corresponding certificate based on the contents of the current instance.
    /// </summary>
    /// <param name="certificateIdentifier">Certificate identifier.</param>
    /// <param name="needPrivateKey">Whether a certificate with a private key is required.</param>
    /// <param name="certificatePasswordProvider">Certificate password provider.</param>
    /// <remarks>
    /// This method has been added instead of using the <see cref="CertificateIdentifier.Find"/> method
    /// because there is some confusion involved with when it returns null and what exceptions it throws
    /// as specific to different <see cref="CertificateStoreIdentifier.StoreType"/>. This method is not guaranteed
    /// to work with user certificate stores (other than Windows).
    /// </remarks>
    [NotNull]
    public static async Task<X509Certificate2?> Find2([NotNull] this CertificateIdentifier certificateIdentifier, bool needPrivateKey, [CanBeNull] ICertificatePasswordProvider? certificatePasswordProvider)
    {
        X509Certificate2? certificate = null;

        // A certificate already in memory is reused, but only if it has a private key or none is
        // needed; otherwise the store is searched again.
        if (
        certificateIdentifier.Certificate != null &&
        (!needPrivateKey || certificateIdentifier.Certificate.HasPrivateKey)
        )
        {
            // Just return the certificate from memory.
            certificate = certificateIdentifier.Certificate;
        }
        else
        {
            using (ICertificateStore certificateStore = CertificateStoreIdentifier.CreateStore(certificateIdentifier.StoreType))
            {
                // The store is opened with noPrivateKeys set to false, so private keys can be
                // loaded along with the certificates.
                certificateStore.Open(certificateIdentifier.StorePath, false);
                certificate = CertificateIdentifier.Find(await certificateStore.EnumerateAsync().ConfigureAwait(false), certificateIdentifier.Thumbprint,
                    certificateIdentifier.SubjectName, null, certificateIdentifier.CertificateType, false);
                if (certificate != null)
                {
                    // The found certificate is cached on the identifier, so later calls take the
                    // in-memory branch.
                    certificateIdentifier.Certificate = certificate;
                }
            }
        }

        // Both a cached certificate and one found in the store can lack a private key, so a
        // separate load is tried whenever one is required.
        if (needPrivateKey && certificate != null && !certificate.HasPrivateKey)
        {
            certificate = await certificateIdentifier.LoadPrivateKeyExAsync(certificatePasswordProvider).ConfigureAwait(false);
        }

        return certificate;
    }

    [NotNull]
    public static async Task<X509Certificate2?> FindByCommonNameAndCertificateType([NotNull] this CertificateIdentifier certificateIdentifier)
    {
        // A null subject name is treated as empty. Without a common name no match is possible, so
        // null is returned before any store is opened.
        string? commonName = X500DistinguishedNameUtilities.FindCommonName(certificateIdentifier.SubjectName ?? "");
        if (commonName is null)
        {
            return null;
        }

        // This is disposed in the finally block, not by using, because it is disposed only if it
        // implements IDisposable.
        ICertificateStore certificateStore = CertificateStoreIdentifier.CreateStore(certificateIdentifier.StoreType);
        try
        {
            certificateStore.Open(certificateIdentifier.StorePath, false);
            X509Certificate2Collection certificates = await certificateStore.EnumerateAsync().ConfigureAwait(false);
            foreach (X509Certificate2 certificate in certificates)
            {
                // Check the subject name
                if (X500DistinguishedNameUtilities.FindCommonName(certificate.Subject ?? "") != commonName)
                {
                    continue;
                }

                // Check the certificate type
                if (certificateIdentifier.CertificateType is not null
                    && CertificateIdentifier.GetCertificateType(certificate) != certificateIdentifier.CertificateType)
                {
                    continue;
                }

                // Match!
                certificateIdentifier.RawData = certificate.RawData;
                // The first matching certificate wins, in store enumeration order. Its raw data is
                // written back to the identifier before it is returned.
                return certificate;
            }
            return null;
        }
        finally
        {
            (certificateStore as IDisposable)?.Dispose();
        }
    }


    /// <summary>
    /// Reverts the current instance to "clean" state.
    /// </summary>
    /// <param name="certificateIdentifier">Certificate identifier.</param>
    /// <remarks>
    /// Based on examination of the <see cref="CertificateIdentifier.Find"/> method.
    /// </remarks>
    public static void RevertToClean([NotNull] this CertificateIdentifier certificateIdentifier)
    {
        // Clears every field that locates or caches a certificate, so a later lookup has to search
        // by the remaining fields, such as the subject name.
        certificateIdentifier.Certificate = null;
        certificateIdentifier.RawData = null;
        certificateIdentifier.StorePath = null;
        certificateIdentifier.Thumbprint = null;
    }
}
