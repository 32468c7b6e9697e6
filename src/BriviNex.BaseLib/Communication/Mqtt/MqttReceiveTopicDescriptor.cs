using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Communication.Mqtt
{
    /// <summary>
    ///     A descriptor of an MQTT-based receive topic.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable(false)]
    public class MqttReceiveTopicDescriptor : Info
    {
        /// <summary>Topic name or filter.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _topicNameOrFilter;

        /// <summary>SubscribeQoS</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _subscribeQoS;

        /// <summary>
        ///     Constructor.
        /// </summary>
        public MqttReceiveTopicDescriptor()
            : this("", 0)
        {
        }

        /// <summary>
        ///     Copy constructor.
        /// </summary>
        /// <param name="mqttReceiveTopicDescriptor">The source instance.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="mqttReceiveTopicDescriptor" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        public MqttReceiveTopicDescriptor([NotNull] MqttReceiveTopicDescriptor mqttReceiveTopicDescriptor)
            : this(Always.PassThroughNonNull(mqttReceiveTopicDescriptor, nameof(mqttReceiveTopicDescriptor)).TopicNameOrFilter,
                Always.PassThroughNonNull(mqttReceiveTopicDescriptor, nameof(mqttReceiveTopicDescriptor)).SubscribeQoS)
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="topicNameOrFilter">Topic name or filter.</param>
        /// <param name="subscribeQoS">Subscribe quality of service.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="topicNameOrFilter" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <para><paramref name="subscribeQoS" /> is not a valid quality of service identifier.</para>
        /// </exception>
        public MqttReceiveTopicDescriptor([NotNull] string topicNameOrFilter, byte subscribeQoS)
        {
            Always.RequiresNotNull(topicNameOrFilter, nameof(topicNameOrFilter));
            // Only quality-of-service values up to ExactlyOnce are accepted, so any value above
            // that enum member throws. The empty topic name passed by the parameterless
            // constructor is accepted here, because only null is rejected.
            Always.Requires<ArgumentOutOfRangeException>(subscribeQoS <= (byte) EMqttQualityOfServiceBase.ExactlyOnce,
                nameof(subscribeQoS));

            // Fields are assigned directly rather than through the properties, because the checks
            // above already cover what the setters would repeat.
            _subscribeQoS = subscribeQoS;
            _topicNameOrFilter = topicNameOrFilter;
        }

        /// <summary>
        ///     Serialization constructor.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo" />.</param>
        /// <param name="context">A <see cref="StreamingContext" />.</param>
        protected MqttReceiveTopicDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The serialized QoS is stored as read and does not pass the range check that the
            // constructor and setter apply, so a stream can restore a value above ExactlyOnce.
            _subscribeQoS = info.GetByte("SubscribeQoS");
            // The key names here must match the ones written in GetObjectData. Renaming either
            // side breaks reading of previously serialized data.
            _topicNameOrFilter = info.GetStringNotNull("TopicNameOrFilter");
        }

        public static bool operator ==([CanBeNull] MqttReceiveTopicDescriptor left,
            [CanBeNull] MqttReceiveTopicDescriptor right)
        {
            // This resolves to the static object.Equals, which handles two nulls or one null
            // before it calls the virtual override. Because of that the operators never throw on
            // null operands.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] MqttReceiveTopicDescriptor left,
            [CanBeNull] MqttReceiveTopicDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///     SubscribeQoS
        /// </summary>
        [PropertyBehavior(true)]
        public byte SubscribeQoS
        {
            // The QoS is kept as a raw byte rather than the enum, so callers compare numbers
            // against the EMqttQualityOfServiceBase values.
            get => _subscribeQoS;
            set
            {
                // The setter keeps the same range rule as the constructor, so a value set later
                // cannot widen it.
                Always.Requires<ArgumentOutOfRangeException>(value <= (byte) EMqttQualityOfServiceBase.ExactlyOnce, nameof(value));
                _subscribeQoS = value;
            }
        }

        /// <summary>
        ///     Topic name or filter.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="value" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string TopicNameOrFilter
        {
            get => _topicNameOrFilter;
            // Null is rejected here as it is in the constructor, which keeps the NotNull contract
            // on the field that GetHashCode and ToString dereference.
            set => _topicNameOrFilter = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        ///     Determines whether the specified <see cref="object" /> is equal to the current <see cref="object" />.
        /// </summary>
        /// <returns>
        ///     <see langword="true" /> if the specified <see cref="object" /> is equal to the current <see cref="object" />;
        ///     otherwise, <see langword="false" />.
        /// </returns>
        /// <param name="obj">The object to compare with the current <see cref="object" />.</param>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a derived instance is never equal to its base
            // even when all fields match. This keeps equality symmetric.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MqttReceiveTopicDescriptor) obj);
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Overflow from the multiply-xor chain is intended and wraps. Each field is folded in
            // with 397 so that swapped values usually give different hashes.
            unchecked
            {
                // The hash covers the same fields as Equals, including the base part. Changing one
                // without the other breaks hashed collections.
                int result = base.GetHashCode();
                result = (result * 397) ^ _subscribeQoS.GetHashCode();
                // The hash includes a mutable field, so changing TopicNameOrFilter or SubscribeQoS
                // on an instance that is inside a hashed collection makes it unreachable there.
                result = (result * 397) ^ _topicNameOrFilter.GetHashCode();
                return result;
            }
        }


        /// <summary>
        ///     Returns a <see cref="string" /> that represents the current <see cref="object" />.
        /// </summary>
        /// <returns>
        ///     A <see cref="string" /> that represents the current <see cref="object" />.
        /// </returns>
        public override string ToString()
        {
            // Only the topic is shown, so two descriptors that differ only in QoS print the same
            // text.
            return TopicNameOrFilter;
        }

        /// <summary>
        ///     Creates a copy of this object.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        ///     Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="info" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written first, matching the serialization constructor, which calls
            // the base constructor before it reads its own keys.
            base.GetObjectData(info, context);
            info.AddValue("SubscribeQoS", SubscribeQoS);
            info.AddValue("TopicNameOrFilter", TopicNameOrFilter);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="MqttReceiveTopicDescriptor" />
        ///     is equal to the current <see cref="MqttReceiveTopicDescriptor" />.
        /// </summary>
        /// <returns>
        ///     <see langword="true" /> if the specified <see cref="MqttReceiveTopicDescriptor" />
        ///     is equal to the current <see cref="object" />;
        ///     otherwise, <see langword="false" />.
        /// </returns>
        /// <param name="other">The object to compare with the current <see cref="object" />.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="other" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        protected bool Equals([NotNull] MqttReceiveTopicDescriptor other)
        {
            // Equals(object) already filters out null, so this guard applies only to direct calls
            // from derived types.
            Always.RequiresNotNull(other, nameof(other));

            // The topic comparison uses string.Equals, which is ordinal and case-sensitive.
            return base.Equals(other)
                   && _subscribeQoS == other._subscribeQoS
                   && string.Equals(_topicNameOrFilter, other._topicNameOrFilter);
        }

        [NotNull]
        private MqttReceiveTopicDescriptor DeepClone()
        {
            // The copy constructor re-runs the null and QoS checks. The string is shared, which is
            // harmless because strings are immutable.
            return new MqttReceiveTopicDescriptor(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
