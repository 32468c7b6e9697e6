using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Provides a container for connection information to Sparkplug brokers. This information may come
    /// from passing a broker descriptor and optionally a client ID when creating the connection descriptor,
    /// or from deserializing such a connection descriptor.
    /// </summary>
    [Serializable]
    [DisplayName("Sparkplug Connection Descriptor")]
    public class SparkplugConnectionDescriptor : Info
    {
        /// <summary>
        /// Broker descriptor.
        /// </summary>
        /// <remarks>
        /// Indicates the MQTT broker to connect to.
        /// </remarks>
        [PublicAPI]
        [NotNull]
        [Description("Gets or sets the descriptor for the Sparkplug broker.")]
        [DisplayName("Broker Descriptor")]
        [PropertyBehavior(hasSave: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public SparkplugBrokerDescriptor BrokerDescriptor
        {
            get => _brokerDescriptor;
            // Null is rejected. A null broker is represented by SparkplugBrokerDescriptor.Null,
            // never by a null reference.
            set => _brokerDescriptor = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// This field has no initializer, so every constructor must assign it. Otherwise the getter
        /// returns null despite the NotNull contract.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private SparkplugBrokerDescriptor _brokerDescriptor;

        /// <summary>
        /// Default client Id.
        /// </summary>
        [PublicAPI]
        public const string DefaultClientId = "";

        /// <summary>
        /// The client ID to be used for the connection.
        /// </summary>
        [PublicAPI]
        [DefaultValue(DefaultClientId)]
        [Description("The client ID that will be used for the connection to the MQTT broker.")]
        [DisplayName("Client ID")]
        [NotNull]
        [PropertyBehavior(hasSave: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ClientId
        {
            get => _clientId;
            // Null is rejected. An empty string is the value IsNull treats as having no client ID.
            set => _clientId = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Must stay equal to DefaultClientId, which the DefaultValue attribute also uses.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _clientId = DefaultClientId;


        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugConnectionDescriptor"/> class.
        /// </summary>
        [PublicAPI]
        public SparkplugConnectionDescriptor()
        {
            // SparkplugBrokerDescriptor.Null builds a new instance on each access, so default
            // connection descriptors never share a broker descriptor.
            _brokerDescriptor = SparkplugBrokerDescriptor.Null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugConnectionDescriptor"/> class.
        /// </summary>
        /// <param name="brokerDescriptor">
        /// Broker descriptor.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Argument <paramref name="brokerDescriptor"/> is a <see langword="null"/>
        /// reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [PublicAPI]
        public SparkplugConnectionDescriptor(
            [NotNull] SparkplugBrokerDescriptor brokerDescriptor)
        {
            Always.RequiresNotNull(brokerDescriptor, nameof(brokerDescriptor));
            // The argument is stored as is, not copied, so changes made through the caller's
            // reference show up here. ClientId keeps its default.
            _brokerDescriptor = brokerDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugConnectionDescriptor"/> class.
        /// </summary>
        /// <param name="connectionDescriptor">
        /// Connection descriptor to take the values from.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Argument <paramref name="connectionDescriptor"/> is a <see langword="null"/>
        /// reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [PublicAPI]
        public SparkplugConnectionDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor)
        {
            Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

            // The broker descriptor is copied, so the copy and the source do not share one. The
            // client ID string is immutable and can be shared.
            _brokerDescriptor = new SparkplugBrokerDescriptor(connectionDescriptor.BrokerDescriptor);
            _clientId = connectionDescriptor.ClientId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugConnectionDescriptor"/> class.
        /// </summary>
        /// <param name="info">
        /// The serialization information.
        /// </param>
        /// <param name="context">
        /// The streaming context.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Argument <paramref name="info"/> is a <see langword="null"/>
        /// reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// The type of any serialized object is not defined in this version of the assembly.
        /// </exception>
        protected SparkplugConnectionDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Both entries are read under the names GetObjectData writes them with.
            _brokerDescriptor = info.GetObjectNotNull<SparkplugBrokerDescriptor>(nameof(BrokerDescriptor));
            _clientId = info.GetStringNotNull(nameof(ClientId));
        }

        /// <summary>
        /// Determines whether the values of two objects of this type are equal.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="left"/> and <paramref name="right"/> are equal;
        /// <see langword="false"/> otherwise.
        /// </returns>
        [Pure]
        public static bool operator ==([CanBeNull] SparkplugConnectionDescriptor left, [CanBeNull] SparkplugConnectionDescriptor right)
        {
            // The static object.Equals returns true when both are null and false when only one is.
            // Otherwise it calls the overridden Equals on left.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the values of two objects of this type are not equal.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="left"/> and <paramref name="right"/> are not equal;
        /// <see langword="false"/> otherwise.
        /// </returns>
        [Pure]
        public static bool operator !=([CanBeNull] SparkplugConnectionDescriptor left, [CanBeNull] SparkplugConnectionDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Returns the corresponding connection descriptor object.
        /// </summary>
        /// <param name="brokerDescriptor">
        /// A <see cref="SparkplugBrokerDescriptor"/> object to be converted.
        /// </param>
        /// <returns>
        /// The corresponding connection descriptor object.
        /// </returns>
        [PublicAPI]
        [NotNull]
        public static implicit operator SparkplugConnectionDescriptor([CanBeNull] SparkplugBrokerDescriptor brokerDescriptor)
        {
            return FromSparkplugBrokerDescriptor(brokerDescriptor);
        }

        /// <summary>
        /// Converts Sparkplug broker descriptor to a new connection descriptor object.
        /// </summary>
        /// <param name="brokerDescriptor">
        /// Sparkplug broker descriptor object.
        /// </param>
        /// <returns>
        /// A connection descriptor object created from fields of the <paramref name="brokerDescriptor"/>.
        /// </returns>
        [NotNull]
        [PublicAPI]
        public static SparkplugConnectionDescriptor FromSparkplugBrokerDescriptor([CanBeNull] SparkplugBrokerDescriptor brokerDescriptor)
        {
            // A null broker yields the default-constructed connection descriptor, so the implicit
            // conversion never returns null.
            return brokerDescriptor != null ? new SparkplugConnectionDescriptor(brokerDescriptor) : new SparkplugConnectionDescriptor();
        }

        /// <summary>
        /// A null Sparkplug connection descriptor.
        /// </summary>
        /// <remarks>
        /// Equivalent to calling the <see cref="SparkplugConnectionDescriptor()">default constructor</see>.
        /// </remarks>
        [PublicAPI]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static SparkplugConnectionDescriptor Null => new SparkplugConnectionDescriptor();

        /// <summary>
        /// Determines whether this connection descriptor is a null connection descriptor.
        /// </summary>
        [PublicAPI]
        [DefaultValue(true)]
        [Description("Determines whether this connection descriptor is a null connection descriptor.")]
        [DisplayName("Is Null")]
        public bool IsNull => BrokerDescriptor.IsNull && string.IsNullOrEmpty(ClientId);

        // ----- Equals() -----

        [Pure]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types are compared exactly because the class is not sealed. A derived instance never
            // equals a base instance, which keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((SparkplugConnectionDescriptor)obj);
        }

        [Pure]
        public override int GetHashCode()
        {
            // ClientId does not feed the hash. Equals requires equal broker descriptors, so equal
            // instances still hash alike.
            return _brokerDescriptor.GetHashCode();
        }

        /// <inheritdoc />
        [Pure]
        public override string ToString()
        {
            // Prints Null whenever the broker is null, even if a client ID is set.
            return BrokerDescriptor.IsNull ? "Null" : BrokerDescriptor.ToString();
        }

        [Pure]
        public override object Clone() => DeepClone();

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base entries are written first. Entry names must match those the deserializing
            // constructor reads.
            base.GetObjectData(info, context);

            info.AddValue(nameof(BrokerDescriptor), BrokerDescriptor);
            info.AddValue(nameof(ClientId), ClientId);
        }

        [Pure]
        protected bool Equals(
            [NotNull] SparkplugConnectionDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // The cheap string comparison runs before the broker comparison, which also compares
            // custom properties.
            return base.Equals(other) && _clientId == other._clientId && _brokerDescriptor.Equals(other._brokerDescriptor);
        }

        [NotNull]
        [Pure]
        private SparkplugConnectionDescriptor DeepClone() => new SparkplugConnectionDescriptor(this);

        /// <summary>
        /// Calls to this method are removed at compile time unless CONTRACTS_FULL is defined.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        [UsedImplicitly]
        [ObjectInvariantMethod]
        private void ObjectInvariant()
        {
        }

        [UsedImplicitly]
        private void ResetBrokerDescriptor()
        {
            // Resets to the same kind of broker descriptor the default constructor uses.
            BrokerDescriptor = SparkplugBrokerDescriptor.Null;
        }

        [PublicAPI]
        [UsedImplicitly]
        private bool ShouldSerializeBrokerDescriptor()
        {
            // Null returns a fresh instance and != compares by value, so this is a content test. A
            // broker equal to a newly built null descriptor, including having no custom
            // properties, counts as the default and is not persisted.
            return BrokerDescriptor != SparkplugBrokerDescriptor.Null;
        }
    }
}
