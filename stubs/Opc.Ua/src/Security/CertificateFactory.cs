// Stand-in for the OPC UA .NET stack (not the real library): creation of self-signed application instance
// certificates (and of those the stand-in GDS's CA signs). The X.509 structure is written in DER here (with a small
// DER reader beside the writer) and signed with RSA (so it also works where CertificateRequest is not available, as
// under Mono); the private key is attached through a PKCS#12 blob built here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace Opc.Ua
{
public interface ICertificateBuilder
{
    ICertificateBuilder SetLifeTime(ushort months);
    ICertificateBuilder SetNotBefore(DateTime notBefore);
    ICertificateBuilder SetNotAfter(DateTime notAfter);
    ICertificateBuilder SetRSAKeySize(ushort keySize);
    ICertificateBuilder SetHashAlgorithm(HashAlgorithmName hashAlgorithmName);
    ICertificateBuilder SetSerialNumberLength(int length);
    X509Certificate2 CreateForRSA();
}

public static class CertificateFactory
{
    public const ushort DefaultKeySize = 2048;
    public const ushort DefaultLifeTime = 12;

    public static ICertificateBuilder CreateCertificate(string subjectName) => new Builder(null, null, subjectName, null);
    public static ICertificateBuilder CreateCertificate(string applicationUri, string applicationName, string subjectName, IList<string> domainNames)
        => new Builder(applicationUri, applicationName, subjectName, domainNames);

    /// <summary>Returns the certificate with the private key of another certificate carrying the same public key.</summary>
    public static X509Certificate2 CreateCertificateWithPrivateKey(X509Certificate2 certificate, X509Certificate2 certificateWithPrivateKey)
    {
        if (!certificateWithPrivateKey.HasPrivateKey) throw new NotSupportedException("Need a certificate with a private key.");
        var rsa = certificateWithPrivateKey.GetRSAPrivateKey() ?? throw new NotSupportedException("Only RSA keys are supported.");
        return AttachPrivateKey(certificate, rsa);
    }

    /// <summary>Returns the certificate with an RSA private key read from PEM (PKCS#1 or unencrypted PKCS#8).</summary>
    public static X509Certificate2 CreateCertificateWithPEMPrivateKey(X509Certificate2 certificate, byte[] pemDataBlob, char[] password = null)
    {
        var text = Encoding.ASCII.GetString(pemDataBlob ?? Array.Empty<byte>());
        var parameters = Pem.ReadRsaPrivateKey(text);
        var rsa = new RSACryptoServiceProvider();
        rsa.ImportParameters(parameters);
        return AttachPrivateKey(certificate, rsa);
    }

    internal static X509Certificate2 AttachPrivateKey(X509Certificate2 certificate, RSA rsa)
    {
        // The key is attached by building a PKCS#12 blob by hand and loading it again: setting
        // X509Certificate2.PrivateKey is not supported on every runtime (Mono throws).
        var pfx = BuildPfx(certificate.RawData, rsa.ExportParameters(true));
        return new X509Certificate2(pfx, string.Empty, X509KeyStorageFlags.Exportable);
    }

    /// <summary>Builds a PKCS#12 blob (empty password unless one is given, SHA-1 MAC) with one certificate and its RSA key.</summary>
    internal static byte[] BuildPfx(byte[] certificateDer, RSAParameters p, string password = "")
    {
        var secret = Encoding.BigEndianUnicode.GetBytes(password + "\0"); // BMPString with its terminating NUL (RFC 7292 B.1)
        var rsaPrivateKey = Der.Seq(Der.Int(new byte[] { 0 }), Der.UInt(p.Modulus), Der.UInt(p.Exponent), Der.UInt(p.D), Der.UInt(p.P), Der.UInt(p.Q),
            Der.UInt(p.DP), Der.UInt(p.DQ), Der.UInt(p.InverseQ));
        var privateKeyInfo = Der.Seq(Der.Int(new byte[] { 0 }), Der.Seq(Der.Oid("1.2.840.113549.1.1.1"), Der.Null()), Der.OctetString(rsaPrivateKey));
        byte[] localKeyId;
        using (var sha1 = SHA1.Create()) localKeyId = sha1.ComputeHash(certificateDer);
        var attributes = Der.Set(Der.Seq(Der.Oid("1.2.840.113549.1.9.21"), Der.Set(Der.OctetString(localKeyId))));
        // The key goes into a pkcs8ShroudedKeyBag (pbeWithSHAAnd3-KeyTripleDES-CBC, with the password):
        // some PKCS#12 readers (BoringSSL under Mono) skip plain key bags.
        var keySalt = Nonce.CreateRandomNonceData(8);
        byte[] encryptedKey;
        using (var des = TripleDES.Create())
        {
            des.Mode = CipherMode.CBC; des.Padding = PaddingMode.PKCS7;
            des.Key = Pkcs12Kdf(secret, keySalt, 1, 1, 24);
            des.IV = Pkcs12Kdf(secret, keySalt, 1, 2, 8);
            using (var enc = des.CreateEncryptor()) encryptedKey = enc.TransformFinalBlock(privateKeyInfo, 0, privateKeyInfo.Length);
        }
        var encryptedPrivateKeyInfo = Der.Seq(Der.Seq(Der.Oid("1.2.840.113549.1.12.1.3"), Der.Seq(Der.OctetString(keySalt), Der.Int(new byte[] { 1 }))),
            Der.OctetString(encryptedKey));
        var keyBag = Der.Seq(Der.Oid("1.2.840.113549.1.12.10.1.2"), Der.Tagged(0xA0, encryptedPrivateKeyInfo), attributes);
        var certBag = Der.Seq(Der.Oid("1.2.840.113549.1.12.10.1.3"),
            Der.Tagged(0xA0, Der.Seq(Der.Oid("1.2.840.113549.1.9.22.1"), Der.Tagged(0xA0, Der.OctetString(certificateDer)))), attributes);
        byte[] Data(byte[] content) => Der.Seq(Der.Oid("1.2.840.113549.1.7.1"), Der.Tagged(0xA0, Der.OctetString(content)));
        var authenticatedSafe = Der.Seq(Data(Der.Seq(certBag)), Data(Der.Seq(keyBag)));
        var salt = Nonce.CreateRandomNonceData(8);
        const int iterations = 1;
        var macKey = Pkcs12Kdf(secret, salt, iterations, 3, 20);
        byte[] mac;
        using (var hmac = new HMACSHA1(macKey)) mac = hmac.ComputeHash(authenticatedSafe);
        var macData = Der.Seq(Der.Seq(Der.Seq(Der.Oid("1.3.14.3.2.26"), Der.Null()), Der.OctetString(mac)), Der.OctetString(salt), Der.Int(new byte[] { iterations }));
        return Der.Seq(Der.Int(new byte[] { 3 }), Data(authenticatedSafe), macData);
    }

    /// <summary>PKCS#12 key derivation (RFC 7292 B.2) with SHA-1.</summary>
    private static byte[] Pkcs12Kdf(byte[] password, byte[] salt, int iterations, byte id, int length)
    {
        const int u = 20, v = 64;
        byte[] Repeat(byte[] src) { if (src.Length == 0) return src; var r = new byte[v * ((src.Length + v - 1) / v)]; for (int i = 0; i < r.Length; i++) r[i] = src[i % src.Length]; return r; }
        var d = Enumerable.Repeat(id, v).ToArray();
        var input = Repeat(salt).Concat(Repeat(password)).ToArray();
        var output = new List<byte>();
        using (var sha1 = SHA1.Create())
        {
            while (output.Count < length)
            {
                var a = sha1.ComputeHash(d.Concat(input).ToArray());
                for (int i = 1; i < iterations; i++) a = sha1.ComputeHash(a);
                output.AddRange(a);
                var b = new byte[v];
                for (int i = 0; i < v; i++) b[i] = a[i % u];
                for (int j = 0; j < input.Length; j += v)
                {
                    int carry = 1;
                    for (int k = v - 1; k >= 0; k--)
                    {
                        int sum = input[j + k] + b[k] + carry;
                        input[j + k] = (byte)sum;
                        carry = sum >> 8;
                    }
                }
            }
        }
        return output.Take(length).ToArray();
    }

    private sealed class Builder : ICertificateBuilder
    {
        private readonly string m_applicationUri;
        private readonly string m_subjectName;
        private readonly IList<string> m_domainNames;
        private DateTime m_notBefore = DateTime.UtcNow.AddDays(-1).Date;
        private DateTime? m_notAfter;
        private ushort m_lifeTime = DefaultLifeTime;
        private ushort m_keySize = DefaultKeySize;
        private HashAlgorithmName m_hash = HashAlgorithmName.SHA256;
        private int m_serialLength = 16;

        public Builder(string applicationUri, string applicationName, string subjectName, IList<string> domainNames)
        {
            m_applicationUri = applicationUri;
            m_domainNames = domainNames ?? new List<string>();
            if (string.IsNullOrEmpty(subjectName)) subjectName = "CN=" + (applicationName ?? "UA Application");
            else if (!subjectName.Contains("=")) subjectName = "CN=" + subjectName;
            if (m_domainNames.Count > 0) subjectName = Regex.Replace(subjectName, "DC=localhost", "DC=" + m_domainNames[0], RegexOptions.IgnoreCase);
            m_subjectName = subjectName;
        }

        public ICertificateBuilder SetLifeTime(ushort months) { m_lifeTime = months == 0 ? DefaultLifeTime : months; return this; }
        public ICertificateBuilder SetNotBefore(DateTime notBefore) { m_notBefore = notBefore.ToUniversalTime(); return this; }
        public ICertificateBuilder SetNotAfter(DateTime notAfter) { m_notAfter = notAfter.ToUniversalTime(); return this; }
        public ICertificateBuilder SetRSAKeySize(ushort keySize) { m_keySize = keySize == 0 ? DefaultKeySize : keySize; return this; }
        public ICertificateBuilder SetHashAlgorithm(HashAlgorithmName hashAlgorithmName) { m_hash = hashAlgorithmName; return this; }
        public ICertificateBuilder SetSerialNumberLength(int length) { m_serialLength = Math.Max(1, Math.Min(20, length)); return this; }

        public X509Certificate2 CreateForRSA()
        {
            using (var rsa = new RSACryptoServiceProvider(m_keySize))
            {
                var serial = Nonce.CreateRandomNonceData((uint)m_serialLength);
                serial[0] &= 0x7F;
                var name = Der.Name(m_subjectName);
                var certificate = new X509Certificate2(IssueApplicationCertificate(name, rsa, name, rsa.ExportParameters(false), m_applicationUri, m_domainNames,
                    m_notBefore, m_notAfter ?? m_notBefore.AddMonths(m_lifeTime), m_hash, serial));
                return AttachPrivateKey(certificate, rsa);
            }
        }
    }

    /// <summary>
    /// An application instance certificate (DER) for the subject and public key, signed with the issuer's key (self-signed when
    /// that is the subject's own key): basic constraints (no CA), key usage (with certificate signing only when self-signed),
    /// server and client authentication, the subject key id, the extra extensions, and the application URI and the domain
    /// names as alternative names.
    /// </summary>
    internal static byte[] IssueApplicationCertificate(byte[] issuerName, RSA issuerKey, byte[] subjectName, RSAParameters publicKey,
        string applicationUri, IEnumerable<string> domainNames, DateTime notBefore, DateTime notAfter, HashAlgorithmName hash, byte[] serial,
        params byte[][] extraExtensions)
    {
        bool selfSigned = issuerKey.ExportParameters(false).Modulus.SequenceEqual(publicKey.Modulus);
        var altNames = new List<byte[]>();
        if (!string.IsNullOrEmpty(applicationUri)) altNames.Add(Der.Tagged(0x86, Encoding.ASCII.GetBytes(applicationUri)));
        foreach (var d in domainNames.Where(d => !string.IsNullOrEmpty(d)))
            altNames.Add(System.Net.IPAddress.TryParse(d, out var ip) ? Der.Tagged(0x87, ip.GetAddressBytes()) : Der.Tagged(0x82, Encoding.ASCII.GetBytes(d)));
        var extensions = new List<byte[]>
        {
            Der.Extension("2.5.29.19", true, Der.Seq()),
            Der.Extension("2.5.29.15", true, selfSigned ? Der.BitString(new byte[] { 0xF4 }, 2) : Der.BitString(new byte[] { 0xF0 }, 4)),
            Der.Extension("2.5.29.37", false, Der.Seq(Der.Oid("1.3.6.1.5.5.7.3.1"), Der.Oid("1.3.6.1.5.5.7.3.2"))),
            Der.Extension("2.5.29.14", false, Der.OctetString(KeyId(publicKey))),
        };
        extensions.AddRange(extraExtensions);
        if (altNames.Count > 0) extensions.Add(Der.Extension("2.5.29.17", false, Der.Seq(altNames.ToArray())));
        return SignCertificate(issuerName, issuerKey, subjectName, publicKey, notBefore, notAfter, hash, serial, extensions.ToArray());
    }

    /// <summary>An X.509 v3 certificate (DER) for the subject and public key with the given extensions, signed with the issuer's key.</summary>
    internal static byte[] SignCertificate(byte[] issuerName, RSA issuerKey, byte[] subjectName, RSAParameters publicKey,
        DateTime notBefore, DateTime notAfter, HashAlgorithmName hash, byte[] serial, params byte[][] extensions)
    {
        var signatureAlgorithm = Der.SignatureAlgorithm(hash);
        var spki = Der.Seq(Der.Seq(Der.Oid("1.2.840.113549.1.1.1"), Der.Null()), Der.BitString(Der.Seq(Der.UInt(publicKey.Modulus), Der.UInt(publicKey.Exponent)), 0));
        var tbs = Der.Seq(
            Der.Tagged(0xA0, Der.Int(new byte[] { 2 })),
            Der.Int(serial),
            signatureAlgorithm,
            issuerName,
            Der.Seq(Der.Time(notBefore), Der.Time(notAfter)),
            subjectName,
            spki,
            Der.Tagged(0xA3, Der.Seq(extensions)));
        return Der.Seq(tbs, signatureAlgorithm, Der.BitString(issuerKey.SignData(tbs, hash, RSASignaturePadding.Pkcs1), 0));
    }

    /// <summary>The key identifier of an RSA public key: the SHA-1 hash of its DER form (RSAPublicKey).</summary>
    internal static byte[] KeyId(RSAParameters publicKey)
    {
        using (var sha1 = SHA1.Create()) return sha1.ComputeHash(Der.Seq(Der.UInt(publicKey.Modulus), Der.UInt(publicKey.Exponent)));
    }

    /// <summary>Minimal DER writer for certificate structures.</summary>
    internal static class Der
    {
        public static byte[] Tagged(byte tag, byte[] content)
        {
            var ms = new MemoryStream();
            ms.WriteByte(tag);
            WriteLength(ms, content.Length);
            ms.Write(content, 0, content.Length);
            return ms.ToArray();
        }
        private static void WriteLength(Stream s, int length)
        {
            if (length < 0x80) { s.WriteByte((byte)length); return; }
            var bytes = new List<byte>();
            for (int l = length; l > 0; l >>= 8) bytes.Insert(0, (byte)(l & 0xFF));
            s.WriteByte((byte)(0x80 | bytes.Count));
            foreach (var b in bytes) s.WriteByte(b);
        }
        public static byte[] Seq(params byte[][] items) => Tagged(0x30, items.SelectMany(i => i).ToArray());
        public static byte[] Set(params byte[][] items) => Tagged(0x31, items.SelectMany(i => i).ToArray());
        public static byte[] Null() => new byte[] { 0x05, 0x00 };
        public static byte[] Int(byte[] bigEndian) => Tagged(0x02, bigEndian);
        public static byte[] UInt(byte[] bigEndian)
        {
            int i = 0;
            while (i < bigEndian.Length - 1 && bigEndian[i] == 0) i++;
            var trimmed = bigEndian.Skip(i).ToArray();
            return Tagged(0x02, (trimmed[0] & 0x80) != 0 ? new byte[] { 0 }.Concat(trimmed).ToArray() : trimmed);
        }
        public static byte[] BitString(byte[] content, byte unusedBits) => Tagged(0x03, new[] { unusedBits }.Concat(content).ToArray());
        public static byte[] OctetString(byte[] content) => Tagged(0x04, content);
        public static byte[] Boolean(bool value) => new byte[] { 0x01, 0x01, value ? (byte)0xFF : (byte)0x00 };
        public static byte[] Time(DateTime time)
        {
            time = time.ToUniversalTime();
            return time.Year < 2050
                ? Tagged(0x17, Encoding.ASCII.GetBytes(time.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + "Z"))
                : Tagged(0x18, Encoding.ASCII.GetBytes(time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "Z"));
        }
        public static byte[] Oid(string oid)
        {
            var arcs = oid.Split('.').Select(a => ulong.Parse(a, CultureInfo.InvariantCulture)).ToArray();
            var ms = new MemoryStream();
            ms.WriteByte((byte)(arcs[0] * 40 + arcs[1]));
            for (int i = 2; i < arcs.Length; i++)
            {
                var stack = new Stack<byte>();
                var v = arcs[i];
                stack.Push((byte)(v & 0x7F));
                for (v >>= 7; v > 0; v >>= 7) stack.Push((byte)(0x80 | (v & 0x7F)));
                while (stack.Count > 0) ms.WriteByte(stack.Pop());
            }
            return Tagged(0x06, ms.ToArray());
        }
        public static byte[] Extension(string oid, bool critical, byte[] value)
            => critical ? Seq(Oid(oid), Boolean(true), OctetString(value)) : Seq(Oid(oid), OctetString(value));

        /// <summary>The RSA (PKCS#1 v1.5) signature algorithms by their hash.</summary>
        private static readonly (HashAlgorithmName Hash, string Oid)[] s_rsaSignatures =
        {
            (HashAlgorithmName.SHA1, "1.2.840.113549.1.1.5"), (HashAlgorithmName.SHA256, "1.2.840.113549.1.1.11"),
            (HashAlgorithmName.SHA384, "1.2.840.113549.1.1.12"), (HashAlgorithmName.SHA512, "1.2.840.113549.1.1.13"),
        };

        /// <summary>The AlgorithmIdentifier of RSA signatures with the hash (that of SHA-256 for a hash not in the table).</summary>
        public static byte[] SignatureAlgorithm(HashAlgorithmName hash)
            => Seq(Oid(s_rsaSignatures.FirstOrDefault(s => s.Hash == hash).Oid ?? "1.2.840.113549.1.1.11"), Null());

        /// <summary>The hash of an RSA signature AlgorithmIdentifier; null for one not in the table.</summary>
        public static HashAlgorithmName? HashOf(byte[] algorithmIdentifier)
        {
            var oid = Elements(algorithmIdentifier)[0];
            foreach (var s in s_rsaSignatures)
                if (oid.SequenceEqual(Oid(s.Oid))) return s.Hash;
            return null;
        }

        /// <summary>A distinguished name "CN=a, O=b, DC=c" as an X.501 Name (in the order written).</summary>
        public static byte[] Name(string subject)
        {
            var rdns = new List<byte[]>();
            foreach (var part in subject.Split(',').Select(p => p.Trim()).Where(p => p.Contains("=")))
            {
                var key = part.Substring(0, part.IndexOf('=')).Trim().ToUpperInvariant();
                var value = part.Substring(part.IndexOf('=') + 1).Trim().Trim('"');
                string oid; byte tag = 0x0C;
                switch (key)
                {
                    case "CN": oid = "2.5.4.3"; break;
                    case "O": oid = "2.5.4.10"; break;
                    case "OU": oid = "2.5.4.11"; break;
                    case "C": oid = "2.5.4.6"; tag = 0x13; break;
                    case "S": case "ST": oid = "2.5.4.8"; break;
                    case "L": oid = "2.5.4.7"; break;
                    case "DC": oid = "0.9.2342.19200300.100.1.25"; tag = 0x16; break;
                    case "E": oid = "1.2.840.113549.1.9.1"; tag = 0x16; break;
                    default: continue;
                }
                rdns.Add(Set(Seq(Oid(oid), Tagged(tag, Encoding.UTF8.GetBytes(value)))));
            }
            // Written in reverse, as X500DistinguishedName does, so Subject reads back in the given order.
            rdns.Reverse();
            return Seq(rdns.ToArray());
        }

        // ---- reading ----

        /// <summary>The elements (each with its tag and length) inside the constructed DER element that <paramref name="der"/> starts
        /// with; with a tag given, that element must carry it.</summary>
        public static List<byte[]> Elements(byte[] der, int tag = -1)
        {
            CheckTag(der, tag);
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

        /// <summary>The content of a DER element; with a tag given, the element must carry it.</summary>
        public static byte[] Content(byte[] element, int tag = -1)
        {
            CheckTag(element, tag);
            int pos = 1;
            int length = ReadLength(element, ref pos);
            return element.Skip(pos).Take(length).ToArray();
        }

        /// <summary>The value of a DER INTEGER as an unsigned big-endian number (without the leading zero of the encoding).</summary>
        public static byte[] ReadUInt(byte[] element)
        {
            var v = Content(element, 0x02);
            return v.Length > 1 && v[0] == 0 ? v.Skip(1).ToArray() : v;
        }

        private static void CheckTag(byte[] element, int tag)
        {
            if (tag >= 0 && element[0] != tag) throw new CryptographicException("Unexpected DER tag.");
        }

        /// <summary>Reads the length octets at <paramref name="pos"/> (moving past them).</summary>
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

    /// <summary>Reads an RSA private key from PEM (PKCS#1 "RSA PRIVATE KEY" or PKCS#8 "PRIVATE KEY").</summary>
    private static class Pem
    {
        public static RSAParameters ReadRsaPrivateKey(string pem)
        {
            bool pkcs8 = pem.Contains("-----BEGIN PRIVATE KEY-----");
            bool pkcs1 = pem.Contains("-----BEGIN RSA PRIVATE KEY-----");
            if (!pkcs8 && !pkcs1) throw new NotSupportedException("Only unencrypted PKCS#1 or PKCS#8 RSA private keys are supported.");
            var label = pkcs8 ? "PRIVATE KEY" : "RSA PRIVATE KEY";
            int start = pem.IndexOf("-----BEGIN " + label + "-----", StringComparison.Ordinal) + ("-----BEGIN " + label + "-----").Length;
            int end = pem.IndexOf("-----END " + label + "-----", start, StringComparison.Ordinal);
            var der = Convert.FromBase64String(pem.Substring(start, end - start).Replace("\r", "").Replace("\n", "").Trim());
            if (pkcs8) der = Der.Content(Der.Elements(der, 0x30)[2], 0x04);   // version, algorithm, octet string with the PKCS#1 key
            var fields = Der.Elements(der, 0x30).Skip(1).Take(8).Select(Der.ReadUInt).ToArray();   // after the version
            var modulus = fields[0]; var exponent = fields[1]; var d = fields[2];
            var p = fields[3]; var q = fields[4]; var dp = fields[5]; var dq = fields[6]; var iq = fields[7];
            // RSA providers want D as long as the modulus and the CRT parts half as long (leading zeros kept).
            int half = (modulus.Length + 1) / 2;
            return new RSAParameters
            {
                Modulus = modulus, Exponent = exponent, D = Pad(d, modulus.Length), P = Pad(p, half), Q = Pad(q, half),
                DP = Pad(dp, half), DQ = Pad(dq, half), InverseQ = Pad(iq, half)
            };
        }
        private static byte[] Pad(byte[] v, int length)
        {
            if (v.Length >= length) return v;
            var r = new byte[length];
            Array.Copy(v, 0, r, length - v.Length, v.Length);
            return r;
        }
    }
}
}
