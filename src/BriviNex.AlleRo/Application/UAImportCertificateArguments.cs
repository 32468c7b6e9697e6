using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application.ComTypes;

#pragma warning disable 659    // ignore overriding Equals and not GetHashCode

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Contains arguments for importing an application certificate.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ComDefaultInterface(typeof(_UAImportCertificateArguments)), Guid("F5C4C103-18D6-4D1A-B179-CD33C99679BA")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains arguments for importing an application certificate.")]
    [DisplayName("OPC-UA Import Certificate Arguments")]
    public class UAImportCertificateArguments : UAIngestCertificateArguments, _UAImportCertificateArguments
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAImportCertificateArguments()
        {
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        /// <param name="filePath">
        /// The name of the file from which the certificate will be imported.
        /// </param>
        public UAImportCertificateArguments([NotNull] string filePath)
        {
            // This check runs before the field is written, so passing null throws and the field
            // keeps its empty default.
            filePath.RequiresNotNull("filePath");

            // Every other base or derived field keeps its default here. OldPrivateKeyPassword
            // starts empty.
            this._filePath = filePath;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public UAImportCertificateArguments([NotNull] UAImportCertificateArguments importCertificateArguments)
        : base(importCertificateArguments.PassThroughNonNull("importCertificateArguments"))
        {
            // Base ingest settings, such as the new password and the trusted-peer flag, are copied
            // by the base copy constructor before these lines run.
            this._filePath = importCertificateArguments.FilePath;
            this._oldPrivateKeyPassword = importCertificateArguments.OldPrivateKeyPassword;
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
        protected UAImportCertificateArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull("info"), context)
        {
            // The keys here must match GetObjectData. The base constructor has already read the
            // ingest keys from the same info.
            this._filePath = info.GetStringNotNull("FilePath");
            this._oldPrivateKeyPassword = info.GetStringNotNull("OldPrivateKeyPassword");
        }
        #endregion

        #region Object model

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether specified arguments are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAImportCertificateArguments left, [CanBeNull] UAImportCertificateArguments right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether specified arguments are different.
        /// </summary>
        public static bool operator !=([CanBeNull] UAImportCertificateArguments left, [CanBeNull] UAImportCertificateArguments right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// The name of the file from which the certificate will be imported.
        /// </summary>
        [DefaultValue("")]
        [Description("The name of the file from which the certificate will be imported.")]
        [DisplayName("File Path")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string FilePath
        {
            [Pure]
            get { return _filePath; }
            set
            {
                // Null is rejected, so the path is always a string, even if it is empty.
                value.RequiresNotNull("value");
                _filePath = value;
            }
        }

        /// <summary>
        /// The password needed to access the private key of the certificate being imported.
        /// </summary>
        [DefaultValue("")]
        [Description("The password needed to access the private key of the certificate being imported.")]
        [DisplayName("Old Private Key Password")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string OldPrivateKeyPassword
        {
            [Pure]
            get { return _oldPrivateKeyPassword; }
            set
            {
                // An empty string stands for no password on the imported key. Null throws instead.
                value.RequiresNotNull("value");
                _oldPrivateKeyPassword = value;
            }
        }

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether the specified instance is equal to the current instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // A runtime type mismatch gives false, so an import argument never equals a plain
            // ingest argument that has the same base values.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UAImportCertificateArguments) obj);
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
        public bool Equals([CanBeNull] UAImportCertificateArguments other)
        {
            // The operator routes through object.Equals, so a null other returns false without
            // recursion.
            if (other == null)
                return false;
            // The base comparison covers NewPrivateKeyPassword, SetNewPassword and
            // UpdateTrustedPeerCertificates. Only the fields added here are compared locally.
            return
                base.Equals(other) &&
                (FilePath == other.FilePath) &&
                (OldPrivateKeyPassword == other.OldPrivateKeyPassword);
        }

        /// <summary>
        /// Hashcode function.
        /// </summary>
        public override int GetHashCode()
        {
            // This combines the base hash with FilePath. OldPrivateKeyPassword is left out, which
            // is allowed because equal objects still produce equal hashes.
            return base.GetHashCode() * 397 ^ FilePath.GetHashCode();
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // The password is left out of the text that is also returned through COM
            // DisplayString.
            return
                base.ToString() + ", " +
                "\"" + FilePath + "\"";
        }

        /// <summary>
        /// (INTERNAL USE ONLY) Clone method.
        /// </summary>
        public override object Clone()
        {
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
            // Base keys are written first. Keys are not scoped per class, so FilePath and
            // OldPrivateKeyPassword must not be reused by a base class.
            base.GetObjectData(info, context);
            info.AddValue("FilePath", FilePath);
            info.AddValue("OldPrivateKeyPassword", OldPrivateKeyPassword);
        }
        #endregion
        #region ComTypes._UAImportCertificateArguments support

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAImportCertificateArguments.DisplayString
        {
            get { return ToString(); }
        }

        // ReSharper disable RedundantNameQualifier
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAImportCertificateArguments.CertificateSubId
        {
            get { return this.CertificateSubId; }
            set { this.CertificateSubId = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAImportCertificateArguments.NewPrivateKeyPassword
        {
            get { return this.NewPrivateKeyPassword; }
            // This forwards to the inherited property, and a null from COM becomes an empty string
            // before the not-null setter runs.
            set { this.NewPrivateKeyPassword = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAImportCertificateArguments.FilePath
        {
            get { return this.FilePath; }
            set { this.FilePath = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAImportCertificateArguments.OldPrivateKeyPassword
        {
            get { return this.OldPrivateKeyPassword; }
            // A null from COM is turned into an empty string so the setter does not throw
            // ArgumentNullException.
            set { this.OldPrivateKeyPassword = value ?? ""; }
        }

        // ReSharper restore RedundantNameQualifier

        #endregion
        #region Private methods

        /// <summary>
        /// (COPY&PASTE) Performs deep memberwise clone of the object, by using copy constructor.
        /// </summary>
        [NotNull]
        private UAImportCertificateArguments DeepClone()
        {
            // ReSharper disable once LocalVariableHidesMember
            var importCertificateArguments = new UAImportCertificateArguments(this);

            return importCertificateArguments;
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
        #region _UAImportCertificateArguments COM support

        Type _UAImportCertificateArguments.GetType()
        {
            return GetType();
        }
        #endregion

        #region Private fields

        /// <summary>
        /// (STATE) The name of the file from which the certificate will be imported.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _filePath = "";

        /// <summary>
        /// (STATE) The password needed to access the private key of the certificate being imported.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _oldPrivateKeyPassword = "";
        #endregion
    }
}
