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
    /// Describes a Sparkplug host.
    /// </summary>
    [Serializable]
    [ExceptionContractAnnotation(true)]
    [DisplayName(@"Sparkplug Host Descriptor")]
    public class SparkplugHostDescriptor : SparkplugSystemDescriptor
    {
        /// <summary>
        /// Default value for the <see cref="HostId"/> property.
        /// </summary>
        public const string DefaultHostId = "";

        /// <summary>
        /// Kept non-null: the constructors and the HostId setter reject null, and GetHashCode calls
        /// _hostId.GetHashCode() without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private string _hostId;

        /// <summary>
        /// Constructs a new instance of the class, providing default values.
        /// </summary>
        [ThrowsNothing]
        public SparkplugHostDescriptor() => _hostId = DefaultHostId;

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug broker descriptor.
        /// </summary>
        /// <param name="brokerDescriptor">
        /// Specifies the Sparkplug broker descriptor.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugHostDescriptor([NotNull] SparkplugBrokerDescriptor brokerDescriptor) :
            this((SparkplugConnectionDescriptor)Always.PassThroughNonNull(brokerDescriptor, nameof(brokerDescriptor)))
        {
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug broker descriptor
        /// and specific host ID.
        /// </summary>
        /// <param name="brokerDescriptor">
        /// Specifies the Sparkplug broker descriptor.
        /// </param>
        /// <param name="hostId">
        /// Specifies the host ID.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugHostDescriptor([NotNull] SparkplugBrokerDescriptor brokerDescriptor, [NotNull] [ValueDomain(typeof(SparkplugHostIdValueDomain))] string hostId) :
            this((SparkplugConnectionDescriptor)Always.PassThroughNonNull(brokerDescriptor, nameof(brokerDescriptor)), Always.PassThroughNonNull(hostId, nameof(hostId)))
        {
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug connection descriptor.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugHostDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor)
          : base(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)))
        {
            // The base call applies the default Sparkplug version and an empty system ID. With the
            // empty host ID set here, only the connection differs from the defaults.
            _hostId = DefaultHostId;
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug connection descriptor
        /// and specific host ID.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        /// <param name="hostId">
        /// Specifies the host ID.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugHostDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor, [NotNull] [ValueDomain(typeof(SparkplugHostIdValueDomain))] string hostId)
          : base(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)))
        {
            // The check runs before assignment, so a null host ID fails here with
            // ArgumentNullException naming hostId. Otherwise it would be stored and later break
            // GetHashCode.
            Always.RequiresNotNull(hostId, nameof(hostId));

            _hostId = hostId;
        }

        /// <summary>
        /// Constructs a new instance of the class by copying the current property values
        /// from another instance of a compatible type.
        /// </summary>
        /// <param name="hostDescriptor">
        /// Specifies an instance of a compatible type providing the current property values to copy.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugHostDescriptor([NotNull] SparkplugHostDescriptor hostDescriptor)
          : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)))
        {
            // The base copy constructor copies the system ID, version and connection descriptor
            // reference, and the host ID is copied here. Source and copy share one connection
            // descriptor object.
            _hostId = hostDescriptor._hostId;
        }

        /// <summary>
        /// Constructs a new instance of the class by copying properties
        /// from another object.
        /// </summary>
        /// <param name="systemDescriptor">
        /// Specifies an object providing the property values to copy.
        /// </param>
        /// <param name="hostId">
        /// Specifies the host ID.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugHostDescriptor([NotNull] SparkplugSystemDescriptor systemDescriptor, [NotNull] [ValueDomain(typeof(SparkplugHostIdValueDomain))] string hostId)
          : base(Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)))
        {
            // The system ID, connection descriptor and version come from systemDescriptor. If a
            // host descriptor is passed in, its own host ID is replaced by hostId.
            Always.RequiresNotNull(hostId, nameof(hostId));

            _hostId = hostId;
        }

        /// <summary>
        /// Constructs a new instance of the class from the specified Sparkplug system ID,
        /// Sparkplug connection descriptor and specific host ID.
        /// </summary>
        /// <param name="systemId">
        /// Specifies the Sparkplug system ID.
        /// </param>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        /// <param name="hostId">
        /// Specifies the host ID.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugHostDescriptor([NotNull] [ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId, [NotNull] SparkplugConnectionDescriptor connectionDescriptor, [NotNull] [ValueDomain(typeof(SparkplugHostIdValueDomain))] string hostId)
          : base(Always.PassThroughNonNull(systemId, nameof(systemId)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)))
        {
            // The base receives no version, so the new instance uses PayloadB.
            Always.RequiresNotNull(hostId, nameof(hostId));

            _hostId = hostId;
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
        protected SparkplugHostDescriptor([NotNull] SerializationInfo info, StreamingContext context)
          : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written by GetObjectData. Renaming HostId changes both,
            // and data written under the old key can no longer be read with the new one.
            _hostId = info.GetStringNotNull(nameof(HostId));
        }

        /// <summary>
        /// Represents the null value; not equal to <c>default (BriviNex.EasySparkplug.SparkplugHostDescriptor)</c>!
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        public static SparkplugHostDescriptor Null => new SparkplugHostDescriptor();

        /// <summary>
        /// Determines whether two Sparkplug host descriptors are equal.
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
        public static bool operator ==([CanBeNull] SparkplugHostDescriptor left, [CanBeNull] SparkplugHostDescriptor right)
        {
            // object.Equals handles the null cases: two nulls are equal and one null is not.
            // Otherwise the virtual Equals(object) decides, including the exact-type check.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two Sparkplug host descriptors are not equal.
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
        public static bool operator !=([CanBeNull] SparkplugHostDescriptor left, [CanBeNull] SparkplugHostDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Converts a Sparkplug connection descriptor to a Sparkplug host descriptor.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        [NotNull]
        [ThrowsNothing]
        public static implicit operator SparkplugHostDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor)
        {
            // Lets a connection descriptor be used wherever a host descriptor is expected. The
            // result has an empty system ID, an empty host ID and PayloadB as its version.
            return FromSparkplugConnectionDescriptor(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)));
        }

        /// <summary>
        /// Creates a Sparkplug host descriptor from the specified Sparkplug connection descriptor.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// Specifies the Sparkplug connection descriptor.
        /// </param>
        /// <returns>
        /// A new Sparkplug host descriptor.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public static SparkplugHostDescriptor FromSparkplugConnectionDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor)
        {
            return new SparkplugHostDescriptor(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)));
        }

        /// <summary>
        /// Sparkplug host ID of the Sparkplug host application.
        /// </summary>
        [DefaultValue(DefaultHostId)]
        [Description(@"Sparkplug host ID of the Sparkplug host application.")]
        [DisplayName(@"Host ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [PropertyBehavior(true)]
        [ValueDomain(typeof(SparkplugHostIdValueDomain))]
        public string HostId
        {
            [ThrowsNothing]
            get => _hostId;

            // Null is rejected so the field stays non-null. An empty string is accepted and counts
            // as no host ID in IsNull and ToString.
            [Throws(typeof(ArgumentNullException))]
            set => _hostId = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Determines whether this object is a null Sparkplug host descriptor.
        /// </summary>
        [DefaultValue(true)]
        [Description(@"Determines whether this object is a null Sparkplug host descriptor.")]
        [DisplayName(@"Is Null")]
        [ThrowsNothing]
        public new bool IsNull => base.IsNull && string.IsNullOrEmpty(HostId);

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current instance; <b>false</b> otherwise.
        /// </returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact-type check keeps equality symmetric: a host descriptor never equals a
            // plain system descriptor with the same system fields, and the base Equals applies the
            // same check.
            if (obj.GetType() != GetType())
                return false;

            return Equals((SparkplugHostDescriptor)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        [ThrowsNothing]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "The exceptions never occur in reality.")]
        public override int GetHashCode()
        {
            // The system ID hash from the base is multiplied by 397 and XORed with the host ID
            // hash. unchecked lets the product wrap instead of throwing in a checked build.
            // Example: base 2 and host 5 give 2 * 397 = 794, then 794 ^ 5 = 799. Both IDs are
            // settable, so changing either while the instance is a key in a hashed collection
            // changes its hash.
            unchecked
            {
                return (base.GetHashCode() * 397) ^ _hostId.GetHashCode();
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [ThrowsNothing]
        public override string ToString()
        {
            // Example: system ID "Plant1" and host ID "Host1" give "[Plant1]: <connection>
            // (PayloadB) (Host1)". An empty host ID leaves the base text unchanged.
            return string.IsNullOrEmpty(HostId) ? base.ToString() : base.ToString() + @" (" + HostId + @")";
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Overridden so a clone keeps its runtime type and host ID. The base Clone would
            // return a SparkplugSystemDescriptor, which Equals never treats as equal to this
            // instance.
            return DeepClone();
        }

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

            // Base entries are written first and HostId is appended. The key names must match
            // those read by the deserialization constructors.
            base.GetObjectData(info, context);
            info.AddValue(nameof(HostId), HostId);
        }

        /// <summary>
        /// Returns a new instance that is a deep copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new instance that is a deep copy of the current instance.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private SparkplugHostDescriptor DeepClone()
        {
            return new SparkplugHostDescriptor(this);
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
        protected bool Equals([NotNull] SparkplugHostDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // base.Equals compares the Sparkplug version, system ID and connection descriptor. The
            // host ID comparison by string == is ordinal and case-sensitive.
            return
                base.Equals(other) &&
                _hostId == other._hostId;
        }

        [ThrowsNothing]
        [UsedImplicitly]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1822", Justification = "A method gets called instead of using an attribute to catch undesired annotation usage.")]
        private void ObjectInvariant()
        {
        }
    }
}
