using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Describes a Sparkplug system.
    /// </summary>
    [Serializable]
    [Designable(true)]
    [ExceptionContractAnnotation(true)]
    [DisplayName(@"Sparkplug System Descriptor")]
    public class SparkplugSystemDescriptor : Info
    {
        /// <summary>
        /// Default value for the <see cref="SparkplugVersion"/> property.
        /// </summary>
        public const SparkplugVersions DefaultSparkplugVersion = SparkplugVersions.PayloadB;

        /// <summary>
        /// Default value for the <see cref="SystemId"/> property.
        /// </summary>
        public const string DefaultSystemId = "";

        /// <summary>
        /// The initializer runs before every constructor body, so the default constructor, which
        /// never assigns the version, still starts at PayloadB.
        /// </summary>
        private SparkplugVersions _sparkplugVersion = DefaultSparkplugVersion;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private SparkplugConnectionDescriptor _connectionDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private string _systemId;

        /// <summary>
        /// Constructs a new instance of the class, providing default values.
        /// </summary>
        [ThrowsNothing]
        public SparkplugSystemDescriptor()
        {
            // Each instance gets its own connection descriptor, so one Null value can be modified
            // without affecting another.
            _connectionDescriptor = new SparkplugConnectionDescriptor();
            // An empty system ID is one of the three conditions IsNull checks.
            _systemId = DefaultSystemId;
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug broker descriptor.
        /// </summary>
        /// <param name="brokerDescriptor">
        /// Specifies the Sparkplug broker descriptor.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor([NotNull] SparkplugBrokerDescriptor brokerDescriptor) :
            this((SparkplugConnectionDescriptor)Always.PassThroughNonNull(brokerDescriptor, nameof(brokerDescriptor)))
        {
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug broker descriptor
        /// and a specific Sparkplug version.
        /// </summary>
        /// <param name="brokerDescriptor">
        /// Specifies the Sparkplug broker descriptor.
        /// </param>
        /// <param name="sparkplugVersion">
        /// Specifies the Sparkplug version.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor([NotNull] SparkplugBrokerDescriptor brokerDescriptor, SparkplugVersions sparkplugVersion) :
            this((SparkplugConnectionDescriptor)Always.PassThroughNonNull(brokerDescriptor, nameof(brokerDescriptor)), sparkplugVersion)
        {
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug connection descriptor.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor)
          : this(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), DefaultSparkplugVersion)
        {
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug connection descriptor
        /// and a specific Sparkplug version.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        /// <param name="sparkplugVersion">
        /// Specifies the Sparkplug version.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor, SparkplugVersions sparkplugVersion)
        {
            // The check runs before the field is set. IsNull and ToString read the connection
            // descriptor without a null check.
            Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

            _connectionDescriptor = connectionDescriptor;
            SparkplugVersion = sparkplugVersion;
            _systemId = DefaultSystemId;
        }

        /// <summary>
        /// Constructs a new instance of the class by copying the current property values
        /// from another instance of a compatible type.
        /// </summary>
        /// <param name="systemDescriptor">
        /// Specifies an instance of a compatible type providing the current property values to copy.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor([NotNull] SparkplugSystemDescriptor systemDescriptor) :
            this(Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)).SystemId,
                (SparkplugConnectionDescriptor)Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)).ConnectionDescriptor.Clone(),
                Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)).SparkplugVersion)
        {
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug system ID
        /// and a specific Sparkplug connection descriptor.
        /// </summary>
        /// <param name="systemId">
        /// Specifies the Sparkplug system ID.
        /// </param>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor([NotNull] [ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId, [NotNull] SparkplugConnectionDescriptor connectionDescriptor) :
            this(Always.PassThroughNonNull(systemId, nameof(systemId)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), DefaultSparkplugVersion)
        {
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug system ID
        /// and a specific Sparkplug connection descriptor.
        /// </summary>
        /// <param name="systemId">
        /// Specifies the Sparkplug system ID.
        /// </param>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        /// <param name="sparkplugVersion">
        /// Specifies the Sparkplug version.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor([NotNull] [ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId, [NotNull] SparkplugConnectionDescriptor connectionDescriptor, SparkplugVersions sparkplugVersion)
        {
            // Both are checked before any field is set. The fields are marked NotNull, and
            // GetHashCode, IsNull and ToString read them without checks.
            Always.RequiresNotNull(systemId, nameof(systemId));
            Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

            // The reference is stored, not copied. Later changes to that connection descriptor
            // show through this descriptor and every other one holding it.
            _connectionDescriptor = connectionDescriptor;
            SparkplugVersion = sparkplugVersion;
            _systemId = systemId;
        }

        /// <summary>
        /// Constructs a new instance of the class by de-serializing it from the specified serialization store.
        /// </summary>
        /// <param name="info">
        /// Specifies the serialization information.
        /// </param>
        /// <param name="context">
        /// Specifies the serialization context.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugSystemDescriptor([NotNull] SerializationInfo info, StreamingContext context)
          : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // These keys must match those written in GetObjectData. The attributes declare
            // SerializationException for entries that cannot be read.
            _connectionDescriptor = info.GetObjectNotNull<SparkplugConnectionDescriptor>(nameof(ConnectionDescriptor));
            SparkplugVersion = info.GetObject<SparkplugVersions>(nameof(SparkplugVersion));
            _systemId = info.GetStringNotNull(nameof(SystemId));
        }

        /// <summary>
        /// Represents the null value; not equal to <c>default (BriviNex.EasySparkplug.SparkplugSystemDescriptor)</c>!
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        public static SparkplugSystemDescriptor Null => new SparkplugSystemDescriptor();

        /// <summary>
        /// Determines whether two Sparkplug system descriptors are equal.
        /// </summary>
        /// <param name="left">
        /// The first descriptor to compare.
        /// </param>
        /// <param name="right">
        /// The second descriptor to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the descriptors are equal; <b>false</b> otherwise.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] SparkplugSystemDescriptor left, [CanBeNull] SparkplugSystemDescriptor right)
        {
            // object.Equals handles the null cases: two nulls are equal and one null is not.
            // Otherwise the virtual Equals(object) decides, including the exact-type check.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two Sparkplug system descriptors are not equal.
        /// </summary>
        /// <param name="left">
        /// The first descriptor to compare.
        /// </param>
        /// <param name="right">
        /// The second descriptor to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the descriptors are not equal; <b>false</b> otherwise.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] SparkplugSystemDescriptor left, [CanBeNull] SparkplugSystemDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Contains the Sparkplug connection descriptor for the system of this descriptor.
        /// </summary>
        [Description(@"Contains the Sparkplug connection descriptor for the system of this descriptor.")]
        [DisplayName(@"Connection Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [PropertyBehavior(true)]
        public SparkplugConnectionDescriptor ConnectionDescriptor
        {
            [ThrowsNothing]
            [JetBrains.Annotations.NotNull]
            get => _connectionDescriptor;

            // Null is rejected. ResetConnectionDescriptor uses SparkplugConnectionDescriptor.Null
            // for the empty connection instead.
            [Throws(typeof(ArgumentNullException))]
            set => _connectionDescriptor = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Determines whether this object is a null Sparkplug system descriptor.
        /// </summary>
        [DefaultValue(true)]
        [Description(@"Determines whether this object is a null Sparkplug system descriptor.")]
        [DisplayName(@"Is Null")]
        [ThrowsNothing]
        public bool IsNull => _connectionDescriptor.IsNull && SparkplugVersion == DefaultSparkplugVersion && string.IsNullOrEmpty(_systemId);

        /// <summary>
        /// The Sparkplug version used by the Sparkplug system of this descriptor.
        /// </summary>
        [DefaultValue(DefaultSparkplugVersion)]
        [Description(@"The Sparkplug version used by the Sparkplug system of this descriptor.")]
        [DisplayName(@"Sparkplug Version")]
        [PropertyBehavior(true)]
        public SparkplugVersions SparkplugVersion
        {
            [ThrowsNothing]
            get => _sparkplugVersion;

            [Throws(typeof(InvalidEnumArgumentException))]
            set => _sparkplugVersion = value;
        }

        /// <summary>
        /// Sparkplug system ID of this descriptor.
        /// </summary>
        [DefaultValue(DefaultSystemId)]
        [Description(@"Sparkplug system ID of this descriptor.")]
        [DisplayName(@"System ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [PropertyBehavior(true)]
        [ValueDomain(typeof(SparkplugSystemIdValueDomain))]
        public string SystemId
        {
            [ThrowsNothing]
            get => _systemId;

            // Null is rejected. An empty string is the "no system ID" value that ToString and
            // IsNull test for.
            [Throws(typeof(ArgumentNullException))]
            set => _systemId = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current instance; <b>false</b> otherwise.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact-type check means a SparkplugHostDescriptor with matching system fields is
            // never equal to a plain system descriptor, in either direction.
            if (obj.GetType() != GetType())
                return false;

            return Equals((SparkplugSystemDescriptor)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        [ThrowsNothing]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "The exceptions never occur in reality.")]
        public override int GetHashCode() => _systemId.GetHashCode();

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [ThrowsNothing]
        public override string ToString()
        {
            // Example: version PayloadB and system ID "Plant1" give "[Plant1]: <connection>
            // (PayloadB)". With an empty system ID the bracketed prefix is left out.
            var result = $@"{ConnectionDescriptor} ({SparkplugVersion})";
            if (!string.IsNullOrEmpty(SystemId))
                result = $@"[{SystemId}]: {result}";
            return result;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone() => DeepClone();

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// Specifies the serialization information.
        /// </param>
        /// <param name="context">
        /// Specifies the serialization context.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Info's entries are written first, then this class's three. The host descriptor
            // appends HostId after these.
            base.GetObjectData(info, context);
            info.AddValue(nameof(ConnectionDescriptor), ConnectionDescriptor);
            info.AddValue(nameof(SparkplugVersion), SparkplugVersion);
            info.AddValue(nameof(SystemId), SystemId);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">
        /// The another object to compare to.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>obj</i> and this instance are the same type and represent the
        /// same value; otherwise, <b>false</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] SparkplugSystemDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Equal descriptors always share a system ID, which keeps GetHashCode, based on the
            // system ID alone, consistent with this comparison. The version and system ID are
            // compared first, so a mismatch there skips the connection comparison. The static
            // Equals also handles a null connection on either side.
            return
                base.Equals(other) &&
                SparkplugVersion == other.SparkplugVersion &&
                _systemId == other._systemId &&
                Equals(ConnectionDescriptor, other.ConnectionDescriptor);
        }

        /// <summary>
        /// Returns a new instance that is a deep copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new instance that is a deep copy of the current instance.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        [ThrowsNothing]
        private SparkplugSystemDescriptor DeepClone()
        {
            // The copy constructor passes a clone of ConnectionDescriptor, so the clone and the
            // source do not share one connection descriptor object. The system ID and version are
            // copied as values.
            return new SparkplugSystemDescriptor(this);
        }

        [ThrowsNothing]
        [UsedImplicitly]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1822", Justification = "A method gets called instead of using an attribute to catch undesired annotation usage.")]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Designers and property grids find this method and ShouldSerializeConnectionDescriptor by
        /// name through System.ComponentModel, so renaming ConnectionDescriptor requires renaming
        /// both. They take the place of a DefaultValue attribute, which cannot hold a class
        /// instance.
        /// </summary>
        [ThrowsNothing]
        private void ResetConnectionDescriptor()
        {
            // Resetting restores the empty connection rather than null, which the setter would
            // reject.
            ConnectionDescriptor = SparkplugConnectionDescriptor.Null;
        }

        [ThrowsNothing]
        private bool ShouldSerializeConnectionDescriptor()
        {
            // The connection is persisted only when it differs from the empty connection.
            return ConnectionDescriptor != SparkplugConnectionDescriptor.Null;
        }
    }
}
