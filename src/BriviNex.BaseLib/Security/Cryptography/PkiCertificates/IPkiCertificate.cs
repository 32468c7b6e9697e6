using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents an X.509 certificate.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IPkiCertificate : IDisposable
{
    /// <summary>
    /// A value indicating that an X.509 certificate is archived.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Archived")]
    [DisplayName("Archived")]
    [Description("Gets or sets a value indicating that an X.509 certificate is archived.")]
    [Throws(typeof(CryptographicException))]
    bool Archived { get; set; }

    /// <summary>
    /// Gets a collection of X509Extension objects.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Extensions")]
    [DisplayName("Extensions")]
    [Description("Gets a collection of X509Extension objects.")]
    [NotNull]
    [ItemNotNull]
    [Throws(typeof(CryptographicException))]
    X509ExtensionCollection Extensions { get; }

    /// <summary>
    /// Gets or sets the associated alias for a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Friendly Name")]
    [DisplayName("Friendly Name")]
    [Description("Gets or sets the associated alias for a certificate.")]
    [CanBeNull]
    [Throws(typeof(CryptographicException))]
    string FriendlyName { get; set; }

    /// <summary>
    /// Gets a handle to a Microsoft Cryptographic API certificate context described by an unmanaged
    /// PCCERT_CONTEXT structure.
    /// </summary>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Handle")]
    [DisplayName("Handle")]
    [Description("Gets a handle to a Microsoft Cryptographic API certificate context described by an unmanaged PCCERT_CONTEXT structure.")]
    [ThrowsNothing]
    IntPtr Handle { get; }
    /// <summary>
    /// Gets a value that indicates whether an X509Certificate2 object contains a private key.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [ColumnDisplay(MaximumWidth = 7)]
    [Display(AutoGenerateField = true, Order = 170, ShortName = "Has Private Key")]
    [DisplayName("Has Private Key")]
    [Description("Gets a value that indicates whether an X509Certificate2 object contains a private key.")]
    [Throws(typeof(CryptographicException))]
    bool HasPrivateKey { get; }

    /// <summary>
    /// Gets the name of the certificate authority that issued the
    /// X.509v3 certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 120, ShortName = "Issuer")]
    [DisplayName("Issuer")]
    [Description("Gets the name of the certificate authority that issued the X.509v3 certificate.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string Issuer { get; }

    /// <summary>
    /// Gets the distinguished name of the certificate issuer.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Issuer Name")]
    [DisplayName("Issuer Name")]
    [Description("Gets the distinguished name of the certificate issuer.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    X500DistinguishedName IssuerName { get; }

    /// <summary>
    /// Gets the date in local time after which a certificate is no longer valid.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 150, ShortName = "Not After")]
    [DisplayName("Not After")]
    [Description("Gets the date in local time after which a certificate is no longer valid.")]
    [Throws(typeof(CryptographicException))]
    DateTime NotAfter { get; }

    /// <summary>
    /// Gets the date in local time on which a certificate becomes valid.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 140, ShortName = "Not Before")]
    [DisplayName("Not Before")]
    [Description("Gets the date in local time on which a certificate becomes valid.")]
    [Throws(typeof(CryptographicException))]
    DateTime NotBefore { get; }

    /// <summary>
    /// Gets or sets the AsymmetricAlgorithm object that represents the private
    /// key associated with a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Private Key")]
    [DisplayName("Private Key")]
    [Description("Gets or sets the AsymmetricAlgorithm object that represents the private key associated with a certificate.")]
    [CanBeNull]
    [Throws(typeof(CryptographicException))]
    AsymmetricAlgorithm? PrivateKey { get; set; }

    /// <summary>
    /// Gets a PublicKey object associated with a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Public Key")]
    [DisplayName("Public Key")]
    [Description("Gets a PublicKey object associated with a certificate.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    PublicKey PublicKey { get; }

    /// <summary>
    /// Gets the raw data of a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Browsable(false)]
    [Display(AutoGenerateField = false, ShortName = "Raw Data")]
    [DisplayName("Raw Data")]
    [Description("Gets the raw data of a certificate.")]
    [CanBeNull]
    [Throws(typeof(CryptographicException))]
    byte[]? RawData { get; }

    /// <summary>
    /// Gets the serial number of a certificate as a big-endian hexadecimal string.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 130, ShortName = "Serial Number")]
    [DisplayName("Serial Number")]
    [Description("Gets the serial number of a certificate as a big-endian hexadecimal string.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string SerialNumber { get; }

    /// <summary>
    /// Gets the algorithm used to create the signature of a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Signature Algorithm")]
    [DisplayName("Signature Algorithm")]
    [Description("Gets the algorithm used to create the signature of a certificate.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    Oid SignatureAlgorithm { get; }

    /// <summary>
    /// Gets the subject distinguished name from the certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 110, ShortName = "Subject")]
    [DisplayName("Subject")]
    [Description("Gets the subject distinguished name from the certificate.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string Subject { get; }

    /// <summary>
    /// Gets the subject distinguished name from a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Subject Name")]
    [DisplayName("Subject Name")]
    [Description("Gets the subject distinguished name from a certificate.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    X500DistinguishedName SubjectName { get; }

    /// <summary>
    /// Gets the thumbprint of a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = true, Order = 160, ShortName = "Thumbprint")]
    [DisplayName("Thumbprint")]
    [Description("Gets the thumbprint of a certificate.")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string Thumbprint { get; }

    /// <summary>
    /// Gets the X.509 format version of a certificate.
    /// </summary>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [Display(AutoGenerateField = false, ShortName = "Version")]
    [DisplayName("Version")]
    [Description("Gets the X.509 format version of a certificate.")]
    [Throws(typeof(CryptographicException))]
    int Version { get; }

    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    /// <exception cref="ObjectDisposedException">
    /// The method was called when the certificate is already disposed. In such a case,
    /// the behavior is undefined; it may throw any exception in the managed world (such as ObjectDisposedException)
    /// or a native Windows exception or fail silently.
    /// </exception>
    [NotNull]
    [Throws(typeof(CryptographicException))]
    byte[] GetCertHash();

    /// <exception cref="ArgumentException">
    /// The specified nameType is not valid.
    /// </exception>
    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    /// <exception cref="ObjectDisposedException">
    /// The method was called when the certificate is already disposed. In such a case,
    /// the behavior is undefined; it may throw any exception in the managed world (such as ObjectDisposedException)
    /// or a native Windows exception or fail silently.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(CryptographicException))]
    string GetNameInfo(X509NameType nameType, bool forIssuer);

    /// <exception cref="CryptographicException">
    /// The GetRawCertData method was called on an operating system other than Windows.
    /// </exception>
    [NotNull]
    [Throws(typeof(CryptographicException))]
    byte[] GetRawCertData();

    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [NotNull]
    [Throws(typeof(CryptographicException))]
    byte[] GetSerialNumberByteArray();

    /// <exception cref="CryptographicException">
    /// A Microsoft Cryptographic API (CAPI) function call failed.
    /// For information on troubleshooting, see Troubleshooting Errors.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// The method was called on an operating system other than Windows.
    /// </exception>
    [NotNull]
    [Throws(typeof(CryptographicException))]
    string ToString(bool verbose);
}
