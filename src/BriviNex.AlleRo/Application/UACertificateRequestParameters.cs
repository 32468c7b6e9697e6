using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using System.Runtime.InteropServices;
using _This = BriviNex.EasyOpc.UA.Application.UACertificateRequestParameters;
using _ComTypes = BriviNex.EasyOpc.UA.Application.ComTypes._UACertificateRequestParameters;

namespace BriviNex.EasyOpc.UA.Application
{
    #region Public classes

    /// <summary>
    /// Contains parameters for obtaining a new application certificate
    /// from the OPC UA Global Discovery Server (GDS).
    /// </summary>
    [Serializable]
    [Description("Contains parameters for obtaining a new application certificate " +
        "from the OPC UA Global Discovery Server (GDS).")]
    [DisplayName("OPC-UA Certificate Request Parameters")]
    [Guid("CDCB6AD2-4BB3-467A-BE96-1FE1F53C680F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ComTypes))]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UACertificateRequestParameters : Parameters, _ComTypes
    {
        /// <summary>
        /// Default value of the <see cref="PrivateKeyFormat">PrivateKeyFormat</see> parameter.
        /// </summary>
        public const string DefaultPrivateKeyFormat = "PFX";

        /// <summary>
        /// Default value of the <see cref="TryReuseExistingPrivateKey">TryReuseExistingPrivateKey</see> parameter.
        /// </summary>
        public const bool DefaultTryReuseExistingPrivateKey = true;

        /// <summary>
        /// Checked only in debug builds and called implicitly; these fields must never be null
        /// because Equals, GetHashCode and ToString dereference them without checks.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_gdsEndpointDescriptor != null);
            Debug.Assert(_filePrivateKeyPassword != null);
            Debug.Assert(_privateKeyFileName != null);
            Debug.Assert(_privateKeyFormat != null);
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public UACertificateRequestParameters() : this(DefaultGdsEndpointDescriptor)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class with explicitly specified GDS endpoint descriptor.
        /// </summary>
        public UACertificateRequestParameters([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // A null descriptor is rejected here so that the field invariant holds from
            // construction on; the parameterless constructor passes the default descriptor
            // instead.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            _gdsEndpointDescriptor = gdsEndpointDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of this class and copies the values from it from another specified instance.
        /// </summary>
        public UACertificateRequestParameters([NotNull] UACertificateRequestParameters parameters)
            : base(Always.PassThroughNonNull(parameters, nameof(parameters)))
        {
            Always.RequiresNotNull(parameters, nameof(parameters));

            // The password is written to the backing field directly, but the value comes from a
            // property whose setter already refused null, so the invariant carries over.
            _filePrivateKeyPassword = parameters.FilePrivateKeyPassword;
            // The descriptor is copied rather than shared, so changing the clone's endpoint cannot
            // change the source instance; the strings need no copy because they are immutable.
            _gdsEndpointDescriptor = new UAEndpointDescriptor(parameters.GdsEndpointDescriptor); // Deep cloning
            // The remaining values go through the public setters, which repeat the null checks on
            // values that are already non-null.
            PrivateKeyFileName = parameters.PrivateKeyFileName;
            PrivateKeyFormat = parameters.PrivateKeyFormat;
            TryReuseExistingPrivateKey = parameters.TryReuseExistingPrivateKey;
        }

        /// <summary>
        /// Initializes a new instance with its properties filled from the serialization data.
        /// </summary>
        protected UACertificateRequestParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Every string is read with a non-null getter so that deserialized data cannot break
            // the field invariants; a missing entry fails here rather than later.
            FilePrivateKeyPassword = info.GetStringNotNull(nameof(FilePrivateKeyPassword));
            GdsEndpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>(nameof(GdsEndpointDescriptor));
            PrivateKeyFileName = info.GetStringNotNull(nameof(PrivateKeyFileName));
            PrivateKeyFormat = info.GetStringNotNull(nameof(PrivateKeyFormat));
            // The entry names must match those written in GetObjectData exactly, because both
            // sides use the nameof of the same properties.
            TryReuseExistingPrivateKey = info.GetBoolean(nameof(TryReuseExistingPrivateKey));
        }

        #region Public properties

        /// <summary>
        /// Returns an instance of this class initialized to the default values for all parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UACertificateRequestParameters Default
        {
            get
            {
                // A new instance is built on each access, so callers may change the result without
                // affecting any shared default.
                return new UACertificateRequestParameters();
            }
        }

        #endregion

        #region Private and internal properties

        /// <summary>
        /// This is the endpoint used by the parameterless constructor, by
        /// ResetGdsEndpointDescriptor and by ShouldSerializeGdsEndpointDescriptor; all three must
        /// agree on it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAEndpointDescriptor DefaultGdsEndpointDescriptor => UAEndpointDescriptor.Null;

        #endregion

        #region Public operators

        /// <summary>
        /// Test value for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] _This left, [CanBeNull] _This right)
        {
            // This calls the static object.Equals, which handles two nulls and one null before
            // calling the virtual Equals, so neither operand needs a null check.
            return Equals(left, right);
        }

        /// <summary>
        /// Test value for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] _This left, [CanBeNull] _This right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public methods (including getters and setters of properties)

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so a derived instance never equals a base instance
            // even when every field is equal, which keeps equality symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((_This)obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>True if the specified object is  equal to the current object; otherwise, false.</returns>
        public bool Equals([CanBeNull] _This other)
        {
            if (other is null)
            {
                return false;
            }

            // The descriptor is compared by value through Equals, while the strings are compared
            // ordinally with ==, so formats that differ only in case ("PFX" and "pfx") are not
            // equal.
            return
                (
                    base.Equals(other)
                    && (FilePrivateKeyPassword == other.FilePrivateKeyPassword)
                    && GdsEndpointDescriptor.Equals(other.GdsEndpointDescriptor)
                    && (PrivateKeyFileName == other.PrivateKeyFileName)
                    && (PrivateKeyFormat == other.PrivateKeyFormat)
                    && (TryReuseExistingPrivateKey == other.TryReuseExistingPrivateKey)
                );
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // The hash uses only a subset of the fields that Equals compares, which is allowed
            // because equal objects still produce equal hashes. Each step multiplies by 397 and
            // XORs in the next field's hash. Any field added to the hash must also be compared in
            // Equals.
            return ((base.GetHashCode() * 397) ^ PrivateKeyFileName.GetHashCode()) * 397 ^ PrivateKeyFormat.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        /// <remarks>
        /// Use this method only when you need to present the description of the parameters to the user,
        /// such as in tool-tips. Do NOT use the returned string programmatically.
        /// </remarks>
        public override string ToString()
        {
            // The password is left out of this text on purpose of display only; the result is also
            // what COM clients receive through DisplayString.
            return $"{GdsEndpointDescriptor}, {TryReuseExistingPrivateKey}, \"{PrivateKeyFormat}\", \"{PrivateKeyFileName}\"";
        }

        /// <summary>
        /// Returns a copy of this instance (implements <see cref="IParameters.Clone">IParameters</see> method).
        /// </summary>
        public override object Clone()
        {
            // Clone returns a new instance built by the copy constructor, so the endpoint
            // descriptor is copied as well.
            return DeepClone();
        }

        /// <summary>
        /// Gets the data that is needed to serialize the target object.
        /// </summary>
        /// <remarks>
        /// This method implements the <see cref="ISerializable">ISerializable</see> interface.
        /// </remarks>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class data is written first, and the deserialization constructor reads it
            // back through the base constructor before reading these entries.
            Always.RequiresNotNull(info, nameof(info));

            // Overridden
            base.GetObjectData(info, context);

            // Added
            info.AddValue(nameof(FilePrivateKeyPassword), FilePrivateKeyPassword);
            // The descriptor is stored as an object graph, and the deserialization constructor
            // reads it back with the non-null getter.
            info.AddValue(nameof(GdsEndpointDescriptor), GdsEndpointDescriptor);
            info.AddValue(nameof(PrivateKeyFileName), PrivateKeyFileName);
            info.AddValue(nameof(PrivateKeyFormat), PrivateKeyFormat);
            info.AddValue(nameof(TryReuseExistingPrivateKey), TryReuseExistingPrivateKey);
        }

        #endregion

        #region Explicit interface implementations

        #region _UACertificateRequestParameters Members

        /// <summary>
        /// This gives COM clients the same display text that ToString returns.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComTypes.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// It is excluded from data contracts so StandardName is not written twice, since the base
        /// class already owns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _ComTypes.StandardName
        {
            get
            {
                return ((_Parameters)this).StandardName;
            }
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        /// <summary>
        /// COM callers may pass null, and it is turned into an empty string here so that the public
        /// setter does not throw for them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComTypes.FilePrivateKeyPassword
        {
            get
            {
                return FilePrivateKeyPassword;
            }
            set
            {
                FilePrivateKeyPassword = value ?? "";
            }
        }

        /// <summary>
        /// As with the password, a null coming from COM becomes an empty file name and does not
        /// raise an exception.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComTypes.PrivateKeyFileName
        {
            get
            {
                return PrivateKeyFileName;
            }
            set
            {
                PrivateKeyFileName = value ?? "";
            }
        }

        /// <summary>
        /// A null from COM becomes an empty format, not the default "PFX"; the default applies only
        /// when an instance is first built.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _ComTypes.PrivateKeyFormat
        {
            get
            {
                return PrivateKeyFormat;
            }
            set
            {
                PrivateKeyFormat = value ?? "";
            }
        }

        /// <summary>
        /// COM cannot reach object.GetType through the interface, so it is exposed here explicitly.
        /// </summary>
        Type _ComTypes.GetType()
        {
            return base.GetType();
        }

        #endregion

        #endregion

        #region Non-public and internal methods

        [NotNull]
        private UACertificateRequestParameters DeepClone()
        {
            return new UACertificateRequestParameters(this);
        }

        /// <summary>
        /// The designer and PropertyGrid find this method by name convention, so it must keep its
        /// name and stay parameterless.
        /// </summary>
        private void ResetGdsEndpointDescriptor()
        {
            GdsEndpointDescriptor = DefaultGdsEndpointDescriptor;
        }

        /// <summary>
        /// The descriptor is stored only when it differs from the default, found by the same naming
        /// convention; this pairs with ResetGdsEndpointDescriptor.
        /// </summary>
        private bool ShouldSerializeGdsEndpointDescriptor()
        {
            return !GdsEndpointDescriptor.Equals(DefaultGdsEndpointDescriptor);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Determines whether a private key will be reused, if possible.
        /// </summary>
        [DefaultValue(DefaultTryReuseExistingPrivateKey)]
        [Description("Determines whether a private key will be reused, if possible.")]
        [DisplayName("Try Reuse Existing Private Key")]
        [PropertyBehavior(true)]
        public bool TryReuseExistingPrivateKey { get; set; } = DefaultTryReuseExistingPrivateKey;

        /// <summary>
        /// Password needed to access the private key stored in the file.
        /// </summary>
        [DefaultValue("")]
        [Description("Password needed to access the private key stored in the file.")]
        [DisplayName("File Private Key Password")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string FilePrivateKeyPassword
        {
            get
            {
                return _filePrivateKeyPassword;
            }
            set
            {
                // A null value throws ArgumentNullException, which matches the InvalidValue
                // attribute; an empty string is still allowed.
                Always.RequiresNotNull(value, nameof(value));

                _filePrivateKeyPassword = value;
            }
        }

        /// <summary>
        /// The endpoint descriptor of the Global Discover Server (GDS)
        /// that will be used for performing the operation.
        /// </summary>
        [Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the operation.")]
        [DisplayName("GDS Endpoint Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAEndpointDescriptor))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public UAEndpointDescriptor GdsEndpointDescriptor
        {
            [Pure]
            get
            {
                return _gdsEndpointDescriptor;
            }
            set
            {
                // The setter stores the given descriptor without copying it, so later changes to
                // that object are visible through this instance.
                Always.RequiresNotNull(value, nameof(value));

                _gdsEndpointDescriptor = value;
            }
        }

        /// <summary>
        /// Name of the file with the own certificate private key.
        /// </summary>
        [DefaultValue("")]
        [Description("Name of the file with the own certificate private key.")]
        [DisplayName("Private Key File Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string PrivateKeyFileName
        {
            get
            {
                return _privateKeyFileName;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _privateKeyFileName = value;
            }
        }

        /// <summary>
        /// The format of the private key.
        /// </summary>
        [DefaultValue(DefaultPrivateKeyFormat)]
        [Description("The format of the private key.")]
        [DisplayName("Private Key Format")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string PrivateKeyFormat
        {
            get
            {
                return _privateKeyFormat;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _privateKeyFormat = value;
            }
        }

        #endregion

        #region Non-public fields

        /// <summary>
        /// Backing store of the <see cref="FilePrivateKeyPassword">FilePrivateKeyPassword</see> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _filePrivateKeyPassword = string.Empty;

        /// <summary>
        /// Backing store of the <see cref="GdsEndpointDescriptor">GdsEndpointDescriptor</see> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _gdsEndpointDescriptor;

        /// <summary>
        /// Backing store of the <see cref="PrivateKeyFileName">PrivateKeyFileName</see> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _privateKeyFileName = string.Empty;

        /// <summary>
        /// Backing store of the <see cref="PrivateKeyFormat">PrivateKeyFormat</see> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _privateKeyFormat = DefaultPrivateKeyFormat;

        #endregion
    }

    #endregion
}
