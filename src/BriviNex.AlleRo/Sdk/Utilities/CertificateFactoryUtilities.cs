/*
 * Builds X.509 objects for the OPC UA stack by wrapping Opc.Ua certificate helpers and the .NET
 * CertificateRequest API. The signing-request method reads the certificate's key algorithm once
 * and builds a request with the matching public key. It then merges host names into a new
 * subject-alternative-name extension, copies the usage extensions, and signs with the matching
 * private key.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua.Security.Certificates;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class CertificateFactoryUtilities
    {
        /// <summary>
        /// Creates a new certificate object with the new one providing the private key.
        /// </summary>
        [NotNull]
        public static X509Certificate2 CreateCertificateWithPrivateKey(
            [NotNull] X509Certificate2 certificate, [NotNull] X509Certificate2 certificateWithPrivateKey)
        {
            // No checks are done here, so argument validation and key matching are left to the
            // Opc.Ua factory.
            return Opc.Ua.CertificateFactory.CreateCertificateWithPrivateKey(certificate, certificateWithPrivateKey);
        }

        /// <summary>
        /// Creates a better Certificate Signing Request.
        /// </summary>
        [NotNull]
        public static byte[] CreateSigningRequestBetter([NotNull] X509Certificate2 certificate,
            [CanBeNull][ElementsNotNull] System.Collections.Generic.IList<string> domainNames = null)
        {
            // The request is signed with the certificate's own private key, so a certificate
            // holding only a public key is rejected before any work is done.
            if (!certificate.HasPrivateKey)
            {
                throw new System.NotSupportedException("Need a certificate with a private key.").SetErrorId(@"BriviNex.{A6DCD5D5}");
            }

            System.Security.Cryptography.X509Certificates.CertificateRequest? request;

            // Support creating certificates with ECDSA keys.
            bool isECDsa = X509PfxUtils.IsECDsaSignature(certificate);

            // RSA requests use PKCS#1 padding. Both branches take the hash algorithm from the OID
            // of the certificate's existing signature algorithm, so the request hashes the same
            // way the certificate was signed.
            if (!isECDsa)
            {
                var publicKey = certificate.GetRSAPublicKey();
                request = new System.Security.Cryptography.X509Certificates.CertificateRequest(
                    certificate.SubjectName, publicKey,
                    Opc.Ua.Security.Certificates.Oids.GetHashAlgorithmName(certificate.SignatureAlgorithm.Value),
                    System.Security.Cryptography.RSASignaturePadding.Pkcs1);
            }
            else
            {
                var publicKey = certificate.GetECDsaPublicKey();
                request = new System.Security.Cryptography.X509Certificates.CertificateRequest(
                    certificate.SubjectName, publicKey,
                    Opc.Ua.Security.Certificates.Oids.GetHashAlgorithmName(certificate.SignatureAlgorithm.Value));
            }

            // find the subject alt name extension
            var san = certificate.FindExtension<X509SubjectAltNameExtension>();

            // A list passed in by the caller is extended in place, so after the call it also holds
            // the names added from the certificate.
            if (domainNames == null)
            {
                domainNames = new System.Collections.Generic.List<string>();
            }

            // DNS names and IP addresses from the existing extension are appended only when not
            // already present, compared ignoring case. For example, a caller list ["host"] plus a
            // SAN name "HOST" stays ["host"].
            if (san != null)
            {
                foreach (string domainName in san.DomainNames)
                {
                    if (!domainNames.Any(s => s.Equals(domainName, System.StringComparison.OrdinalIgnoreCase)))
                    {
                        domainNames.Add(domainName);
                    }
                }

                foreach (string ipAddress in san.IPAddresses)
                {
                    if (!domainNames.Any(s => s.Equals(ipAddress, System.StringComparison.OrdinalIgnoreCase)))
                    {
                        domainNames.Add(ipAddress);
                    }
                }
            }

            // generate the SAN extension.
            var ext = new Opc.Ua.Security.Certificates.X509SubjectAltNameExtension(
                Opc.Ua.X509Utils.GetApplicationUriFromCertificate(certificate),
                domainNames);
            // The rebuilt extension carries the application URI read from the certificate plus the
            // merged list, and it is added as non-critical.
            request.CertificateExtensions.Add(
                new System.Security.Cryptography.X509Certificates.X509Extension(ext, false));
            // Key usage and enhanced key usage extensions are copied from the certificate, each
            // one re-wrapped with the critical flag cleared.
            request.CertificateExtensions.AddRange(
                certificate.Extensions.OfType<X509KeyUsageExtension>().Select(
                    @extension => new X509Extension(@extension, false)));
            request.CertificateExtensions.AddRange(
                certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().Select(
                    @extension => new X509Extension(@extension, false)));

            byte[] requestData;
            // The isECDsa flag chosen above also picks the signer, so the signature key always
            // matches the public key placed in the request. The private key is disposed once the
            // request bytes are produced.
            if (!isECDsa)
            {
                // sign request
                using (var privateKey = certificate.GetRSAPrivateKey())
                {
                    var signer2 = X509SignatureGenerator.CreateForRSA(
                        privateKey, System.Security.Cryptography.RSASignaturePadding.Pkcs1);
                    requestData = request.CreateSigningRequest(signer2);
                }
            }
            else
            {
                using (var privateKey = certificate.GetECDsaPrivateKey())
                {
                    var signer = X509SignatureGenerator.CreateForECDsa(privateKey);
                    requestData = request.CreateSigningRequest(signer);
                }
            }

            return requestData;
        }
    }
}
