using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application.ComTypes;

namespace BriviNex.EasyOpc.UA.Application
{
    // ReSharper disable RedundantNameQualifier
    /// <summary>
    /// Contains arguments for operations related to OPC UA certificate generation.
    /// </summary>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(_UAValidateCertificateArguments)),
    Guid("A35EF227-E187-42CF-B3C9-A256132EE0B1"),
    Description("Contains arguments for operations related to OPC UA certificate generation."),
    DisplayName("OPC-UA Validate Certificate Arguments"),
    Serializable,
    TypeConverter(typeof(ExpandableObjectConverter))]
    // ReSharper restore RedundantNameQualifier
    public class UAValidateCertificateArguments
        : UACertificateArguments, _UAValidateCertificateArguments
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAValidateCertificateArguments"/> class.
        /// </summary>
        public UAValidateCertificateArguments()
            : this(CertificateGenerationParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAValidateCertificateArguments"/> class,
        /// with given certificate generation parameters.
        /// </summary>
        /// <param name="parameters">
        /// Parameters that determine how certificates are generated.</param>
        public UAValidateCertificateArguments([NotNull] CertificateGenerationParameters parameters)
            : base()
        {
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Stored by reference; the caller's parameters object is not copied.
            this._parameters = parameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAValidateCertificateArguments"/> class,
        /// copies the properties of an existing instance.
        /// </summary>
        /// <param name="arguments">
        /// The instance to copy properties of.</param>
        public UAValidateCertificateArguments([NotNull] UAValidateCertificateArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // Deep-copies Parameters so clones do not share the generation parameters.
            _parameters = new CertificateGenerationParameters(arguments.Parameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAValidateCertificateArguments"/> class.
        /// </summary>
        /// <param name="certificateSubId">
        /// Sub-identification of the certificate. If empty, the primary certificate is used.</param>
        public UAValidateCertificateArguments([NotNull] string certificateSubId)
            : this(Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId)),
                CertificateGenerationParameters.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAValidateCertificateArguments"/> class.
        /// </summary>
        /// <param name="certificateSubId">
        /// Sub-identification of the certificate. If empty, the primary certificate is used.</param>
        /// <param name="parameters">
        /// Parameters that determine how certificates are generated.</param>
        public UAValidateCertificateArguments(
            [NotNull] string certificateSubId, [NotNull] CertificateGenerationParameters parameters)
            : base(Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId)))
        {
            // Base is built first with the sub-id, so an empty sub-id means the primary
            // certificate.
            Always.RequiresNotNull(parameters, nameof(parameters));

            this._parameters = parameters;
        }

        /// <summary>
        ///   Initializes a new instance of the current class, with serialized data.
        /// </summary>
        /// <param name="info"> Serialization information. </param>
        /// <param name="context"> Streaming context. </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAValidateCertificateArguments(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Calls the virtual setter from a constructor, hence the suppression; the setter
            // rejects a null payload.
            Parameters = info.GetObjectNotNull<CertificateGenerationParameters>("Parameters");
        }

        public static bool operator ==(
            [CanBeNull] UAValidateCertificateArguments left, [CanBeNull] UAValidateCertificateArguments right)
        {
            // Nulls compare equal to each other and unequal to any instance.
            return object.Equals(left, right);
        }

        public static bool operator !=(
            [CanBeNull] UAValidateCertificateArguments left, [CanBeNull] UAValidateCertificateArguments right)
        {
            return !(left == right);
        }

        #region Public Properties

        /// <summary>
        /// Contains parameters that determine how certificates are generated.
        /// </summary>
        [DisplayName("Parameters"),
        Description("Contains parameters that determine how certificates are generated.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior.NonNull]
        public CertificateGenerationParameters Parameters
        {
            [Pure]
            get { return _parameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _parameters = value;
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Determines whether this instance has the same value as another instance.
        /// </summary>
        /// <returns>
        /// true if this instance has the same value as another instance; otherwise false.
        /// </returns>
        /// <param name="obj">The object to compare with this instance.
        /// It the object is not an instance of UAValidateCertificateArguments, the method returns false.</param>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UAValidateCertificateArguments) obj);
        }

        /// <summary>
        /// Determines whether this instance has the same value as another instance.
        /// </summary>
        /// <returns>
        /// true if this instance has the same value as another instance; otherwise false.
        /// </returns>
        /// <param name="other">The object to compare with this instance.
        /// If the object is null, the method returns false.</param>
        public bool Equals([CanBeNull] UAValidateCertificateArguments other)
        {
            // ReSharper disable once InvertIf
            if (other == null) return false;
            // Parameters take part in equality even though they are left out of the hash.
            return
                base.Equals(other) &&
                Parameters.Equals(other.Parameters);
        }

        /// <summary>
        /// Equal instances still hash the same because base state is part of equality; differing
        /// Parameters merely collide.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2248:ProvideCorrectEqualsSemantics")]
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                // Do not use Parameters for deep hash calculation because Parameters contains the password.
                return result;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current
        /// <see cref="T:UAValidateCertificateArguments"/> instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:UAValidateCertificateArguments"/> instance.
        /// </returns>
        public override string ToString()
        {
            // Includes Parameters' own string form; what that shows depends on
            // CertificateGenerationParameters.ToString.
            return $"{base.ToString()}, {Parameters}";
        }

        #endregion

        #region IClonable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Returns a copy with its own Parameters object.
            return DeepClone();
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/>
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Key must match the name read in the serialization constructor.
            info.AddValue("Parameters", Parameters);
        }
        #endregion

        #region Private/Protected Methods

        [NotNull]
        private UAValidateCertificateArguments DeepClone()
        {
            return new UAValidateCertificateArguments(this);
        }

        /// <summary>
        /// Empty by design; the null rule on Parameters is kept by the constructors and setter.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ThrowsNothing]
        private void ResetParameters()
        {
            // Assigns the shared Default instance rather than a copy.
            Parameters = CertificateGenerationParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeParameters()
        {
            // Uses the parameters type's != operator, so a value-equal copy of Default is not
            // persisted.
            return Parameters != CertificateGenerationParameters.Default;
        }
        #endregion

        #region ComVisible API

        #region Explicitly-Implemented Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAValidateCertificateArguments.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAValidateCertificateArguments.CertificateSubId
        {
            get => CertificateSubId;
            // Null from COM becomes empty, which selects the primary certificate.
            set => CertificateSubId = value ?? "";
        }

        #endregion

        #region Explicitly-Implemented Methods

        /// <summary>
        /// Exposes the runtime type through COM.
        /// </summary>
        Type _UAValidateCertificateArguments.GetType() => base.GetType();

        #endregion

        #endregion


        /// <summary>
        ///   Parameters used to create a new certificate.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CertificateGenerationParameters _parameters;
    }
}
