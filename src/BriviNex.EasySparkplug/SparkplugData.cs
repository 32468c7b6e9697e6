using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// A class that stores a value in Sparkplug, together with its timestamp and the transient flag.
    /// </summary>
    /// <remarks>
    /// A timestamp of <see cref="DateTime.MinValue"/> means "no timestamp". Derived classes may restrict the values
    /// accepted, by overriding <see cref="ValidateValue"/>.
    /// </remarks>
    [Serializable]
    [Description("A class that stores a value in Sparkplug, together with its timestamp and the transient flag.")]
    [DisplayName("Sparkplug Data")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugData : Info
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance with a null value and no timestamp.
        /// </summary>
        [ThrowsNothing]
        public SparkplugData()
        {
        }

        /// <summary>
        /// Initializes a new instance with the given value and no timestamp.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        public SparkplugData([CanBeNull] object value)
            : this(value, DateTime.MinValue)
        {
        }

        /// <summary>
        /// Initializes a new instance with the given value and timestamp.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        public SparkplugData([CanBeNull] object value, DateTime timestamp)
            : this(value, timestamp, false)
        {
        }

        /// <summary>
        /// Initializes a new instance with the given value, timestamp and transient flag.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        public SparkplugData([CanBeNull] object value, DateTime timestamp, bool isTransient)
        {
            Value = value;
            Timestamp = timestamp;
            IsTransient = isTransient;
        }

        /// <summary>
        /// Initializes a new instance with the contents of another one.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugData([NotNull] SparkplugData data)
            : base(Always.PassThroughNonNull(data, nameof(data)))
        {
            // The value is taken over as is; the derived class checks it against its own rules where needed.
            _value = data._value;
            Timestamp = data.Timestamp;
            IsTransient = data.IsTransient;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugData([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            _value = info.GetValue(nameof(Value), typeof(object));
            Timestamp = info.GetDateTime(nameof(Timestamp));
            IsTransient = info.GetBoolean(nameof(IsTransient));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Determines whether the data has a timestamp.
        /// </summary>
        [Description("Determines whether the data has a timestamp.")]
        [DisplayName("Has Timestamp")]
        [ThrowsNothing]
        public bool HasTimestamp => Timestamp != DateTime.MinValue;

        /// <summary>
        /// A Boolean flag which denotes whether this data should be considered transient.
        /// </summary>
        [DefaultValue(false)]
        [Description("A Boolean flag which denotes whether this data should be considered transient.")]
        [DisplayName("Is Transient")]
        [ThrowsNothing]
        public bool IsTransient { get; set; }

        /// <summary>
        /// The timestamp of the data, in UTC; <see cref="DateTime.MinValue"/> if there is none.
        /// </summary>
        [Description("The timestamp of the data, in UTC; DateTime.MinValue if there is none.")]
        [DisplayName("Timestamp")]
        [ThrowsNothing]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The timestamp of the data, in local time; <see cref="DateTime.MinValue"/> if there is none.
        /// </summary>
        [Description("The timestamp of the data, in local time; DateTime.MinValue if there is none.")]
        [DisplayName("Timestamp Local")]
        [ThrowsNothing]
        public DateTime TimestampLocal => HasTimestamp ? DateTime.SpecifyKind(Timestamp, DateTimeKind.Utc).ToLocalTime() : DateTime.MinValue;

        /// <summary>
        /// The value.
        /// </summary>
        /// <exception cref="ArgumentException">The value is not accepted by this object.</exception>
        [CanBeNull]
        [Description("The value.")]
        [DisplayName("Value")]
        public object Value
        {
            [ThrowsNothing]
            get => _value;
            [Throws(typeof(ArgumentException))]
            set
            {
                ValidateValue(value);
                _value = value;
            }
        }

        /// <summary>
        /// The type of the value; null for a null value.
        /// </summary>
        [CanBeNull]
        [Description("The type of the value; null for a null value.")]
        [DisplayName("Value Type")]
        [ThrowsNothing]
        public Type ValueType => _value?.GetType();

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        [ThrowsNothing]
        public override object Clone()
        {
            return new SparkplugData(this);
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            // Exact types only, so that a derived object with more state never equals a plain one.
            if (obj is null || obj.GetType() != GetType())
                return false;
            var other = (SparkplugData)obj;
            return Equals(_value, other._value) && Timestamp == other.Timestamp && IsTransient == other.IsTransient;
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _value?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ Timestamp.GetHashCode();
                hashCode = (hashCode * 397) ^ IsTransient.GetHashCode();
                return hashCode;
            }
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue(nameof(Value), _value);
            info.AddValue(nameof(Timestamp), Timestamp);
            info.AddValue(nameof(IsTransient), IsTransient);
        }

        /// <inheritdoc/>
        [MustUseReturnValue]
        public override string ToString()
        {
            var text = _value?.ToString() ?? "null";
            return HasTimestamp ? text + " @" + Timestamp.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss.fff") : text;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Checks whether a value can be stored in this object; throws <see cref="ArgumentException"/> if not.
        /// Every value is accepted here.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        protected virtual void ValidateValue([CanBeNull] object value)
        {
        }

        #endregion

        #region Private Fields

        [CanBeNull]
        private object _value;

        #endregion
    }
}
