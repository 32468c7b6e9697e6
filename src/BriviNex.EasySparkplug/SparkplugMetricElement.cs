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

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Represents a pair consisting of Sparkplug metric data and a Sparkplug metadata.
    /// </summary>
    [Serializable]
    [DisplayName("Sparkplug Metric Element")]
    [ExceptionContractAnnotation(true)]
    public sealed class SparkplugMetricElement : Info
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricElement"/> class.
        /// </summary>
        [ThrowsNothing]
        public SparkplugMetricElement([NotNull] SparkplugMetricData metricData)
            : this(Always.PassThroughNonNull(metricData, nameof(metricData)), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricElement"/> class.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetricElement([NotNull] SparkplugMetricData metricData, [CanBeNull] SparkplugMetadata metadata)
        {
            // Metric data is required. Metadata may be null and stays null.
            Always.RequiresNotNull(metricData, nameof(metricData));

            // The metadata reference is stored as given, not copied.
            Metadata = metadata;
            _metricData = metricData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricElement"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="metricElement"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetricElement([NotNull] SparkplugMetricElement metricElement)
        {
            Always.RequiresNotNull(metricElement, nameof(metricElement));

            // The copy shares the source's metadata object, while its metric data is a fresh
            // instance made by the SparkplugMetricData copy constructor. Changing the copy's
            // metric data leaves the source unchanged.
            Metadata = metricElement.Metadata;
            _metricData = new SparkplugMetricData(metricElement.MetricData);
        }

        #endregion

        #region Construction from Serialized Data

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricElement"/> class.
        /// </summary>
        /// <param name="info">The data structure which holds the serialized object data.</param>
        /// <param name="context">The context for this deserialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private SparkplugMetricElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Metadata is optional and may come back null. MetricData must be present to keep its
            // property's non-null rule. Both keys must match those written in GetObjectData.
            Metadata = info.GetObject<SparkplugMetadata>(nameof(Metadata));
            _metricData = info.GetObjectNotNull<SparkplugMetricData>(nameof(MetricData));
        }

        #endregion

        #region Operator Overloading

        /// <summary>
        /// Determines whether the two specified objects are equal.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] SparkplugMetricElement left, [CanBeNull] SparkplugMetricElement right)
        {
            // The static object.Equals handles nulls on either side before the overridden Equals
            // runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two specified objects are unequal.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] SparkplugMetricElement left, [CanBeNull] SparkplugMetricElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Implicit Conversions

        /// <summary>
        /// Implicitly converts a <see cref="SparkplugMetricData"/> instance to an instance of this class.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        public static implicit operator SparkplugMetricElement([CanBeNull] SparkplugMetricData metricData)
        {
            return FromSparkplugMetricData(metricData);
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Converts <see cref="SparkplugMetricData"/> to <see cref="SparkplugMetricElement"/>.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        public static SparkplugMetricElement FromSparkplugMetricData([CanBeNull] SparkplugMetricData metricData)
        {
            // Null input gives null, so the implicit conversion never throws on a null source.
            return
                metricData is null ? null :
                new SparkplugMetricElement(metricData);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// The Sparkplug metadata of this element, if any.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The Sparkplug metadata of this element, if any.")]
        [DisplayName("Metadata")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public SparkplugMetadata Metadata { get; set; }

        /// <summary>
        /// The Sparkplug metric data of this element.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The property value is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [Description("The Sparkplug metric data of this element.")]
        [DisplayName("Metric Data")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public SparkplugMetricData MetricData
        {
            [ThrowsNothing]
            get => _metricData;
            [Throws(typeof(ArgumentNullException))]
            set => _metricData = Always.PassThroughNonNull(value, nameof(value));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object. The
        /// method performs a value comparison.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is an instance of the
        /// same type and represents the same value as the current object;
        /// otherwise, <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The class is sealed, so the type test is exact. A null obj fails it.
            return obj is SparkplugMetricElement other && Equals(other);
        }

        /// <summary>
        /// Returns a hash code for the current value. The method computes the hash code
        /// by combining hash codes for all values.
        /// </summary>
        /// <returns>A hash code for the current value.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Only metric data is hashed. Equals also requires equal metric data, so equal
            // elements hash alike even though metadata is left out.
            return _metricData.GetHashCode();
        }

        /// <summary>
        /// Converts the value to its string representation.
        /// </summary>
        /// <returns>A <c>String</c> value that represents this object.</returns>
        [ThrowsNothing]
        public override string ToString()
        {
            // Metadata does not appear in the text.
            return _metricData.ToString();
        }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Provides the object with data needed for serialization.
        /// </summary>
        /// <param name="info">The serialization information to be populated with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // Metadata may be null and is stored that way. The deserialization constructor reads
            // it back under the same key.
            info.AddValue(nameof(Metadata), Metadata);
            info.AddValue(nameof(MetricData), _metricData);
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private SparkplugMetricElement DeepClone()
        {
            // The copy is only partly deep: metric data is copied, while metadata is shared with
            // this element.
            return new SparkplugMetricElement(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="SparkplugMetricElement"/> is equal to the current
        /// object.
        /// </summary>
        [ThrowsNothing]
        private bool Equals([NotNull] SparkplugMetricElement other)
        {
            // The static object.Equals treats two null metadata as equal and a single null as
            // unequal.
            return
                _metricData.Equals(other._metricData) &&
                Equals(Metadata, other.Metadata);
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Defines object invariant using code contracts.
        ///
        /// Invariant method must be private, and must be decorated with
        /// <c>ObjectInvariantMethodAttribute</c> attribute.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Methods for Property Window

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        [ThrowsNothing]
        private void ResetMetricData()
        {
            // The property grid and designer serialization find Reset and ShouldSerialize methods
            // by name. These must keep the property name inside their own names.
            MetricData = new SparkplugMetricData();
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeMetricData()
        {
            // The != operator compares by value, so metric data equal to a freshly constructed one
            // counts as default and is not serialized.
            return MetricData != new SparkplugMetricData();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Set in every constructor and guarded by the setter. GetHashCode and ToString call it
        /// without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private SparkplugMetricData _metricData;

        #endregion

    }
}
