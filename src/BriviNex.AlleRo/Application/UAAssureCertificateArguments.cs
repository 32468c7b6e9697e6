using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Contains arguments for assuring an own OPC UA certificate.
    /// </summary>
    [Guid("DCD438B5-C31F-416F-9F3F-B3ABAA316321")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAAssureCertificateArguments))]
    [ComVisible(true)]
    [Description("Contains arguments for assuring an own OPC UA certificate.")]
    [DisplayName("OPC-UA Assure Certificate Arguments")]
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAAssureCertificateArguments : UAValidateCertificateArguments, ComTypes._UAAssureCertificateArguments
    {
        /// <overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class.
        /// </summary>
        /// </overloads>
        /// 
        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class
        /// with default parameters.
        /// </summary>
        /// 
        /// <remarks>
        /// This constructor is required for COM access.
        /// It is mostly equivalent to calling the overloaded constructor, i.e. <c>UAAssureCertificateArguments(CertificateGenerationParameters.Default)</c>.
        /// </remarks>
        /// 
        /// <seealso cref="UAAssureCertificateArguments(CertificateGenerationParameters)"/>
        /// 
        public UAAssureCertificateArguments()
            : this(CertificateGenerationParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class
        /// with default sub-id and specified parameters.
        /// </summary>
        /// 
        /// <param name="certificateGenerationParameters">
        /// Certificate generation parameters.
        /// </param>
        /// 
        /// <seealso cref="UACertificateArguments.CertificateSubId"/>
        /// 
        public UAAssureCertificateArguments([NotNull] CertificateGenerationParameters certificateGenerationParameters)
            : this("", Always.PassThroughNonNull(certificateGenerationParameters, nameof(certificateGenerationParameters)))
        {
        }

        /// <summary>
        /// Determines whether the trusted peers certificate store will also be updated.
        /// </summary>
        [Description("Determines whether the trusted peers certificate store will also be updated.")]
        [DefaultValue(true)]
        [DisplayName("Update Trusted Peer Certificates")]
        [PropertyBehavior(true)]
        // ReSharper disable once MemberCanBeProtected.Global
        public bool UpdateTrustedPeerCertificates { get; set; } = true;

        /// <overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class.
        /// </summary>
        /// 
        /// <segment>
        /// <para>
        /// This constructor is intended for internal use of the BriviNex.EasyOPC.UA components.
        /// </para>
        /// </segment>
        /// 
        /// </overloads>
        /// 
        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class
        /// by supplying its property values.
        /// </summary>
        /// 
        /// <param name="arguments">
        /// A <see cref="UAAssureCertificateArguments"/> object which supplies the property values.
        /// </param>
        /// 
        /// <seealso cref="UACertificateArguments(UACertificateArguments)"/>
        /// 
        public UAAssureCertificateArguments([NotNull] UAAssureCertificateArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // Copies the one field this level adds. The base constructor has already copied the
            // sub-id, the certificate type id and everything further up, so nothing beyond this
            // flag needs copying here.
            this.UpdateTrustedPeerCertificates = arguments.UpdateTrustedPeerCertificates;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class
        /// with default parameters.
        /// </summary>
        /// 
        /// <param name="certificateSubId">
        /// The certificate sub-id. Pass in an empty string if you need to address a certificate having no sub-id.
        /// </param>
        /// 
        /// <seealso cref="UACertificateArguments.CertificateSubId"/>
        /// 
        public UAAssureCertificateArguments([NotNull] string certificateSubId)
            : this(Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId)), CertificateGenerationParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class
        /// with default parameters.
        /// </summary>
        /// 
        /// <param name="certificateSubId">
        /// The certificate sub-id. Pass in an empty string if you need to address a certificate having no sub-id.
        /// </param>
        /// 
        /// <param name="certificateGenerationParameters">
        /// Certificate generation parameters.
        /// </param>
        /// 
        /// <seealso cref="UACertificateArguments.CertificateSubId"/>
        /// 
        public UAAssureCertificateArguments([NotNull] string certificateSubId, [NotNull] CertificateGenerationParameters certificateGenerationParameters)
            : base(Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId)), Always.PassThroughNonNull(certificateGenerationParameters, nameof(certificateGenerationParameters)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAssureCertificateArguments"/> class
        /// with serialized data.
        /// </summary>
        /// 
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object that contains the information required to serialize
        /// the new <see cref="UAAssureCertificateArguments"/> instance.
        /// </param>
        /// 
        /// <param name="context">
        /// A <see cref="StreamingContext"/> object that contains the source or destination
        /// of the serialized stream associated with the new <see cref="UAAssureCertificateArguments"/> instance.
        /// </param>
        /// 
        protected UAAssureCertificateArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the value under the same key that GetObjectData writes. Renaming either key
            // breaks reading data that was serialized before the rename.
            this.UpdateTrustedPeerCertificates = info.GetBoolean("UpdateTrustedPeerCertificates");
        }

        /// <summary>
        /// The equality operator.
        /// </summary>
        /// 
        /// <param name="left">
        /// Left operand.
        /// </param>
        /// 
        /// <param name="right">
        /// Right operand.
        /// </param>
        /// 
        /// <returns>
        /// <c>true</c> if the objects are equal, <c>false</c> otherwise.
        /// </returns>
        /// 
        public static bool operator ==([CanBeNull] UAAssureCertificateArguments left, [CanBeNull] UAAssureCertificateArguments right)
        {
            // ReSharper disable once ArrangeRedundantParentheses
            return object.Equals(left, right);
        }

        /// <summary>
        /// The inequality operator.
        /// </summary>
        /// 
        /// <param name="left">
        /// Left operand.
        /// </param>
        /// 
        /// <param name="right">
        /// Right operand.
        /// </param>
        /// 
        /// <returns>
        /// <c>false</c> if the objects are equal, <c>true</c> otherwise.
        /// </returns>
        /// 
        public static bool operator !=([CanBeNull] UAAssureCertificateArguments left, [CanBeNull] UAAssureCertificateArguments right)
        {
            // ReSharper disable once ArrangeRedundantParentheses
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to
        /// the current <see cref="UAAssureCertificateArguments"/>.
        /// </summary>
        /// 
        /// <param name="obj">
        /// The <see cref="object"/> to compare with the current <see cref="UAAssureCertificateArguments"/> object.
        /// </param>
        /// 
        /// <returns>
        /// <c>true</c> if the specified <see cref="object"/> is equal to the current
        /// <see cref="UAAssureCertificateArguments"/>, <c>false</c> otherwise.
        /// </returns>
        /// 
        [ContractAnnotation("null => false")]
        public override bool Equals(object obj)
        {
            // This null check comes before the reference check and the type check, so a null
            // argument returns false without calling GetType on it.
            if (obj == null)
                return false;
            // An object is always equal to itself, so the field-by-field comparison can be
            // skipped.
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, not just be assignable. Otherwise a
            // UACreateCertificateArguments could compare equal to a plain
            // UAAssureCertificateArguments with the same shared fields, and equality would stop
            // being symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast cannot fail because the type check above has passed.
            return this.Equals((UAAssureCertificateArguments)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAAssureCertificateArguments"/> is equal to
        /// the current <see cref="UAAssureCertificateArguments"/>.
        /// </summary>
        /// 
        /// <param name="other">
        /// The <see cref="UAAssureCertificateArguments"/> to compare with the current <see cref="UAAssureCertificateArguments"/>.
        /// </param>
        /// 
        /// <returns>
        /// <c>true</c> if the specified <see cref="UAAssureCertificateArguments"/> is equal to the current
        /// <see cref="UAAssureCertificateArguments"/>, <c>false</c> otherwise.
        /// </returns>
        /// 
        [ContractAnnotation("null => false")]
        public bool Equals([CanBeNull] UAAssureCertificateArguments other)
        {
            // The == operator here goes through object.Equals, which handles null without calling
            // back into this method.
            if (other == null)
                return false;
            // The base comparison covers the sub-id, the certificate type id and the inherited
            // state. This level adds only the trusted-peers flag.
            return
                base.Equals(other)
                && this.UpdateTrustedPeerCertificates == other.UpdateTrustedPeerCertificates;
        }

        /// <summary>
        /// Returns the hash code for this <see cref="UAAssureCertificateArguments"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A hash code for this <see cref="UAAssureCertificateArguments"/>, suitable for use in hashing algorithms
        /// and data structures like a hash table.
        /// </returns>
        /// 
        [Pure]
        public override int GetHashCode()
        {
            // The hash comes from the base only. Objects that differ only in
            // UpdateTrustedPeerCertificates get the same hash, and this still agrees with Equals.
            return base.GetHashCode();
        }

        /// <summary>
        /// Constructs and returns a <see cref="string"/> object representing the current
        /// <see cref="UAAssureCertificateArguments"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="string"/> representing the current <see cref="UAAssureCertificateArguments"/>.
        /// </returns>
        /// 
        [Pure]
        public override string ToString()
        {
            // Appends the flag after the base text. For example, with base text "\"\", *" the
            // result is "\"\", *, True".
            return $"{base.ToString()}, {this.UpdateTrustedPeerCertificates}";
        }

        /// <summary>
        /// Returns a deep copy of the current object.
        /// </summary>
        /// 
        /// <returns>
        /// Object that is a deep copy of this instance. Note that it is automatically cast to this type on C#,
        /// but in Visual Basic, it has to be explicitly cast to this type.
        /// </returns>
        /// 
        [Pure]
        // ReSharper disable once ArrangeThisQualifier
        public override object Clone()
        {
            // Goes through the copy constructor, which copies the nested certificate type id into
            // a new object.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the current
        /// <see cref="UAAssureCertificateArguments"/>.
        /// </summary>
        /// 
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object to populate with data.
        /// </param>
        /// 
        /// <param name="context">
        /// The destination for this serialization (see <see cref="StreamingContext"/>).
        /// </param>
        /// 
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The check runs before anything is written into info.
            Always.RequiresNotNull(info, nameof(info));

            // Base data is added first. AddValue throws on a duplicate key, so a derived class
            // must not reuse a base key name.
            base.GetObjectData(info, context);
            // Uses the same key name that the deserializing constructor reads.
            info.AddValue("UpdateTrustedPeerCertificates", this.UpdateTrustedPeerCertificates);
        }

        /// <summary>
        /// COM callers cannot call the overridden ToString directly, so this property exposes it as
        /// a string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAAssureCertificateArguments.DisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// COM clients may pass a null string. Mapping null to "" keeps the property's non-null
        /// rule instead of throwing ArgumentNullException across the COM boundary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAAssureCertificateArguments.CertificateSubId
        {
            get { return this.CertificateSubId; }
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            set { this.CertificateSubId = value ?? ""; }
        }

        /// <summary>
        /// Calls the copy constructor of this exact type, so the result's runtime type is
        /// UAAssureCertificateArguments even when the method is called on a derived instance
        /// through this private member.
        /// </summary>
        [NotNull]
        private UAAssureCertificateArguments DeepClone()
        {
            return new UAAssureCertificateArguments(this);
        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        Type ComTypes._UAAssureCertificateArguments.GetType()
        {
            // Explicit implementation that gives COM clients a GetType member. It returns the
            // object's actual runtime type.
            return base.GetType();
        }
    }
}
