using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;
using System.ComponentModel;
using System.Runtime.Serialization;
#pragma warning disable CS0108, CS0114

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Defines arguments of a Sparkplug publication operation.
    /// </summary>
    [Serializable]
    [DisplayName("Sparkplug Publication Arguments")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugPublicationArguments : SparkplugArguments
    {
        /// <summary>
        /// Specifies the default value of the <see cref="ComponentType"/> property.
        /// </summary>
        public const SparkplugComponentTypes DefaultComponentType = SparkplugComponentTypes.EdgeNode;

        /// <summary>
        /// Specifies the default value of the <see cref="MetricIdentificationMode"/> property.
        /// </summary>
        public const SparkplugMetricIdentificationMode DefaultMetricIdentificationMode =
            SparkplugMetricIdentificationMode.Alias;

        /// <summary>
        /// Specifies the default value of the <see cref="PublishLastDataOnly"/> property.
        /// </summary>
        public const bool DefaultPublishLastDataOnly = false;

        /// <summary>
        /// The initializer runs before any constructor body. The parameterless constructor
        /// therefore yields EdgeNode, and every other constructor overwrites it.
        /// </summary>
        private SparkplugComponentTypes m_componentType = DefaultComponentType;

        /// <summary>
        /// Construction from nothing.
        /// </summary>
        [ThrowsNothing]
        public SparkplugPublicationArguments()
        {
        }

        /// <summary>
        /// Construction from a component type and component identifiers.
        /// </summary>
        /// <param name="componentType"></param>
        /// <param name="hostDescriptor"></param>
        /// <param name="groupId"></param>
        /// <param name="edgeNodeId"></param>
        /// <param name="deviceId"></param>
        /// <param name="metricName"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPublicationArguments(SparkplugComponentTypes componentType,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull][ValueDomain(typeof(SparkplugGroupIdValueDomain))] string groupId,
            [NotNull][ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))] string edgeNodeId,
            [NotNull][ValueDomain(typeof(SparkplugDeviceIdValueDomain))] string deviceId,
            [NotNull][ValueDomain(typeof(SparkplugMetricNameValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)), Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)), Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
            // Assigned after the base constructor has stored the identifiers, going through the
            // property setter like every other write to this value.
            this.ComponentType = componentType;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="arguments"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPublicationArguments([NotNull] SparkplugPublicationArguments arguments)
            : base((SparkplugArguments)Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // The base part is copied through the SparkplugArguments cast, and these three lines
            // copy what this class adds. A property added here must also be copied here, or the
            // copy and Clone fall back to its default.
            this.ComponentType = arguments.ComponentType;
            this.MetricIdentificationMode = arguments.MetricIdentificationMode;
            this.PublishLastDataOnly = arguments.PublishLastDataOnly;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugPublicationArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys must match the names written in GetObjectData. The two enum values are read
            // back as objects.
            this.ComponentType = info.GetObject<SparkplugComponentTypes>(nameof(this.ComponentType));
            this.MetricIdentificationMode = info.GetObject<SparkplugMetricIdentificationMode>(nameof(this.MetricIdentificationMode));
            // GetBoolean throws SerializationException when the key is absent.
            this.PublishLastDataOnly = info.GetBoolean(nameof(this.PublishLastDataOnly));
        }

        /// <summary>
        /// The type of the Sparkplug component type (edge node or device) for the publication.
        /// </summary>
        [DefaultValue(DefaultComponentType)]
        [Description("The type of the Sparkplug component type (edge node or device) for the publication.")]
        [DisplayName("Component Type")]
        [PropertyBehavior(true)]
        public SparkplugComponentTypes ComponentType
        {
            [ThrowsNothing]
            get { return m_componentType; }

            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                m_componentType = value;
            }
        }

        /// <summary>
        /// Determines how the metrics will be identified in the payload (the use of metric names and aliases).
        /// </summary>
        [DefaultValue(DefaultMetricIdentificationMode)]
        [Description("Determines how the metrics will be identified in the payload (the use of metric names and aliases).")]
        [DisplayName("Metric Identification Mode")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public SparkplugMetricIdentificationMode MetricIdentificationMode { get; set; } = DefaultMetricIdentificationMode;

        /// <summary>
        /// Determines whether only the last data known (for each metric) will be published.
        /// </summary>
        [DefaultValue(DefaultPublishLastDataOnly)]
        [Description("Determines whether only the last data known (for each metric) will be published.")]
        [DisplayName("Publish Last Data Only")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool PublishLastDataOnly { get; set; } = DefaultPublishLastDataOnly;

        #region Equality comparison

        /// <summary>
        /// Equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] SparkplugPublicationArguments left,
            [CanBeNull] SparkplugPublicationArguments right)
        {
            // The static object.Equals handles null on either side and otherwise calls the virtual
            // Equals(object), so neither operator throws on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] SparkplugPublicationArguments left,
            [CanBeNull] SparkplugPublicationArguments right)
        {
            // Kept as the exact negation of the == operator.
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified instance is equal to this instance; otherwise, <c>false</c>.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null never equals an instance, and this check keeps null away from the protected
            // overload.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires an exact runtime type match. A base SparkplugArguments, or a derived
            // instance, is never equal even with matching values. This keeps equality symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // The type check above ensures this cast succeeds.
            return Equals((SparkplugPublicationArguments) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures such as a hash table.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // None of ComponentType, MetricIdentificationMode or PublishLastDataOnly enters the
            // hash. Instances differing only in them share a hash code but still compare unequal.
            return base.GetHashCode();
        }

        #endregion

        #region ICloneable methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns></returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // The copy goes through the copy constructor, so it holds exactly what that
            // constructor copies.
            return this.DeepClone();
        }

        #endregion

        #region ISerializable methods

        /// <summary>
        /// Fills in the serialization container with this object's data.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base values are written before the three values this class adds.
            base.GetObjectData(info, context);

            // nameof(ComponentType) and nameof(this.ComponentType) both yield "ComponentType", so
            // these keys match the ones read by the deserialization constructor.
            info.AddValue(nameof(ComponentType), this.ComponentType);
            info.AddValue(nameof(MetricIdentificationMode), this.MetricIdentificationMode);
            info.AddValue(nameof(this.PublishLastDataOnly), this.PublishLastDataOnly);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="other"></param>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] SparkplugPublicationArguments other)
        {
            // Equals(object) calls this only after its null and type checks. A direct call with
            // null throws ArgumentNullException.
            Always.RequiresNotNull(other, nameof(other));

            // Base values are compared first, and the three properties are checked only when they
            // match.
            return base.Equals(other)
                && this.ComponentType == other.ComponentType
                && this.MetricIdentificationMode == other.MetricIdentificationMode
                && this.PublishLastDataOnly == other.PublishLastDataOnly;
        }

        [NotNull]
        [ThrowsNothing]
        private SparkplugPublicationArguments DeepClone()
        {
            // Calls the copy constructor, so the clone's runtime type is
            // SparkplugPublicationArguments.
            return new SparkplugPublicationArguments(this);
        }
    }
}
