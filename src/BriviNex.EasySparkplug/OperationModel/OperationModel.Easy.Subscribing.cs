using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.ValueDomains;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasySparkplug.OperationModel
{
	#region Partial Class EasySparkplugMetricSubscriptionArguments

    /// <summary>
    /// Represents a set of arguments for the EasySparkplugClient.SubscribeToMetricChanges method.
    /// </summary>
    [Serializable]
    [DisplayName("Easy Sparkplug Metric Subscription Arguments")]
    [ExceptionContractAnnotation(true)]
    public class EasySparkplugMetricSubscriptionArguments : SparkplugMetricSubscriptionArguments
    {
        // === Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        [ThrowsNothing]
        public EasySparkplugMetricSubscriptionArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="componentTypes">Specifies set of Sparkplug component types.</param>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="groupId">Sparkplug group identification.</param>
        /// <param name="edgeNodeId">Sparkplug edge node identification.</param>
        /// <param name="deviceId">Sparkplug device identification.</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">groupId</exception>
        /// <exception cref="ArgumentNullException">edgeNodeId</exception>
        /// <exception cref="ArgumentNullException">deviceId</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments(SparkplugComponentTypes componentTypes,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull] [ValueDomain(typeof (SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull] [ValueDomain(typeof (SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName,
            [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
            : base(componentTypes, Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
            // A null callback is accepted and stored as given. The null checks in the base
            // initializer run before this line, so on failure no instance is produced.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="deviceDescriptor">The Sparkplug device descriptor (identifies the Sparkplug device).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([CanBeNull] EasySparkplugMetricNotificationEventHandler callback,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
            // The callback may be null and is stored as given. The descriptor and metric name are
            // checked before this line runs.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="edgeNodeDescriptor">The Sparkplug edge node descriptor (identifies the edge node).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([CanBeNull] EasySparkplugMetricNotificationEventHandler callback,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
            // The callback may be null and is stored as given. The descriptor and metric name are
            // checked before this line runs.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="deviceDescriptor">The Sparkplug device descriptor (identifies the Sparkplug device).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([CanBeNull] EasySparkplugMetricNotificationEventHandler callback,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
            // The callback may be null. All three required arguments have already been checked by
            // the base initializer.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="edgeNodeDescriptor">The Sparkplug edge node descriptor (identifies the edge node).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([CanBeNull] EasySparkplugMetricNotificationEventHandler callback,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
            // The callback may be null. All three required arguments have already been checked by
            // the base initializer.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="metricSubscriptionArguments">Arguments for the subscription for metric value changes.</param>
        /// <exception cref="ArgumentNullException">metricSubscriptionArguments</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([CanBeNull] EasySparkplugMetricNotificationEventHandler callback,
            [NotNull] SparkplugMetricSubscriptionArguments metricSubscriptionArguments)
            : base(Always.PassThroughNonNull(metricSubscriptionArguments, nameof(metricSubscriptionArguments)))
        {
            // Only the base values of metricSubscriptionArguments are copied. If an
            // EasySparkplugMetricSubscriptionArguments is passed here, its own Callback is ignored
            // and the callback parameter is used instead.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="arguments">Arguments to initialize with.</param>
        /// <exception cref="ArgumentNullException">arguments</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([NotNull] EasySparkplugMetricSubscriptionArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // The base initializer has already rejected a null arguments with
            // ArgumentNullException, so this dereference is reached only with a non-null source.
            // The delegate reference is shared, not duplicated, which keeps the copy equal to its
            // source under Equals.
            Callback = arguments.Callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments"/> class with device descriptor and metric name provided.
        /// </summary>
        /// <param name="deviceDescriptor">The Sparkplug device descriptor (identifies the Sparkplug device).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([NotNull] SparkplugDeviceDescriptor deviceDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments"/> class with edge node descriptor and metric name provided.
        /// </summary>
        /// <param name="edgeNodeDescriptor">The Sparkplug edge node descriptor (identifies the edge node).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments"/> class with host descriptor, device descriptor and metric name provided.
        /// </summary>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="deviceDescriptor">The Sparkplug device descriptor (identifies the Sparkplug device).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments"/> class with host descriptor, edge node descriptor and metric name provided.
        /// </summary>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="edgeNodeDescriptor">The Sparkplug edge node descriptor (identifies the edge node).</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments"/> class, with data loaded from a <see cref="SerializationInfo"/> object. This function supports the .NET Framework infrastructure and is not intended to be used directly from your code.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to load data from.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that specifies the serialized stream.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasySparkplugMetricSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // This reads the entry written by GetObjectData under the same key. Renaming the
            // Callback property changes nameof(Callback), and data already serialized under the
            // old name would then no longer be found. The base constructor has already restored
            // the inherited values by the time this line runs.
            Callback = info.GetObject<EasySparkplugMetricNotificationEventHandler>(nameof(Callback));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugMetricSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="componentTypes">Specifies set of Sparkplug component types.</param>
        /// <param name="systemDescriptor">Sparkplug system descriptor.</param>
        /// <param name="groupId">Sparkplug group identification.</param>
        /// <param name="edgeNodeId">Sparkplug edge node identification.</param>
        /// <param name="deviceId">Sparkplug device identification.</param>
        [ThrowsNothing]
        internal EasySparkplugMetricSubscriptionArguments(SparkplugComponentTypes componentTypes,
            [NotNull] SparkplugSystemDescriptor systemDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull] [ValueDomain(typeof (SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull] [ValueDomain(typeof (SparkplugDeviceIdOrFilterValueDomain))] string deviceId)
            : this(componentTypes,
                new SparkplugHostDescriptor(Check.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)), ""),
                Check.PassThroughNonNull(groupId, nameof(groupId)),
                Check.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Check.PassThroughNonNull(deviceId, nameof(deviceId)),
                "#",
                null
            )
        {
        }

        /// <summary>
        /// Determines whether the specified parameters are equal.
        /// </summary>
        /// <param name="left">Left parameter.</param>
        /// <param name="right">Right parameter.</param>
        /// <returns>True if instances are equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasySparkplugMetricSubscriptionArguments left, [CanBeNull] EasySparkplugMetricSubscriptionArguments right)
        {
            // Inside this class, Equals(left, right) resolves to the static object.Equals(object,
            // object), not to this operator, so it does not recurse. Two nulls give true and one
            // null gives false; otherwise the virtual Equals(object) decides. Writing left ==
            // right here would call this operator again without end.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified parameters are not equal.
        /// </summary>
        /// <param name="left">Left parameter.</param>
        /// <param name="right">Right parameter.</param>
        /// <returns>True if instances are not equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasySparkplugMetricSubscriptionArguments left, [CanBeNull] EasySparkplugMetricSubscriptionArguments right)
        {
            // This is the exact negation of the static call used by operator ==, so the two
            // operators can never disagree. It must not be written as left != right, which would
            // recurse.
            return !Equals(left, right);
        }

        /// <summary>
        /// A callback method to be invoked for each event notification.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A callback method to be invoked for each event notification.")]
        [DisplayName("Callback")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public EasySparkplugMetricNotificationEventHandler Callback { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null is never equal. This check also has to come before the GetType call below,
            // which would fail on null.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            // An identical reference is equal without comparing any values.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The types must match exactly, so an instance of a subclass never equals an instance
            // of this class, even when all shared values match. This keeps a.Equals(b) and
            // b.Equals(a) in agreement.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The cast cannot fail after the exact type check, and obj is known to be non-null
            // here, which the protected overload requires.
            return Equals((EasySparkplugMetricSubscriptionArguments) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>Hash code.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Callback is not mixed into the hash, so instances that differ only in Callback hash
            // alike, which the Equals and hash contract allows. Equal instances have equal Callback
            // delegates and pass base.Equals, so the hash depends on base state alone. If Callback
            // is ever added to the hash, it has to use the delegate's own hash to match the
            // delegate equality used in Equals.
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // The result is typed object to match the overridden signature; its runtime type is
            // always EasySparkplugMetricSubscriptionArguments.
            return DeepClone();
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before anything is written or passed to the base.
            Always.RequiresNotNull(info, nameof(info));

            // Base values are written first, then this class adds its single Callback entry.
            base.GetObjectData(info, context);
            // The key must stay "Callback" to match nameof(Callback) read by the serialization
            // constructor. It must also not repeat a name already added by base.GetObjectData,
            // because AddValue rejects duplicate names. The delegate is serialized together with
            // its target object, so a callback bound to an instance of a non-serializable type
            // makes serialization of the whole arguments object fail.
            info.AddValue("Callback", Callback);
        }

        // === Private Methods
        /// <summary>
        /// Determines whether the specified <see cref="EasySparkplugMetricSubscriptionArguments" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="EasySparkplugMetricSubscriptionArguments" /> to compare with this instance.</param>
        /// <returns>True if equal, false otherwise.</returns>
        [ThrowsNothing]
        protected bool Equals([NotNull] EasySparkplugMetricSubscriptionArguments other)
        {
            // Within this class it is reached only from Equals(object), after null and mismatched
            // types have been ruled out.
            Always.RequiresNotNull(other, nameof(other));

            // Callback is compared with delegate equality. A handler created twice from the same
            // method, for example new EasySparkplugMetricNotificationEventHandler(OnChange)
            // written in two places, gives two distinct objects that still compare equal. Two null
            // callbacks compare equal. Clone copies the delegate reference, so a clone stays equal
            // to its source.
            return base.Equals(other) && Equals(Callback, other.Callback);
        }

        /// <summary>
        /// This copies through the copy constructor, so Callback is the same delegate instance and
        /// the result compares equal to this instance. It never returns null.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasySparkplugMetricSubscriptionArguments DeepClone()
        {
            return new EasySparkplugMetricSubscriptionArguments(this);
        }
    }
    // EasySparkplugMetricSubscriptionArguments
	#endregion

	#region Partial Class EasySparkplugPayloadSubscriptionArguments

    /// <summary>
    /// Represents a set of arguments for the EasySparkplugClient.SubscribeToPayloadChanges method.
    /// </summary>
    [Serializable]
    [DisplayName("Easy Sparkplug Payload Subscription Arguments")]
    [ExceptionContractAnnotation(true)]
    public class EasySparkplugPayloadSubscriptionArguments : SparkplugPayloadSubscriptionArguments
    {
        // === Constructor(s)

		/// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        [ThrowsNothing]
        public EasySparkplugPayloadSubscriptionArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="deviceDescriptor">The Sparkplug device descriptor (identifies the device).</param>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([CanBeNull] EasySparkplugPayloadNotificationEventHandler callback,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor)
            : base(Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)))
        {
            // The callback may be null and is stored as given, after the descriptor has been
            // checked.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="edgeNodeDescriptor">The Sparkplug edge node descriptor (identifies the edge node).</param>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([CanBeNull] EasySparkplugPayloadNotificationEventHandler callback,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
            : base(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)))
        {
            // The callback may be null and is stored as given, after the descriptor has been
            // checked.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the host).</param>
        /// <param name="deviceDescriptor">The Sparkplug device descriptor (identifies the device).</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([CanBeNull] EasySparkplugPayloadNotificationEventHandler callback,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)))
        {
            // The callback may be null. Both descriptors have already been checked by the base
            // initializer.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="edgeNodeDescriptor">The Sparkplug edge node descriptor (identifies the edge node).</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([CanBeNull] EasySparkplugPayloadNotificationEventHandler callback,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)))
        {
            // The callback may be null. Both descriptors have already been checked by the base
            // initializer.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="arguments">Arguments to initialize with.</param>
        /// <exception cref="ArgumentNullException">arguments</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([NotNull] EasySparkplugPayloadSubscriptionArguments arguments)
            : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
        {
            // The base initializer has already thrown on a null arguments, so arguments is
            // non-null here. The delegate reference is shared, which keeps the copy equal to the
            // source.
            Callback = arguments.Callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments"/> class with device descriptor provided.
        /// </summary>
        /// <param name="deviceDescriptor">The device descriptor (identifies the device).</param>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([NotNull] SparkplugDeviceDescriptor deviceDescriptor)
            : base(Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments"/> class with an edge node descriptor.
        /// </summary>
        /// <param name="edgeNodeDescriptor">The edge node descriptor (identifies the edge node).</param>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
            : base(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments"/> class with host descriptor and device descriptor provided.
        /// </summary>
        /// <param name="hostDescriptor">Host descriptor (identifies the host).</param>
        /// <param name="deviceDescriptor">The device descriptor (identifies the device).</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">deviceDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugDeviceDescriptor deviceDescriptor)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments"/> class with Sparkplug host descriptor, and edge node descriptor provided.
        /// </summary>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="edgeNodeDescriptor">Sparkplug edge node descriptor (identifies the edge node).</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">edgeNodeDescriptor</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
            : base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="componentTypes">Specifies set of Sparkplug component types.</param>
        /// <param name="hostDescriptor">Sparkplug host descriptor (identifies the Sparkplug host).</param>
        /// <param name="groupId">Sparkplug group identification.</param>
        /// <param name="edgeNodeId">Sparkplug edge node identification.</param>
        /// <param name="deviceId">Sparkplug device identification.</param>
        /// <param name="metricName">Sparkplug metric name.</param>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <exception cref="ArgumentNullException">hostDescriptor</exception>
        /// <exception cref="ArgumentNullException">groupId</exception>
        /// <exception cref="ArgumentNullException">edgeNodeId</exception>
        /// <exception cref="ArgumentNullException">deviceId</exception>
        /// <exception cref="ArgumentNullException">metricName</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments(SparkplugComponentTypes componentTypes,
            [NotNull] SparkplugHostDescriptor hostDescriptor,
            [NotNull] [ValueDomain(typeof (SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull] [ValueDomain(typeof (SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull] [ValueDomain(typeof (SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
            [NotNull] [ValueDomain(typeof (SparkplugMetricNameOrFilterValueDomain))] string metricName,
            [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
            : base(componentTypes, Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
                Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                Always.PassThroughNonNull(metricName, nameof(metricName)))
        {
            // The callback may be null. It is stored only after every string and descriptor has
            // passed its null check in the base initializer.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each event notification.</param>
        /// <param name="payloadSubscriptionArguments">Arguments for the subscription for payload changes.</param>
        /// <exception cref="ArgumentNullException">payloadSubscriptionArguments</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugPayloadSubscriptionArguments([CanBeNull] EasySparkplugPayloadNotificationEventHandler callback,
            [NotNull] SparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
            : base(Always.PassThroughNonNull(payloadSubscriptionArguments, nameof(payloadSubscriptionArguments)))
        {
            // Only the base values of payloadSubscriptionArguments are taken. If an
            // EasySparkplugPayloadSubscriptionArguments is passed here, its Callback is ignored in
            // favour of the callback parameter.
            Callback = callback;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments"/> class, with data loaded from a <see cref="SerializationInfo"/> object. This function supports the .NET Framework infrastructure and is not intended to be used directly from your code.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to load data from.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that specifies the serialized stream.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasySparkplugPayloadSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // This must use the same key that GetObjectData writes. Renaming the property changes
            // nameof(Callback) and breaks reading data serialized before the rename. Inherited
            // values are already restored by the base constructor.
            Callback = info.GetObject<EasySparkplugPayloadNotificationEventHandler>(nameof(Callback));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySparkplugPayloadSubscriptionArguments" /> class.
        /// </summary>
        /// <param name="componentTypes">Specifies set of Sparkplug component types.</param>
        /// <param name="systemDescriptor">Sparkplug system descriptor.</param>
        /// <param name="groupId">Sparkplug group identification.</param>
        /// <param name="edgeNodeId">Sparkplug edge node identification.</param>
        /// <param name="deviceId">Sparkplug device identification.</param>
        [ThrowsNothing]
        internal EasySparkplugPayloadSubscriptionArguments(SparkplugComponentTypes componentTypes,
            [NotNull] SparkplugSystemDescriptor systemDescriptor,
            [NotNull] string groupId,
            [NotNull] string edgeNodeId,
            [NotNull] string deviceId)
            : this(componentTypes,
                new SparkplugHostDescriptor(Check.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)), ""),
                Check.PassThroughNonNull(groupId, nameof(groupId)),
                Check.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Check.PassThroughNonNull(deviceId, nameof(deviceId)),
                "#",
                null)
        {
        }

        /// <summary>
        /// Determines whether the specified parameters are equal.
        /// </summary>
        /// <param name="left">Left parameter.</param>
        /// <param name="right">Right parameter.</param>
        /// <returns>True if instances are equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasySparkplugPayloadSubscriptionArguments left, [CanBeNull] EasySparkplugPayloadSubscriptionArguments right)
        {
            // This is the static object.Equals(object, object), not a call back into this
            // operator. Nulls are handled there: both null is true, one null is false. Otherwise
            // the virtual Equals(object) decides. Writing left == right here would recurse without
            // end.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified parameters are not equal.
        /// </summary>
        /// <param name="left">Left parameter.</param>
        /// <param name="right">Right parameter.</param>
        /// <returns>True if instances are not equal, false otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasySparkplugPayloadSubscriptionArguments left, [CanBeNull] EasySparkplugPayloadSubscriptionArguments right)
        {
            // This negates the static call used by operator ==, so the two operators stay in step.
            // It must not be written with != on the operands, which would recurse.
            return !Equals(left, right);
        }

        /// <summary>
        /// A callback method to be invoked for each event notification.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A callback method to be invoked for each event notification.")]
        [DisplayName("Callback")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public EasySparkplugPayloadNotificationEventHandler Callback { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Only identical runtime types compare equal. A subclass instance is never equal to a
            // plain instance, which keeps the comparison symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The cast is safe after the type check, and the non-null precondition of the
            // protected overload is already met.
            return Equals((EasySparkplugPayloadSubscriptionArguments) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>Hash code.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Callback is left out of the hash, so instances differing only in Callback collide
            // but remain consistent with Equals. If it is ever included, the hash must use the
            // delegate's own hash to match the delegate equality used in Equals.
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // The result is typed object to match the overridden signature; its runtime type is
            // always EasySparkplugPayloadSubscriptionArguments.
            return DeepClone();
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the base method is called.
            Always.RequiresNotNull(info, nameof(info));

            // Inherited values are written first, then the Callback entry is added.
            base.GetObjectData(info, context);
            // The key must match nameof(Callback) read by the serialization constructor, and must
            // not repeat a name already written by the base. The delegate's target object is
            // serialized along with it, so a callback on a non-serializable instance makes
            // serialization fail.
            info.AddValue("Callback", Callback);
        }

        // === Private Methods
        /// <summary>
        /// Determines whether the specified <see cref="EasySparkplugPayloadSubscriptionArguments" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="EasySparkplugPayloadSubscriptionArguments" /> to compare with this instance.</param>
        /// <returns>True if equal, false otherwise.</returns>
        [ThrowsNothing]
        protected bool Equals([NotNull] EasySparkplugPayloadSubscriptionArguments other)
        {
            // Within this class it is reached only after Equals(object) has ruled out null and
            // other types.
            Always.RequiresNotNull(other, nameof(other));

            // Callback is compared with delegate equality. Two separately created handlers for the
            // same method and target compare equal. Two null callbacks compare equal, and clones
            // stay equal because they share the delegate instance.
            return base.Equals(other) && Equals(Callback, other.Callback);
        }

        /// <summary>
        /// This copies through the copy constructor. The clone shares the Callback reference and
        /// therefore compares equal to this instance. It never returns null.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasySparkplugPayloadSubscriptionArguments DeepClone()
        {
            return new EasySparkplugPayloadSubscriptionArguments(this);
        }
    }
    // EasySparkplugPayloadSubscriptionArguments
    #endregion
}
