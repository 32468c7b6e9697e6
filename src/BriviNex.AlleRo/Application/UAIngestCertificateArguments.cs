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
    /// Contains arguments for ingesting a new application certificate.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ComDefaultInterface(typeof(_UAIngestCertificateArguments)), Guid("6F6E6E03-C683-4AF7-8D80-9184DF30699F")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains arguments for ingesting a new application certificate.")]
    [DisplayName("OPC-UA Ingest Certificate Arguments")]
    public class UAIngestCertificateArguments : UACertificateArguments, _UAIngestCertificateArguments
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAIngestCertificateArguments()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public UAIngestCertificateArguments([NotNull] UAIngestCertificateArguments ingestCertificateArguments)
        : base(ingestCertificateArguments.PassThroughNonNull("ingestCertificateArguments"))
        {
            // The base copy constructor has already copied the common certificate state. Only
            // ingest settings are copied here.
            this._newPrivateKeyPassword = ingestCertificateArguments.NewPrivateKeyPassword;
            // SetNewPassword and NewPrivateKeyPassword are copied independently. The code never
            // ties one to the other.
            this.SetNewPassword = ingestCertificateArguments.SetNewPassword;
            this.UpdateTrustedPeerCertificates = ingestCertificateArguments.UpdateTrustedPeerCertificates;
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
        protected UAIngestCertificateArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull("info"), context)
        {
            // The key names must match GetObjectData. Derived classes read their own keys after
            // this constructor returns.
            this._newPrivateKeyPassword = info.GetStringNotNull("NewPrivateKeyPassword");
            this.SetNewPassword = info.GetBoolean("SetNewPassword");
            // A stream without this key fails to deserialize rather than falling back to the
            // default of true.
            this.UpdateTrustedPeerCertificates = info.GetBoolean("UpdateTrustedPeerCertificates");
        }
        #endregion

        #region Object model

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether specified arguments are equal.
        /// </summary>
        public static bool operator ==(
            [CanBeNull] UAIngestCertificateArguments left,
            [CanBeNull] UAIngestCertificateArguments right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether specified arguments are different.
        /// </summary>
        public static bool operator !=(
            [CanBeNull] UAIngestCertificateArguments left,
            [CanBeNull] UAIngestCertificateArguments right)
        {
            return !object.Equals(left, right);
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
                // Null is rejected, so comparisons and serialization can rely on a non-null
                // string.
                value.RequiresNotNull("value");
                _newPrivateKeyPassword = value;
            }
        }

        /// <summary>
        /// Set new private key password for the created certificate.
        /// </summary>
        [DefaultValue(false)]
        [Description("Set new private key password for the created certificate.")]
        [DisplayName("Set New Password")]
        [PropertyBehavior(true)]
        public bool SetNewPassword { get; set; }

        /// <summary>
        /// Determines whether the trusted peers certificate store will also be updated.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the trusted peers certificate store will also be updated.")]
        [DisplayName("Update Trusted Peer Certificates")]
        [PropertyBehavior(true)]
        public bool UpdateTrustedPeerCertificates { get; set; } = true;

        /// <summary>
        /// (INTERNAL USE ONLY) Determines whether the specified instance is equal to the current instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required. Without it, a derived import instance could compare
            // equal to this base in one direction only.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UAIngestCertificateArguments) obj);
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
        public bool Equals([CanBeNull] UAIngestCertificateArguments other)
        {
            // ReferenceEquals is used for the null check instead of ==, which avoids going through
            // the overloaded operator. A null other gives false.
            return !ReferenceEquals(other, null) &&
                base.Equals(other) &&
                (NewPrivateKeyPassword == other.NewPrivateKeyPassword) &&
                (SetNewPassword == other.SetNewPassword) &&
                (UpdateTrustedPeerCertificates == other.UpdateTrustedPeerCertificates);
        }

        /// <summary>
        /// Hashcode function.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only base state and SetNewPassword, which is consistent with Equals.
            // Derived classes mix in their own field on top of this value.
            return base.GetHashCode() * 397 ^ SetNewPassword.GetHashCode();
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // The password is never included in the display text. The output is the base text,
            // then the SetNewPassword flag, then the UpdateTrustedPeerCertificates flag.
            return base.ToString() + ", " + SetNewPassword + ", " + UpdateTrustedPeerCertificates;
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
            // Base keys are written before the ingest keys. Derived classes then add their own
            // keys to the same info.
            base.GetObjectData(info, context);
            info.AddValue("NewPrivateKeyPassword", NewPrivateKeyPassword);
            info.AddValue("SetNewPassword", SetNewPassword);
            info.AddValue("UpdateTrustedPeerCertificates", UpdateTrustedPeerCertificates);
        }
        #endregion
        #region ComTypes._UAIngestCertificateArguments support

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAIngestCertificateArguments.DisplayString
        {
            get { return ToString(); }
        }

        // ReSharper disable RedundantNameQualifier
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAIngestCertificateArguments.CertificateSubId
        {
            get { return this.CertificateSubId; }
            set { this.CertificateSubId = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAIngestCertificateArguments.NewPrivateKeyPassword
        {
            get { return this.NewPrivateKeyPassword; }
            // A null from a COM client becomes an empty string so that the not-null setter accepts
            // it.
            set { this.NewPrivateKeyPassword = value ?? ""; }
        }

        // ReSharper restore RedundantNameQualifier

        #endregion
        #region Private methods

        /// <summary>
        /// (COPY&PASTE) Performs deep memberwise clone of the object, by using copy constructor.
        /// </summary>
        [NotNull]
        private UAIngestCertificateArguments DeepClone()
        {
            // ReSharper disable once LocalVariableHidesMember
            var ingestCertificateArguments = new UAIngestCertificateArguments(this);

            // The clone has the exact type of the copy constructor used. A derived class must
            // override Clone, or its copy will lose both its type and its extra fields.
            return ingestCertificateArguments;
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
        #region _UAIngestCertificateArguments COM support

        Type _UAIngestCertificateArguments.GetType()
        {
            return GetType();
        }
        #endregion

        #region Private fields

        /// <summary>
        /// (STATE) The new password needed to access the private key (optional).
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _newPrivateKeyPassword = string.Empty;
        #endregion
    }
}
