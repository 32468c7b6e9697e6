using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application.ComTypes;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Contains parameters for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS).
    /// </summary>
    [ComDefaultInterface(typeof(_UAObtainNewCertificateParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("CDCB6AD2-4BB3-467A-BE96-1FE1F53C680F")]
    [DisplayName("OPC-UA Obtain New Certificate Parameters")]
    [Description("Contains parameters for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS).")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class UAObtainNewCertificateParameters : Parameters, _UAObtainNewCertificateParameters
    {
#pragma warning disable CS1591
        /// <summary>
        /// Used both as the field initializer and as the DefaultValue attribute, so the designer
        /// and the runtime default stay in step.
        /// </summary>
        public const string DefaultPrivateKeyFormat = "PFX";
        public const bool DefaultReuseExistingPrivateKey = true;
#pragma warning restore CS1591

        /// <summary>
        /// Starts out true, so unless a caller clears it, an existing private key is reused where
        /// possible.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(DefaultReuseExistingPrivateKey)]
        [Description("Determines whether a private key will be reused, if possible.")]
        [DisplayName("Reuse Existing Private Key")]
        public bool ReuseExistingPrivateKey { get; set; } = DefaultReuseExistingPrivateKey;

        /// <summary>
        /// All three string fields start non-null and only the checked setters assign them
        /// afterwards, so the getters never return null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _instanceCertificatePrivateKeyFileName = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _instanceCertificatePrivateKeyPassword = string.Empty;

        /// <summary>
        /// The default format is PFX; IsStandardPrivateKeyFormat also accepts PEM.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _privateKeyFormat = DefaultPrivateKeyFormat;

        /// <summary>
        /// Creates a new instance of <see cref="UAObtainNewCertificateParameters"/>, with default values.
        /// </summary>
        /// <remarks>
        /// <note>This constructor is also used by the .NET Framework when deserializing the object. The values of
        /// those properties that are not marked as transient, may be taken from the serialization info.
        /// Therefore, it is expected that property setters be written to be agnostic of the actual values being initialized.
        /// In short, using uninitialized object of this class should never lead to an exception being thrown.</note>
        /// </remarks>
        public UAObtainNewCertificateParameters()
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="UAObtainNewCertificateParameters"/>, with values initialized by copying
        /// the values of an existing object.
        /// </summary>
        /// <param name="parameters">
        /// The object whose properties will be copied, during construction of this object.
        /// </param>
        public UAObtainNewCertificateParameters(
            [NotNull] UAObtainNewCertificateParameters parameters)
        {
            // Must come before any property is read from the argument.
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Copying goes through the public setters, so their non-null checks also apply to the
            // copied values.
            InstanceCertificatePrivateKeyFileName = parameters.InstanceCertificatePrivateKeyFileName;
            InstanceCertificatePrivateKeyPassword = parameters.InstanceCertificatePrivateKeyPassword;
            PrivateKeyFormat = parameters.PrivateKeyFormat;
            ReuseExistingPrivateKey = parameters.ReuseExistingPrivateKey;
        }

        /// <summary>
        /// Initializes an existing instance of <see cref="UAObtainNewCertificateParameters"/> from
        /// <see cref="SerializationInfo"/> being deserialized.
        /// </summary>
        /// <param name="info">Deserialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <remarks>This constructor is also used by the .NET Framework when deserializing the object. The values of
        /// those properties that are not marked as transient, may be taken from the deserialization info.</remarks>
        protected UAObtainNewCertificateParameters(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys must be the same nameof strings that GetObjectData writes; renaming a
            // property changes its key and breaks reading previously serialized data.
            InstanceCertificatePrivateKeyFileName = info.GetStringNotNull(
                nameof(InstanceCertificatePrivateKeyFileName));

            InstanceCertificatePrivateKeyPassword = info.GetStringNotNull(
                nameof(InstanceCertificatePrivateKeyPassword));

            PrivateKeyFormat = info.GetStringNotNull(
                nameof(PrivateKeyFormat));

            // GetBoolean needs this entry to be present, so serialized data without the flag
            // cannot be read by this constructor.
            ReuseExistingPrivateKey = info.GetBoolean(
                nameof(ReuseExistingPrivateKey));
        }

        /// <summary>
        /// Returns <see cref="UAObtainNewCertificateParameters"/> with default properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAObtainNewCertificateParameters Default => new UAObtainNewCertificateParameters();

        /// <summary>
        /// Do not use. Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAObtainNewCertificateParameters left, [CanBeNull] UAObtainNewCertificateParameters right)
        {
            // ReSharper disable once BaseObjectEqualsIsObjectEquals -- This is where it should be calling
            return object.Equals(left, right);
        }

        /// <summary>
        /// Do not use. Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAObtainNewCertificateParameters left, [CanBeNull] UAObtainNewCertificateParameters right)
        {
            // ReSharper disable once BaseObjectEqualsIsObjectEquals -- This is where it should be calling
            return !object.Equals(left, right);
        }

        internal static bool IsStandardPrivateKeyFormat([NotNull] string privateKeyFormat)
        {
            // Comparison is ordinal and case-sensitive, so "pfx" or "Pem" is not reported as
            // standard. Any other string is still accepted by the PrivateKeyFormat setter.
            return (privateKeyFormat == "PEM") || (privateKeyFormat == DefaultPrivateKeyFormat);
        }

        /// <summary>
        /// Name of the file with the instance certificate private key.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [Description("Name of the file with the instance certificate private key.")]
        [DisplayName("Instance Certificate Private Key File Name")]
        [NotNull]
        public string InstanceCertificatePrivateKeyFileName
        {
            get { return _instanceCertificatePrivateKeyFileName; }
            set
            {
                // Null is rejected here; an empty string is accepted and is the default.
                Always.RequiresNotNull(value, nameof(value));
                _instanceCertificatePrivateKeyFileName = value;
            }
        }

        /// <summary>
        /// Password needed to access the private key (optional).
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [Description("Password needed to access the private key (optional).")]
        [DisplayName("Instance Certificate Private Key Password")]
        [NotNull]
        public string InstanceCertificatePrivateKeyPassword
        {
            get { return _instanceCertificatePrivateKeyPassword; }
            set
            {
                // An empty password is accepted and stands for no password.
                Always.RequiresNotNull(value, nameof(value));
                _instanceCertificatePrivateKeyPassword = value;
            }
        }

        /// <summary>
        /// The format of the private key.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue(DefaultPrivateKeyFormat)]
        [Description("The format of the private key.")]
        [DisplayName("Private Key Format")]
        [NotNull]
        public string PrivateKeyFormat
        {
            get { return _privateKeyFormat; }
            set
            {
                // No check for PFX or PEM is made here; any non-null string is stored.
                Always.RequiresNotNull(value, nameof(value));
                _privateKeyFormat = value;
            }
        }

        /// <summary>
        /// Do not use. Determines whether the specified object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Null never equals an instance, matching Equals on the typed overload.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match keeps comparison symmetric when a derived class adds fields; a
            // derived instance never equals a base instance.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the exact type matched above.
            return Equals((UAObtainNewCertificateParameters) obj);
        }

        /// <summary>
        /// Determines whether the specified is equal to this instance.
        /// </summary>
        /// <param name="other">The instance to compare this instance to.</param>
        /// <returns>
        /// True if objects are equal.
        /// </returns>
        public bool Equals([CanBeNull] UAObtainNewCertificateParameters other)
        {
            // Callers passing null get false, not an exception.
            if (other is null)
                return false;

            // The base comparison runs first, so inherited state must match before the fields of
            // this class are checked.
            return base.Equals(other)
                   && InstanceCertificatePrivateKeyFileName == other.InstanceCertificatePrivateKeyFileName
                   && InstanceCertificatePrivateKeyPassword == other.InstanceCertificatePrivateKeyPassword
                   && PrivateKeyFormat == other.PrivateKeyFormat
                   && ReuseExistingPrivateKey == other.ReuseExistingPrivateKey;
        }

        /// <summary>
        /// Do not use. For internal implementation only.
        /// </summary>
        public override int GetHashCode()
        {
            // Only the base hash, the file name and the reuse flag are mixed in; objects that
            // differ only in password or format hash alike, which is allowed because Equals still
            // compares every field. Each step multiplies by 397 and then XORs, since * binds
            // tighter than ^.
            return ((((base.GetHashCode() * 397 ^ InstanceCertificatePrivateKeyFileName.GetHashCode()) * 397 ^ ReuseExistingPrivateKey.GetHashCode())));
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public override object Clone()
        {
            // Clone and the copy constructor share one path, so a field added later must be copied
            // there to appear in clones.
            return DeepClone();
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base state is written first, alongside the entries of this class, under the same
            // SerializationInfo.
            base.GetObjectData(info, context);

            // The password is written as plain text, exactly like the other strings.
            info.AddValue(nameof(InstanceCertificatePrivateKeyFileName), InstanceCertificatePrivateKeyFileName);
            info.AddValue(nameof(InstanceCertificatePrivateKeyPassword), InstanceCertificatePrivateKeyPassword);
            info.AddValue(nameof(PrivateKeyFormat), PrivateKeyFormat);
            info.AddValue(nameof(ReuseExistingPrivateKey), ReuseExistingPrivateKey);
        }

        /// <summary>
        /// COM clients get the same text as ToString through this member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAObtainNewCertificateParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAObtainNewCertificateParameters.InstanceCertificatePrivateKeyFileName
        {
            get { return InstanceCertificatePrivateKeyFileName; }
            // COM clients may pass a null string; it is turned into an empty string here so that
            // the non-null check in the public setter never throws across the COM boundary.
            set { InstanceCertificatePrivateKeyFileName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAObtainNewCertificateParameters.InstanceCertificatePrivateKeyPassword
        {
            get { return InstanceCertificatePrivateKeyPassword; }
            // Null from COM becomes an empty password, which is also the default.
            set { InstanceCertificatePrivateKeyPassword = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAObtainNewCertificateParameters.PrivateKeyFormat
        {
            get { return PrivateKeyFormat; }
            // Null from COM becomes an empty format string, not the default PFX, so a COM caller
            // that clears the value gets "" back.
            set { PrivateKeyFormat = value ?? ""; }
        }

        [NotNull]
        private UAObtainNewCertificateParameters DeepClone()
        {
            // Strings are immutable, so copying the references is enough to make the copy
            // independent.
            return new UAObtainNewCertificateParameters(this);
        }

        /// <summary>
        /// Called by tooling, not from code in this class; its body is empty, so this class adds no
        /// invariant checks.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Exposes the runtime type to COM clients, which cannot call Object.GetType directly
        /// through the class interface.
        /// </summary>
        Type _UAObtainNewCertificateParameters.GetType()
        {
            return GetType();
        }
    }
}
