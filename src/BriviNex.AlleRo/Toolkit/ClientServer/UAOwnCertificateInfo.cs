using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Represents a summary of X509 certificate information, for reporting purposes.
/// </summary>
/// <seealso cref="PkiCertificateInfo"/>
[DisplayName("OPC UA Own Certificate Info")]
internal class UAOwnCertificateInfo : PkiCertificateInfo
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UAOwnCertificateInfo([NotNull] IPkiCertificate pkiCertificate) : base(Check.PassThroughNonNull(pkiCertificate, nameof(pkiCertificate)))
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public UAOwnCertificateInfo([NotNull] UAOwnCertificateInfo ownCertificateInfo) : base(Check.PassThroughNonNull(ownCertificateInfo, nameof(ownCertificateInfo)))
    {
    }

    /// <summary>
    /// Gets a value indicating whether a certificate is a certificate authority (CA) certificate.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 5, SubRowOrder = 3)]
    [Description("Gets a value indicating whether a certificate is a certificate authority (CA) certificate.")]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "CA")]
    [DisplayName("Certificate Authority")]
    public new bool? CertificateAuthority => base.CertificateAuthority;

    /// <summary>
    /// The simple name of an issuer of an X509 certificate.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 1)]
    [Description("The simple name of an issuer of an X509 certificate.")]
    [Display(AutoGenerateField = true, Order = 121, ShortName = "Issuer\nSimple Name")]
    [DisplayName("Issuer Simple Name")]
    [CanBeNull]
    public new string IssuerSimpleName => base.IssuerSimpleName;

    /// <summary>
    /// Gets the size, in bits, of the public key.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 6, SubRowOrder = 2)]
    [Description("Gets the size, in bits, of the public key.")]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "Public Key Size")]
    [DisplayName("Public Key Size")]
    public new int PublicKeySize => base.PublicKeySize;

    /// <summary>
    /// Gets the serial number of a certificate as a big-endian hexadecimal string.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 17, SubRowOrder = 2)]
    [Description("Gets the serial number of a certificate as a big-endian hexadecimal string.")]
    [Display(AutoGenerateField = true, Order = 121, ShortName = "Serial Number")]
    [DisplayName("Serial Number")]
    [CanBeNull]
    public new string SerialNumber => base.SerialNumber;

    /// <summary>
    /// Gets friendly name of the algorithm used to create the signature of a certificate.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 14, SubRowOrder = 1)]
    [Description("Gets friendly name of the algorithm used to create the signature of a certificate.")]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "Signature Algorithm Name")]
    [DisplayName("Signature Algorithm Name")]
    [CanBeNull]
    public new string SignatureAlgorithmName => base.SignatureAlgorithmName;

    /// <summary>
    /// The DNS name associated with the (alternative) name of the subject of an X509 certificate.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 2)]
    [Description("The DNS name associated with the (alternative) name of the subject of an X509 certificate.")]
    [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject DNS Name")]
    [DisplayName("Subject DNS Name")]
    [CanBeNull]
    public new string SubjectDnsName => base.SubjectDnsName;

    /// <summary>
    /// The simple name of a subject of an X509 certificate.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 1)]
    [Description("The simple name of a subject of an X509 certificate.")]
    [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject\nSimple Name")]
    [DisplayName("Subject Simple Name")]
    [CanBeNull]
    public new string SubjectSimpleName => base.SubjectSimpleName;

    /// <summary>
    /// The URL address associated with the alternative name of the subject of an X509 certificate.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 3)]
    [Description("The URL address associated with the alternative name of the subject of an X509 certificate.")]
    [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject URL Name")]
    [DisplayName("Subject URL Name")]
    [CanBeNull]
    public new string SubjectUrlName => base.SubjectUrlName;

    /// <summary>
    /// Creates a deep copy of this object.
    /// </summary>
    public override object Clone()
    {
        // Clone must return this derived type, so that the hidden display properties and their
        // metadata survive copying.
        return DeepClone();
    }

    [NotNull]
    private UAOwnCertificateInfo DeepClone()
    {
        // The copy constructor passes the instance on as the base source, so all copying is done
        // by the base class.
        return new UAOwnCertificateInfo(this);
    }
}
