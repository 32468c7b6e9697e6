using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Runtime.Serialization;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Contains arguments for OPC UA application certificate-related operations.
    /// </summary>
    [Guid("89389B00-51DC-4320-A5ED-856C41DFB7E6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UACertificateArguments))]
    [ComVisible(true)]
    [Description("Contains arguments for OPC UA application certificate-related operations.")]
    [DisplayName("OPC-UA Certificate Arguments")]
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class UACertificateArguments : OperationArguments, ComTypes._UACertificateArguments
    {
        /// <overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateArguments"/> class.
        /// </summary>
        /// </overloads>
        /// 
        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateArguments"/> class
        /// with default parameters.
        /// </summary>
        /// 
        /// <remarks>
        /// This constructor is required for COM access.
        /// It is mostly equivalent to calling the overloaded constructor, i.e. <c>UACertificateArguments("")</c>.
        /// </remarks>
        /// 
        /// <seealso cref="UACertificateArguments(string)"/>
        /// 
        public UACertificateArguments()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Starts as empty rather than null, so the property getter never returns null, even before
        /// a constructor body runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _certificateSubId = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateArguments"/> class
        /// with default parameters.
        /// </summary>
        /// 
        /// <param name="certificateSubId">
        /// The certificate sub-id. Pass in an empty string if you need to address a certificate having no sub-id.
        /// </param>
        /// 
        /// <seealso cref="CertificateSubId"/>
        /// 
        public UACertificateArguments([NotNull] string certificateSubId)
        {
            // Null check for reference types.
            Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

            // The field is set directly after the check above. This gives the same result as the
            // property setter, which performs the same null check.
            this._certificateSubId = certificateSubId;
        }

        /// <overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateArguments"/> class.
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
        /// Initializes a new instance of the <see cref="UACertificateArguments"/> class
        /// by supplying its property values.
        /// </summary>
        /// 
        /// <param name="arguments">
        /// A <see cref="UACertificateArguments"/> object which supplies the property values.
        /// </param>
        /// 
        /// <seealso cref="OperationArguments"/>
        /// 
        public UACertificateArguments([NotNull] UACertificateArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // The sub-id is a string, which is immutable, so sharing the reference is enough.
            this.CertificateSubId = arguments.CertificateSubId;
            // ReSharper disable once ArrangeThisQualifier
            this.CertificateTypeId = arguments.CertificateTypeId == null ? null : new UANodeId(arguments.CertificateTypeId);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateArguments"/> class
        /// with serialized data.
        /// </summary>
        /// 
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object that contains the information required to serialize
        /// the new <see cref="UACertificateArguments"/> instance.
        /// </param>
        /// 
        /// <param name="context">
        /// A <see cref="StreamingContext"/> object that contains the source or destination
        /// of the serialized stream associated with the new <see cref="UACertificateArguments"/> instance.
        /// </param>
        /// 
        protected UACertificateArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // GetStringNotNull is used so that the non-null rule for the sub-id also holds for
            // deserialized data.
            this.CertificateSubId = info.GetStringNotNull("CertificateSubId");
            // The type id may be null, because GetObjectData writes it as it stands.
            this.CertificateTypeId = info.GetObject<UANodeId>("CertificateTypeId");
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
        public static bool operator ==([CanBeNull] UACertificateArguments left, [CanBeNull] UACertificateArguments right)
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
        public static bool operator !=([CanBeNull] UACertificateArguments left, [CanBeNull] UACertificateArguments right)
        {
            // ReSharper disable once ArrangeRedundantParentheses
            return !object.Equals(left, right);
        }

        /// <summary>
        /// The certificate sub-id. Normally an empty string.
        /// </summary>
        [Description("The sub-id of the certificate. Normally an empty string.")]
        [DefaultValue("")]
        [DisplayName("Certificate Sub-id")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        // ReSharper disable once ConvertToAutoPropertyWhenPossible
        public string CertificateSubId
        {
            // The accessors are marked to step through, so a debugger does not stop inside these
            // trivial bodies.
            [DebuggerStepThrough]
            get { return this._certificateSubId; }
            // Assigning null throws ArgumentNullException, as the InvalidValue attribute declares.
            // "" is the value for a certificate with no sub-id.
            [DebuggerStepThrough]
            set { this._certificateSubId = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// The Id of the certificate type of the certificate.
        /// </summary>
        [Description("The Id of the certificate type of the certificate.")]
        [DefaultValue(null)]
        [DisplayName("Certificate Type Id")]
        [PropertyBehavior(true)]
        public UANodeId CertificateTypeId { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to
        /// the current <see cref="UACertificateArguments"/>.
        /// </summary>
        /// 
        /// <param name="obj">
        /// The <see cref="object"/> to compare with the current <see cref="UACertificateArguments"/> object.
        /// </param>
        /// 
        /// <returns>
        /// <c>true</c> if the specified <see cref="object"/> is equal to the current
        /// <see cref="UACertificateArguments"/>, <c>false</c> otherwise.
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
            // An exact type match is required, so a base instance never equals a derived one and
            // equality stays symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast cannot fail after the type check above.
            return this.Equals((UACertificateArguments)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UACertificateArguments"/> is equal to
        /// the current <see cref="UACertificateArguments"/>.
        /// </summary>
        /// 
        /// <param name="other">
        /// The <see cref="UACertificateArguments"/> to compare with the current <see cref="UACertificateArguments"/>.
        /// </param>
        /// 
        /// <returns>
        /// <c>true</c> if the specified <see cref="UACertificateArguments"/> is equal to the current
        /// <see cref="UACertificateArguments"/>, <c>false</c> otherwise.
        /// </returns>
        /// 
        [ContractAnnotation("null => false")]
        public bool Equals([CanBeNull] UACertificateArguments other)
        {
            if (other == null)
                return false;
            // The sub-id is compared ordinally and case-sensitively, so "A" and "a" differ.
            // object.Equals treats two null type ids as equal.
            return
                base.Equals(other)
                && this.CertificateSubId == other.CertificateSubId
                && object.Equals(this.CertificateTypeId, other.CertificateTypeId);
        }

        /// <summary>
        /// Returns the hash code for this <see cref="UACertificateArguments"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A hash code for this <see cref="UACertificateArguments"/>, suitable for use in hashing algorithms
        /// and data structures like a hash table.
        /// </returns>
        /// 
        [Pure]
        public override int GetHashCode()
        {
            // unchecked lets the multiplication wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                var result = base.GetHashCode();
                // Combines the hashes with the usual multiply-and-xor step, for example (h * 397)
                // ^ subIdHash. CertificateTypeId is left out, which still agrees with Equals.
                result = (result * 397) ^ this.CertificateSubId.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Constructs and returns a <see cref="string"/> object representing the current
        /// <see cref="UACertificateArguments"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="string"/> representing the current <see cref="UACertificateArguments"/>.
        /// </returns>
        /// 
        [Pure]
        public override string ToString()
        {
            // "*" stands for an unspecified certificate type.
            var certificateTypeIdString = this.CertificateTypeId == null ? "*" : this.CertificateTypeId.ToString();
            // The sub-id is quoted so that an empty sub-id still shows up as "\"\"". For example,
            // an empty sub-id with no type id gives "\"\", *".
            return "\"" + this.CertificateSubId + "\", " + certificateTypeIdString;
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
            // Returns a copy made by the copy constructor, including a new UANodeId.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the current
        /// <see cref="UACertificateArguments"/>.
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
            // The check runs before the base class writes anything into info.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("CertificateSubId", this.CertificateSubId);
            // A null type id is stored as null and read back as null by the deserializing
            // constructor.
            info.AddValue("CertificateTypeId", this.CertificateTypeId);
        }

        /// <summary>
        /// Gives COM clients access to the ToString text, which they cannot reach by calling the
        /// override.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UACertificateArguments.DisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// Null from COM is mapped to "" so the non-null property setter does not throw.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UACertificateArguments.CertificateSubId
        {
            get { return this.CertificateSubId; }
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            set { this.CertificateSubId = value ?? ""; }
        }

        /// <summary>
        /// Copies through the copy constructor of this exact type.
        /// </summary>
        [NotNull]
        private UACertificateArguments DeepClone()
        {
            return new UACertificateArguments(this);
        }

        /// <summary>
        /// Found by name through reflection, so it must not be removed as unused. The body adds no
        /// checks.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        Type ComTypes._UACertificateArguments.GetType()
        {
            // Gives COM clients a GetType member that returns the object's actual runtime type.
            return base.GetType();
        }
    }
}
