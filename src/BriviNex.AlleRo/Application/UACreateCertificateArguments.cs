using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Collections.Specialized.Extensions;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Contains arguments for creating an own OPC UA certificate.
    /// </summary>
    [Guid("6734FCE5-BF4E-47D3-8A06-823DE9F1EDE0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UACreateCertificateArguments))]
    [ComVisible(true)]
    [Description("Contains arguments for creating an own OPC UA certificate.")]
    [DisplayName("OPC-UA Create Certificate Arguments")]
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class UACreateCertificateArguments : UAAssureCertificateArguments, ComTypes._UACreateCertificateArguments
    {
        /// <overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class.
        /// </summary>
        /// </overloads>
        /// 
        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
        /// with default parameters.
        /// </summary>
        /// 
        /// <remarks>
        /// This constructor is required for COM access.
        /// It is mostly equivalent to calling the overloaded constructor, i.e. <c>UACreateCertificateArguments(CertificateGenerationParameters.Default)</c>.
        /// </remarks>
        /// 
        /// <seealso cref="UACreateCertificateArguments(CertificateGenerationParameters)"/>
        /// 
        public UACreateCertificateArguments()
            : this(CertificateGenerationParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
        /// with default parameters and the specified value of the <see cref="MustNotExist"/> property.
        /// </summary>
        /// 
        /// <param name="mustNotExist">
        /// Determines whether the certificate must be absent from the certificate store.
        /// </param>
        /// 
        /// <seealso cref="MustNotExist"/>
        /// 
        public UACreateCertificateArguments(bool mustNotExist)
            : this("", CertificateGenerationParameters.Default, mustNotExist)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
        /// with default sub-id and specified parameters.
        /// </summary>
        /// 
        /// <param name="certificateGenerationParameters">
        /// Certificate generation parameters.
        /// </param>
        /// 
        /// <seealso cref="UACertificateArguments.CertificateSubId"/>
        /// 
        public UACreateCertificateArguments([NotNull] CertificateGenerationParameters certificateGenerationParameters)
            : this("", Always.PassThroughNonNull(certificateGenerationParameters, nameof(certificateGenerationParameters)), true)
        {
        }

        /// <summary>
        /// Never null: every setter path rejects null and null items, and the collection starts out
        /// empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private StringCollection _hostNames = new StringCollection();

        /// <summary>
        /// Starts empty so the getter never returns null. An empty string here means no new
        /// password was given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _newPrivateKeyPassword = string.Empty;

        /// <overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class.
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
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
        /// by supplying certificate arguments.
        /// </summary>
        /// 
        /// <param name="assureCertificateArguments">
        /// A <see cref="UAAssureCertificateArguments"/> object which supplies the certificate arguments.
        /// </param>
        /// 
        /// <param name="mustNotExist">
        /// Determines whether the certificate must be absent from the certificate store.
        /// </param>
        /// 
        // ReSharper disable once MemberCanBeProtected.Global
        public UACreateCertificateArguments([NotNull] UAAssureCertificateArguments assureCertificateArguments, bool mustNotExist)
            : base(Always.PassThroughNonNull(assureCertificateArguments, nameof(assureCertificateArguments)))
        {
            // The host names, password and SetNewPassword keep their defaults here. Only the state
            // of the assure arguments is taken from the source.
            this.MustNotExist = mustNotExist;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
        /// by supplying its property values.
        /// </summary>
        /// 
        /// <param name="createCertificateArguments">
        /// A <see cref="UACreateCertificateArguments"/> object which supplies the property values.
        /// </param>
        /// 
        /// <seealso cref="UAAssureCertificateArguments(UAAssureCertificateArguments)"/>
        /// 
        public UACreateCertificateArguments([NotNull] UACreateCertificateArguments createCertificateArguments)
            : base(Always.PassThroughNonNull(createCertificateArguments, nameof(createCertificateArguments)))
        {
            // Items are added to this object's own new collection. The copy and the source never
            // share a collection, so editing one does not change the other.
            this.HostNames.AddRange(createCertificateArguments.HostNames);
            this.MustNotExist = createCertificateArguments.MustNotExist;
            // Writes the field directly. The source's property is non-null, so the setter's null
            // check would never fire here.
            this._newPrivateKeyPassword = createCertificateArguments.NewPrivateKeyPassword;
            this.SetNewPassword = createCertificateArguments.SetNewPassword;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
        /// with default parameters.
        /// </summary>
        /// 
        /// <param name="certificateSubId">
        /// The certificate sub-id. Pass in an empty string if you need to address a certificate having no sub-id.
        /// </param>
        /// 
        /// <seealso cref="UACertificateArguments.CertificateSubId"/>
        /// 
        public UACreateCertificateArguments([NotNull] string certificateSubId)
            : this(Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId)), CertificateGenerationParameters.Default, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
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
        /// <param name="mustNotExist">
        /// Determines whether the certificate must be absent from the certificate store.
        /// </param>
        /// 
        /// <seealso cref="UACertificateArguments.CertificateSubId"/>
        /// 
        public UACreateCertificateArguments([NotNull] string certificateSubId, [NotNull] CertificateGenerationParameters certificateGenerationParameters, bool mustNotExist)
            : base(Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId)), Always.PassThroughNonNull(certificateGenerationParameters, nameof(certificateGenerationParameters)))
        {
            // The base constructor does not take MustNotExist, so it is set after the base
            // constructor has run.
            this.MustNotExist = mustNotExist;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACreateCertificateArguments"/> class
        /// with serialized data.
        /// </summary>
        /// 
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object that contains the information required to serialize
        /// the new <see cref="UACreateCertificateArguments"/> instance.
        /// </param>
        /// 
        /// <param name="context">
        /// A <see cref="StreamingContext"/> object that contains the source or destination
        /// of the serialized stream associated with the new <see cref="UACreateCertificateArguments"/> instance.
        /// </param>
        /// 
        protected UACreateCertificateArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Replaces the collection with the deserialized one. GetObjectNotNull keeps the
            // non-null rule for the collection.
            this.HostNames = info.GetObjectNotNull<StringCollection>("HostNames");
            // These keys must match the names written in GetObjectData.
            this.MustNotExist = info.GetBoolean("MustNotExist");
            this.NewPrivateKeyPassword = info.GetStringNotNull("NewPrivateKeyPassword");
            this.SetNewPassword = info.GetBoolean("SetNewPassword");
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
        public static bool operator ==([CanBeNull] UACreateCertificateArguments left, [CanBeNull] UACreateCertificateArguments right)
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
        public static bool operator !=([CanBeNull] UACreateCertificateArguments left, [CanBeNull] UACreateCertificateArguments right)
        {
            // ReSharper disable once ArrangeRedundantParentheses
            return !object.Equals(left, right);
        }

        /// <summary>
        /// A collection of host names for the application instance.
        /// </summary>
        [Description("A collection of host names for the application instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false)]
        [DisplayName("Host Names")]
        [ItemNotNull]
        [IgnoreDataMember]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public StringCollection HostNames
        {
            // HostNames is hidden from XML and data-contract serialization. HostNamesString
            // carries the same content for those serializers.
            [DebuggerStepThrough]
            get { return this._hostNames; }
            // Rejects a null collection and a collection with null items, so code that enumerates
            // HostNames can rely on every item being non-null.
            set { this._hostNames = Always.PassThroughAllNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Resets the <see cref="HostNames"/> property to its default value.
        /// </summary>
        /// 
        [ThrowsNothing]
        private void ResetHostNames()
        {
            // Called by name through component-model reflection. It clears the collection in place
            // rather than replacing it, so a caller holding a reference sees the cleared list.
            this.HostNames.Clear();
        }

        /// <summary>
        /// Allows to determine whether the <see cref="HostNames"/> property should be persisted.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the <see cref="HostNames"/> property should be persisted, <c>false</c> otherwise.
        /// </returns>
        /// 
        [ThrowsNothing]
        private bool ShouldSerializeHostNames()
        {
            // Called by name through component-model reflection. Only a non-empty collection is
            // persisted.
            return this.HostNames.Count != 0;
        }

        /// <summary>
        /// A comma-separated list of host names for the application instance.
        /// </summary>
        /// 
        [DataMember]
        [Description("A comma-separated list of host names for the application instance.")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Display(AutoGenerateField = true)]
        [DisplayName("Host Names String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string HostNamesString
        {
            // Formats the list as a single comma-separated string, for example two host names give
            // "a, b" or a similar list. This property carries the host names for serializers that
            // ignore HostNames.
            get { return this.HostNames.FormatList(); }
            set
            {
                // Null is rejected. COM clients get null mapped to "" through the explicit
                // interface member.
                Always.RequiresNotNull(value, nameof(value));
                // The string is parsed into the existing collection rather than into a new one, so
                // references already held to HostNames remain valid.
                this.HostNames.ParseList(value);
            }
        }

        /// <summary>
        /// Determines whether the certificate must be absent from the certificate store.
        /// </summary>
        [Description("Determines whether the certificate must be absent from the certificate store.")]
        [DefaultValue(true)]
        [DisplayName("Must Not Exist")]
        [PropertyBehavior(true)]
        // ReSharper disable once MemberCanBeProtected.Global
        public bool MustNotExist { get; set; }

        /// <summary>
        /// The new password needed to access the private key (optional).
        /// </summary>
        /// 
        [Description("The new password needed to access the private key (optional).")]
        [DefaultValue("")]
        [DisplayName("New Private Key Password")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string NewPrivateKeyPassword
        {
            get { return this._newPrivateKeyPassword; }
            set
            {
                // An empty string is allowed and is the default. Only null is rejected.
                Always.RequiresNotNull(value, nameof(value));
                this._newPrivateKeyPassword = value;
            }
        }

        /// <summary>
        /// Set new private key password for the created certificate.
        /// </summary>
        /// 
        [Description("Set new private key password for the created certificate.")]
        [DefaultValue(false)]
        [DisplayName("Set New Password")]
        [PropertyBehavior(true)]
        public bool SetNewPassword { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to
        /// the current <see cref="UACreateCertificateArguments"/>.
        /// </summary>
        /// 
        /// <param name="obj">
        /// The <see cref="object"/> to compare with the current <see cref="UACreateCertificateArguments"/> object.
        /// </param>
        /// 
        /// <returns>
        /// <c>true</c> if the specified <see cref="object"/> is equal to the current
        /// <see cref="UACreateCertificateArguments"/>, <c>false</c> otherwise.
        /// </returns>
        /// 
        [ContractAnnotation("null => false")]
        public override bool Equals(object obj)
        {
            // A null argument returns false before GetType is called on it.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so this never equals a base
            // UAAssureCertificateArguments with the same shared fields.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UACreateCertificateArguments)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UACreateCertificateArguments"/> is equal to
        /// the current <see cref="UACreateCertificateArguments"/>.
        /// </summary>
        /// 
        /// <param name="other">
        /// The <see cref="UACreateCertificateArguments"/> to compare with the current <see cref="UACreateCertificateArguments"/>.
        /// </param>
        /// 
        /// <returns>
        /// <c>true</c> if the specified <see cref="UACreateCertificateArguments"/> is equal to the current
        /// <see cref="UACreateCertificateArguments"/>, <c>false</c> otherwise.
        /// </returns>
        /// 
        [ContractAnnotation("null => false")]
        public bool Equals([CanBeNull] UACreateCertificateArguments other)
        {
            if (other == null)
                return false;
            // Host names are compared by order as well as content, so the same names in a
            // different order make the objects unequal.
            return
                base.Equals(other)
                && this.HostNames.SequenceEqual(other.HostNames)
                && other.MustNotExist == this.MustNotExist
                && this.NewPrivateKeyPassword == other.NewPrivateKeyPassword
                && this.SetNewPassword == other.SetNewPassword;
        }

        /// <summary>
        /// Returns the hash code for this <see cref="UACreateCertificateArguments"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A hash code for this <see cref="UACreateCertificateArguments"/>, suitable for use in hashing algorithms
        /// and data structures like a hash table.
        /// </returns>
        /// 
        [Pure]
        public override int GetHashCode()
        {
            // The hash comes from the base only. The fields added here do not affect it, but
            // objects that are equal still hash alike.
            return base.GetHashCode();
        }

        /// <summary>
        /// Constructs and returns a <see cref="string"/> object representing the current
        /// <see cref="UACreateCertificateArguments"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="string"/> representing the current <see cref="UACreateCertificateArguments"/>.
        /// </returns>
        /// 
        [Pure]
        public override string ToString()
        {
            // The password and the host names are not included in this text.
            return $"{base.ToString()}, {this.MustNotExist}, {this.SetNewPassword}";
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
            // Copies through the copy constructor, which gives the copy its own host name
            // collection.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the current
        /// <see cref="UACreateCertificateArguments"/>.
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
            Always.RequiresNotNull(info, nameof(info));

            // Base data is written first, and the key names here must not repeat any key a base
            // class writes.
            base.GetObjectData(info, context);
            // Stored under a key that the deserializing constructor reads back with
            // GetObjectNotNull.
            info.AddValue("HostNames", this.HostNames);
            info.AddValue("MustNotExist", this.MustNotExist);
            info.AddValue("NewPrivateKeyPassword", this.NewPrivateKeyPassword);
            info.AddValue("SetNewPassword", this.SetNewPassword);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UACreateCertificateArguments.DisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// Null from COM is mapped to "" because the property setter rejects null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UACreateCertificateArguments.CertificateSubId
        {
            get { return this.CertificateSubId; }
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            set { this.CertificateSubId = value ?? ""; }
        }

        /// <summary>
        /// Null from COM is mapped to "", which parses into an empty list instead of throwing,
        /// matching the ThrowsNothing annotation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UACreateCertificateArguments.HostNamesString
        {
            get { return this.HostNamesString; }
            set { this.HostNamesString = value ?? ""; }
        }

        /// <summary>
        /// Null from COM is mapped to "", which is the same value as no new password.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UACreateCertificateArguments.NewPrivateKeyPassword
        {
            get { return this.NewPrivateKeyPassword; }
            set { this.NewPrivateKeyPassword = value ?? ""; }
        }

        /// <summary>
        /// Copies through the copy constructor of this exact type.
        /// </summary>
        [NotNull]
        private UACreateCertificateArguments DeepClone()
        {
            return new UACreateCertificateArguments(this);
        }

        /// <summary>
        /// Found by name through reflection, so it must stay even though nothing calls it directly.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        Type ComTypes._UACreateCertificateArguments.GetType()
        {
            // Gives COM clients a GetType member that returns the object's actual runtime type.
            return base.GetType();
        }
    }
}
