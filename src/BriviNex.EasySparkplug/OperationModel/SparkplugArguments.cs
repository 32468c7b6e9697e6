#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;

using Assertions = BriviNex.BaseLib.Diagnostics.Always;

#endregion

namespace BriviNex.EasySparkplug.OperationModel
{
	/// <summary>
	///     Sparkplug Arguments.</summary>
	[Serializable]
	[DisplayName(@"Sparkplug Arguments")]
	[ExceptionContractAnnotation(allowSerializationException: true)]
	public class SparkplugArguments : OperationArguments
	{
		#region Constants

		/// <summary>
		///     The default value of the <see cref="DeviceId"/> property.
		/// </summary>
		public const string DefaultDeviceId = @"#";

		/// <summary>
		///     The default value of the <see cref="EdgeNodeId"/> property.
		/// </summary>
		public const string DefaultEdgeNodeId = @"#";

		/// <summary>
		///     The default value of the <see cref="GroupId"/> property.
		/// </summary>
		public const string DefaultGroupId = @"#";

		/// <summary>
		///     The default value of the <see cref="MetricName"/> property.
		/// </summary>
		public const string DefaultMetricName = @"#";

		#endregion

		#region Private Fields

		/// <summary>
		/// All five fields are non-null at all times. Every constructor and setter rejects null
		/// before assigning, so the getters can return a field without checking it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _deviceId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _edgeNodeId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _groupId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private SparkplugHostDescriptor _hostDescriptor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _metricName;

		#endregion

		#region Construction

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugArguments"/> class.
		/// </summary>
		[ThrowsNothing]
		public SparkplugArguments()
			: this(SparkplugHostDescriptor.Null, DefaultGroupId, DefaultEdgeNodeId, DefaultDeviceId, DefaultMetricName)
		{
			// These reassign the same defaults the chained constructor has just stored. The one
			// difference is the host descriptor, which ends up as a new SparkplugHostDescriptor
			// instance instead of the shared SparkplugHostDescriptor.Null passed up the chain.
			_edgeNodeId = DefaultEdgeNodeId;
			_deviceId = DefaultDeviceId;
			_groupId = DefaultGroupId;
			_metricName = DefaultMetricName;
			_hostDescriptor = new SparkplugHostDescriptor();
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugArguments"/> class.
		/// </summary>
		/// <param name="arguments">
		///     The arguments to be cloned.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="arguments"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugArguments([NotNull] SparkplugArguments arguments)
			: base(Assertions.PassThroughNonNull(arguments, nameof(arguments)))
		{
			// Strings are immutable, so the copy shares them with the source. The host descriptor
			// goes through its own constructor, so the copy holds a separate descriptor instance
			// rather than the source's.
			_deviceId = arguments._deviceId;
			_edgeNodeId = arguments._edgeNodeId;
			_groupId = arguments._groupId;
			_hostDescriptor = new SparkplugHostDescriptor(arguments._hostDescriptor);
			_metricName = arguments._metricName;
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugArguments"/> class with specified values.
		/// </summary>
		/// <param name="hostDescriptor">
		///     <see cref="SparkplugHostDescriptor"/> value to be assigned to the <see cref="HostDescriptor"/> property.
		/// </param>
		/// <param name="groupId">
		///     <see cref="string"/> value to be assigned to the <see cref="GroupId"/> property.
		///     Also accepts a single-level filter for the group ID.
		/// </param>
		/// <param name="edgeNodeId">
		///     <see cref="string"/> value to be assigned to the <see cref="EdgeNodeId"/> property.
		///     Also accepts a single-level filter for the edge node ID.
		/// </param>
		/// <param name="deviceId">
		///     <see cref="string"/> value to be assigned to the <see cref="DeviceId"/> property.
		///     Also accepts a single-level filter for the device ID.
		/// </param>
		/// <param name="metricName">
		///     <see cref="string"/> value to be assigned to the <see cref="MetricName"/> property.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="hostDescriptor"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="groupId"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="edgeNodeId"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="deviceId"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="metricName"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugArguments(
			[NotNull] SparkplugHostDescriptor hostDescriptor,
			[NotNull][ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))] string groupId,
			[NotNull][ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
			[NotNull][ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
			[NotNull][ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))] string metricName)
		{
			// All arguments are checked before any field is set, so a null argument throws and no
			// field is assigned. The "#" defaults are the MQTT multi-level wildcard, and the value
			// domains on the parameters also admit filters as well as concrete IDs.
			Assertions.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
			Assertions.RequiresNotNull(groupId, nameof(groupId));
			Assertions.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
			Assertions.RequiresNotNull(deviceId, nameof(deviceId));
			Assertions.RequiresNotNull(metricName, nameof(metricName));

			_edgeNodeId = edgeNodeId;
			_deviceId = deviceId;
			_groupId = groupId;
			_hostDescriptor = hostDescriptor;
			_metricName = metricName;
		}

		#endregion

		#region Serialization

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugArguments"/> class
		///     from serialization data.
		/// </summary>
		/// <param name="info">
		///     The serialization information.
		/// </param>
		/// <param name="context">
		///     The streaming context.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="info"/> is <b>null</b>.
		/// </exception>
		/// <exception cref="SerializationException">
		///     Deserialization error.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		protected SparkplugArguments(
			[NotNull] SerializationInfo info,
			StreamingContext context)
			: base(Assertions.PassThroughNonNull(info, nameof(info)), context)
		{
			// Each key is the property name and must match the key written in GetObjectData.
			// Renaming a property changes its key, and data serialized under the old name then
			// fails to load with a SerializationException. Entries are looked up by key, so the
			// read order does not matter.
			_edgeNodeId = info.GetStringNotNull(nameof(EdgeNodeId));
			_deviceId = info.GetStringNotNull(nameof(DeviceId));
			_groupId = info.GetStringNotNull(nameof(GroupId));
			_hostDescriptor = info.GetObjectNotNull<SparkplugHostDescriptor>(nameof(HostDescriptor));
			_metricName = info.GetStringNotNull(nameof(MetricName));
		}

		#endregion

		#region Invariant

		/// <summary>
		/// This holds no checks. The non-null rule is enforced at each assignment instead.
		/// </summary>
		[UsedImplicitly]
		[ThrowsNothing]
		private void ObjectInvariant()
		{
		}

		#endregion

		#region Compare Operators

		/// <summary>
		///     Implements the operator ==.
		/// </summary>
		/// <param name="left">
		///     The left parameter.
		/// </param>
		/// <param name="right">
		///     The right parameter.
		/// </param>
		/// <returns><b>true</b> if the values are equal.</returns>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] SparkplugArguments left, [CanBeNull] SparkplugArguments right)
		{
			// The static object.Equals returns true for two nulls or the same reference and false
			// when only one side is null. Otherwise it calls the virtual Equals(object), so the
			// operators follow any override.
			return Equals(left, right);
		}

		/// <summary>
		///     Implements the operator !=.
		/// </summary>
		/// <param name="left">
		///     The left parameter.
		/// </param>
		/// <param name="right">
		///     The right parameter.
		/// </param>
		/// <returns><b>true</b> if the values are not equal.</returns>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] SparkplugArguments left, [CanBeNull] SparkplugArguments right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public Properties

		/// <summary>
		///     Gets or sets the Sparkplug device ID of the device to which the operation applies.
		///     Empty string if the operation application to an edge node.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="value"/> is <b>null</b>.
		/// </exception>
		[NotNull]
		[ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))]
		[DefaultValue(DefaultDeviceId)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(optionalGetAccessor: true)]
		[Description(@"The Sparkplug device ID of the device to which the operation applies. Empty string if the operation application to an edge node.")]
		[DisplayName(@"Device ID")]
		public string DeviceId
		{
			[ThrowsNothing]
			get => _deviceId;

			[Throws(typeof(ArgumentNullException))]
			set => _deviceId = Assertions.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		///     Gets or sets the Sparkplug edge node ID of the edge node to which the operation applies.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="value"/> is <b>null</b>.
		/// </exception>
		[NotNull]
		[ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))]
		[DefaultValue(DefaultEdgeNodeId)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(optionalGetAccessor: true)]
		[Description(@"The Sparkplug edge node ID of the edge node to which the operation applies.")]
		[DisplayName(@"Edge Node ID")]
		public string EdgeNodeId
		{
			[ThrowsNothing]
			get => _edgeNodeId;

			[Throws(typeof(ArgumentNullException))]
			set => _edgeNodeId = Assertions.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		///     Gets or sets the Sparkplug group ID of the group to which the operation applies.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="value"/> is <b>null</b>.
		/// </exception>
		[NotNull]
		[ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
		[DefaultValue(DefaultGroupId)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(optionalGetAccessor: true)]
		[Description(@"The Sparkplug group ID of the group to which the operation applies.")]
		[DisplayName(@"Group ID")]
		public string GroupId
		{
			[ThrowsNothing]
			get => _groupId;

			[Throws(typeof(ArgumentNullException))]
			set => _groupId = Assertions.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		///     Gets or sets the Sparkplug host descriptor that specifies the host used by the operation.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="value"/> is <b>null</b>.
		/// </exception>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(optionalGetAccessor: true)]
		[Description(@"The Sparkplug host descriptor that specifies the host used by the operation.")]
		[DisplayName(@"Host Descriptor")]
		public SparkplugHostDescriptor HostDescriptor
		{
			[ThrowsNothing]
			get => _hostDescriptor;

			[Throws(typeof(ArgumentNullException))]
			set => _hostDescriptor = Assertions.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		///     Gets or sets the Sparkplug metric name that specifies the metric to which the operation applies.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="value"/> is <b>null</b>.
		/// </exception>
		[NotNull]
		[ValueDomain(typeof(SparkplugMetricNameOrFilterValueDomain))]
		[DefaultValue(DefaultMetricName)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(optionalGetAccessor: true)]
		[Description(@"The Sparkplug metric name that specifies the metric to which the operation applies.")]
		[DisplayName(@"Metric Name")]
		public string MetricName
		{
			[ThrowsNothing]
			get => _metricName;

			[Throws(typeof(ArgumentNullException))]
			set => _metricName = Assertions.PassThroughNonNull(value, nameof(value));
		}

		#endregion

		#region Overridden Object Methods

		/// <summary>
		///     Determines whether the specified object instances are considered equal.
		/// </summary>
		/// <returns><b>true</b> if the objects are considered equal, <b>false</b> otherwise.</returns>
		/// <param name="obj">Another object to compare to.</param>
		[MustUseReturnValue]
		[ThrowsNothing]
		public override bool Equals(object obj)
		{
			// A null argument is never equal, which keeps the cast below from ever receiving null.
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// This requires the exact runtime type, so a derived instance is never equal to a base
			// instance with the same IDs. That keeps Equals symmetric across the hierarchy.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((SparkplugArguments) obj);
		}

		/// <summary>
		///     Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		///     A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		[ThrowsNothing]
		public override int GetHashCode()
		{
			// ReSharper disable NonReadonlyMemberInGetHashCode
			var result = base.GetHashCode();
			// Each step multiplies by 397 and XORs in the next hash, wrapping on overflow in the
			// default unchecked context. For example, a running value of 1 and a device ID hash of
			// 5 give 1 * 397 ^ 5 = 392. The inputs are mutable properties, so changing one after
			// the object is stored in a hash-based collection makes it unfindable there.
			result = (result * 397) ^ _deviceId.GetHashCode();
			result = (result * 397) ^ _edgeNodeId.GetHashCode();
			result = (result * 397) ^ _groupId.GetHashCode();
			result = (result * 397) ^ _hostDescriptor.GetHashCode();
			result = (result * 397) ^ _metricName.GetHashCode();
			// ReSharper restore NonReadonlyMemberInGetHashCode
			return result;
		}

		/// <summary>
		///     Returns a <see cref="string"/> that represents this instance.
		/// </summary>
		/// <returns>
		///     A <see cref="string"/> that represents this instance.
		/// </returns>
		[ThrowsNothing]
		public override string ToString()
		{
			// The values are joined with ", " in the order host, group, edge node, device, metric.
			return $@"{HostDescriptor}, {GroupId}, {EdgeNodeId}, {DeviceId}, {MetricName}";
		}

		#endregion

		#region ICloneable Members (via OperationArguments)

		/// <summary>
		///     Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///     A new object that is a copy of this instance.
		/// </returns>
		[ThrowsNothing]
		public override object Clone()
		{
			// The copy goes through the copy constructor, which gives the host descriptor its own
			// instance.
			return DeepClone();
		}

		#endregion

		#region ISerializable Members (via OperationArguments)

		/// <summary>
		///     Populates a <see cref="SerializationInfo"/> with the target object data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="info"/> is <b>null</b>.
		/// </exception>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base data is written first. The keys written here are the ones the serialization
			// constructor reads.
			Assertions.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);
			info.AddValue(nameof(EdgeNodeId), EdgeNodeId);
			info.AddValue(nameof(DeviceId), DeviceId);
			info.AddValue(nameof(GroupId), GroupId);
			info.AddValue(nameof(HostDescriptor), HostDescriptor);
			info.AddValue(nameof(MetricName), MetricName);
		}

		#endregion

		#region Equality

		/// <summary>
		///     Compares this instance to another and returns an indication whether they are equal.
		/// </summary>
		/// <returns><b>true</b> if the objects are considered equal, <b>false</b> otherwise.</returns>
		[Throws(typeof(ArgumentNullException))]
		protected bool Equals([NotNull] SparkplugArguments other)
		{
			Assertions.RequiresNotNull(other, nameof(other));

			// String == is ordinal and case-sensitive, and a filter such as "#" is compared as
			// literal text. The host descriptor is compared with SparkplugHostDescriptor's ==
			// operator. The base check runs first and short-circuits the rest.
			return
				base.Equals(other) &&
				(_deviceId == other._deviceId) &&
				(_edgeNodeId == other._edgeNodeId) &&
				(_groupId == other._groupId) &&
				(_hostDescriptor == other._hostDescriptor) &&
				(_metricName == other._metricName);
		}

		#endregion

		#region Private and Internal Properties

		/// <summary>
		/// A new descriptor is built on every read from the current IDs, which may be filters.
		/// Nothing is cached, so later changes to the IDs are reflected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ThrowsNothing]
		internal SparkplugDeviceDescriptor DeviceDescriptor => new SparkplugDeviceDescriptor(GroupId, EdgeNodeId, DeviceId);

		/// <summary>
		/// This is built on every read from the current group and edge node IDs. The device ID is
		/// not used.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ThrowsNothing]
		internal SparkplugEdgeNodeDescriptor EdgeNodeDescriptor => new SparkplugEdgeNodeDescriptor(GroupId, EdgeNodeId);

		#endregion

		#region Private and Internal Methods

		[NotNull]
		[ThrowsNothing]
		private SparkplugArguments DeepClone()
		{
			return new SparkplugArguments(this);
		}

		/// <summary>
		/// HostDescriptor has no DefaultValue attribute because its default is not a constant. This
		/// Reset method and the ShouldSerialize method below follow the System.ComponentModel
		/// naming pattern that designers discover by reflection.
		/// </summary>
		[ThrowsNothing]
		private void ResetHostDescriptor()
		{
			HostDescriptor = SparkplugHostDescriptor.Null;
		}

		[ThrowsNothing]
		private bool ShouldSerializeHostDescriptor()
		{
			// The host descriptor counts as non-default whenever SparkplugHostDescriptor's !=
			// operator reports a difference from SparkplugHostDescriptor.Null.
			return HostDescriptor != SparkplugHostDescriptor.Null;
		}

		#endregion
	}
}
