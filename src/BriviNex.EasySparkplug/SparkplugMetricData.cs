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
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Contains data associated with a Sparkplug metric.
    /// </summary>
    [Serializable]
    [DisplayName("Sparkplug Metric Data")]
    [Description("Contains data associated with a Sparkplug metric.")]
    [ExceptionContractAnnotation(true)]
    public sealed class SparkplugMetricData : SparkplugData
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [ThrowsNothing]
        public SparkplugMetricData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [ThrowsNothing]
        public SparkplugMetricData([CanBeNull] object value)
            : this(value, DateTime.MinValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        public SparkplugMetricData([CanBeNull] object value, DateTime timestamp)
            : this(value, timestamp, SparkplugDataType.Unknown)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        public SparkplugMetricData([CanBeNull] object value, DateTime timestamp, bool isTransient)
            : this(value, timestamp, isTransient, SparkplugDataType.Unknown)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [ThrowsNothing]
        public SparkplugMetricData([CanBeNull] object value, DateTime timestamp, bool isTransient, SparkplugDataType dataType)
            : this(value, timestamp, isTransient, dataType, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public SparkplugMetricData([CanBeNull] object value, DateTime timestamp, SparkplugDataType dataType)
            : this(value, timestamp, false, dataType, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public SparkplugMetricData([CanBeNull] object value, DateTime timestamp, bool isTransient, SparkplugDataType dataType,
            bool isHistorical)
            : base(value, timestamp, isTransient)
        {
            // The template definition name is not a parameter here and stays at its initial empty
            // string.
            DataType = dataType;
            IsHistorical = isHistorical;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [Throws(typeof(InvalidEnumArgumentException))]
        public SparkplugMetricData([CanBeNull] object value, SparkplugDataType dataType)
            : this(value, DateTime.MinValue, dataType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public SparkplugMetricData([NotNull] SparkplugData data, SparkplugDataType dataType, bool isHistorical)
            : base(Always.PassThroughNonNull(data, nameof(data)))
        {
            // This path takes its base state from any SparkplugData. The template definition name
            // is not carried over and stays empty.
            DataType = dataType;
            IsHistorical = isHistorical;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData"/> class.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetricData([NotNull] SparkplugMetricData metricData)
            : base(Always.PassThroughNonNull(metricData, nameof(metricData)))
        {
            // All three fields declared in this class are copied, so the copy matches its source
            // on DataType, IsHistorical and the template definition name.
            DataType = metricData.DataType;
            IsHistorical = metricData.IsHistorical;
            TemplateDefinitionName = metricData.TemplateDefinitionName;
        }

        #endregion

        #region Construction from Serialized Data

        /// <summary>
        /// Initializes a new instance of the <see cref="SparkplugMetricData" /> class.
        /// </summary>
        /// <param name="info">The data structure which holds the serialized object data.</param>
        /// <param name="context">The context for this deserialization.</param>
        [Throws(typeof(SerializationException))]
        [Throws(typeof(ArgumentNullException))]
        private SparkplugMetricData([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Key names come from nameof. Renaming DataType, IsHistorical or
            // TemplateDefinitionName changes the stored key, and data written under the old name
            // no longer reads. The keys must match those written in GetObjectData.
            DataType = info.GetObject<SparkplugDataType>(nameof(DataType));
            IsHistorical = info.GetBoolean(nameof(IsHistorical));
            // Assigned to the field directly, bypassing the null-rejecting setter, so the non-null
            // rule for the name rests on the value read here.
            _templateDefinitionName = info.GetStringNotNull(nameof(TemplateDefinitionName));
        }

        #endregion

        #region Operator Overloading

        /// <summary>
        /// Determines whether the two specified objects are equal.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] SparkplugMetricData left, [CanBeNull] SparkplugMetricData right)
        {
            // The static object.Equals handles null. Two nulls are equal, a single null is
            // unequal, and otherwise the overridden Equals decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the two specified objects are unequal.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] SparkplugMetricData left, [CanBeNull] SparkplugMetricData right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Converts transient and historical flags to a string, for compact display purposes.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        private static string FlagsToString(bool isTransient, bool isHistorical)
        {
            // One character per flag, transient first. Transient only gives "t-", historical only
            // gives "-h", both give "th", and neither gives "--", which matches the DefaultValue
            // on FlagsString.
            return String.Format("{0}{1}", (isTransient ? 't' : '-'), (isHistorical ? 'h' : '-'));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Specifies the Sparkplug data type of the metric value.
        /// </summary>
        /// <exception cref="InvalidEnumArgumentException">
        /// The property value is not one of the <see cref="SparkplugDataType" /> enumeration values.
        /// </exception>
        [DefaultValue(SparkplugDataType.Unknown)]
        [Description("Specifies the Sparkplug data type of the metric value.")]
        [DisplayName("Data Type")]
        [Display(AutoGenerateField = true, Order = 5, ShortName = "Data\nType")]
        [PropertyBehavior(true)]
        public SparkplugDataType DataType
        {
            [ThrowsNothing]
            get => _dataType;
            [Throws(typeof(InvalidEnumArgumentException))]
            set => _dataType = value;
        }

        /// <summary>
        /// Gets a string representation of the transient and historical flags for this metric data.
        /// </summary>
        /// <value>A string representation of the transient and historical flags.</value>
        [DefaultValue("--")]
        [Description("Gets a string representation of the transient and historical flags for this metric data.")]
        [DisplayName("Flags String")]
        [Display(AutoGenerateField = true, Order = 8, ShortName = "Flags\nString")]
        [ColumnDisplay(Categorized = true)]
        [NotNull]
        [ThrowsNothing]
        public string FlagsString => FlagsToString(IsTransient, IsHistorical);

        /// <summary>
        /// Determines whether this metric represents a historical value.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether this metric represents a historical value.")]
        [DisplayName("Is Historical")]
        [Display(AutoGenerateField = false, Order = 6, ShortName = "Is\nHistorical")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool IsHistorical { get; set; }

        /// <summary>
        /// A Boolean flag which denotes whether this data should be considered transient.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(false)]
        [Description("A Boolean flag which denotes whether this data should be considered transient.")]
        [DisplayName("Is Transient")]
        [Display(AutoGenerateField = false, Order = 6, ShortName = "Is\nTransient")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public new bool IsTransient { get => base.IsTransient; set => base.IsTransient = value; }

        /// <summary>
        /// Name of the template definition that this metric data is associated with, if applicable.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// The <c>value</c> specified is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [DefaultValue("")]
        [Description("Name of the template definition that this metric data is associated with, if applicable.")]
        [DisplayName("Template Definition Name")]
        [ColumnDisplay(RefinementRank = 2)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string TemplateDefinitionName
        {
            [ThrowsNothing]
            get => _templateDefinitionName;
            // Null is rejected here. A metric with no template uses the empty string instead.
            [Throws(typeof(ArgumentNullException))]
            set => _templateDefinitionName = Always.PassThroughNonNull(value, nameof(value));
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
            // The class is sealed, so this type test is an exact type match. It is also false for
            // a null obj.
            if (obj is SparkplugMetricData other)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Returns a hash code for the current value. The method computes the hash code
        /// by combining hash codes for all values.
        /// </summary>
        /// <returns>A hash code for the current value.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // Overflow from the multiplications is allowed to wrap. IsHistorical is left out
                // of the hash, but Equals compares every field that is hashed, so equal objects
                // still hash alike.
                var hashCode = base.GetHashCode();
                // The field starts as an empty string and its setter rejects null, so this call
                // does not meet a null reference.
                hashCode = (hashCode * 397) ^ _templateDefinitionName.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) DataType;
                return hashCode;
            }
        }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Copies through the copy constructor, which carries over DataType, IsHistorical and
            // the template definition name.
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

            // AddValue throws on a duplicate name, so the keys added below must differ from any
            // the base writes.
            base.GetObjectData(info, context);

            // These three keys are read back by the private deserialization constructor, and both
            // sides must use the same names.
            info.AddValue(nameof(DataType), DataType);
            info.AddValue(nameof(IsHistorical), IsHistorical);
            info.AddValue(nameof(TemplateDefinitionName), TemplateDefinitionName);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private SparkplugMetricData DeepClone()
        {
            return new SparkplugMetricData(this);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Determines whether the specified <see cref="SparkplugMetricData"/> is equal to the current
        /// object.
        /// </summary>
        [ThrowsNothing]
        private bool Equals([NotNull] SparkplugMetricData other)
        {
            // The base comparison runs first. The template names are compared with string ==,
            // which is ordinal and case-sensitive.
            return
                base.Equals(other) &&
                (_templateDefinitionName == other._templateDefinitionName) &&
                (DataType == other.DataType) &&
                (IsHistorical == other.IsHistorical);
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

        #region Private Fields

        private SparkplugDataType _dataType;
        /// <summary>
        /// Starts as an empty string so that constructors which never set the name still keep it
        /// non-null. GetHashCode and the NotNull annotation on the property rely on this.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _templateDefinitionName = String.Empty;

        #endregion

    }
}
