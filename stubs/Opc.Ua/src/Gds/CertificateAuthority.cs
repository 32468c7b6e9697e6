// Stand-in for a Global Discovery Server (not the real library): the certificate authority of the stand-in GDS. It
// makes its own self-signed CA certificate and RSA key when it starts, signs certificates for PKCS#10 signing
// requests and for key pairs it makes itself, keeps the serial numbers it revoked and gives its revocation list.
// Certificates are written and signed by the stand-in CertificateFactory (in DER, with RSA: CertificateRequest does not run under Mono).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Der = Opc.Ua.CertificateFactory.Der;

namespace Opc.Ua.Gds.Server
{
internal sealed class CertificateAuthority : IDisposable
{
    private readonly RSACryptoServiceProvider m_key = new RSACryptoServiceProvider(2048);
    private readonly byte[] m_name;
    private readonly byte[] m_keyId;
    private readonly Dictionary<string, DateTime> m_revoked = new Dictionary<string, DateTime>();

    public CertificateAuthority(string subjectName)
    {
        m_name = Der.Name(subjectName);
        var publicKey = m_key.ExportParameters(false);
        m_keyId = CertificateFactory.KeyId(publicKey);
        Certificate = new X509Certificate2(CertificateFactory.SignCertificate(m_name, m_key, m_name, publicKey, DateTime.UtcNow.AddDays(-1),
            DateTime.UtcNow.AddYears(5), HashAlgorithmName.SHA256, Serial(),
            Der.Extension("2.5.29.19", true, Der.Seq(Der.Boolean(true))),
            Der.Extension("2.5.29.15", true, Der.BitString(new byte[] { 0x06 }, 1)),
            Der.Extension("2.5.29.14", false, Der.OctetString(m_keyId))));
    }

    /// <summary>The self-signed CA certificate.</summary>
    public X509Certificate2 Certificate { get; }

    public void Dispose() => m_key.Dispose();

    /// <summary>Signs a certificate for the subject and public key of a PKCS#10 request whose own signature holds.</summary>
    public X509Certificate2 SignRequest(byte[] certificateRequest, string applicationUri, IList<string> domainNames)
    {
        var request = Der.Elements(certificateRequest);
        var info = Der.Elements(request[0]);
        var publicKey = PublicKey(info[2]);
        using (var rsa = new RSACryptoServiceProvider())
        {
            rsa.ImportParameters(publicKey);
            if (!rsa.VerifyData(request[0], Der.Content(request[2]).Skip(1).ToArray(), HashOf(request[1]), RSASignaturePadding.Pkcs1))
                throw new ServiceResultException(StatusCodes.BadInvalidArgument, "The signature of the certificate signing request does not hold.");
        }
        return Issue(info[1], publicKey, applicationUri, domainNames);
    }

    /// <summary>Makes a new RSA key pair and signs a certificate for it.</summary>
    public X509Certificate2 IssueWithNewKeyPair(string subjectName, string applicationUri, IList<string> domainNames, out RSA privateKey)
    {
        // A subject may come slash-separated, root first ("C=US/O=Org/CN=App").
        if (subjectName.Contains("/") && !subjectName.Contains(","))
            subjectName = string.Join(", ", subjectName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).AsEnumerable().Reverse());
        var rsa = new RSACryptoServiceProvider(2048);
        privateKey = rsa;
        return Issue(Der.Name(subjectName), rsa.ExportParameters(false), applicationUri, domainNames);
    }

    /// <summary>Whether the certificate carries this CA's signature.</summary>
    public bool HasIssued(byte[] certificate)
    {
        try
        {
            var parts = Der.Elements(certificate);
            return m_key.VerifyData(parts[0], Der.Content(parts[2]).Skip(1).ToArray(), HashOf(parts[1]), RSASignaturePadding.Pkcs1);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is CryptographicException)
        {
            return false;
        }
    }

    public void Revoke(byte[] certificate)
    {
        lock (m_revoked)
            if (!m_revoked.ContainsKey(SerialNumber(certificate))) m_revoked.Add(SerialNumber(certificate), DateTime.UtcNow);
    }

    public bool IsRevoked(byte[] certificate)
    {
        lock (m_revoked) return m_revoked.ContainsKey(SerialNumber(certificate));
    }

    /// <summary>The certificate revocation list (X.509 v2 CRL) of the serial numbers revoked so far.</summary>
    public byte[] RevocationList()
    {
        List<byte[]> entries;
        lock (m_revoked) entries = m_revoked.Select(r => Der.Seq(FromHex(r.Key), Der.Time(r.Value))).ToList();
        var signatureAlgorithm = Der.SignatureAlgorithm(HashAlgorithmName.SHA256);
        var tbs = new List<byte[]> { Der.Int(new byte[] { 1 }), signatureAlgorithm, m_name, Der.Time(DateTime.UtcNow), Der.Time(DateTime.UtcNow.AddDays(30)) };
        if (entries.Count > 0) tbs.Add(Der.Seq(entries.ToArray()));
        var tbsCertList = Der.Seq(tbs.ToArray());
        return Der.Seq(tbsCertList, signatureAlgorithm, Der.BitString(m_key.SignData(tbsCertList, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1), 0));
    }

    /// <summary>An application certificate signed by this CA (naming it as the authority), valid from yesterday for a year.</summary>
    private X509Certificate2 Issue(byte[] subject, RSAParameters publicKey, string applicationUri, IList<string> domainNames)
        => new X509Certificate2(CertificateFactory.IssueApplicationCertificate(m_name, m_key, subject, publicKey, applicationUri,
            domainNames.Distinct(StringComparer.OrdinalIgnoreCase), DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddYears(1), HashAlgorithmName.SHA256, Serial(),
            Der.Extension("2.5.29.35", false, Der.Seq(Der.Tagged(0x80, m_keyId)))));

    /// <summary>A random positive serial number of 16 bytes.</summary>
    private static byte[] Serial()
    {
        var serial = Nonce.CreateRandomNonceData(16);
        serial[0] = (byte)((serial[0] & 0x7F) | 0x40);
        return serial;
    }

    /// <summary>The RSA public key of a SubjectPublicKeyInfo.</summary>
    private static RSAParameters PublicKey(byte[] spki)
    {
        var key = Der.Elements(Der.Content(Der.Elements(spki)[1]).Skip(1).ToArray());
        return new RSAParameters { Modulus = Der.ReadUInt(key[0]), Exponent = Der.ReadUInt(key[1]) };
    }

    private static HashAlgorithmName HashOf(byte[] algorithmIdentifier)
        => Der.HashOf(algorithmIdentifier)
            ?? throw new ServiceResultException(StatusCodes.BadInvalidArgument, "Only RSA signatures with SHA-1 or SHA-2 are supported.");

    /// <summary>The serial number (its DER INTEGER, in hex) of a certificate.</summary>
    private static string SerialNumber(byte[] certificate) => BitConverter.ToString(Der.Elements(Der.Elements(certificate)[0])[1]);

    private static byte[] FromHex(string hex) => hex.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
}
}
