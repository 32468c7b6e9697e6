using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;


namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Parameters required to establish a connection to the Sparkplug system.
    /// </summary>
    [Serializable]
    [Description("Parameters required to establish a connection to the Sparkplug system.")]
    [DisplayName("Sparkplug Connection Parameters")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugConnectionParameters: Parameters
    {
        #region Constants

        /// <summary>
        /// The default MQTT keep-alive interval. In milliseconds.
        /// </summary>
        [UnitOfMeasure("ms")]
        public const int DefaultMqttKeepAliveInterval = 15000;

        /// <summary>
        /// The default MQTT keep-alive interval when a debugger is attached. In milliseconds.
        /// </summary>
        [UnitOfMeasure("ms")]
        public const int DefaultMqttKeepAliveIntervalDebug = -1;

        /// <summary>
        /// The default publish connection timeout. In milliseconds.
        /// </summary>
        [UnitOfMeasure("ms")]
        public const int DefaultPublishConnectionTimeout = 30000;

        /// <summary>
        /// The default reconnect interval. In milliseconds.
        /// </summary>
        [UnitOfMeasure("ms")]
        public const int DefaultReconnectInterval = 30000;

        #endregion
        #region Construction

        /// <summary>
        /// [This API supports the product infrastructure and is not intended to be used directly from your code.]
        /// Initializes a new instance of the <see cref="SparkplugConnectionParameters"/> class.
        /// </summary>
        [ThrowsNothing]
        public SparkplugConnectionParameters()
        {
        }

        /// <summary>
        /// [This API supports the product infrastructure and is not intended to be used directly from your code.]
        /// Initializes a new instance of the <see cref="SparkplugConnectionParameters"/> class.
        /// </summary>
        /// <param name="connectionParameters">The object to copy the properties from.</param>
        ///
        [Throws(typeof(ArgumentNullException))]

        public SparkplugConnectionParameters([NotNull] SparkplugConnectionParameters connectionParameters)
            : base(Always.PassThroughNonNull(connectionParameters, "connectionParameters"))
        {
            Always.RequiresNotNull(connectionParameters, "connectionParameters");

            // The fields are assigned directly, skipping the setter checks, because the source
            // instance's values already passed them.
            _mqttKeepAliveInterval = connectionParameters.MqttKeepAliveInterval;
            _mqttKeepAliveIntervalDebug = connectionParameters.MqttKeepAliveIntervalDebug;
            _publishConnectionTimeout = connectionParameters.PublishConnectionTimeout;
            _reconnectInterval = connectionParameters.ReconnectInterval;
        }

        /// <summary>
        /// [This API supports the product infrastructure and is not intended to be used directly from your code.]
        /// Initializes a new instance of the <see cref="SparkplugConnectionParameters"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugConnectionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // These go through the setters, so an out-of-range stored value throws
            // ArgumentOutOfRangeException during deserialization. A missing key makes GetInt32
            // throw SerializationException. The key strings must match those written in
            // GetObjectData.
            MqttKeepAliveInterval = info.GetInt32("MqttKeepAliveInterval");
            MqttKeepAliveIntervalDebug = info.GetInt32("MqttKeepAliveIntervalDebug");
            PublishConnectionTimeout = info.GetInt32("PublishConnectionTimeout");
            ReconnectInterval = info.GetInt32("ReconnectInterval");
        }

        #endregion
        #region Public Static Properties

        /// <summary>
        /// An instance of the <see cref="SparkplugConnectionParameters"/> class with all field set to default values.
        /// </summary>
        /// <seealso cref="PropertyBehaviorAttribute"/>
        [NotNull]
        [ThrowsNothing]
        public static SparkplugConnectionParameters Default
        {
            // Each read builds a new instance, so a caller can modify the result without changing
            // what the next caller gets.
            get { return new SparkplugConnectionParameters(); }
        }

        #endregion
        #region Public Static Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        [ThrowsNothing]
        public static bool operator ==(
            [CanBeNull] SparkplugConnectionParameters left,
            [CanBeNull] SparkplugConnectionParameters right)
        {
            // The static object.Equals returns true when both operands are null and false when
            // only one is. Otherwise it calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        [ThrowsNothing]
        public static bool operator !=(
            [CanBeNull] SparkplugConnectionParameters left,
            [CanBeNull] SparkplugConnectionParameters right)
        {
            // This mirrors ==, so null handling is identical.
            return !Equals(left, right);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets a value describing minimum amount of time, relative to the MQTT clock,
        /// that is allowed to elapse between two successive control packets from the MQTT client.
        /// </summary>
        /// <remarks>
        /// <para>
        /// See the MQTT specification for more information.
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultMqttKeepAliveInterval)]
        [Description("How often an MQTT client must communicate with the broker to indicate it is still connected and active. In milliseconds.")]
        [DisplayName("MQTT Keep-Alive Interval")]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValueLimits(-1, 65_535_000 - 1)]
        public int MqttKeepAliveInterval
        {
            [ThrowsNothing]
            get { return _mqttKeepAliveInterval; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The upper bound is exclusive, so the largest accepted value is 65,534,999 ms.
                // 65,535,000 is 65,535 seconds × 1000, which is the largest keep-alive that fits
                // MQTT's 16-bit seconds field. -1 is the only negative value accepted.
                Always.Requires<ArgumentOutOfRangeException>(-1 <= value && value < 65_535_000, "value");

                _mqttKeepAliveInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the MQTT keep-alive interval used when a debugger is attached.
        /// </summary>
        [DefaultValue(DefaultMqttKeepAliveIntervalDebug)]
        [Description("MQTT keep-alive interval used when a debugger is attached. In milliseconds.")]
        [DisplayName("MQTT Keep-Alive Interval (Debug)")]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValueLimits(-1, 65_535_000 - 1)]
        public int MqttKeepAliveIntervalDebug
        {
            [ThrowsNothing]
            get { return _mqttKeepAliveIntervalDebug; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // This uses the same range as MqttKeepAliveInterval: -1 up to 65,534,999 ms,
                // because both values end up in the same 16-bit seconds field.
                Always.Requires<ArgumentOutOfRangeException>(-1 <= value && value < 65_535_000, "value");

                _mqttKeepAliveIntervalDebug = value;
            }
        }

        /// <summary>
        /// Gets or sets the timeout for connection to the Sparkplug system when publishing payloads.
        /// The timeout is in milliseconds.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The default is <c>30,000</c>.
        /// </para>
        /// <para>
        /// Setting this property to <c>0</c>, causes immediate timeout, if a connection is not already established.
        /// </para>
        /// <para>
        /// Setting this property to <c>-1</c> causes infinite timeout.
        /// </para>
        /// <para>
        /// The timeout value must be <c>-1</c> or larger.
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultPublishConnectionTimeout)]
        [Description("Specifies the timeout for connection to the Sparkplug system when publishing payloads. In milliseconds.")]
        [DisplayName("Publish Connection Timeout")]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValueLimits(-1, Int32.MaxValue)]
        public int PublishConnectionTimeout
        {
            [ThrowsNothing]
            get { return _publishConnectionTimeout; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The accepted range is decided by TimeoutUtilities. The ValueLimits attribute on
                // this property declares -1 to Int32.MaxValue for editors.
                TimeoutUtilities.ValidateTimeout(value, "value");

                _publishConnectionTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the time that MQTT Connection Manager will wait before attempting to
        /// reconnect when a connection to the Sparkplug system has gone down.
        /// </summary>
        [DefaultValue(DefaultReconnectInterval)]
        [Description("Specifies the delay before reconnecting to the Sparkplug system after a connection failure. In milliseconds.")]
        [DisplayName("Reconnect Interval")]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValueLimits(0, Int32.MaxValue)]
        public int ReconnectInterval
        {
            [ThrowsNothing]
            get { return _reconnectInterval; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is accepted. Unlike the other intervals, -1 is rejected here.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");

                _reconnectInterval = value;
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Determines if this instance and another specified instance are equal.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the objects are equal; otherwise, <c>false</c>.
        /// </returns>
        /// <param name="obj">Another object to compare to.</param>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match keeps equality symmetric, so a derived instance never equals a
            // base one. It also makes the cast below always succeed.
            if (obj.GetType() != GetType())
                return false;
            // obj is known to be non-null here, which satisfies the overload's non-null
            // requirement.
            return Equals((SparkplugConnectionParameters)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The multiply-and-xor is allowed to wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                int hashCode = base.GetHashCode();
                // Only two of the four fields are mixed in. Instances that compare equal still
                // hash equal, because Equals compares all four fields.
                hashCode = (hashCode * 397) ^ _publishConnectionTimeout;
                hashCode = (hashCode * 397) ^ _reconnectInterval;
                return hashCode;
            }
        }

        /// <summary>
        /// Creates a deep clone of this instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // All fields of this class are ints, so the copy constructor duplicates them
            // completely.
            return DeepClone();
        }

        /// <summary>
        /// [This API supports the product infrastructure and is not intended to be used directly from your code.]
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            // The base data is written first. The keys below must stay in step with the
            // serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("MqttKeepAliveInterval", MqttKeepAliveInterval);
            info.AddValue("MqttKeepAliveIntervalDebug", MqttKeepAliveIntervalDebug);
            info.AddValue("PublishConnectionTimeout", PublishConnectionTimeout);
            info.AddValue("ReconnectInterval", ReconnectInterval);
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The other object.</param>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] SparkplugConnectionParameters other)
        {
            // Every internal caller passes a non-null argument. The check matters only for derived
            // classes calling this directly.
            Always.RequiresNotNull(other, "other");

            return (
                base.Equals(other)
                && _mqttKeepAliveInterval == other._mqttKeepAliveInterval
                && _mqttKeepAliveIntervalDebug == other._mqttKeepAliveIntervalDebug
                && _publishConnectionTimeout == other._publishConnectionTimeout
                && _reconnectInterval == other._reconnectInterval
            );
        }

        /// <summary>
        /// Creates a deep clone of this instance.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private SparkplugConnectionParameters DeepClone()
        {
            // The copy constructor yields an object of exactly this type, even when called on a
            // derived instance.
            return new SparkplugConnectionParameters(this);
        }

        #endregion
        #region Private Fields

        /// <summary>
        /// Backing fields are hidden in the debugger so only the validated properties show.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [UnitOfMeasure("ms")]
        private int _mqttKeepAliveInterval = DefaultMqttKeepAliveInterval;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [UnitOfMeasure("ms")]
        private int _mqttKeepAliveIntervalDebug = DefaultMqttKeepAliveIntervalDebug;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [UnitOfMeasure("ms")]
        private int _publishConnectionTimeout = DefaultPublishConnectionTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [UnitOfMeasure("ms")]
        private int _reconnectInterval = DefaultReconnectInterval;

        #endregion

    }
}
