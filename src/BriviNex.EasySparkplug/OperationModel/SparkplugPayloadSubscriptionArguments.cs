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
    /// Defines arguments of the Payload subscription operation of an Sparkplug Host Service.
    /// </summary>
    /// <remarks>
    /// The user of the class is not required to specify all the arguments; defaults will be used for those
    /// arguments that were not specified.
    /// </remarks>
    [Serializable]
    [DisplayName("Sparkplug Payload Subscription Arguments")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugPayloadSubscriptionArguments : SparkplugSubscriptionArguments
    {
        /// <summary>
        /// Specifies the default value of the <see cref="DeliverCompleteDataSet"/> property.
        /// </summary>
        public const bool DefaultDeliverCompleteDataSet = true;

        /// <summary>
        /// Construction from nothing.
        /// </summary>
        [ThrowsNothing]
        public SparkplugPayloadSubscriptionArguments()
        {
        }

        /// <summary>
        /// Construction from component types and component identifiers.
        /// </summary>
        /// <param name="componentTypes"></param>
        /// <param name="hostDescriptor"></param>
        /// <param name="groupId"></param>
        /// <param name="edgeNodeId"></param>
        /// <param name="deviceId"></param>
        /// <param name="metricName"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayloadSubscriptionArguments(
            SparkplugComponentTypes componentTypes,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull][ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull][ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull][ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
            [NotNull][ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(componentTypes, Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)), Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)), Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
        }

        /// <summary>
        /// Construction from a device descriptor.
        /// </summary>
        /// <param name="deviceDescriptor"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayloadSubscriptionArguments([NotNull] SparkplugDeviceDescriptor deviceDescriptor)
            : base(Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)), "#")
        {
        }

        /// <summary>
        /// Construction from an edge node descriptor.
        /// </summary>
        /// <param name="edgeNodeDescriptor"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayloadSubscriptionArguments([NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
            : base(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)), "#")
        {
        }

        /// <summary>
        /// Construction from a host descriptor and device descriptor.
        /// </summary>
        /// <param name="hostDescriptor"></param>
        /// <param name="deviceDescriptor"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayloadSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)), "#")
        {
        }

        /// <summary>
        /// Construction from a host descriptor and edge node descriptor.
        /// </summary>
        /// <param name="hostDescriptor"></param>
        /// <param name="edgeNodeDescriptor"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayloadSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)), "#")
        {
        }

        /// <summary>
        /// Construction from a <see cref="SparkplugSubscriptionArguments"/>.
        /// </summary>
        /// <param name="arguments"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayloadSubscriptionArguments([NotNull] SparkplugSubscriptionArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="arguments"></param>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayloadSubscriptionArguments([NotNull] SparkplugPayloadSubscriptionArguments arguments)
            : base((SparkplugSubscriptionArguments)Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // The base constructor copies only the shared subscription values. Without this line
            // the copy would fall back to the default of true, which is also what the overload
            // taking a plain SparkplugSubscriptionArguments leaves in place.
            this.DeliverCompleteDataSet = arguments.DeliverCompleteDataSet;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugPayloadSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key is the property name and must match the one written in GetObjectData.
            // Renaming the property changes the key, and GetBoolean then throws
            // SerializationException for data written under the old name.
            this.DeliverCompleteDataSet = info.GetBoolean(nameof(this.DeliverCompleteDataSet));
        }

        /// <summary>
        /// Determines whether the subscription will always deliver the complete dataset in the payload.
        /// </summary>
        [DefaultValue(DefaultDeliverCompleteDataSet)]
        [Description("Determines whether the subscription will always deliver the complete dataset in the payload.")]
        [DisplayName("Deliver Complete Dataset")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool DeliverCompleteDataSet { get; set; } = DefaultDeliverCompleteDataSet;

        #region Equality comparison

        /// <summary>
        /// Equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] SparkplugPayloadSubscriptionArguments left,
            [CanBeNull] SparkplugPayloadSubscriptionArguments right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals(object) below, so neither operator
            // throws on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] SparkplugPayloadSubscriptionArguments left,
            [CanBeNull] SparkplugPayloadSubscriptionArguments right)
        {
            // Kept as the exact negation of the == operator so the two can never disagree.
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
            // Null never equals an instance. This check also keeps null away from the protected
            // overload, which requires a non-null argument.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type. A plain SparkplugSubscriptionArguments, or a
            // derived instance, is never equal even when all values match. This keeps a.Equals(b)
            // and b.Equals(a) in agreement.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // The type check above ensures this cast succeeds.
            return Equals((SparkplugPayloadSubscriptionArguments) obj);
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
            // DeliverCompleteDataSet is left out of the hash. Two instances that differ only in it
            // share a hash code but still compare unequal, which hashed collections allow.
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
            // The clone is built by the copy constructor, so any property added to this class must
            // be copied there to appear in clones.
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

            // Base values are written first, then the key that the deserialization constructor
            // reads back.
            base.GetObjectData(info, context);
            info.AddValue(nameof(this.DeliverCompleteDataSet), this.DeliverCompleteDataSet);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="other"></param>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] SparkplugPayloadSubscriptionArguments other)
        {
            // Equals(object) calls this only after its null and type checks. A direct call from a
            // derived class with null throws ArgumentNullException.
            Always.RequiresNotNull(other, nameof(other));

            // Base values are compared first, and the flag is checked only when they match.
            return base.Equals(other) && this.DeliverCompleteDataSet == other.DeliverCompleteDataSet;
        }

        [NotNull]
        [ThrowsNothing]
        private SparkplugPayloadSubscriptionArguments DeepClone()
        {
            // Overload resolution picks the copy constructor taking this exact type rather than
            // the one taking SparkplugSubscriptionArguments, so DeliverCompleteDataSet survives in
            // the clone.
            return new SparkplugPayloadSubscriptionArguments(this);
        }
    }
}
