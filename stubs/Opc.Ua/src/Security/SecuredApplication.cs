// Stand-in for the OPC UA .NET stack (not the real library): the exported application descriptions (Opc.Ua.Security
// SecuredApplication, GDS RegisteredApplication), the portable qualified name, and certificate helpers (OIDs, ASN.1
// blob check, subject alternative name extension).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;

namespace Opc.Ua.Security
{
public static class SecuredApplicationNamespaces { public const string Schema = "http://opcfoundation.org/UA/2011/03/SecuredApplication.xsd"; }

[DataContract(Namespace = SecuredApplicationNamespaces.Schema)]
public class CertificateStoreIdentifier
{
    [DataMember(Order = 0)] public string StoreType { get; set; }
    [DataMember(Order = 1)] public string StorePath { get; set; }
    [DataMember(Order = 2)] public int ValidationOptions { get; set; }
}

[DataContract(Namespace = SecuredApplicationNamespaces.Schema)]
public class CertificateIdentifier
{
    [DataMember(Order = 0)] public string StoreType { get; set; }
    [DataMember(Order = 1)] public string StorePath { get; set; }
    [DataMember(Order = 2)] public string SubjectName { get; set; }
    [DataMember(Order = 3)] public string Thumbprint { get; set; }
    [DataMember(Order = 4)] public byte[] RawData { get; set; }
    [DataMember(Order = 5)] public int ValidationOptions { get; set; }
}

[CollectionDataContract(Name = "ListOfCertificateIdentifier", Namespace = SecuredApplicationNamespaces.Schema, ItemName = "CertificateIdentifier")]
public class CertificateList : List<CertificateIdentifier>
{
    [DataMember(Order = 0)] public int ValidationOptions { get; set; }
}

[CollectionDataContract(Name = "ListOfBaseAddresses", Namespace = SecuredApplicationNamespaces.Schema, ItemName = "BaseAddress")]
public class ListOfBaseAddresses : List<string> { }

[DataContract(Namespace = SecuredApplicationNamespaces.Schema)]
public class SecurityProfile
{
    [DataMember(Order = 0)] public string ProfileUri { get; set; }
    [DataMember(Order = 1)] public bool Enabled { get; set; }
}

[CollectionDataContract(Name = "ListOfSecurityProfiles", Namespace = SecuredApplicationNamespaces.Schema, ItemName = "SecurityProfile")]
public class ListOfSecurityProfiles : List<SecurityProfile> { }

/// <summary>The security-relevant description of an application, as written by configuration tools.</summary>
[DataContract(Namespace = SecuredApplicationNamespaces.Schema)]
public class SecuredApplication
{
    [DataMember(Order = 0)] public string ApplicationName { get; set; }
    [DataMember(Order = 1)] public string ApplicationUri { get; set; }
    [DataMember(Order = 2)] public ApplicationType ApplicationType { get; set; }
    [DataMember(Order = 3)] public string ProductName { get; set; }
    [DataMember(Order = 4)] public string ConfigurationMode { get; set; }
    [DataMember(Order = 5)] public DateTime LastExportTime { get; set; }
    [DataMember(Order = 6)] public string ConfigurationFile { get; set; }
    [DataMember(Order = 7)] public string ExecutableFile { get; set; }
    [DataMember(Order = 8)] public CertificateIdentifier ApplicationCertificate { get; set; }
    [DataMember(Order = 9)] public CertificateStoreIdentifier TrustedCertificateStore { get; set; }
    [DataMember(Order = 10)] public CertificateList TrustedCertificates { get; set; }
    [DataMember(Order = 11)] public CertificateStoreIdentifier IssuerCertificateStore { get; set; }
    [DataMember(Order = 12)] public CertificateList IssuerCertificates { get; set; }
    [DataMember(Order = 13)] public CertificateStoreIdentifier RejectedCertificatesStore { get; set; }
    [DataMember(Order = 14)] public ListOfBaseAddresses BaseAddresses { get; set; }
    [DataMember(Order = 15)] public ListOfSecurityProfiles SecurityProfiles { get; set; }
}
}

namespace Opc.Ua.Gds.Client
{
/// <summary>An application as registered with a global discovery server (XML-serializable).</summary>
public class RegisteredApplication
{
    public string ApplicationUri { get; set; }
    public string ApplicationName { get; set; }
    public string ProductUri { get; set; }
    public string ConfigurationFile { get; set; }
    public string ServerUrl { get; set; }
    public string CertificateStorePath { get; set; }
    public string CertificateSubjectName { get; set; }
    public string CertificatePublicKeyPath { get; set; }
    public string CertificatePrivateKeyPath { get; set; }
    public string TrustListStorePath { get; set; }
    public string IssuerListStorePath { get; set; }
    public string HttpsTrustListStorePath { get; set; }
    public string HttpsIssuerListStorePath { get; set; }
    public string HttpsCertificatePublicKeyPath { get; set; }
    public string HttpsCertificatePrivateKeyPath { get; set; }
    public string[] Domains { get; set; }
    public string ApplicationId { get; set; }
    public RegistrationType RegistrationType { get; set; }
}

public enum RegistrationType { ClientPull = 0, ServerPull = 1, ServerPush = 2 }
}

namespace Opc.Ua
{
/// <summary>A qualified name carrying its namespace URI instead of an index.</summary>
public class PortableQualifiedName : IEquatable<PortableQualifiedName>
{
    public PortableQualifiedName() { }
    public PortableQualifiedName(string name, string namespaceUri) { Name = name; NamespaceUri = namespaceUri; }
    public string Name { get; set; }
    public string NamespaceUri { get; set; }
    public QualifiedName ToQualifiedName(NamespaceTable namespaceUris)
        => new QualifiedName(Name, (ushort)Math.Max(0, string.IsNullOrEmpty(NamespaceUri) ? 0 : namespaceUris?.GetIndex(NamespaceUri) ?? 0));
    public static PortableQualifiedName FromQualifiedName(QualifiedName name, NamespaceTable namespaceUris)
        => name == null ? null : new PortableQualifiedName(name.Name, name.NamespaceIndex == 0 ? null : namespaceUris?.GetString(name.NamespaceIndex));
    public bool Equals(PortableQualifiedName other) => other != null && other.Name == Name && (other.NamespaceUri ?? "") == (NamespaceUri ?? "");
    public override bool Equals(object obj) => Equals(obj as PortableQualifiedName);
    public override int GetHashCode() => (Name ?? "").GetHashCode() ^ (NamespaceUri ?? "").GetHashCode();
    public override string ToString() => string.IsNullOrEmpty(NamespaceUri) ? Name : "nsu=" + NamespaceUri + ";" + Name;
}
}

namespace Opc.Ua.Security.Certificates
{
public static class Oids
{
    public const string RsaPkcs1Sha1 = "1.2.840.113549.1.1.5", RsaPkcs1Sha256 = "1.2.840.113549.1.1.11", RsaPkcs1Sha384 = "1.2.840.113549.1.1.12",
        RsaPkcs1Sha512 = "1.2.840.113549.1.1.13", RsaPss = "1.2.840.113549.1.1.10", ECDsaWithSha1 = "1.2.840.10045.4.1",
        ECDsaWithSha256 = "1.2.840.10045.4.3.2", ECDsaWithSha384 = "1.2.840.10045.4.3.3", ECDsaWithSha512 = "1.2.840.10045.4.3.4",
        Rsa = "1.2.840.113549.1.1.1", ECPublicKey = "1.2.840.10045.2.1";

    public static HashAlgorithmName GetHashAlgorithmName(string oid)
    {
        switch (oid)
        {
            case RsaPkcs1Sha1: case ECDsaWithSha1: return HashAlgorithmName.SHA1;
            case RsaPkcs1Sha256: case ECDsaWithSha256: return HashAlgorithmName.SHA256;
            case RsaPkcs1Sha384: case ECDsaWithSha384: return HashAlgorithmName.SHA384;
            case RsaPkcs1Sha512: case ECDsaWithSha512: return HashAlgorithmName.SHA512;
        }
        throw new NotSupportedException("Signature algorithm not supported: " + oid);
    }
}

public static class AsnUtils
{
    /// <summary>Checks that the blob is one DER SEQUENCE (a certificate) and returns its bytes.</summary>
    public static ReadOnlyMemory<byte> ParseX509Blob(ReadOnlyMemory<byte> blob)
    {
        var data = blob.Span;
        if (data.Length < 2 || data[0] != 0x30) throw new CryptographicException("Invalid DER encoded X509 blob.");
        int length = data[1], header = 2;
        if (length >= 0x80)
        {
            int count = length & 0x7F;
            if (count == 0 || count > 4 || data.Length < 2 + count) throw new CryptographicException("Invalid DER length.");
            length = 0;
            for (int i = 0; i < count; i++) length = (length << 8) | data[2 + i];
            header += count;
        }
        if (header + length > data.Length) throw new CryptographicException("Truncated DER encoded X509 blob.");
        return blob.Slice(0, header + length);
    }
}

public static class X509Extensions
{
    /// <summary>Finds the extension of the given type in the certificate; the subject alternative name comes back in its typed form.</summary>
    public static T FindExtension<T>(this X509Certificate2 certificate) where T : X509Extension
    {
        foreach (var extension in certificate.Extensions)
        {
            if (extension is T typed) return typed;
            if (typeof(T) == typeof(X509SubjectAltNameExtension) && extension.Oid?.Value == X509SubjectAltNameExtension.SubjectAltName2Oid)
                return (T)(X509Extension)new X509SubjectAltNameExtension(extension);
        }
        return null;
    }
}

public static class X509PfxUtils
{
    public static bool IsECDsaSignature(X509Certificate2 certificate)
        => certificate?.SignatureAlgorithm?.Value?.StartsWith("1.2.840.10045.4", StringComparison.Ordinal) == true;
}

/// <summary>The subject alternative name extension: application URIs, domain names and IP addresses.</summary>
public class X509SubjectAltNameExtension : X509Extension
{
    public const string SubjectAltName2Oid = "2.5.29.17";
    private readonly List<string> m_uris = new List<string>();
    private readonly List<string> m_domainNames = new List<string>();
    private readonly List<string> m_ipAddresses = new List<string>();

    public X509SubjectAltNameExtension(AsnEncodedData encodedExtension, bool critical) : base(encodedExtension, critical) { Decode(); }
    public X509SubjectAltNameExtension(X509Extension extension) : this(extension, extension.Critical) { }

    /// <summary>Builds the extension (not critical) for an application URI and domain names; an entry that parses as an IP address
    /// is written as such.</summary>
    public X509SubjectAltNameExtension(string applicationUri, IEnumerable<string> domainNames)
        : base(SubjectAltName2Oid, Encode(applicationUri, domainNames), false) { Decode(); }

    private static byte[] Encode(string applicationUri, IEnumerable<string> domainNames)
    {
        var content = new List<byte>();
        void Add(byte tag, byte[] value) { content.Add(tag); content.AddRange(EncodeLength(value.Length)); content.AddRange(value); }
        if (!string.IsNullOrEmpty(applicationUri)) Add(0x86, Encoding.ASCII.GetBytes(applicationUri));
        foreach (var name in domainNames ?? Enumerable.Empty<string>())
        {
            if (string.IsNullOrEmpty(name)) continue;
            if (System.Net.IPAddress.TryParse(name, out var ipAddress)) Add(0x87, ipAddress.GetAddressBytes());
            else Add(0x82, Encoding.ASCII.GetBytes(name));
        }
        var result = new List<byte> { 0x30 };
        result.AddRange(EncodeLength(content.Count));
        result.AddRange(content);
        return result.ToArray();
    }

    private static byte[] EncodeLength(int length)
    {
        if (length < 0x80) return new[] { (byte)length };
        var bytes = new List<byte>();
        for (int l = length; l > 0; l >>= 8) bytes.Insert(0, (byte)(l & 0xFF));
        bytes.Insert(0, (byte)(0x80 | bytes.Count));
        return bytes.ToArray();
    }

    public IReadOnlyList<string> Uris => m_uris;
    public IReadOnlyList<string> DomainNames => m_domainNames;
    public IReadOnlyList<string> IPAddresses => m_ipAddresses;

    /// <summary>Reads the GeneralNames sequence: [6] URI, [2] dNSName, [7] iPAddress.</summary>
    private void Decode()
    {
        var d = RawData;
        if (d == null || d.Length < 2 || d[0] != 0x30) return;
        int pos = 1;
        int total = ReadLength(d, ref pos);
        int end = Math.Min(d.Length, pos + total);
        while (pos < end)
        {
            byte tag = d[pos++];
            int len = ReadLength(d, ref pos);
            if (pos + len > d.Length) break;
            var value = new byte[len];
            Array.Copy(d, pos, value, 0, len);
            pos += len;
            switch (tag)
            {
                case 0x86: m_uris.Add(Encoding.ASCII.GetString(value)); break;
                case 0x82: m_domainNames.Add(Encoding.ASCII.GetString(value)); break;
                case 0x87: m_ipAddresses.Add(new System.Net.IPAddress(value).ToString()); break;
            }
        }
    }

    private static int ReadLength(byte[] d, ref int pos)
    {
        int len = d[pos++];
        if (len < 0x80) return len;
        int n = len & 0x7F; len = 0;
        for (int i = 0; i < n && pos < d.Length; i++) len = (len << 8) | d[pos++];
        return len;
    }
}
}
