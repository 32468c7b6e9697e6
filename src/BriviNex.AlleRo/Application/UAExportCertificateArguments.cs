using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application.ComTypes;

#pragma warning disable 659    // ignore overriding Equals and not GetHashCode

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Contains arguments for exporting an application certificate.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ComDefaultInterface(typeof(_UAExportCertificateArguments)), Guid("DF9AA87F-5FC2-4AF4-82EC-5189209B1A80")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains arguments for exporting an application certificate.")]
    [DisplayName("OPC-UA Export Certificate Arguments")]
    public class UAExportCertificateArguments : UACertificateArguments, _UAExportCertificateArguments
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAExportCertificateArguments()
        {
        }

        /// <summary>
        /// Initializing constructor, passing export filename and PKI format with optional private key.
        /// </summary>
        /// <param name="filePath">
        /// The name of the file to which the certificate will be exported.
        /// </param>
        /// <param name="pkiFileFormat">
        /// File format in which the certificate will be exported.
        /// </param>
        public UAExportCertificateArguments([NotNull] string filePath, PkiFileFormat pkiFileFormat)
         : this(filePath.PassThroughNonNull("filePath"), pkiFileFormat, false)
        {
        }

        /// <summary>
        /// Initializing constructor, passing export filename and PKI format with optional private key.
        /// </summary>
        /// <param name="filePath">
        /// The name of the file to which the certificate will be exported.
        /// </param>
        /// <param name="pkiFileFormat">
        /// File format in which the certificate will be exported.
        /// </param>
        /// <param name="withPrivateKey">
        /// Determines whether the private key will be exported with the certificate.
        /// </param>
        public UAExportCertificateArguments([NotNull] string filePath, PkiFileFormat pkiFileFormat, bool withPrivateKey)
         : this(filePath.PassThroughNonNull("filePath"), pkiFileFormat, withPrivateKey, "")
        {
        }

        /// <summary>
        /// Initializing constructor, passing export filename and PKI format with optional new private key protection.
        /// </summary>
        /// <param name="filePath">
        /// The name of the file to which the certificate will be exported.
        /// </param>
        /// <param name="pkiFileFormat">
        /// File format in which the certificate will be exported.
        /// </param>
        /// <param name="newPrivateKeyPassword">
        /// The new password needed to access the private key (optional).
        /// </param>
        /// <remarks>
        /// <paramref name="newPrivateKeyPassword" /> is valid only when <paramref name="pkiFileFormat" /> encompasses the private key.
        /// </remarks>
        public UAExportCertificateArguments([NotNull] string filePath, PkiFileFormat pkiFileFormat, [NotNull] string newPrivateKeyPassword)
         : this(filePath.PassThroughNonNull("filePath"), pkiFileFormat, true, newPrivateKeyPassword.PassThroughNonNull("newPrivateKeyPassword"))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public UAExportCertificateArguments([NotNull] UAExportCertificateArguments exportCertificateArguments)
        : base(exportCertificateArguments.PassThroughNonNull("exportCertificateArguments"))
        {
            // Fields are copied after the base copy constructor has run, so CertificateSubId and
            // other base state come from the base class. Copying the backing fields directly skips
            // the not-null checks, which is fine because the source instance already holds
            // non-null strings.
            this._filePath = exportCertificateArguments.FilePath;
            // Strings are immutable, so sharing the reference gives the clone an independent
            // value. Nothing here has to be copied in depth.
            this._newPrivateKeyPassword = exportCertificateArguments.NewPrivateKeyPassword;
            this.PkiFileFormat = exportCertificateArguments.PkiFileFormat;
            this.WithPrivateKey = exportCertificateArguments.WithPrivateKey;
        }
        #endregion

        #region Constructors and destructor supporting serialization

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        protected UAExportCertificateArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull("info"), context)
        {
            // Key names must match those written in GetObjectData exactly. Renaming either side
            // breaks the round trip for streams that are already stored. GetStringNotNull keeps
            // the non-null rule on deserialized data.
            this._filePath = info.GetStringNotNull("FilePath");
            this._newPrivateKeyPassword = info.GetStringNotNull("NewPrivateKeyPassword");
            // The enum is read back as an object, so the stream must hold a PkiFileFormat value
            // under this key.
            this.PkiFileFormat = info.GetObject<PkiFileFormat>("PkiFileFormat");
            this.WithPrivateKey = info.GetBoolean("WithPrivateKey");
        }
        #endregion
        #region Private constructors

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        /// <param name="filePath">
        /// The name of the file to which the certificate will be exported.
        /// </param>
        /// <param name="pkiFileFormat">
        /// File format in which the certificate will be exported.
        /// </param>
        /// <param name="withPrivateKey">
        /// Determines whether the private key will be exported with the certificate.
        /// </param>
        /// <param name="newPrivateKeyPassword">
        /// The new password needed to access the private key (optional).
        /// </param>
        private UAExportCertificateArguments(
            [NotNull] string filePath,
            PkiFileFormat pkiFileFormat,
            bool withPrivateKey,
            [NotNull] string newPrivateKeyPassword)
        {
            // Every public initializing constructor funnels here. Null checks are done in their
            // chained arguments before this body runs, so the fields can be assigned directly.
            this._filePath = filePath;
            this._newPrivateKeyPassword = newPrivateKeyPassword;
            // With the two-argument public constructor this ends up as PkiFileFormat given,
            // WithPrivateKey false and an empty password. With the password overload,
            // WithPrivateKey is forced to true.
            this.PkiFileFormat = pkiFileFormat;
            this.WithPrivateKey = withPrivateKey;
        }
        #endregion

        #region Object model

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether specified arguments are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAExportCertificateArguments left, [CanBeNull] UAExportCertificateArguments right)
        {
            // object.Equals handles null on either side and then calls the virtual Equals. Both
            // null gives true, and exactly one null gives false.
            return object.Equals(left, right);
        }

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether specified arguments are different.
        /// </summary>
        public static bool operator !=([CanBeNull] UAExportCertificateArguments left, [CanBeNull] UAExportCertificateArguments right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// The name of the file to which the certificate will be exported.
        /// </summary>
        [DefaultValue("")]
        [Description("The name of the file to which the certificate will be exported.")]
        [DisplayName("File Path")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string FilePath
        {
            [Pure]
            get { return _filePath; }
            // Setting null throws, so FilePath is never null and Equals, GetHashCode and ToString
            // can use it without null checks.
            set
            {
                // This check comes before the assignment, so a rejected value leaves the previous
                // path in place.
                value.RequiresNotNull("value");
                _filePath = value;
            }
        }

        /// <summary>
        /// The new password needed to access the private key (optional).
        /// </summary>
        [DefaultValue("")]
        [Description("The new password needed to access the private key (optional).")]
        [DisplayName("New Private Key Password")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string NewPrivateKeyPassword
        {
            get { return _newPrivateKeyPassword; }
            set
            {
                // An empty string means no new password. Null is rejected, not treated as empty.
                value.RequiresNotNull("value");
                _newPrivateKeyPassword = value;
            }
        }

        /// <summary>
        /// File format in which the certificate will be exported.
        /// </summary>
        [DefaultValue(PkiFileFormat.Der)]
        [Description("File format in which the certificate will be exported.")]
        [DisplayName("PKI File Format")]
        [PropertyBehavior(true)]
        public PkiFileFormat PkiFileFormat { get; set; }

        /// <summary>
        /// Determines whether the private key will be exported with the certificate.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the private key will be exported with the certificate.")]
        [DisplayName("With Private Key")]
        [PropertyBehavior(true)]
        public bool WithPrivateKey { get; set; }

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether the specified instance is equal to the current instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so a derived instance never equals a base
            // instance even when the shared fields agree. This keeps equality symmetric across the
            // hierarchy.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            // The cast cannot fail, because the type check above guarantees the same runtime type.
            return this.Equals((UAExportCertificateArguments) obj);
        }

        /// <overloads>
        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether the arguments are equal.
        /// </summary>
        /// </overloads>
        /// 
        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether the arguments are equal.
        /// </summary>
        /// <param name="other">
        /// The arguments to compare with the current arguments.
        /// </param>
        public bool Equals([CanBeNull] UAExportCertificateArguments other)
        {
            // This goes through the overloaded operator, which calls object.Equals. A null other
            // therefore returns false without recursing into this method.
            if (other == null)
                return false;
            // Base state is compared first, so objects that differ in inherited fields
            // short-circuit before the local fields are compared.
            return
                base.Equals(other)
                &&
                (FilePath == other.FilePath) &&
                (NewPrivateKeyPassword == other.NewPrivateKeyPassword) &&
                (PkiFileFormat == other.PkiFileFormat) &&
                (WithPrivateKey == other.WithPrivateKey);
        }

        /// <summary>
        /// Hashcode function.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only base state and FilePath. That is consistent with Equals, since
            // equal objects have equal paths. Objects that differ only in password, format or flag
            // share a hash.
            return base.GetHashCode() * 397 ^ FilePath.GetHashCode();
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // NewPrivateKeyPassword is left out of the display text. The same text is exposed to
            // COM through DisplayString. Example output: base text, "C:\a.der", Der, False.
            return
                base.ToString() + ", " +
                "\"" + FilePath + "\", " +
                PkiFileFormat + ", " +
                WithPrivateKey;
        }

        /// <summary>
        /// (INTERNAL USE ONLY) Clone method.
        /// </summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so any new field must be added there as
            // well, or clones will silently lose it.
            return DeepClone();
        }
        #endregion
        #region ISerializable Members

        /// <summary>
        /// (INTERNAL USE ONLY) Serialization function.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull("info");
            // The base writes its values first. Key names share one SerializationInfo across the
            // hierarchy, so a subclass key must not collide with a base key.
            base.GetObjectData(info, context);
            info.AddValue("FilePath", FilePath);
            info.AddValue("NewPrivateKeyPassword", NewPrivateKeyPassword);
            info.AddValue("PkiFileFormat", PkiFileFormat);
            info.AddValue("WithPrivateKey", WithPrivateKey);
        }
        #endregion
        #region ComTypes._UAExportCertificateArguments support

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAExportCertificateArguments.DisplayString
        {
            get { return ToString(); }
        }

        // ReSharper disable RedundantNameQualifier
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAExportCertificateArguments.CertificateSubId
        {
            get { return this.CertificateSubId; }
            // COM clients may pass a null string. It is turned into an empty string so that the
            // not-null setter does not throw across the interop boundary.
            set { this.CertificateSubId = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAExportCertificateArguments.FilePath
        {
            get { return this.FilePath; }
            set { this.FilePath = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAExportCertificateArguments.NewPrivateKeyPassword
        {
            get { return this.NewPrivateKeyPassword; }
            set { this.NewPrivateKeyPassword = value ?? ""; }
        }

        // ReSharper restore RedundantNameQualifier

        #endregion
        #region Private methods

        /// <summary>
        /// (COPY&PASTE) Performs deep memberwise clone of the object, by using copy constructor.
        /// </summary>
        [NotNull]
        private UAExportCertificateArguments DeepClone()
        {
            // ReSharper disable once LocalVariableHidesMember
            var exportCertificateArguments = new UAExportCertificateArguments(this);

            return exportCertificateArguments;
        }

        /// <summary>
        /// (COPY&PASTE) Object contract.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // NOTE: Left empty.
        }
        #endregion
        #region _UAExportCertificateArguments COM support

        /// <summary>
        /// An explicit interface member gives COM clients access to the runtime type. The call
        /// inside resolves to object.GetType, not to this member.
        /// </summary>
        Type _UAExportCertificateArguments.GetType()
        {
            return GetType();
        }
        #endregion

        #region Private fields

        /// <summary>
        /// (STATE) The name of the file to which the certificate will be exported.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _filePath = "";

        /// <summary>
        /// (STATE) The new password needed to access the private key (optional).
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _newPrivateKeyPassword = string.Empty;
        #endregion
    }
}
