/*
 * Carries the data of a metric subscription notification, adding the subscription arguments, the
 * metric name and optional metadata and metric data to the fields kept by the base notification
 * class. The shorter constructors fill in defaults (OperationResult.Success, null metadata and
 * data, isSynthesized false) and chain down to the full constructor, which checks for null and
 * stores every value. The copy constructor makes an independent copy and is what Clone uses.
 * Equality, the text form, serialization and the address each start from the base class result and
 * then take in the members added here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Event arguments of <see cref="EasySparkplugMetricSubscription.Notification"/> event.
    /// </summary>
    [Serializable]
    [DisplayName("Easy Sparkplug Metric Notification Event Arguments")]
    [ExceptionContractAnnotation(true)]
    public class EasySparkplugMetricNotificationEventArgs : EasySparkplugNotificationEventArgs
    {
        /// <summary>
        /// Backing field for Arguments; the constructors and the setter refuse null, so it stays
        /// non-null after construction. It is hidden from the debugger so that only the property
        /// shows up there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasySparkplugMetricSubscriptionArguments _arguments;

        /// <summary>
        /// Backing field for MetricName, kept non-null in the same way as _arguments and likewise
        /// shown in the debugger only through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _metricName;

        /// <summary>
        /// Constructor with another instance as the parameter.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="eventArgs"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricNotificationEventArgs([NotNull] EasySparkplugMetricNotificationEventArgs eventArgs)
            : base(eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // Copies the subscription arguments through TypedClone so that later changes to the
            // copy's Arguments object do not reach the source instance.
            _arguments = eventArgs.Arguments.TypedClone();
            // Metadata is optional, so a null source stays null; otherwise the copy constructor of
            // SparkplugMetadata builds a separate object.
            Metadata = eventArgs.Metadata == null ? null : new SparkplugMetadata(eventArgs.Metadata);
            // Metric data gets the same null-or-copy handling as the metadata.
            MetricData = eventArgs.MetricData == null ? null : new SparkplugMetricData(eventArgs.MetricData);
            // Strings are immutable, so sharing the reference here is enough to give the copy its
            // own value.
            _metricName = eventArgs.MetricName;
        }

        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="arguments"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricNotificationEventArgs(
            [NotNull] EasySparkplugMetricSubscriptionArguments arguments, SparkplugComponentTypes componentTypes,
            SparkplugNotificationType notificationType, [NotNull] SparkplugSystemDescriptor systemDescriptor,
            [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
            [NotNull, ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))] string metricName)
            : this(arguments.PassThroughNonNull(nameof(arguments)), componentTypes, notificationType,
                systemDescriptor.PassThroughNonNull(nameof(systemDescriptor)), clientId.PassThroughNonNull(nameof(clientId)),
                groupId.PassThroughNonNull(nameof(groupId)), edgeNodeId.PassThroughNonNull(nameof(edgeNodeId)), deviceId.PassThroughNonNull(nameof(deviceId)),
                metricName.PassThroughNonNull(nameof(metricName)), OperationResult.Success)
        {
            metricName.RequiresNotNull(nameof(metricName));
            _metricName = metricName;
        }

        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="arguments"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricNotificationEventArgs(
            [NotNull] EasySparkplugMetricSubscriptionArguments arguments, SparkplugComponentTypes componentTypes,
            SparkplugNotificationType notificationType, [NotNull] SparkplugSystemDescriptor systemDescriptor,
            [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
            [NotNull, ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))] string metricName,
            [NotNull] OperationResult operationResult,
            [CanBeNull] SparkplugMetadata metadata, [CanBeNull] SparkplugMetricData metricData, bool isSynthesized)
            : base(componentTypes, notificationType, systemDescriptor.PassThroughNonNull(nameof(systemDescriptor)), clientId.PassThroughNonNull(nameof(clientId)),
                groupId.PassThroughNonNull(nameof(groupId)), edgeNodeId.PassThroughNonNull(nameof(edgeNodeId)), deviceId.PassThroughNonNull(nameof(deviceId)), operationResult.PassThroughNonNull(nameof(operationResult)),
                isSynthesized)
        {
            // These checks run after the base constructor has been given the other arguments, so a
            // null arguments or metricName fails here with ArgumentNullException before any field
            // of this class is set.
            arguments.RequiresNotNull(nameof(arguments));
            metricName.RequiresNotNull(nameof(metricName));
            _arguments = arguments;
            // Metadata and metric data may be null, for example when the notification reports a
            // status change and not a data update.
            Metadata = metadata;
            MetricData = metricData;
            _metricName = metricName;
        }

        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="arguments"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricNotificationEventArgs(
            [NotNull] EasySparkplugMetricSubscriptionArguments arguments, SparkplugComponentTypes componentTypes,
            SparkplugNotificationType notificationType, [NotNull] SparkplugSystemDescriptor systemDescriptor,
            [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
            [NotNull, ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))] string metricName,
            [NotNull] OperationResult operationResult)
            : this(arguments.PassThroughNonNull(nameof(arguments)), componentTypes, notificationType,
                systemDescriptor.PassThroughNonNull(nameof(systemDescriptor)), clientId.PassThroughNonNull(nameof(clientId)),
                groupId.PassThroughNonNull(nameof(groupId)), edgeNodeId.PassThroughNonNull(nameof(edgeNodeId)), deviceId.PassThroughNonNull(nameof(deviceId)),
                metricName.PassThroughNonNull(nameof(metricName)),
                operationResult.PassThroughNonNull(nameof(operationResult)), null, null, false)
        {
        }

        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="arguments"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugMetricNotificationEventArgs(
            [NotNull] EasySparkplugMetricSubscriptionArguments arguments, SparkplugComponentTypes componentTypes,
            SparkplugNotificationType notificationType, [NotNull] SparkplugSystemDescriptor systemDescriptor,
            [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))] string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
            [NotNull, ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))] string metricName,
            [CanBeNull] SparkplugMetadata metadata, [CanBeNull] SparkplugMetricData metricData, bool isSynthesized)
            : this(arguments.PassThroughNonNull(nameof(arguments)), componentTypes, notificationType,
                systemDescriptor.PassThroughNonNull(nameof(systemDescriptor)), clientId.PassThroughNonNull(nameof(clientId)),
                groupId.PassThroughNonNull(nameof(groupId)), edgeNodeId.PassThroughNonNull(nameof(edgeNodeId)), deviceId.PassThroughNonNull(nameof(deviceId)),
                metricName.PassThroughNonNull(nameof(metricName)), OperationResult.Success, metadata, metricData, isSynthesized)
        {
        }

        /// <summary>
        /// Property <c>Arguments</c> getter.
        /// </summary>
        [Description("The Sparkplug metric subscription arguments of the subscription that generated this notification.")]
        [DisplayName("Arguments")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EasySparkplugMetricSubscriptionArguments Arguments {
            // Reading never throws; the value is whatever the constructor or the last successful
            // set stored.
            [ThrowsNothing]
            get { return _arguments; }
            // A null value throws ArgumentNullException and leaves the previous arguments in
            // place.
            [Throws(typeof(ArgumentNullException))]
            set { _arguments = value.PassThroughNonNull(nameof(value)); }
        }

        /// <summary>
        /// Property <c>Metadata</c> getter.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The metadata associated with the Sparkplug metric, if available.")]
        [DisplayName("Metadata")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public SparkplugMetadata Metadata { get; set; }

        /// <summary>
        /// Property <c>MetricData</c> getter.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The metric data delivered by this notification, if available.")]
        [DisplayName("Metric Data")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public SparkplugMetricData MetricData { get; set; }

        /// <summary>
        /// Property <c>MetricName</c> getter.
        /// </summary>
        [DefaultValue("")]
        [Description("The name of the Sparkplug metric.")]
        [DisplayName("Metric Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))]
        public string MetricName
        {
            // The getter never returns null, because every path that writes _metricName rejects
            // null.
            [ThrowsNothing]
            get { return _metricName; }
            // Null throws ArgumentNullException; an empty string is accepted, and
            // GetAddressElements then leaves the name out of the address.
            [Throws(typeof(ArgumentNullException))]
            set { _metricName = value.PassThroughNonNull(nameof(value)); }
        }

        #region Object Equality

        /// <summary>Determines whether the specified <see cref="System.Object"/> is equal to this instance.</summary>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null is never equal, and a reference to the same instance is equal without comparing
            // any members.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Runtime types must match exactly, so an instance of a derived class is never equal
            // to an instance of this class even when all shared members match.
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail after the type check, and the protected overload compares the
            // members.
            return Equals((EasySparkplugMetricNotificationEventArgs)obj);
        }

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code for this instance.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The members added here are left out of the hash, so instances that differ only in
            // arguments, metric name, metadata or metric data share a hash code. Equal instances
            // still hash alike, because Equals also requires base.Equals, provided the base class
            // keeps its own Equals and GetHashCode in step.
            return base.GetHashCode();
        }

        /// <summary>
        /// Checks two instances for the <c>==</c> condition.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasySparkplugMetricNotificationEventArgs left, [CanBeNull] EasySparkplugMetricNotificationEventArgs right)
        {
            // The static object.Equals returns true for two nulls, false when only one is null,
            // and otherwise calls the virtual Equals(object) above.
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two instances for the <c>!=</c> condition.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasySparkplugMetricNotificationEventArgs left, [CanBeNull] EasySparkplugMetricNotificationEventArgs right)
        {
            // Defined as the exact negation of ==, so the null rules are the same.
            return !Equals(left, right);
        }

        #endregion

        #region Object Conversion

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // The text starts with the base form. For example, base text "N" with metric data
            // present gives "N; " followed by the metric data's own ToString result.
            string baseString = base.ToString();
            if (MetricData != null)
                return string.Format("{0}; {1}", baseString, MetricData);
            // Without metric data, the text is the same as the base class's.
            return baseString;
        }

        #endregion

        #region Object Copying

        /// <summary>
        /// Produces a deep copy of the object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // The copy constructor does the deep copy, so any new field must also be copied there
            // for Clone to include it.
            return DeepClone();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Constructor suitable for serialization.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <see langword="null"/>.</exception>
        /// <exception cref="SerializationException">Not possible to get required data from the <paramref name="info"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasySparkplugMetricNotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // Keys are the property names taken through nameof, and they must match those written
            // in GetObjectData; renaming a property changes the key, and data stored under the old
            // key can no longer be read. A missing arguments or metric name entry throws
            // SerializationException.
            _arguments = info.GetObjectNotNull<EasySparkplugMetricSubscriptionArguments>(nameof(Arguments));
            // Metadata and metric data use GetObject, which allows null, matching the optional
            // properties.
            Metadata = info.GetObject<SparkplugMetadata>(nameof(Metadata));
            MetricData = info.GetObject<SparkplugMetricData>(nameof(MetricData));
            _metricName = info.GetStringNotNull(nameof(MetricName));
        }

        /// <summary>Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.</summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The null check runs before the base writes its own entries, so a null info fails
            // before anything is added.
            info.RequiresNotNull(nameof(info));
            // The base entries are added first; this class then adds its four entries under keys
            // that must not collide with the base class's keys.
            base.GetObjectData(info, context);
            info.AddValue(nameof(Arguments), Arguments);
            // Null metadata or metric data are written as null entries, and the deserialization
            // constructor reads them back as null.
            info.AddValue(nameof(Metadata), Metadata);
            info.AddValue(nameof(MetricData), MetricData);
            info.AddValue(nameof(MetricName), MetricName);
        }

        #endregion

        #region Equals

        /// <summary>
        /// Checks for equality with another instance.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="other"/> is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] EasySparkplugMetricNotificationEventArgs other)
        {
            // The public Equals(object) passes only non-null instances of exactly this type, so
            // this check matters only for calls from derived classes.
            other.RequiresNotNull(nameof(other));
            // The base fields are compared first, then the arguments by their own Equals, the
            // metric name by ordinal string equality, and metadata and metric data by static
            // Equals, so two nulls count as equal.
            return base.Equals(other) && _arguments.Equals(other._arguments) && _metricName == other._metricName && Equals(Metadata, other.Metadata) && Equals(MetricData, other.MetricData);
        }

        #endregion

        #region Address

        /// <summary>
        /// Returns the "address" of this instance.
        /// </summary>
        [ThrowsNothing]
        protected override IEnumerable<string> GetAddressElements()
        {
            // With an empty or null name, the address is the base address unchanged. For example,
            // base elements ["A","B"] and MetricName "Temp" give ["A","B","Temp"].
            if (!string.IsNullOrEmpty(MetricName))
                return base.GetAddressElements().AppendOne(MetricName);
            return base.GetAddressElements();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the deep copy by passing this instance to the copy constructor; the result is
        /// never null.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasySparkplugMetricNotificationEventArgs DeepClone()
        {
            return new EasySparkplugMetricNotificationEventArgs(this);
        }

        #endregion

        #region Object Invariance

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Support for Properties Being "Non-Browsable"

        // These methods are not generated for a property that has the DesignerSerializationVisibility.Hidden attribute.
        // They are used by the PropertyGrid control and also other tools to determine, if some properties have their default
        // values and should not be serialized.  For details, see:
        //     http://msdn.microsoft.com/en-us/library/ms229644.aspx.

        [ThrowsNothing]
        private void ResetArguments()
        {
            // Found by name through the Reset<Property> pattern used by PropertyGrid and
            // designers, so it must keep the Arguments suffix. It restores a freshly constructed
            // default argument set through the setter.
            Arguments = new EasySparkplugMetricSubscriptionArguments();
        }

        /// <summary>
        /// Found by name through the ShouldSerialize&lt;Property&gt; pattern. It returns true when
        /// the current arguments differ from a newly constructed default, as judged by the !=
        /// operator of EasySparkplugMetricSubscriptionArguments, so a default value is not written
        /// out.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeArguments()
        {
            return Arguments != new EasySparkplugMetricSubscriptionArguments();
        }

        #endregion
    }
}
