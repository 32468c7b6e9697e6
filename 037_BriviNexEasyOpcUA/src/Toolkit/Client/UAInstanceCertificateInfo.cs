using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// UA Instance Certificate
/// Implements the <see cref="BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateInfo" />
/// </summary>
/// <seealso cref="BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateInfo" />
////////////////////////////////////////////////////////////////////////////////////////////////////
[DisplayName("OPC UA Instance Certificate Info")]
internal class UAInstanceCertificateInfo : PkiCertificateInfo
{
    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="UAInstanceCertificateInfo" /> class.
    /// </summary>
    /// <param name="pkiCertificate">The base instance.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public UAInstanceCertificateInfo([NotNull] IPkiCertificate pkiCertificate)
        : base(pkiCertificate.PassThroughNonNull(nameof(pkiCertificate)))
    { }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="UAInstanceCertificateInfo" /> class.
    /// </summary>
    /// <param name="instanceCertificateInfo">The base instance.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public UAInstanceCertificateInfo([NotNull] UAInstanceCertificateInfo instanceCertificateInfo)
        : base(instanceCertificateInfo.PassThroughNonNull(nameof(instanceCertificateInfo)))
    { }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    /// <returns>UAInstanceCertificateInfo.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [NotNull]
    private UAInstanceCertificateInfo DeepClone()
    {
        // Copy built through the copy constructor, which passes this instance to the base class.
        return new UAInstanceCertificateInfo(this);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    /// <returns>System.Object.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public override object Clone()
    {
        // Clone always returns the same concrete type as this instance.
        return DeepClone();
    }

    #endregion

    #region Public Properties

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a value indicating whether a certificate is a certificate authority (CA) certificate.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is certificate authority; otherwise, <c>false</c>. If <c>null</c>, the value is not determined.
    /// </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Description("Gets a value indicating whether a certificate is a certificate authority (CA) certificate.")]
    [ColumnDisplay(MaximumWidth = 5, SubRowOrder = 3)]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "CA")]
    [DisplayName("Certificate Authority")]
    public new bool? CertificateAuthority
    {
        // Re-exposed with new display metadata; the value comes from the base class unchanged.
        // Null means the CA status is not determined.
        get => base.CertificateAuthority;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the simple name of the issuer.
    /// </summary>
    /// <value>The simple name of the issuer.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [CanBeNull]
    [Description("The simple name of an issuer of an X509 certificate.")]
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 1)]
    [Display(AutoGenerateField = true, Order = 121, ShortName = "Issuer Simple Name")]
    [DisplayName("Issuer Simple Name")]
    public new string IssuerSimpleName
    {
        // Re-exposed with its own display metadata; may be null.
        get => base.IssuerSimpleName;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a value indicating the size, in bits, of the KeyAlgorithm public key.
    /// </summary>
    /// <value>A value indicating the size, in bits, of the KeyAlgorithm public key.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Description("Gets the size, in bits, of the public key.")]
    [ColumnDisplay(MaximumWidth = 6, SubRowOrder = 2)]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "Public Key Size")]
    [DisplayName("Public Key Size")]
    public new int PublicKeySize
    {
        // Value comes from the base class; only the display metadata differs.
        get => base.PublicKeySize;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the serial number.
    /// </summary>
    /// <value>The serial number, as a big-endian hexadecimal string.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Description("Gets the serial number of a certificate as a big-endian hexadecimal string.")]
    [ColumnDisplay(MaximumWidth = 17, SubRowOrder = 2)]
    [Display(AutoGenerateField = true, Order = 121, ShortName = "Serial Number")]
    [DisplayName("Serial Number")]
    [NotNull]
    public new string SerialNumber
    {
        // Big-endian hex string from the base class; annotated as never null.
        get => base.SerialNumber;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the name of the signature algorithm.
    /// </summary>
    /// <value>A string holding the name of the signature algorithm.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [Description("Gets friendly name of the algorithm used to create the signature of a certificate.")]
    [ColumnDisplay(MaximumWidth = 14, SubRowOrder = 1)]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "Signature Algorithm Name")]
    [DisplayName("Signature Algorithm Name")]
    [NotNull]
    public new string SignatureAlgorithmName
    {
        // Friendly name from the base class; annotated as never null.
        get => base.SignatureAlgorithmName;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the subject's alternative DNS name.
    /// </summary>
    /// <value>The DNS name associated with the (alternative) subject name.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [CanBeNull]
    [Description("The DNS name associated with the (alternative) name of the subject of an X509 certificate.")]
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 2)]
    [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject DNS Name")]
    [DisplayName("Subject DNS Name")]
    public new string SubjectDnsName
    {
        // DNS name from the subject alternative name; may be null.
        get => base.SubjectDnsName;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the simple name of the subject.
    /// </summary>
    /// <value>The simple name of the subject.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [CanBeNull]
    [Description("The simple name of a subject of an X509 certificate.")]
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 1)]
    [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject Simple Name")]
    [DisplayName("Subject Simple Name")]
    public new string SubjectSimpleName
    {
        // Simple subject name from the base class; may be null.
        get => base.SubjectSimpleName;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the subject's alternative URL name.
    /// </summary>
    /// <value>The URL address associated with the (alternative) subject name.</value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [CanBeNull]
    [Description("The URL address associated with the alternative name of the subject of an X509 certificate.")]
    [ColumnDisplay(MaximumWidth = 64, SubRowOrder = 3)]
    [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject URL Name")]
    [DisplayName("Subject URL Name")]
    public new string SubjectUrlName
    {
        // URL from the subject alternative name; may be null.
        get => base.SubjectUrlName;
    }

    #endregion
}

}
