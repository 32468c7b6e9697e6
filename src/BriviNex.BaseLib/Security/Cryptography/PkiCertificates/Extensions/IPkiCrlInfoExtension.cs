using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

/// <summary>
/// Contains Extension Methods for <see cref="IPkiCrlInfo"/> interface.
/// </summary>
[ComVisible(false)]
public static class IPkiCrlInfoExtension
{
    /// <summary>
    /// Returns the first CRL entry revoking a certificate chain of the passed certificate.
    /// </summary>
    /// <remarks>
    /// This involves building a chain and walking through the whole chain,
    /// observing the implicit revocation rules.
    /// </remarks>
    /// <param name="pkiCrlInfo">The <see cref="IPkiCrlInfo"/> instance to query.</param>
    /// <param name="pkiCertificateInfo">The <see cref="IPkiCertificateInfo"/> object defining the certificate.</param>
    /// <param name="checkDate">A <see cref="DateTime"/> value to use as the check date.</param>
    [CanBeNull]
    public static IPkiCrlEntry? FindRevokingCrlEntry([NotNull] this IPkiCrlInfo pkiCrlInfo,
        [NotNull] IPkiCertificateInfo pkiCertificateInfo, System.DateTime checkDate)
    {
        Always.RequiresNotNull(pkiCrlInfo, nameof(pkiCrlInfo));
        Always.RequiresNotNull(pkiCertificateInfo, nameof(pkiCertificateInfo));

        IPkiCertificate pkiCertificate = pkiCertificateInfo.Certificate;
        // Only certificates backed by X509Certificate2 can have a chain built; any other
        // implementation is reported as not revoked.
        if (!(pkiCertificate is X509Certificate2 x509Certificate2))
            return null;

        var chain = new X509Chain();
        // With downloads off, missing intermediates are not fetched, so the chain may stop early
        // and revocations of absent CA certificates go unseen.
#if NET5_0_OR_GREATER // .NET Framework has no such policy setting
        chain.ChainPolicy.DisableCertificateDownloads = true; // Important for performance!
#endif
        // Revocation is checked against this CRL below, so the platform's own online check is
        // turned off.
        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        // A failing or partial build is not treated as an error; whatever elements were built are
        // still walked.
        CryptographyUtilities.SafeCryptographicFunction(() => chain.Build(x509Certificate2));

        // Elements run from the leaf toward the root, so a revoked leaf is reported before a
        // revoked issuer.
        foreach (var chainElement in chain.ChainElements)
        {
            // Create a certificate info object.
            var chainPkiCertificateInfo = new PkiCertificateInfo(new PkiCertificate(chainElement.Certificate));
            // A CRL with no revoked list yields null here, and the loop goes on to the next
            // element.
            IPkiCrlEntry? crlEntry = pkiCrlInfo.RevokedCertificates?.FirstOrDefault(
                (IPkiCrlEntry entry) =>
                    entry.SafeGetCertificateIssuer() == chainPkiCertificateInfo.Issuer &&
                    entry.SafeGetSerialNumber() == chainPkiCertificateInfo.SerialNumber &&
                        checkDate >= entry.SafeGetRevocationDate());
            if (crlEntry is not null)
                return crlEntry;

        }
        // Null means no chain element is revoked by this CRL as of checkDate.
        return null;
    }
}
