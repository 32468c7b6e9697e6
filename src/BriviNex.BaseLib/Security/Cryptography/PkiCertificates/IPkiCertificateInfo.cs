using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Gathers all critical information from a certificate.
/// </summary>
[ComVisible(false)]
public interface IPkiCertificateInfo
{
    /// <summary>
    /// A value indicating that an X.509 certificate is archived.
    /// </summary>
    [Category("[Advanced]")]
    [Description("A value indicating that an X.509 certificate is archived.")]
    [DisplayName("Archived")]
    bool Archived { get; }

    /// <summary>
    /// Represents a PKI certificate.
    /// </summary>
    [Description("Represents a PKI certificate.")]
    [DisplayName("Certificate")]
    [NotNull]
    IPkiCertificate Certificate { get; }

    /// <summary>
    /// A value indicating whether a certificate is a certificate authority (CA) certificate.
    /// </summary>
    [Category("[Extensions]")]
    [Description("A value indicating whether a certificate is a certificate authority (CA) certificate.")]
    [DisplayName("Certificate Authority")]
    bool? CertificateAuthority { get; }

    /// <summary>
    /// Subject: The two-letter code of the country or region.
    /// </summary>
    [Category("[Subject Name Elements]")]
    [Description("Subject: The two-letter code of the country or region.")]
    [DisplayName("Country")]
    [CanBeNull]
    string? Country { get; }

    /// <summary>
    /// Subject: Alternative names in DNS name form.
    /// </summary>
    [Category("[Subject Alternative Name Elements]")]
    [Description("Subject: Alternative names in DNS name form.")]
    [DisplayName("DNS Names")]
    [ElementsNotNull]
    [NotNull]
    string[] DnsNames { get; }

    /// <summary>
    /// Subject: DNS domain name naming a host.
    /// </summary>
    [Category("[Subject Name Elements]")]
    [Description("Subject: DNS domain name naming a host.")]
    [DisplayName("Domain Component")]
    [CanBeNull]
    string? DomainComponent { get; }

    /// <summary>
    /// Display strings of the enhanced key usages (applications that use the key).
    /// </summary>
    [Category("[Extensions]")]
    [Description("Display strings of the enhanced key usages (applications that use the key).")]
    [DisplayName("Enhanced Key Usage Display Strings")]
    [ElementsNotNull]
    [NotNull]
    string[] EnhancedKeyUsageDisplayStrings { get; }

    /// <summary>
    /// The collection of object identifiers (OIDs) that indicate the applications that use the key.
    /// </summary>
    [Category("[Extensions]")]
    [Description("The collection of object identifiers (OIDs) that indicate the applications that use the key.")]
    [DisplayName("Enhanced Key Usages")]
    [ElementsNotNull]
    [NotNull]
    Oid[] EnhancedKeyUsages { get; }

    /// <summary>
    /// The associated alias for a certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The associated alias for a certificate.")]
    [DisplayName("Friendly Name")]
    [CanBeNull]
    string? FriendlyName { get; }

    /// <summary>
    /// A value that indicates whether an X509Certificate2 object contains a private key.
    /// </summary>
    [Category("[Advanced]")]
    [Description("A value that indicates whether an X509Certificate2 object contains a private key.")]
    [DisplayName("Has Private Key")]
    bool HasPrivateKey { get; }

    /// <summary>
    /// Subject: Alternative names in IP address form.
    /// </summary>
    [Category("[Subject Alternative Name Elements]")]
    [Description("Subject: Alternative names in IP address form.")]
    [DisplayName("IP Addresses")]
    [ElementsNotNull]
    [NotNull]
    string[] IPAddresses { get; }

    /// <summary>
    /// The name of the certificate authority that issued the X.509v3 certificate.
    /// </summary>
    [Category("	Basic")]
    [Description("The name of the certificate authority that issued the X.509v3 certificate.")]
    [DisplayName("Issuer")]
    [CanBeNull]
    string? Issuer { get; }

    /// <summary>
    /// The DNS name associated with the alternative name of the issuer of an X.509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The DNS name associated with the alternative name of the issuer of an X.509 certificate.")]
    [DisplayName("Issuer DNS From Alternative Name")]
    [CanBeNull]
    string? IssuerDnsFromAlternativeName { get; }

    /// <summary>
    /// The DNS name associated with the (alternative) name of the issuer of an X509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The DNS name associated with the (alternative) name of the issuer of an X509 certificate.")]
    [DisplayName("Issuer DNS Name")]
    [CanBeNull]
    string? IssuerDnsName { get; }

    /// <summary>
    /// The email address of the issuer of an X509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The email address of the issuer of an X509 certificate.")]
    [DisplayName("Issuer Email Name")]
    [CanBeNull]
    string? IssuerEmailName { get; }

    /// <summary>
    /// The simple name of an issuer of an X509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The simple name of an issuer of an X509 certificate.")]
    [DisplayName("Issuer Simple Name")]
    [CanBeNull]
    string? IssuerSimpleName { get; }

    /// <summary>
    /// The UPN name of the issuer of an X509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The UPN name of the issuer of an X509 certificate.")]
    [DisplayName("Issuer UPN name")]
    [CanBeNull]
    string? IssuerUpnName { get; }

    /// <summary>
    /// The URL address associated with the alternative name of the issuer of an X509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The URL address associated with the alternative name of the issuer of an X509 certificate.")]
    [DisplayName("Issuer URL Name")]
    [CanBeNull]
    string? IssuerUrlName { get; }

    /// <summary>
    /// The key usage flags associated with the certificate.
    /// </summary>
    [Category("[Extensions]")]
    [Description("The key usage flags associated with the certificate.")]
    [DisplayName("Key Usages")]
    X509KeyUsageFlags KeyUsages { get; }

    /// <summary>
    /// Subject: The locality name.
    /// </summary>
    [Category("[Subject Name Elements]")]
    [Description("Subject: The locality name.")]
    [DisplayName("Locality")]
    [CanBeNull]
    string? Locality { get; }

    /// <summary>
    /// The date in local time after which a certificate is no longer valid.
    /// </summary>
    [Category("	Validity Dates")]
    [Description("The date in local time after which a certificate is no longer valid.")]
    [DisplayName("Not After")]
    DateTime NotAfter { get; }

    /// <summary>
    /// The date after which a certificate is no longer valid. In UTC.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The date after which a certificate is no longer valid. In UTC.")]
    [DisplayName("Not After UTC")]
    DateTime NotAfterUtc { get; }

    /// <summary>
    /// The date in local time on which a certificate becomes valid.
    /// </summary>
    [Category("	Validity Dates")]
    [Description("The date in local time on which a certificate becomes valid.")]
    [DisplayName("Not Before")]
    DateTime NotBefore { get; }

    /// <summary>
    /// The date on which a certificate becomes valid. In UTC.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The date on which a certificate becomes valid. In UTC.")]
    [DisplayName("Not Before UTC")]
    DateTime NotBeforeUtc { get; }

    /// <summary>
    /// Subject: The organization name.
    /// </summary>
    [Category("[Subject Name Elements]")]
    [Description("Subject: The organization name.")]
    [DisplayName("Organization")]
    [CanBeNull]
    string? Organization { get; }

    /// <summary>
    /// Subject: The organizational unit name.
    /// </summary>
    [Category("[Subject Name Elements]")]
    [Description("Subject: The organizational unit name.")]
    [DisplayName("Organizational Unit")]
    [CanBeNull]
    string? OrganizationalUnit { get; }

    /// <summary>
    /// The size, in bits, of the public key.
    /// </summary>
    [Category("	Parameters")]
    [Description("The size, in bits, of the public key.")]
    [DisplayName("Public Key Size")]
    int PublicKeySize { get; }

    /// <summary>
    /// The string representing the type of the public key.
    /// </summary>
    [Category("	Parameters")]
    [Description("The string representing the type of the public key.")]
    [DisplayName("Public Key Type String")]
    [CanBeNull]
    string? PublicKeyTypeString { get; }

    /// <summary>
    /// The raw data string of a certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The raw data string of a certificate.")]
    [DisplayName("Raw Data String")]
    [NotNull]
    string RawDataString { get; }

    /// <summary>
    /// The serial number of a certificate as a big-endian hexadecimal string.
    /// </summary>
    [Category("	Basic")]
    [Description("The serial number of a certificate as a big-endian hexadecimal string.")]
    [DisplayName("Serial Number")]
    [CanBeNull]
    string? SerialNumber { get; }

    /// <summary>
    /// Friendly name of the algorithm used to create the signature of a certificate.
    /// </summary>
    [Category("	Parameters")]
    [Description("Friendly name of the algorithm used to create the signature of a certificate.")]
    [DisplayName("Signature Algorithm Name")]
    [CanBeNull]
    string? SignatureAlgorithmName { get; }

    /// <summary>
    /// Object identifier (OID) of the algorithm used to create the signature of a certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("Object identifier (OID) of the algorithm used to create the signature of a certificate.")]
    [DisplayName("Signature Algorithm OID")]
    [CanBeNull]
    string? SignatureAlgorithmOid { get; }

    /// <summary>
    /// Subject: The state or province name.
    /// </summary>
    [Category("[Subject Name Elements]")]
    [Description("Subject: The state or province name.")]
    [DisplayName("State")]
    [CanBeNull]
    string? State { get; }

    /// <summary>
    /// The subject distinguished name from the certificate.
    /// </summary>
    [Category("	Basic")]
    [Description("The subject distinguished name from the certificate.")]
    [DisplayName("Subject")]
    [CanBeNull]
    string? Subject { get; }

    /// <summary>
    /// The DNS name associated with the alternative name of the subject of an X.509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The DNS name associated with the alternative name of the subject of an X.509 certificate.")]
    [DisplayName("Subject DNS From Alternative Name")]
    [CanBeNull]
    string? SubjectDnsFromAlternativeName { get; }

    /// <summary>
    /// The DNS name associated with the (alternative) name of the subject of an X509 certificate.
    /// </summary>
    [Category("	Basic")]
    [Description("The DNS name associated with the (alternative) name of the subject of an X509 certificate.")]
    [DisplayName("Subject DNS Name")]
    [CanBeNull]
    string? SubjectDnsName { get; }

    /// <summary>
    /// The email address of the issuer subject of an X509 certificate.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The email address of the issuer subject of an X509 certificate.")]
    [DisplayName("Subject Email Name")]
    [CanBeNull]
    string? SubjectEmailName { get; }

    /// <summary>
    /// The simple name of a subject of an X509 certificate.
    /// </summary>
    [Category("	Basic")]
    [Description("The simple name of a subject of an X509 certificate.")]
    [DisplayName("Subject Simple Name")]
    [CanBeNull]
    string? SubjectSimpleName { get; }

    /// <summary>
    /// The UPN name of the subject of an X509 certificate.
    /// </summary>
    [CanBeNull]
    [Category("[Advanced]")]
    [Description("The UPN name of the subject of an X509 certificate.")]
    [DisplayName("Subject UPN Name")]
    string? SubjectUpnName { get; }

    /// <summary>
    /// The URL address associated with the alternative name of the subject of an X509 certificate.
    /// </summary>
    [CanBeNull]
    [Category("	Basic")]
    [Description("The URL address associated with the alternative name of the subject of an X509 certificate.")]
    [DisplayName("Subject URL Name")]
    string? SubjectUrlName { get; }

    /// <summary>
    /// The thumbprint of a certificate.
    /// </summary>
    [Category("	Identification")]
    [Description("The thumbprint of a certificate.")]
    [DisplayName("Thumbprint")]
    [CanBeNull]
    string? Thumbprint { get; }

    /// <summary>
    /// Subject: Alternative names in uniform resource identifier form.
    /// </summary>
    [Category("[Subject Alternative Name Elements]")]
    [Description("Subject: Alternative names in uniform resource identifier form.")]
    [DisplayName("Uniform Resource Identifiers")]
    [ElementsNotNull]
    [NotNull]
    string[] UniformResourceIdentifiers { get; }
}
