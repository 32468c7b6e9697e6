using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Testing;

#pragma warning disable CS0618 // Type or member is obsolete
namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{
    /// <summary>
    /// Represents a PKI certificate.
    /// </summary>
    [System.Serializable, System.Runtime.InteropServices.ComVisible(true), CLSCompliant(true)]
    [Description("Represents a PKI certificate.")]
    [System.Runtime.InteropServices.Guid("8B54F71F-6F69-4F12-BC6E-59E80B49EC72")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._PkiCertificate))]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("PKI Certificate")]
    [BriviNex.BaseLib.Annotations.Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class PkiCertificate : X509Certificate2, ComTypes._PkiCertificate, IPkiCertificate
    {
        // Public constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PkiCertificate()
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class using a byte array.
        /// </summary>
        /// <param name="rawData">Byte array of a certificate.</param>
        public PkiCertificate([CanBeNull] byte[] rawData) 
            : base(rawData)
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class using a byte array and a password.
        /// </summary>
        /// <param name="rawData">Byte array of a certificate.</param>
        /// <param name="password">Password to open the certificate.</param>
        public PkiCertificate([NotNull] byte[] rawData, [CanBeNull] string password)
            : base(Always.PassThroughNonNull(rawData, nameof(rawData)), password)
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class using a byte array and a password.
        /// </summary>
        /// <param name="rawData">Byte array of a certificate.</param>
        /// <param name="password">Password to open the certificate.</param>
        public PkiCertificate([NotNull] byte[] rawData, [CanBeNull] SecureString password)
            : base(Always.PassThroughNonNull(rawData, nameof(rawData)), password)
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class using
        /// another <see cref="IPkiCertificate"/> instance.
        /// </summary>
        /// <param name="pkiCertificate"><see cref="IPkiCertificate"/> instance to copy the properties from.</param>
        public PkiCertificate([NotNull] IPkiCertificate pkiCertificate)
            : base((X509Certificate2)Always.PassThroughNonNull(pkiCertificate, nameof(pkiCertificate)))
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class using
        /// a certificate file name.
        /// </summary>
        /// <param name="fileName">PKI certificate file name or its toplevel certificate.</param>
        public PkiCertificate([NotNull] string fileName)
            : base(Always.PassThroughNonNull(fileName, nameof(fileName)))
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class using
        /// a certificate file name and password.
        /// </summary>
        /// <param name="fileName">PKI certificate file name or its toplevel certificate.</param>
        /// <param name="password">Password to open the certificate.</param>
        [Throws(typeof(CryptographicException))]
        public PkiCertificate([NotNull] string fileName, [CanBeNull] string password)
            : base(Always.PassThroughNonNull(fileName, nameof(fileName)), password)
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class using
        /// a certificate file name and password.
        /// </summary>
        /// <param name="fileName">PKI certificate file name or its toplevel certificate.</param>
        /// <param name="password">Password to open the certificate.</param>
        public PkiCertificate([NotNull] string fileName, [CanBeNull] SecureString password)
            : base(Always.PassThroughNonNull(fileName, nameof(fileName)), password)
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class from a <see cref="X509Certificate"/> object.
        /// </summary>
        /// <param name="certificate"><see cref="X509Certificate"/> object.</param>
        [Throws(typeof(CryptographicException))]
        public PkiCertificate([NotNull] X509Certificate certificate)
            : base(Always.PassThroughNonNull(certificate, nameof(certificate)))
        {
        }

        /// <summary>
        /// Constructor that initializes a new instance of the <see cref="PkiCertificate"/> class from a
        /// a <see cref="X509Certificate2"/> object.
        /// </summary>
        /// <param name="certificate2"><see cref="X509Certificate2"/> object.</param>
        [Throws(typeof(CryptographicException))]
        public PkiCertificate([NotNull] X509Certificate2 certificate2)
            : base(Always.PassThroughNonNull(certificate2, nameof(certificate2)))
        {
        }

        // Serialization constructor

        private PkiCertificate([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #region Public static methods

        /// <summary>
        /// Tries to initialize a new instance of the <see cref="PkiCertificate"/> class from byte array. Returns an exception object if failed.
        /// </summary>
        /// <param name="rawData">Byte array of a certificate.</param>
        /// <param name="pkiCertificate">Resulting PKI certificate.</param>
        /// <returns>Exception object if initialization failed; <c>null</c> otherwise.</returns>
        [CanBeNull]
        public static Exception TryNew([CanBeNull] byte[] rawData, [CanBeNull] out PkiCertificate pkiCertificate)
#pragma warning restore 618
        {
            // Init
            pkiCertificate = null;

            // Create X509 certificate
            Exception exception;
            // Construction failures of the underlying X509Certificate2 come back as a value;
            // pkiCertificate stays null on that path.
            exception = X509Certificate2Utilities.TryNew(rawData, out var x509Certificate2);
            if (exception != null)
                return exception;

            // Create PKI certificate
            pkiCertificate = new PkiCertificate(x509Certificate2);

            // Return success
            return null;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the raw data of a certificate.
        /// </summary>
        [Browsable(false)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [DefaultValue(null)]
        [Description("Gets the raw data of a certificate.")]
        [Display(AutoGenerateField = false)]
        [DisplayName("Raw Data")]
        public new byte[] RawData => base.RawData;

        #endregion

        #region Other public members

        /// <summary>
        /// Returns a byte array containing the serial number in the correct little endian byte order.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public byte[] GetSerialNumberByteArray()
        {
            return GetSerialNumber();
        }

        #endregion

        #region

        /// <summary>
        /// Returns a text representation of the certificate.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            return (base.ToString() ?? "").RemoveWhiteSpaceLines().Replace(System.Environment.NewLine + "  ", " ");
        }

        #endregion

        #region Explicitly implemented interfaces

        // ------------------------------------------------------------
        // _PkiCertificate interface
        // ------------------------------------------------------------

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._PkiCertificate.DisplayString => ToString();

        /// <summary>
        /// COM clients may pass null; it is stored as an empty string.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._PkiCertificate.FriendlyName
        {
            get => FriendlyName;
            set => FriendlyName = value ?? string.Empty;
        }

        /// <summary>
        /// COM gets each byte boxed in an object array rather than as a byte array, so scripting
        /// clients can index it; the arrays below follow the same rule.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ItemNotNull]
        object[] ComTypes._PkiCertificate.RawData
        {
            get => RawData.Cast<object>().ToArray();
        }

        /// <summary>
        /// A null password from COM is passed to Export as an empty string.
        /// </summary>
        [ItemNotNull]
        object[] ComTypes._PkiCertificate.Export(X509ContentType contentType, string password)
        {
            return Export(contentType, password ?? string.Empty).Cast<object>().ToArray();
        }

        [ItemNotNull]
        object[] ComTypes._PkiCertificate.GetCertHash()
        {
            return GetCertHash().Cast<object>().ToArray();
        }

        [ItemNotNull]
        object[] ComTypes._PkiCertificate.GetKeyAlgorithmParameters()
        {
            return GetKeyAlgorithmParameters().Cast<object>().ToArray();
        }

        [ItemNotNull]
        object[] ComTypes._PkiCertificate.GetPublicKey()
        {
            return GetPublicKey().Cast<object>().ToArray();
        }

        [ItemNotNull]
        object[] ComTypes._PkiCertificate.GetRawCertData()
        {
            return GetRawCertData().Cast<object>().ToArray();
        }

        /// <summary>
        /// Returns the same bytes as GetSerialNumber, the same as the public
        /// GetSerialNumberByteArray.
        /// </summary>
        [ItemNotNull]
        object[] ComTypes._PkiCertificate.GetSerialNumberByteArray()
        {
            return GetSerialNumber().Cast<object>().ToArray();
        }

        /// <summary>
        /// COM hands over a variant holding an object array; each element is converted with
        /// Convert.ToByte, so a value outside 0 to 255 throws OverflowException and a non-array
        /// throws InvalidCastException.
        /// </summary>
        void ComTypes._PkiCertificate.Import(ref object rawData,
            string password, X509KeyStorageFlags keyStorageFlags)
        {
            // Check arguments
            Always.RequiresNotNull(rawData, nameof(rawData));

            // A null password is passed to Import as an empty string.
            Import(((object[])rawData).Select(Convert.ToByte).ToArray(), password ?? string.Empty, keyStorageFlags);
        }

        /// <summary>
        /// Exposes the runtime type through the COM interface, which cannot reach Object.GetType
        /// directly.
        /// </summary>
        System.Type ComTypes._PkiCertificate.GetType() => GetType();

        bool ComTypes._PkiCertificate.Archived
        {
            get => Archived;
            set => Archived = value;
        }

        bool ComTypes._PkiCertificate.HasPrivateKey => HasPrivateKey;

        string ComTypes._PkiCertificate.Issuer => Issuer;

        System.DateTime ComTypes._PkiCertificate.NotAfter => NotAfter;

        System.DateTime ComTypes._PkiCertificate.NotBefore => NotBefore;

        AsymmetricAlgorithm ComTypes._PkiCertificate.PrivateKey
        {
            get => PrivateKey;
            set => PrivateKey = value;
        }

        string ComTypes._PkiCertificate.SerialNumber => SerialNumber;

        string ComTypes._PkiCertificate.Subject => Subject;

        string ComTypes._PkiCertificate.Thumbprint => Thumbprint;

        int ComTypes._PkiCertificate.Version => Version;

        bool ComTypes._PkiCertificate.Verify() => Verify();

        // ------------------------------------------------------------
        // IPkiCertificate interface
        // ------------------------------------------------------------

        bool IPkiCertificate.Archived
        {
            get => Archived;
            set => Archived = value;
        }

        X509ExtensionCollection IPkiCertificate.Extensions => Extensions;

        /// <summary>
        /// Unlike the COM FriendlyName, null is passed through unchanged here.
        /// </summary>
        string IPkiCertificate.FriendlyName
        {
            get => FriendlyName;
            set => FriendlyName = value;
        }

        System.IntPtr IPkiCertificate.Handle => Handle;

        bool IPkiCertificate.HasPrivateKey => HasPrivateKey;

        string IPkiCertificate.Issuer => Issuer;

        X500DistinguishedName IPkiCertificate.IssuerName => IssuerName;

        System.DateTime IPkiCertificate.NotAfter => NotAfter;

        System.DateTime IPkiCertificate.NotBefore => NotBefore;

        AsymmetricAlgorithm IPkiCertificate.PrivateKey
        {
            get => PrivateKey;
            set => PrivateKey = value;
        }

        PublicKey IPkiCertificate.PublicKey => PublicKey;

        string IPkiCertificate.SerialNumber => SerialNumber;

        Oid IPkiCertificate.SignatureAlgorithm => SignatureAlgorithm;

        string IPkiCertificate.Subject => Subject;

        X500DistinguishedName IPkiCertificate.SubjectName => SubjectName;

        string IPkiCertificate.Thumbprint => Thumbprint;

        int IPkiCertificate.Version => Version;

        string IPkiCertificate.GetNameInfo(X509NameType nameType, bool forIssuer) => GetNameInfo(nameType, forIssuer);

        #endregion
    }
}
