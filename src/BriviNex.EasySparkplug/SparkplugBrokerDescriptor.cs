using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Sparkplug broker descriptor.
    /// </summary>
    /// <remarks>
    /// The current URL syntax is <code>mqtt://&lt;host&gt;[:&lt;port&gt;]</code>.
    /// </remarks>
    [Serializable]
    [DisplayName("Sparkplug Broker Descriptor")]
    public class SparkplugBrokerDescriptor : ResourceDescriptor
    {
        /// <summary>
        /// Custom property values.
        /// </summary>
        [PublicAPI]
        [NotNull, ElementsCanBeNull]
        [Description("Specifies additional properties for the broker connection configuration.")]
        [DisplayName("Custom Property Value Dictionary")]
        [PropertyBehavior(hasSave: true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public StringObjectDictionary CustomPropertyValueDictionary
        {
            get => _customPropertyValueDictionary;
            // Null is rejected, so the dictionary itself always exists. Its values may still be
            // null.
            set => _customPropertyValueDictionary = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Starts empty so that even the default constructor leaves a usable dictionary. The
        /// deserializing constructor replaces it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsCanBeNull]
        private StringObjectDictionary _customPropertyValueDictionary = new StringObjectDictionary();

        // Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugBrokerDescriptor"/> class.
        /// </summary>
        [PublicAPI]
        public SparkplugBrokerDescriptor()
        {
            // For now, it's fine that it's empty.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugBrokerDescriptor"/> class.
        /// </summary>
        /// <param name="descriptorString">
        /// A string in the URL syntax for the OPC source.
        /// </param>
        [PublicAPI]
        public SparkplugBrokerDescriptor([NotNull] string descriptorString)
            : base(Always.PassThroughNonNull(descriptorString, nameof(descriptorString)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugBrokerDescriptor"/> class.
        /// </summary>
        /// <param name="uri">
        /// A string in the URL syntax for the OPC source.
        /// </param>
        [PublicAPI]
        public SparkplugBrokerDescriptor([CanBeNull] Uri uri)
            : base(uri)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugBrokerDescriptor"/> class.
        /// </summary>
        /// <param name="brokerDescriptor">A descriptor to base the new instance on.</param>
        /// <remarks>
        /// If you need a null Sparkplug broker descriptor, use the <see cref="SparkplugBrokerDescriptor()"/>
        /// default constructor instead.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// Argument <paramref name="brokerDescriptor"/> is a <see langword="null"/>
        /// reference (<see langword="Nothing"/> in Visual Basic).
        /// </exception>
        [PublicAPI]
        public SparkplugBrokerDescriptor([NotNull] SparkplugBrokerDescriptor brokerDescriptor)
            : base(Always.PassThroughNonNull(brokerDescriptor, nameof(brokerDescriptor)))
        {
            // This is needed in addition to the shallow copy
            brokerDescriptor.CustomPropertyValueDictionary.ForAll(
                pair => CustomPropertyValueDictionary.Add(pair.Key, ObjectUtilities.WeakClone(pair.Value)));
        }

        /// <summary>
        /// Deserializing constructor.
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
        protected SparkplugBrokerDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Writes the field directly, replacing the initializer's empty dictionary. The entry
            // name must match the one used in GetObjectData.
            _customPropertyValueDictionary = info.GetObjectNotNull<StringObjectDictionary>(nameof(CustomPropertyValueDictionary));
        }

        /// <summary>
        /// A null Sparkplug broker descriptor.
        /// </summary>
        /// <remarks>
        /// Equivalent to calling the <see cref="SparkplugBrokerDescriptor()">default constructor</see>.
        /// </remarks>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static SparkplugBrokerDescriptor Null => new SparkplugBrokerDescriptor();

        /// <summary>
        /// Local Sparkplug broker descriptor.
        /// </summary>
        /// <remarks>
        /// Uses the <c>localhost</c> host name in its URL syntax.
        /// </remarks>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static SparkplugBrokerDescriptor Local => new SparkplugBrokerDescriptor{ Host = "localhost" };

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
        public static bool operator ==([CanBeNull] SparkplugBrokerDescriptor left, [CanBeNull] SparkplugBrokerDescriptor right)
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
        public static bool operator !=([CanBeNull] SparkplugBrokerDescriptor left, [CanBeNull] SparkplugBrokerDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Returns the corresponding typed object.
        /// </summary>
        /// <param name="descriptorString">String to be converted.</param>
        /// <returns>
        /// The corresponding typed object.
        /// </returns>
        [NotNull]
        public static implicit operator SparkplugBrokerDescriptor([CanBeNull] string descriptorString) => FromString(descriptorString);

        /// <summary>
        /// Returns the corresponding typed object.
        /// </summary>
        /// <param name="uri">URI to be converted.</param>
        /// <returns>
        /// The corresponding typed object.
        /// </returns>
        [NotNull]
        public static implicit operator SparkplugBrokerDescriptor([CanBeNull] Uri uri) => FromUri(uri);

        /// <summary>
        /// Converts a string to a Sparkplug broker descriptor.
        /// </summary>
        /// <param name="descriptorString">
        /// A string in the URL syntax for the Sparkplug broker.
        /// </param>
        /// <returns>
        /// The corresponding Sparkplug broker descriptor object.
        /// </returns>
        [NotNull]
        public static SparkplugBrokerDescriptor FromString([CanBeNull] string descriptorString)
        {
            // A null string becomes an empty one. As a result, converting a null string returns a
            // descriptor instead of tripping the non-null check in the string constructor.
            return new SparkplugBrokerDescriptor(descriptorString ?? "");
        }

        /// <summary>
        /// Converts a URI to a Sparkplug broker descriptor.
        /// </summary>
        /// <param name="uri">
        /// A <see cref="System.Uri">System.Uri</see> object representing a Sparkplug URL.
        /// </param>
        /// <returns>
        /// The corresponding Sparkplug broker descriptor object.
        /// </returns>
        [NotNull]
        public static SparkplugBrokerDescriptor FromUri([CanBeNull] Uri uri)
        {
            // A null URI is passed on unchanged; the URI constructor accepts it.
            return new SparkplugBrokerDescriptor(uri);
        }

        /// <summary>
        /// Determines whether this object is a null Sparkplug broker descriptor.
        /// </summary>
        /// <returns>
        /// A Boolean value determining whether this object is a null Sparkplug broker descriptor.
        /// </returns>
        [Description("Determines whether this object is a null Sparkplug broker descriptor.")]
        [DisplayName("Is Null")]
        public bool IsNull => base.IsNull && CustomPropertyValueDictionary.Count == 0;

        // Equals

        [Pure]
        public override bool Equals(object obj)
        {
            // Types are compared exactly because the class is not sealed. A derived instance never
            // equals a base instance, which keeps equality symmetric.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((SparkplugBrokerDescriptor)obj);
        }

        [Pure]
        public override int GetHashCode()
        {
            // Custom properties are left out of the hash. Equals also requires base equality, so
            // equal descriptors still hash alike. Descriptors that differ only in custom
            // properties collide.
            return base.GetHashCode();
        }

        /// <summary>
        /// The copy constructor gives the clone a new dictionary, with each value passed through
        /// ObjectUtilities.WeakClone.
        /// </summary>
        [Pure]
        public override object Clone() => DeepClone();

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base entries are written first, then the custom properties. The entry name must
            // match the one the deserializing constructor reads.
            base.GetObjectData(info, context);

            info.AddValue(nameof(CustomPropertyValueDictionary), CustomPropertyValueDictionary);
        }

        [NotNull]
        protected override string InitialScheme => "mqtt";

        [Pure]
        protected bool Equals([NotNull] SparkplugBrokerDescriptor other)
        {
            // This method is protected and callable from derived classes, hence the explicit null
            // check instead of relying on the public Equals.
            Always.RequiresNotNull(other, nameof(other));

            // Unlike GetHashCode, custom properties take part in equality.
            return base.Equals(other)
                && CustomPropertyValueDictionary.ContentEquals(other.CustomPropertyValueDictionary);
        }

        [NotNull]
        [Pure]
        private SparkplugBrokerDescriptor DeepClone() => new SparkplugBrokerDescriptor(this);

        /// <summary>
        /// Calls to this method are removed at compile time unless CONTRACTS_FULL is defined.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        [UsedImplicitly]
        [ObjectInvariantMethod]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Designer tooling finds this method by name to reset the property. A new dictionary is
        /// assigned rather than the old one being cleared, so a dictionary already obtained from
        /// the getter keeps its entries.
        /// </summary>
        [UsedImplicitly]
        private void ResetCustomPropertyValueDictionary()
        {
            CustomPropertyValueDictionary = new StringObjectDictionary();
        }

        [UsedImplicitly]
        private bool ShouldSerializeCustomPropertyValueDictionary()
        {
            // An empty dictionary counts as the default and is not persisted by designer
            // serialization. GetObjectData always writes it.
            return CustomPropertyValueDictionary.Count != 0;
        }
    }
}
