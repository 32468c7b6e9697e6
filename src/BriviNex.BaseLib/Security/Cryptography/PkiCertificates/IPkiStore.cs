using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents a PKI store, where certificates and CRLs are persisted and managed.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Represents a PKI store, where certificates and CRLs are persisted and managed.")]
[DisplayName2("PKI Store Interface")]
public interface IPkiStore: IDisposable
{
    /// <summary>
    /// The type of information object that the store provides about certificates.
    /// </summary>
    [Description("The type of information object that the store provides about certificates.")]
    [DisplayName("Certificate Info Type")]
    [NotNull]
    Type CertificateInfoType
    {
        // Tools can use this type and CrlInfoType to lay out columns before any info object
        // exists; keep them matching what GetCertificateInfo and GetCrlInfo return.
        get;
    }

    /// <summary>
    /// A collection of certificates located in a PKI store.
    /// </summary>
    [Description("A collection of certificates located in a PKI store.")]
    [DisplayName("Certificates")]
    [Display(AutoGenerateField = true, Order = 20, ShortName = "Certificates")]
    [NotNull]
    [ItemNotNull]
    PkiCertificateCollection Certificates
    {
        // The Display Order values (Supports CRLs 10, Certificates 20, CRLs 30, Is Shared 40, Open
        // Exception 50) set the generated column order; change them together.
        get;
    }

    /// <summary>
    /// The type of information object that the store provides about certificate revocation lists (CRLs).
    /// </summary>
    [Description("The type of information object that the store provides about certificate revocation lists (CRLs).")]
    [DisplayName("CRL Info Type")]
    [NotNull]
    Type CrlInfoType
    {
        get;
    }

    /// <summary>
    /// A collection of certificate revocation lists (CRLs) for certificates located in a PKI store.
    /// </summary>
    [Description("A collection of certificate revocation lists (CRLs) for certificates located in a PKI store.")]
    [DisplayName("CRLs")]
    [Display(AutoGenerateField = true, Order = 30, ShortName = "CRLs")]
    [NotNull]
    [ItemNotNull]
    PkiCrlCollection Crls
    {
        // Never null even when SupportsCrls is false, so callers can enumerate it without checking
        // support first.
        get;
    }

    /// <summary>
    /// Determines whether the PKI store is shared.
    /// </summary>
    [Description("Determines whether the PKI store is shared.")]
    [DisplayName("Is Shared")]
    [ColumnDisplay(MaximumWidth = 6)]
    [Display(AutoGenerateField = true, Order = 40, ShortName = "Is Shared")]
    [ThrowsNothing]
    bool? IsShared
    {
        // Nullable, so a store can report that sharing is unknown; the ThrowsNothing mark means
        // reading it must not throw, even after disposal.
        get;
    }

    /// <summary>
    /// An exception related to opening the store.
    /// </summary>
    [CanBeNull]
    [Description("An exception related to opening the store.")]
    [DisplayName("Open Exception")]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "Open Exception")]
    Exception OpenException
    {
        // Set when opening the store failed; the store object still exists, so check this value
        // before trusting empty collections.
        get;
    }

    /// <summary>
    /// Indicates whether the PKI store supports certificate revocation lists (CRLs).
    /// </summary>
    [Description("Indicates whether the PKI store supports certificate revocation lists (CRLs).")]
    [DisplayName("Supports CRLs")]
    [ColumnDisplay(MaximumWidth = 8)]
    [Display(AutoGenerateField = true, Order = 10, ShortName = "Supports CRLs")]
    bool SupportsCrls
    {
        get;
    }

    /// <summary>
    /// Adds a certificate to a PKI store.
    /// </summary>
    /// <param name="pkiCertificate">
    /// A PKI certificate.
    /// </param>
    /// <param name="overwrite">
    /// true if an existing certificate should be overwritten in the store, false otherwise.
    /// </param>
    /// <param name="password">
    /// The password to use when getting the certificate.
    /// </param>
    [Description("Adds a certificate to a PKI store.")]
    [DisplayName("Add Certificate")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    [Throws(typeof(ObjectDisposedException))]
    void AddCertificate([NotNull] IPkiCertificate pkiCertificate, bool overwrite, [NotNull] string password);

    /// <summary>
    /// Searches the PKI store for certificates with the given thumbprint.
    /// </summary>
    /// <param name="thumbprint">
    /// The certificate thumbprint to find in the store.
    /// </param> 
    /// <param name="withPrivateKeys">
    /// Indicates whether to look only for certificates where private keys available, only for certificates without private key, or enumerate all certificates.
    /// </param>
    /// <param name="password">
    /// The password to use when getting the certificates.
    /// </param>
    /// <returns>
    /// A collection of PKI certificates.
    /// </returns>
    [Description("Searches the PKI store for certificates with the given thumbprint.")]
    [DisplayName("Find Certificates")]
    [NotNull]
    [ItemNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    [Throws(typeof(ObjectDisposedException))]
    PkiCertificateCollection FindCertificates([NotNull] string thumbprint, bool withPrivateKeys, [NotNull] string password);

    /// <summary>
    /// Obtains information about the specified certificate.
    /// </summary>
    /// <param name="pkiCertificate">
    /// A PKI certificate.
    /// </param>
    /// <returns>
    /// The information about the certificate.
    /// </returns>
    [Description("Obtains information about the specified certificate.")]
    [DisplayName("Get Certificate Info")]
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    IPkiCertificateInfo GetCertificateInfo([NotNull] IPkiCertificate pkiCertificate);

    /// <summary>
    /// Obtains information about the specified certificate revocation list (CRL).
    /// </summary>
    /// <param name="pkiCrl">
    /// A PKI certificate revocation list (CRL).
    /// </param>
    /// <returns>
    /// The information about the CRL.
    /// </returns>
    [Description("Obtains information about the specified certificate revocation list (CRL).")]
    [DisplayName("Get CRL Info")]
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    IPkiCrlInfo GetCrlInfo([NotNull] IPkiCrl pkiCrl);

    /// <summary>
    /// Removes all certificates with the given thumbprint from the PKI store.
    /// </summary>
    /// <param name="thumbprint">
    /// The certificate thumbprint to remove from the store.
    /// </param>
    /// <returns>Number of certificates removed.</returns>
    [Description("Removes all certificates with the given thumbprint from the PKI store.")]
    [DisplayName("Remove Certificates")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    [Throws(typeof(ObjectDisposedException))]
    int RemoveCertificates([NotNull] string thumbprint);


    /// <summary>
    /// Reopens the certificate store.
    /// </summary>
    [Description("Reopens the certificate store.")]
    [DisplayName("Reopen")]
    [Throws(typeof(ObjectDisposedException))]
    void Reopen();

}
