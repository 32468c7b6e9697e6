using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Arguments for an operation subscribing to Sparkplug metric updates.
    /// </summary>
    [Serializable]
    [DisplayName("Sparkplug Subscription Arguments")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugSubscriptionArguments : SparkplugArguments
    {
        /// <summary>
        /// Default value for the <see cref="AllowUnknownMetrics"/> property.
        /// </summary>
        public const bool DefaultAllowUnknownMetrics = true;

        /// <summary>
        /// The initial value, DefaultComponentTypes and the DefaultValue attribute on
        /// ComponentTypes all state Any, and each has to be changed together with the others.
        /// </summary>
        private SparkplugComponentTypes componentTypes = SparkplugComponentTypes.Any;

        /// <summary>
        /// Default value for the <see cref="ComponentTypes"/> property.
        /// </summary>
        public const SparkplugComponentTypes DefaultComponentTypes = SparkplugComponentTypes.Any;

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public SparkplugSubscriptionArguments()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="deviceDescriptor"><see cref="SparkplugDeviceDescriptor"/>.</param>
        /// <param name="metricName">Metric name; may contain special characters.</param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSubscriptionArguments(
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
            [NotNull][ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))]
            string metricName)
            : this(
                SparkplugComponentTypes.Device,
                SparkplugHostDescriptor.Null,
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).GroupId,
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).EdgeNodeId,
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).DeviceId,
                Always.PassThroughNonNull(metricName, nameof(metricName))
            )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="edgeNodeDescriptor"><see cref="SparkplugEdgeNodeDescriptor"/>.</param>
        /// <param name="metricName">Metric name; may contain special characters.</param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSubscriptionArguments(
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
            [NotNull][ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))]
            string metricName)
            : this(
                SparkplugComponentTypes.EdgeNode,
                SparkplugHostDescriptor.Null,
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).GroupId,
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).EdgeNodeId,
                string.Empty, // Always edge node
                Always.PassThroughNonNull(metricName, nameof(metricName))
            )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostDescriptor"><see cref="SparkplugHostDescriptor"/>.</param>
        /// <param name="deviceDescriptor"><see cref="SparkplugDeviceDescriptor"/>.</param>
        /// <param name="metricName">Metric name; may contain special characters.</param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSubscriptionArguments(
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
            [NotNull][ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))]
            string metricName)
            : this(
                SparkplugComponentTypes.Device,
                Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).GroupId,
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).EdgeNodeId,
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).DeviceId,
                Always.PassThroughNonNull(metricName, nameof(metricName))
            )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostDescriptor"><see cref="SparkplugHostDescriptor"/>.</param>
        /// <param name="edgeNodeDescriptor"><see cref="SparkplugEdgeNodeDescriptor"/>.</param>
        /// <param name="metricName">Metric name; may contain special characters.</param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSubscriptionArguments(
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
            [NotNull][ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))]
            string metricName)
            : this(
                SparkplugComponentTypes.EdgeNode,
                Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).GroupId,
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).EdgeNodeId,
                string.Empty, // Always edge node
                Always.PassThroughNonNull(metricName, nameof(metricName))
            )
        {
        }

        /// <summary>
        /// Constructor that creates a deep copy of the original object.
        /// </summary>
        /// <param name="arguments">Original object to be copied.</param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSubscriptionArguments([NotNull] SparkplugSubscriptionArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // The base copy constructor takes over the descriptors and metric name, so only the
            // two properties declared here are copied.
            this.AllowUnknownMetrics = arguments.AllowUnknownMetrics;
            this.ComponentTypes = arguments.ComponentTypes;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="componentTypes">"Component types".</param>
        /// <param name="hostDescriptor"><see cref="SparkplugHostDescriptor"/>.</param>
        /// <param name="groupId">Sparkplug group ID.</param>
        /// <param name="edgeNodeId">Sparkplug edge node ID; empty for devices.</param>
        /// <param name="deviceId">Sparkplug device ID; empty for edge nodes.</param>
        /// <param name="metricName">Metric name; may contain special characters.</param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugSubscriptionArguments(
            SparkplugComponentTypes componentTypes,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull][ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
            string groupId,
            [NotNull][ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))]
            string edgeNodeId,
            [NotNull][ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))]
            string deviceId,
            [NotNull][ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))]
            string metricName
            )
            : base(
                Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                Always.PassThroughNonNull(metricName, nameof(metricName))
            )
        {
            // AllowUnknownMetrics is not a parameter, so it keeps its initializer value of true.
            this.ComponentTypes = componentTypes;
        }

        /// <summary>
        /// Deserialization constructor, used by the formatter to rebuild an instance from the
        /// entries written in GetObjectData.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys must stay identical to those written in GetObjectData. Because they are
            // property names, renaming either property breaks reading data serialized earlier.
            this.AllowUnknownMetrics = info.GetBoolean(nameof(this.AllowUnknownMetrics));
            this.ComponentTypes = info.GetObject<SparkplugComponentTypes>(nameof(this.ComponentTypes));
        }

        /// <summary>
        /// Operator ==.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==(
            [CanBeNull] SparkplugSubscriptionArguments left,
            [CanBeNull] SparkplugSubscriptionArguments right)
        {
            // The static object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=(
            [CanBeNull] SparkplugSubscriptionArguments left,
            [CanBeNull] SparkplugSubscriptionArguments right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the subscription allows unknown metrics (i.e. metrics without a Birth).
        /// </summary>
        [Description("Determines whether the subscription allows unknown metrics (i.e. metrics without a Birth).")]
        [DisplayName("Allow Unknown Metrics")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool AllowUnknownMetrics { get; set; } = true;

        /// <summary>
        /// The Sparkplug component types that this subscription is interested in (edge node, device, or both).
        /// </summary>
        [Description("The Sparkplug component types that this subscription is interested in (edge node, device, or both).")]
        [DisplayName("Component Types")]
        [DefaultValue(SparkplugComponentTypes.Any)]
        [PropertyBehavior(true)]
        public SparkplugComponentTypes ComponentTypes
        {
            [ThrowsNothing] get => this.componentTypes;
            [Throws(typeof(InvalidEnumArgumentException))] set => this.componentTypes = value;
        }

        /// <summary>
        /// Returns whether this object is equal to another object of the same type, using deep comparison.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring the exact runtime type keeps equality symmetric, so a derived instance
            // never equals a base instance with the same values.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((SparkplugSubscriptionArguments)obj);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The hash comes from the base alone. That is consistent with Equals because equal
            // objects are also equal in their base part. Subscriptions differing only in
            // AllowUnknownMetrics or ComponentTypes share a hash code.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the copy shares no mutable state
            // introduced by this class.
            return this.DeepClone();
        }

        /// <summary>
        /// Implements the <see cref="ISerializable.GetObjectData"/> member of the <see cref="ISerializable"/> interface.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference.</exception>
        /// <exception cref="SerializationException">There was an error during serialization.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base writes its own entries first. This class then adds only its two properties,
            // under keys that must not collide with the base's keys.
            base.GetObjectData(info, context);
            info.AddValue(nameof(this.AllowUnknownMetrics), this.AllowUnknownMetrics);
            info.AddValue(nameof(this.ComponentTypes), this.ComponentTypes);
        }

        /// <summary>
        /// Returns whether this object is equal to another object of the same type, using deep comparison.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] SparkplugSubscriptionArguments other)
        {
            // Equals(object) never passes null here, so the null check only guards direct calls
            // from derived classes.
            Always.RequiresNotNull(other, nameof(other));
            return
                base.Equals(other) &&
                this.AllowUnknownMetrics == other.AllowUnknownMetrics &&
                this.ComponentTypes == other.ComponentTypes;
        }

        /// <summary>
        /// Returns whether an update from the given component falls under this subscription's
        /// component types and group, edge node and device IDs or filters.
        /// </summary>
        [ThrowsNothing]
        internal bool Match(SparkplugComponentTypes componentType, [NotNull] string groupId,
            [NotNull] string edgeNodeId, [NotNull] string deviceId)
        {
            // The flag test rejects any component type this subscription does not include, so a
            // subscription with no flags set matches nothing. A caller is expected to pass exactly
            // one of EdgeNode or Device; any other value gets to the switch below and returns
            // false.
            if ((componentType & this.ComponentTypes) == 0)
                return false;

            switch (componentType)
            {
                case SparkplugComponentTypes.EdgeNode:
                    // For an edge node only the group and edge node IDs are compared, and the
                    // deviceId argument is ignored.
                    return this.EdgeNodeDescriptor.Match(groupId, edgeNodeId);
                case SparkplugComponentTypes.Device:
                    return this.DeviceDescriptor.Match(groupId, edgeNodeId, deviceId);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns whether a metric update falls under this subscription: the component must match
        /// and the metric name must satisfy MetricName as a topic filter.
        /// </summary>
        [ThrowsNothing]
        internal bool Match(SparkplugComponentTypes componentType, [NotNull] string groupId, [NotNull] string edgeNodeId,
            [NotNull] string deviceId, [NotNull] string metricName)
        {
            // The component and descriptor check runs first, so the metric filter is only
            // evaluated for a component this subscription covers.
            if (!this.Match(componentType, groupId, edgeNodeId, deviceId))
                return false;
            // The argument order matters: the incoming metric name is tested as a topic against
            // this subscription's MetricName as the filter. That way wildcards in the stored name
            // match concrete incoming names, and wildcards in the incoming name match nothing
            // special.
            return MqttUtilities.MatchTopicFilter(metricName, this.MetricName);
        }

        /// <summary>
        /// Builds a new instance from this one through the copy constructor.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private SparkplugSubscriptionArguments DeepClone()
        {
            return new SparkplugSubscriptionArguments(this);
        }
    }
}
