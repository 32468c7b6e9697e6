/*
 * Splits a blob of concatenated DER encoded X509 certificates into a collection. Each pass reads
 * one certificate starting at the current offset, then advances the offset by the length of that
 * certificate's raw data. Certificates keep their order from the blob, so the first entry is the
 * first certificate stored. Any parse failure is rethrown as a ServiceResultException with
 * BadCertificateInvalid.
 */
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk;

internal class Utils2
{
    /// <summary>
    /// Parses the certificate.
    /// </summary>
    /// <param name="certificateData">The certificate data.</param>
    /// <param name="telemetry">The telemetry.</param>
    /// <param name="useAsnParser">If set to <c>true</c> use ASN parser, otherwise auto-determine.</param>
    /// <returns>Chain of certificate. First cert ist subject cert.</returns>
    [JetBrains.Annotations.ItemNotNull]
    [JetBrains.Annotations.NotNull]
    public static System.Security.Cryptography.X509Certificates.X509Certificate2Collection ParseCertificateChainBlob(System.ReadOnlyMemory<byte> certificateData, [JetBrains.Annotations.CanBeNull] Opc.Ua.ITelemetryContext telemetry, bool useAsnParser = false)
    {
        var chain = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
        var offset = 0;
        // An empty blob skips the loop and returns an empty collection.
        while (offset < certificateData.Length)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 secondDerCertificate;
            try
            {
                var memory = certificateData[offset..];

                // On macOS, or when useAsnParser is true, the slice is first checked with
                // AsnUtils.ParseX509Blob. Its result is discarded, so only an exception from it
                // has any effect.
                if (useAsnParser || System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
                {
                    _ = Opc.Ua.Security.Certificates.AsnUtils.ParseX509Blob(memory);
                }

                // Create gets the whole remainder of the blob from offset onward, not just one
                // certificate. The loop finds the next start from the returned RawData length.
                secondDerCertificate = CertificateFactory2.Create(certificateData[offset..], true);
            }
            catch (System.Exception e)
            {
                // A failure from either parser is rethrown this way, with the original exception
                // kept as the inner exception.
                throw new Opc.Ua.ServiceResultException(Opc.Ua.StatusCodes.BadCertificateInvalid, "Could not parse DER encoded form of a X509 certificate.", innerException: e).SetErrorId("BriviNex.{B12FC2C3}");
            }

            if (secondDerCertificate != null)
            {
                chain.Add(secondDerCertificate);
                // For example, a 1200 byte blob holding certificates of 700 and 500 bytes moves
                // offset from 0 to 700 to 1200, and the loop ends with two entries.
                offset += secondDerCertificate.RawData.Length;
            }
        }

        return chain;
    }
}
