/*
 * Presents a PKI certificate's details for display. Selected base properties are re-declared with
 * new so that each one carries display names, descriptions, ordering and column widths. Every
 * re-declared property simply returns the base value, so no data is transformed here. Clone keeps
 * the concrete type by going through the copy constructor.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    #region Using Directives

    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.ComponentModel.DataAnnotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

    #endregion

    /// <summary>
    /// The Display Order values group fields, and SubRowOrder ranks them within a group. For
    /// example, Order 111 holds the subject simple name (sub-row 1), DNS name (2) and URL name (3).
    /// Order 121 holds the issuer simple name (1) and serial number (2). Order 50 holds signature
    /// algorithm (1), public key size (2) and CA flag (3). Because the members hide rather than
    /// override, these attributes apply only when the object is examined as this type, not through
    /// a PkiCertificateInfo reference.
    /// </summary>
    [DisplayName("OPC UA Instance Certificate Info")]
    internal class UAInstanceCertificateInfo : PkiCertificateInfo
    {
        /// <summary>
        /// The argument passes through Check.PassThroughNonNull on its way to the base constructor.
        /// </summary>
        public UAInstanceCertificateInfo([NotNull] IPkiCertificate pkiCertificate)
            : base(Check.PassThroughNonNull(pkiCertificate, nameof(pkiCertificate)))
        { }

        /// <summary>
        /// This is the copy path used by DeepClone. It hands the existing info object to the base
        /// constructor instead of a certificate.
        /// </summary>
        public UAInstanceCertificateInfo([NotNull] UAInstanceCertificateInfo instanceCertificateInfo)
            : base(Check.PassThroughNonNull(instanceCertificateInfo, nameof(instanceCertificateInfo)))
        { }

        // CertificateAuthority
        [Display(AutoGenerateField = true, Order = 50, ShortName = "CA")]
        [ColumnDisplay(SubRowOrder = 3, MaximumWidth = 5)]
        [DisplayName("Certificate Authority")]
        [Description("Gets a value indicating whether a certificate is a certificate authority (CA) certificate.")]
        public new bool? CertificateAuthority => base.CertificateAuthority;

        // IssuerSimpleName
        [Display(AutoGenerateField = true, Order = 121, ShortName = "Issuer Simple Name")]
        [ColumnDisplay(SubRowOrder = 1, MaximumWidth = 64)]
        [DisplayName("Issuer Simple Name")]
        [Description("The simple name of an issuer of an X509 certificate.")]
        [CanBeNull]
        public new string IssuerSimpleName => base.IssuerSimpleName;

        // PublicKeySize
        [Display(AutoGenerateField = true, Order = 50, ShortName = "Public Key Size")]
        [ColumnDisplay(SubRowOrder = 2, MaximumWidth = 6)]
        [DisplayName("Public Key Size")]
        [Description("Gets the size, in bits, of the public key.")]
        public new int PublicKeySize => base.PublicKeySize;

        // SerialNumber
        [Display(AutoGenerateField = true, Order = 121, ShortName = "Serial Number")]
        [ColumnDisplay(SubRowOrder = 2, MaximumWidth = 17)]
        [DisplayName("Serial Number")]
        [Description("Gets the serial number of a certificate as a big-endian hexadecimal string.")]
        [NotNull]
        public new string SerialNumber => base.SerialNumber;

        // SignatureAlgorithmName
        [Display(AutoGenerateField = true, Order = 50, ShortName = "Signature Algorithm Name")]
        [ColumnDisplay(SubRowOrder = 1, MaximumWidth = 14)]
        [DisplayName("Signature Algorithm Name")]
        [Description("Gets friendly name of the algorithm used to create the signature of a certificate.")]
        [NotNull]
        public new string SignatureAlgorithmName => base.SignatureAlgorithmName;

        // SubjectDnsName
        [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject DNS Name")]
        [ColumnDisplay(SubRowOrder = 2, MaximumWidth = 64)]
        [DisplayName("Subject DNS Name")]
        [Description("The DNS name associated with the (alternative) name of the subject of an X509 certificate.")]
        [CanBeNull]
        public new string SubjectDnsName => base.SubjectDnsName;

        // SubjectSimpleName
        [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject Simple Name")]
        [ColumnDisplay(SubRowOrder = 1, MaximumWidth = 64)]
        [DisplayName("Subject Simple Name")]
        [Description("The simple name of a subject of an X509 certificate.")]
        [CanBeNull]
        public new string SubjectSimpleName => base.SubjectSimpleName;

        // SubjectUrlName
        [Display(AutoGenerateField = true, Order = 111, ShortName = "Subject URL Name")]
        [ColumnDisplay(SubRowOrder = 3, MaximumWidth = 64)]
        [DisplayName("Subject URL Name")]
        [Description("The URL address associated with the alternative name of the subject of an X509 certificate.")]
        [CanBeNull]
        public new string SubjectUrlName => base.SubjectUrlName;

        /// <summary>
        /// Overriding Clone ensures that a copy made through the base type is still a
        /// UAInstanceCertificateInfo, so the display attributes survive cloning.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        [NotNull]
        private UAInstanceCertificateInfo DeepClone()
        {
            // Each call produces a distinct instance built by the copy constructor.
            return new UAInstanceCertificateInfo(this);
        }
    }
}
