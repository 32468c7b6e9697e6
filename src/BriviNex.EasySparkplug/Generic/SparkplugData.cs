using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasySparkplug.Generic
{
    /// <summary>
    /// A class that stores the typed value in Sparkplug, together with the timestamp
    /// and the transient flag.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    [Description("A class that stores the typed value in Sparkplug, together with the timestamp and the transient flag.")]
    [DisplayName("Sparkplug Data (Generic)")]
    [Serializable]
    public sealed class SparkplugData<TValue> : SparkplugData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public SparkplugData()
        {
        }

        /// <summary>
        /// Constructor with base information supplied.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public SparkplugData([NotNull] SparkplugData data)
            : base(Always.PassThroughNonNull(data, nameof(data)))
        {
            // The base copy has already run, so an incompatible untyped value is rejected only
            // after copying.
            Always.Requires(data.Value == null || data.Value is TValue, "data.Value");
        }

        /// <summary>
        /// Constructor with <see cref="SparkplugData{TValue}"/> supplied.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public SparkplugData([NotNull] SparkplugData<TValue> data)
            : base(Always.PassThroughNonNull(data, nameof(data)))
        {
        }

        /// <summary>
        /// Constructor with value supplied.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        public SparkplugData([CanBeNull] TValue value)
            : base(value)
        {
        }

        /// <summary>
        /// Constructor with value and timestamp supplied.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public SparkplugData([CanBeNull] TValue value, DateTime timestamp)
            : base(value, timestamp)
        {
        }

        /// <summary>
        /// Constructor with value, timestamp, and transient flag supplied.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public SparkplugData([CanBeNull] TValue value, DateTime timestamp, bool isTransient)
            : base(value, timestamp, isTransient)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private SparkplugData([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Gets or sets the typed value.
        /// </summary>
        [CanBeNull]
        [Description("Gets or sets the typed value.")]
        [DisplayName("Typed Value")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public TValue TypedValue
        {
            // A null Value reads as default(TValue), e.g. 0 for int, because unboxing null into a
            // value type would throw.
            get => (this.Value != null) ? (TValue) this.Value : default;

            // Writes through the untyped Value, so assigning 0 for int stores a boxed 0, not null.
            set => this.Value = value;
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override object Clone()
        {
            return this.DeepClone();
        }

        /// <inheritdoc/>
        [Throws(typeof(ArgumentException))]
        protected override void ValidateValue(object value)
        {
            // Base rules run first, so their rejections take precedence over the type check.
            base.ValidateValue(value);

            // Null is accepted for every TValue, value types included; TypedValue then reads it as
            // the default.
            if (! (value == null || value is TValue))
            {
                throw new ArgumentException("The value is of incompatible type for this SparkplugData<> object. The data value is not null and cannot be cast to the specified type.", nameof(value)).SetErrorId("BriviNex.{8D59BDDB}");
            }
        }

        /// <summary>
        /// Perform a deep clone of the instance.
        /// </summary>
        /// <returns>
        /// A clone.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private SparkplugData<TValue> DeepClone()
        {
            // Overload resolution picks the typed copy constructor, which needs no type check.
            return new SparkplugData<TValue>(this);
        }

        /// <summary>
        /// Found by name through System.ComponentModel's Reset/ShouldSerialize pattern for
        /// TypedValue, so renaming it breaks that link even though nothing here calls it.
        /// </summary>
        [ThrowsNothing]
        private void ResetTypedValue()
        {
            this.TypedValue = default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeTypedValue()
        {
            // A value equal to default(TValue), such as 0 for int, is reported as not worth
            // serializing, the same as a null Value.
            return ! Equals(this.TypedValue, default(TValue));
        }
    }
}
