// Stand-in for a Global Discovery Server (not the real library): the certificate authority of the stand-in GDS. It
// makes its own self-signed CA certificate and RSA key when it starts, signs certificates for PKCS#10 signing
// requests and for key pairs it makes itself, keeps the serial numbers it revoked and gives its revocation list.
// Certificates are written in DER and signed with RSA here (CertificateRequest does not run under Mono).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Der = Opc.Ua.CertificateFactory.Der;

namespace Opc.Ua.Gds.Server
{
internal sealed class CertificateAuthority : IDisposable
{
    private static readonly byte[] s_sha256WithRsa = Der.Seq(Der.Oid("1.2.840.113549.1.1.11"), Der.Null());
    private readonly RSACryptoServiceProvider m_key = new RSACryptoServiceProvider(2048);
    private readonly byte[] m_name;
    private readonly byte[] m_keyId;
    private readonly Dictionary<string, DateTime> m_revoked = new Dictionary<string, DateTime>();

    public CertificateAuthority(string subjectName)
    {
        m_name = Der.Name(subjectName);
        var spki = SubjectPublicKeyInfo(m_key.ExportParameters(false));
        m_keyId = KeyId(spki);
        Certificate = new X509Certificate2(Sign(DateTime.UtcNow.AddYears(5), m_name, spki,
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
        var request = Elements(certificateRequest);
        var info = Elements(request[0]);
        var spki = info[2];
        using (var rsa = new RSACryptoServiceProvider())
        {
            rsa.ImportParameters(PublicKey(spki));
            if (!rsa.VerifyData(request[0], Content(request[2]).Skip(1).ToArray(), HashOf(request[1]), RSASignaturePadding.Pkcs1))
                throw new ServiceResultException(StatusCodes.BadInvalidArgument, "The signature of the certificate signing request does not hold.");
        }
        return Issue(info[1], spki, applicationUri, domainNames);
    }

    /// <summary>Makes a new RSA key pair and signs a certificate for it.</summary>
    public X509Certificate2 IssueWithNewKeyPair(string subjectName, string applicationUri, IList<string> domainNames, out RSA privateKey)
    {
        // A subject may come slash-separated, root first ("C=US/O=Org/CN=App").
        if (subjectName.Contains("/") && !subjectName.Contains(","))
            subjectName = string.Join(", ", subjectName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).AsEnumerable().Reverse());
        var rsa = new RSACryptoServiceProvider(2048);
        privateKey = rsa;
        return Issue(Der.Name(subjectName), SubjectPublicKeyInfo(rsa.ExportParameters(false)), applicationUri, domainNames);
    }

    /// <summary>Whether the certificate carries this CA's signature.</summary>
    public bool HasIssued(byte[] certificate)
    {
        try
        {
            var parts = Elements(certificate);
            return m_key.VerifyData(parts[0], Content(parts[2]).Skip(1).ToArray(), HashOf(parts[1]), RSASignaturePadding.Pkcs1);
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
        var tbs = new List<byte[]> { Der.Int(new byte[] { 1 }), s_sha256WithRsa, m_name, Der.Time(DateTime.UtcNow), Der.Time(DateTime.UtcNow.AddDays(30)) };
        if (entries.Count > 0) tbs.Add(Der.Seq(entries.ToArray()));
        var tbsCertList = Der.Seq(tbs.ToArray());
        return Der.Seq(tbsCertList, s_sha256WithRsa, Der.BitString(m_key.SignData(tbsCertList, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1), 0));
    }

    private X509Certificate2 Issue(byte[] subject, byte[] spki, string applicationUri, IList<string> domainNames)
    {
        var altNames = new List<byte[]>();
        if (!string.IsNullOrEmpty(applicationUri)) altNames.Add(Der.Tagged(0x86, Encoding.ASCII.GetBytes(applicationUri)));
        foreach (var name in domainNames.Where(d => !string.IsNullOrEmpty(d)).Distinct(StringComparer.OrdinalIgnoreCase))
            altNames.Add(System.Net.IPAddress.TryParse(name, out var ip) ? Der.Tagged(0x87, ip.GetAddressBytes()) : Der.Tagged(0x82, Encoding.ASCII.GetBytes(name)));
        var extensions = new List<byte[]>
        {
            Der.Extension("2.5.29.19", true, Der.Seq()),
            Der.Extension("2.5.29.15", true, Der.BitString(new byte[] { 0xF0 }, 4)),
            Der.Extension("2.5.29.37", false, Der.Seq(Der.Oid("1.3.6.1.5.5.7.3.1"), Der.Oid("1.3.6.1.5.5.7.3.2"))),
            Der.Extension("2.5.29.14", false, Der.OctetString(KeyId(spki))),
            Der.Extension("2.5.29.35", false, Der.Seq(Der.Tagged(0x80, m_keyId))),
        };
        if (altNames.Count > 0) extensions.Add(Der.Extension("2.5.29.17", false, Der.Seq(altNames.ToArray())));
        return new X509Certificate2(Sign(DateTime.UtcNow.AddYears(1), subject, spki, extensions.ToArray()));
    }

    /// <summary>A certificate issued by this CA, valid from yesterday until the given time.</summary>
    private byte[] Sign(DateTime notAfter, byte[] subject, byte[] spki, params byte[][] extensions)
    {
        var serial = Nonce.CreateRandomNonceData(16);
        serial[0] = (byte)((serial[0] & 0x7F) | 0x40);
        var tbs = Der.Seq(Der.Tagged(0xA0, Der.Int(new byte[] { 2 })), Der.Int(serial), s_sha256WithRsa, m_name,
            Der.Seq(Der.Time(DateTime.UtcNow.AddDays(-1)), Der.Time(notAfter)), subject, spki, Der.Tagged(0xA3, Der.Seq(extensions)));
        return Der.Seq(tbs, s_sha256WithRsa, Der.BitString(m_key.SignData(tbs, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1), 0));
    }

    private static byte[] SubjectPublicKeyInfo(RSAParameters p)
        => Der.Seq(Der.Seq(Der.Oid("1.2.840.113549.1.1.1"), Der.Null()), Der.BitString(Der.Seq(Der.UInt(p.Modulus), Der.UInt(p.Exponent)), 0));

    private static RSAParameters PublicKey(byte[] spki)
    {
        var key = Elements(Content(Elements(spki)[1]).Skip(1).ToArray());
        return new RSAParameters { Modulus = Unsigned(Content(key[0])), Exponent = Unsigned(Content(key[1])) };
    }

    private static byte[] KeyId(byte[] spki)
    {
        using (var sha1 = SHA1.Create()) return sha1.ComputeHash(Content(Elements(spki)[1]).Skip(1).ToArray());
    }

    private static HashAlgorithmName HashOf(byte[] algorithmIdentifier)
    {
        var oid = Elements(algorithmIdentifier)[0];
        if (oid.SequenceEqual(Der.Oid("1.2.840.113549.1.1.5"))) return HashAlgorithmName.SHA1;
        if (oid.SequenceEqual(Der.Oid("1.2.840.113549.1.1.12"))) return HashAlgorithmName.SHA384;
        if (oid.SequenceEqual(Der.Oid("1.2.840.113549.1.1.13"))) return HashAlgorithmName.SHA512;
        if (oid.SequenceEqual(Der.Oid("1.2.840.113549.1.1.11"))) return HashAlgorithmName.SHA256;
        throw new ServiceResultException(StatusCodes.BadInvalidArgument, "Only RSA signatures with SHA-1 or SHA-2 are supported.");
    }

    /// <summary>The serial number (its DER INTEGER, in hex) of a certificate.</summary>
    private static string SerialNumber(byte[] certificate) => BitConverter.ToString(Elements(Elements(certificate)[0])[1]);

    private static byte[] FromHex(string hex) => hex.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();

    private static byte[] Unsigned(byte[] integer) => integer.Length > 1 && integer[0] == 0 ? integer.Skip(1).ToArray() : integer;

    /// <summary>The elements (each with its tag and length) inside the constructed DER element that <paramref name="der"/> starts with.</summary>
    private static List<byte[]> Elements(byte[] der)
    {
        int pos = 1;
        int end = ReadLength(der, ref pos) + pos;
        var elements = new List<byte[]>();
        while (pos < end)
        {
            int start = pos++;
            int length = ReadLength(der, ref pos);
            pos += length;
            elements.Add(der.Skip(start).Take(pos - start).ToArray());
        }
        return elements;
    }

    private static byte[] Content(byte[] element)
    {
        int pos = 1;
        int length = ReadLength(element, ref pos);
        return element.Skip(pos).Take(length).ToArray();
    }

    private static int ReadLength(byte[] der, ref int pos)
    {
        int length = der[pos++];
        if (length < 0x80) return length;
        int count = length & 0x7F;
        length = 0;
        for (int i = 0; i < count; i++) length = (length << 8) | der[pos++];
        return length;
    }
}
}
