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
    ///     A descriptor of an MQTT-based send topic.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable(false)]
    public class MqttSendTopicDescriptor : Info
    {
        /// <summary>Topic name.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _topicName;

        /// <summary>PublishQoS</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _publishQoS;

        /// <summary>
        ///     Constructor.
        /// </summary>
        public MqttSendTopicDescriptor()
            : this("")
        {
        }

        /// <summary>
        ///     Copy constructor.
        /// </summary>
        /// <param name="mqttSendTopicDescriptor">The source instance.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="mqttSendTopicDescriptor" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        public MqttSendTopicDescriptor([NotNull] MqttSendTopicDescriptor mqttSendTopicDescriptor)
            : this(Always.PassThroughNonNull(mqttSendTopicDescriptor, nameof(mqttSendTopicDescriptor)).TopicName,
                Always.PassThroughNonNull(mqttSendTopicDescriptor, nameof(mqttSendTopicDescriptor)).PublishQoS)
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="topicName">Topic name.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="topicName" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        public MqttSendTopicDescriptor([NotNull] string topicName)
            : this(Always.PassThroughNonNull(topicName, nameof(topicName)), 0)
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="topicName">Topic name.</param>
        /// <param name="publishQoS">Publish quality of service.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="topicName" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <para><paramref name="publishQoS" /> is not a valid quality of service identifier.</para>
        /// </exception>
        public MqttSendTopicDescriptor([NotNull] string topicName, byte publishQoS)
        {
            Always.RequiresNotNull(topicName, nameof(topicName));
            // The QoS check mirrors the receive descriptor's rule: values above ExactlyOnce are
            // rejected.
            Always.Requires<ArgumentOutOfRangeException>(publishQoS <= (byte) EMqttQualityOfServiceBase.ExactlyOnce, nameof(publishQoS));

            // Fields are assigned directly because the checks above already do what the property
            // setters would do.
            _publishQoS = publishQoS;
            _topicName = topicName;
        }

        /// <summary>
        ///     Serialization constructor.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo" />.</param>
        /// <param name="context">A <see cref="StreamingContext" />.</param>
        protected MqttSendTopicDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The serialized QoS is restored without the range check, so stored data can bring
            // back a value above ExactlyOnce.
            _publishQoS = info.GetByte("PublishQoS");
            // These keys must stay in step with GetObjectData, or data that was already serialized
            // can no longer be read.
            _topicName = info.GetStringNotNull("TopicName");
        }

        public static bool operator ==([CanBeNull] MqttSendTopicDescriptor left, [CanBeNull] MqttSendTopicDescriptor right)
        {
            // The static object.Equals handles null operands before it calls the override, so
            // comparing with null never throws.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] MqttSendTopicDescriptor left, [CanBeNull] MqttSendTopicDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///     PublishQoS
        /// </summary>
        [PropertyBehavior(true)]
        public byte PublishQoS
        {
            get => _publishQoS;
            set
            {
                // This is the same range rule as the constructor, so the QoS stays within the
                // enum's values after construction.
                Always.Requires<ArgumentOutOfRangeException>(value <= (byte) EMqttQualityOfServiceBase.ExactlyOnce, nameof(value));
                _publishQoS = value;
            }
        }

        /// <summary>
        ///     Topic name.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="value" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string TopicName
        {
            get => _topicName;
            // Null is rejected so the field can always be dereferenced by GetHashCode and
            // ToString.
            set => _topicName = Always.PassThroughNonNull(value, nameof(value));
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
            // Requiring an exact type match keeps equality symmetric between base and derived
            // instances.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MqttSendTopicDescriptor) obj);
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiply-xor chain wraps on overflow on purpose. It must cover the same fields
            // that Equals compares.
            unchecked
            {
                int result = base.GetHashCode();
                result = (result * 397) ^ _publishQoS.GetHashCode();
                // Both hashed fields are mutable, so changing them while the instance is held in a
                // hashed collection loses it there.
                result = (result * 397) ^ _topicName.GetHashCode();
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
            // The QoS is omitted, so descriptors that differ only in QoS look identical in text.
            return TopicName;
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

            // The base data goes first, matching the serialization constructor, which calls the
            // base constructor before it reads its own keys.
            base.GetObjectData(info, context);
            info.AddValue("PublishQoS", PublishQoS);
            info.AddValue("TopicName", TopicName);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="MqttSendTopicDescriptor" />
        ///     is equal to the current <see cref="MqttSendTopicDescriptor" />.
        /// </summary>
        /// <returns>
        ///     <see langword="true" /> if the specified <see cref="MqttSendTopicDescriptor" />
        ///     is equal to the current <see cref="object" />;
        ///     otherwise, <see langword="false" />.
        /// </returns>
        /// <param name="other">The object to compare with the current <see cref="object" />.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="other" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        protected bool Equals([NotNull] MqttSendTopicDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Topic names are compared ordinally and case-sensitively.
            return base.Equals(other)
                   && _publishQoS == other._publishQoS
                   && string.Equals(_topicName, other._topicName);
        }

        [NotNull]
        private MqttSendTopicDescriptor DeepClone()
        {
            // The copy goes through the validating constructor, so a copy also re-checks the topic
            // and QoS.
            return new MqttSendTopicDescriptor(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
