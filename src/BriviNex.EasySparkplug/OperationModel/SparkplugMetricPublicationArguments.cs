#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;

using Assertions = BriviNex.BaseLib.Diagnostics.Always;

#endregion

namespace BriviNex.EasySparkplug.OperationModel
{
	/// <summary>
	///     Sparkplug Metric Publication Arguments.</summary>
	[Serializable]
	[DisplayName(@"Sparkplug Metric Publication Arguments")]
	[ExceptionContractAnnotation(allowSerializationException: true)]
	public class SparkplugMetricPublicationArguments : SparkplugPublicationArguments
	{
		#region Private Fields

		/// <summary>
		/// This is non-null at all times, enforced by every constructor and by the setter.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private SparkplugMetricData _metricData;

		#endregion

		#region Construction

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class.
		/// </summary>
		[ThrowsNothing]
		public SparkplugMetricPublicationArguments()
		{
			// The base parameterless constructor supplies the descriptor and ID defaults. The
			// metric data starts as a freshly constructed, empty SparkplugMetricData.
			_metricData = new SparkplugMetricData();
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class with one metric to be published
		///     under a device.
		/// </summary>
		/// <param name="deviceDescriptor">
		///     Device descriptor specifying the publication destination device.
		/// </param>
		/// <param name="metricData">
		///     Data of the metric to be published, including the metric name.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="deviceDescriptor"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="metricData"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugMetricPublicationArguments(
			[NotNull] SparkplugDeviceDescriptor deviceDescriptor,
			[NotNull] SparkplugMetricData metricData)
			: this(SparkplugComponentTypes.Device, SparkplugHostDescriptor.Null,
				Assertions.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).GroupId,
				Assertions.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).EdgeNodeId,
				Assertions.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).DeviceId,
				Assertions.PassThroughNonNull(metricData, nameof(metricData)))
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class with one metric to be published
		///     under an edge node.
		/// </summary>
		/// <param name="edgeNodeDescriptor">
		///     Edge node descriptor specifying the publication destination edge node.
		/// </param>
		/// <param name="metricData">
		///     Data of the metric to be published, including the metric name.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="edgeNodeDescriptor"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="metricData"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugMetricPublicationArguments(
			[NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
			[NotNull] SparkplugMetricData metricData)
			: this(SparkplugComponentTypes.EdgeNode, SparkplugHostDescriptor.Null,
				Assertions.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).GroupId,
				Assertions.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).EdgeNodeId,
				string.Empty,
				Assertions.PassThroughNonNull(metricData, nameof(metricData)))
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class with one metric to be published
		///     under a device.
		/// </summary>
		/// <param name="hostDescriptor">
		///     Host descriptor specifying the operation host.
		/// </param>
		/// <param name="deviceDescriptor">
		///     Device descriptor specifying the publication destination device.
		/// </param>
		/// <param name="metricData">
		///     Data of the metric to be published, including the metric name.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="hostDescriptor"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="deviceDescriptor"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="metricData"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugMetricPublicationArguments([NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
			[NotNull] SparkplugMetricData metricData)
			: this(SparkplugComponentTypes.Device, Assertions.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
				Assertions.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).GroupId,
				Assertions.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).EdgeNodeId,
				Assertions.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).DeviceId,
				Assertions.PassThroughNonNull(metricData, nameof(metricData)))
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class with one metric to be published
		///     under an edge node.
		/// </summary>
		/// <param name="hostDescriptor">
		///     Host descriptor specifying the operation host.
		/// </param>
		/// <param name="edgeNodeDescriptor">
		///     Edge node descriptor specifying the publication destination edge node.
		/// </param>
		/// <param name="metricData">
		///     Data of the metric to be published, including the metric name.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="hostDescriptor"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="edgeNodeDescriptor"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="metricData"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugMetricPublicationArguments([NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
			[NotNull] SparkplugMetricData metricData)
			: this(SparkplugComponentTypes.EdgeNode, Assertions.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
				Assertions.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).GroupId,
				Assertions.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).EdgeNodeId,
				string.Empty,
				Assertions.PassThroughNonNull(metricData, nameof(metricData)))
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class with one metric to be published
		///     under a device or edge node.
		/// </summary>
		/// <param name="componentType">
		///     The Sparkplug component type (device or edge node).
		/// </param>
		/// <param name="hostDescriptor">
		///     Host descriptor specifying the operation host. Can be <see cref="SparkplugHostDescriptor.Null"/>.
		/// </param>
		/// <param name="groupId">
		///     The Sparkplug group ID of the group to which the operation applies.
		/// </param>
		/// <param name="edgeNodeId">
		///     The Sparkplug edge node ID of the edge node to which the operation applies.
		/// </param>
		/// <param name="deviceId">
		///     The Sparkplug device ID of the device to which the operation applies. Empty string if the operation application to an edge node.
		/// </param>
		/// <param name="metricData">
		///     Data of the metric to be published, including the metric name.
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
		///     <paramref name="metricData"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugMetricPublicationArguments(SparkplugComponentTypes componentType, [NotNull] SparkplugHostDescriptor hostDescriptor,
			[NotNull][ValueDomain(typeof(SparkplugGroupIdValueDomain))] string groupId,
			[NotNull][ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))] string edgeNodeId,
			[NotNull][ValueDomain(typeof(SparkplugDeviceIdValueDomain))] string deviceId,
			[NotNull] SparkplugMetricData metricData)
			: base(componentType, Assertions.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
				Assertions.PassThroughNonNull(groupId, nameof(groupId)),
				Assertions.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
				Assertions.PassThroughNonNull(deviceId, nameof(deviceId)),
				@"#")
		{
			// This check runs only after the base constructor has run. The base always receives
			// "#" as the metric name, because the metric name travels inside metricData. Unlike
			// SparkplugArguments, the ID parameters here use the plain ID value domains rather
			// than the OrFilter ones. The edge node overloads pass an empty device ID.
			Assertions.RequiresNotNull(metricData, nameof(metricData));

			_metricData = metricData;
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class.
		/// </summary>
		/// <param name="arguments">
		///     The arguments to be cloned.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="arguments"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugMetricPublicationArguments([NotNull] SparkplugMetricPublicationArguments arguments)
			: base(Assertions.PassThroughNonNull(arguments, nameof(arguments)))
		{
			// The metric data is copied through its own constructor, so the clone and the source
			// do not share one SparkplugMetricData instance.
			_metricData = new SparkplugMetricData(arguments.MetricData);
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class.
		/// </summary>
		/// <param name="publicationArguments">
		///     Publication arguments to be contained, but not cloned.
		/// </param>
		/// <param name="metricData">
		///     Data of the metric to be published, including the metric name.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="publicationArguments"/> is <b>null</b>.
		///     <br />-or-
		///     <br />
		///     <paramref name="metricData"/> is <b>null</b>.
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		public SparkplugMetricPublicationArguments([NotNull] SparkplugPublicationArguments publicationArguments, [NotNull] SparkplugMetricData metricData)
			: base(Assertions.PassThroughNonNull(publicationArguments, nameof(publicationArguments)))
		{
			// Unlike the copy constructor, this stores the caller's metricData by reference. Later
			// changes the caller makes to that object are visible through MetricData.
			Assertions.RequiresNotNull(metricData, nameof(metricData));

			_metricData = metricData;
		}

		#endregion

		#region Serialization

		/// <summary>
		///     Initializes a new instance of the <see cref="SparkplugMetricPublicationArguments"/> class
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
		protected SparkplugMetricPublicationArguments(
			[NotNull] SerializationInfo info,
			StreamingContext context)
			: base(Assertions.PassThroughNonNull(info, nameof(info)), context)
		{
			// The key must match the one written in GetObjectData. Base fields are read by the
			// base serialization constructor first.
			_metricData = info.GetObjectNotNull<SparkplugMetricData>(nameof(MetricData));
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
		public static bool operator ==([CanBeNull] SparkplugMetricPublicationArguments left, [CanBeNull] SparkplugMetricPublicationArguments right)
		{
			// Nulls and identical references are settled by the static object.Equals before the
			// virtual Equals(object) is reached.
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
		public static bool operator !=([CanBeNull] SparkplugMetricPublicationArguments left, [CanBeNull] SparkplugMetricPublicationArguments right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public Properties

		/// <summary>
		///     Gets or sets the metric data to be published.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		///     <paramref name="value"/> is <b>null</b>.
		/// </exception>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(optionalGetAccessor: true)]
		[Description(@"The metric data to be published.")]
		[DisplayName(@"Metric Data")]
		public SparkplugMetricData MetricData
		{
			[ThrowsNothing]
			get => _metricData;

			[Throws(typeof(ArgumentNullException))]
			set => _metricData = Assertions.PassThroughNonNull(value, nameof(value));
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
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// This requires the exact runtime type, so instances of different classes in the
			// hierarchy are never equal even when their shared fields match.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((SparkplugMetricPublicationArguments) obj);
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
			// Only the base hash is used, and the metric data is not mixed in. Equal objects still
			// get equal hashes, but instances that differ only in metric data always collide.
			return base.GetHashCode();
		}
		#endregion

		#region ICloneable Members (via SparkplugPublicationArguments)

		/// <summary>
		///     Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///     A new object that is a copy of this instance.
		/// </returns>
		[ThrowsNothing]
		public override object Clone()
		{
			// The copy goes through the copy constructor, which also copies the metric data.
			return DeepClone();
		}

		#endregion

		#region ISerializable Members (via SparkplugPublicationArguments)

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
			Assertions.RequiresNotNull(info, nameof(info));

			// The base data is written first. The MetricData key must stay in step with the
			// serialization constructor.
			base.GetObjectData(info, context);
			info.AddValue(nameof(MetricData), MetricData);
		}

		#endregion

		#region Equality

		/// <summary>
		///     Compares this instance to another and returns an indication whether they are equal.
		/// </summary>
		/// <returns><b>true</b> if the objects are considered equal, <b>false</b> otherwise.</returns>
		[Throws(typeof(ArgumentNullException))]
		protected bool Equals([NotNull] SparkplugMetricPublicationArguments other)
		{
			Assertions.RequiresNotNull(other, nameof(other));

			// The base fields are compared first, with short-circuiting. The metric data is then
			// compared with SparkplugMetricData's own Equals.
			return 
				base.Equals(other) &&
				_metricData.Equals(other._metricData);

		}

		#endregion

		#region Private and Internal Methods

		[NotNull]
		[ThrowsNothing]
		private SparkplugMetricPublicationArguments DeepClone()
		{
			return new SparkplugMetricPublicationArguments(this);
		}

		[ThrowsNothing]
		private void ResetMetricData()
		{
			// This is the same value the parameterless constructor assigns.
			MetricData = new SparkplugMetricData();
		}

		[ThrowsNothing]
		private bool ShouldSerializeMetricData()
		{
			// The metric data is written only when SparkplugMetricData's != operator reports a
			// difference from a freshly constructed instance. A new default instance is allocated
			// on every call.
			return MetricData != new SparkplugMetricData();
		}

		#endregion
	}
}
