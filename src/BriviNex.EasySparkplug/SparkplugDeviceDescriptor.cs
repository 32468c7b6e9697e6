using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug;

/// <summary>
/// Sparkplug device descriptor.
/// </summary>
[Serializable]
[DisplayName("Sparkplug Device Descriptor")]
[ExceptionContractAnnotation(true)]
public class SparkplugDeviceDescriptor : SparkplugEdgeNodeDescriptor
{
    /// <summary>
    /// Default value of the <see cref="DeviceId"/> property.
    /// </summary>
    public const string DefaultDeviceId = "#";

    /// <summary>
    /// The instance constructor.
    /// </summary>
    [ThrowsNothing]
    public SparkplugDeviceDescriptor()
        : this(DefaultDeviceId)
    {
    }

    /// <summary>
    /// <see cref="DeviceId"/> property.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _deviceId = DefaultDeviceId; // Will never be null in practice

    /// <summary>
    /// The copy instance constructor.
    /// </summary>
    /// <param name="deviceDescriptor">Device descriptor to create a copy of.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugDeviceDescriptor([NotNull] SparkplugDeviceDescriptor deviceDescriptor)
        : base(Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)))
    {
        // The base copy constructor has already taken the group and edge node IDs, so only the
        // device ID is left to copy. Strings are immutable, so sharing the reference still gives
        // an independent copy.
        _deviceId = deviceDescriptor.DeviceId;
    }

    /// <summary>
    /// The side instance constructor.
    /// </summary>
    /// <param name="edgeNodeDescriptor">Edge node descriptor of a Sparkplug device.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugDeviceDescriptor([NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
        : base(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)))
    {
    }

    /// <summary>
    /// The side instance constructor.
    /// </summary>
    /// <param name="groupId">Sparkplug group ID of a device or a filter.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugDeviceDescriptor(
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
        string groupId)
        : this(Always.PassThroughNonNull(groupId, nameof(groupId)), DefaultDeviceId)
    {
    }

    /// <summary>
    /// The side instance constructor.
    /// </summary>
    /// <param name="groupId">Sparkplug group ID of a device or a filter.</param>
    /// <param name="edgeNodeId">Sparkplug edge node ID of a device or a filter.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugDeviceDescriptor(
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
        string groupId,
        [NotNull]
        [ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))]
        string edgeNodeId)
        : base(Always.PassThroughNonNull(groupId, nameof(groupId)), Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)))
    {
    }

    /// <summary>
    /// The complete instance constructor.
    /// </summary>
    /// <param name="groupId">Sparkplug group ID of a device or a filter.</param>
    /// <param name="edgeNodeId">Sparkplug edge node ID of a device or a filter.</param>
    /// <param name="deviceId">Sparkplug device ID of a device or a filter.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugDeviceDescriptor(
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
        string groupId,
        [NotNull]
        [ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))]
        string edgeNodeId,
        [NotNull]
        [ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))]
        string deviceId)
        : base(Always.PassThroughNonNull(groupId, nameof(groupId)), Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)))
    {
        // This check runs before the assignment so the field never holds null. The base
        // constructor has already checked the other two IDs.
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        _deviceId = deviceId;
    }

    /// <summary>
    /// The deserialization constructor.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected SparkplugDeviceDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // This key must match the one written in GetObjectData. A missing or null entry is
        // declared to raise SerializationException, so the field stays non-null.
        _deviceId = info.GetStringNotNull("DeviceId");
    }

    /// <summary>
    /// Null-object pattern implementation.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new static SparkplugDeviceDescriptor Null => new SparkplugDeviceDescriptor();

    /// <summary>
    /// Are the arguments equal to each other?
    /// </summary>
    /// <param name="left">Left parameter.</param>
    /// <param name="right">Right parameter.</param>
    /// <returns>True if equal.</returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] SparkplugDeviceDescriptor left, [CanBeNull] SparkplugDeviceDescriptor right)
    {
        // The static object.Equals returns true for two nulls and false for one null. Otherwise it
        // calls the virtual Equals of left.
        return Equals(left, right);
    }

    /// <summary>
    /// Are the arguments different?
    /// </summary>
    /// <param name="left">Left parameter.</param>
    /// <param name="right">Right parameter.</param>
    /// <returns>True if different.</returns>
    [ThrowsNothing]
    public static bool operator !=(
        [CanBeNull] SparkplugDeviceDescriptor left,
        [CanBeNull] SparkplugDeviceDescriptor right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Sparkplug device ID.
    /// </summary>
    [DefaultValue(DefaultDeviceId)]
    [Description("The Sparkplug device ID.")]
    [DisplayName("Device ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))]
    public string DeviceId
    {
        [ThrowsNothing]
        get { return _deviceId; }
        // Only null is rejected here. Any other string, including wildcards such as the "#"
        // default, is stored as given.
        [Throws(typeof(ArgumentNullException))]
        set { _deviceId = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <inheritdoc />
    [ThrowsNothing]
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types must match exactly. A device descriptor therefore never equals an edge
        // node descriptor with the same group and edge node IDs, and the comparison stays
        // symmetric.
        if (obj.GetType() != GetType())
            return false;
        // This cast cannot fail after the type check above.
        return Equals((SparkplugDeviceDescriptor) obj);
    }

    /// <inheritdoc />
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // This uses the same fields as Equals, so equal descriptors hash alike. The IDs are
        // settable, so changing one while the instance is a key in a hashed collection makes it
        // unfindable there.
        return (base.GetHashCode() * 397) ^ _deviceId.GetHashCode();
    }

    /// <summary>
    /// Checks whether the specified device system group ID, edge node ID and device ID match the filter
    /// represented by this instance.
    /// </summary>
    /// <param name="groupId">The device system group ID to check, as a device ID (no wildcards).</param>
    /// <param name="edgeNodeId">The edge node ID to check, as a device ID (no wildcards).</param>
    /// <param name="deviceId">The device ID to check, as a device ID (no wildcards).</param>
    /// <returns><b>True</b> if the specified device system group ID, edge node ID and device ID match the filter; otherwise, <b>False</b>.</returns>
    [Throws(typeof(ArgumentNullException))]
    public bool Match(
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdValueDomain))]
        string groupId,
        [NotNull]
        [ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId,
        [NotNull]
        [ValueDomain(typeof(SparkplugDeviceIdValueDomain))]
        string deviceId)
    {
        // All three IDs are checked up front. A null device ID is rejected even when the group or
        // edge node would already fail to match.
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));

        // Each level is matched on its own against its stored filter, concrete ID first and filter
        // second. && stops early, so the device ID is tested only once group and edge node match.
        return Match(groupId, edgeNodeId) && MqttUtilities.MatchTopicFilter(deviceId, DeviceId);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    public override string ToString()
    {
        // For group "Plant", edge node "Line1" and device "Pump" this gives "Plant, Line1, Pump".
        // A default instance gives "#, #, #".
        return $"{base.ToString()}, {DeviceId}";
    }

    /// <summary>
    /// This always builds a SparkplugDeviceDescriptor. A further subclass must override it, or its
    /// clone would have this type and be unequal to the original under the exact-type rule in
    /// Equals.
    /// </summary>
    [ThrowsNothing]
    public override object Clone()
    {
        return DeepClone();
    }

    /// <inheritdoc />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base call goes first so the group and edge node IDs are stored as well.
        base.GetObjectData(info, context);
        // The key must stay as read by the deserialization constructor and distinct from the keys
        // the base classes add.
        info.AddValue("DeviceId", DeviceId);
    }

    /// <summary>
    /// Gets a deep clone. Stated not to throw so that it can return covariant return result.
    /// </summary>
    /// <returns>Deep clone.</returns>
    [NotNull]
    [ThrowsNothing]
    private SparkplugDeviceDescriptor DeepClone()
    {
        // Strings are immutable, so the field copy done by the copy constructor amounts to a deep
        // clone.
        return new SparkplugDeviceDescriptor(this);
    }

    /// <summary>
    /// Equals to other instance.
    /// </summary>
    /// <param name="other">Other instance to compare to.</param>
    /// <returns>True if equals.</returns>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] SparkplugDeviceDescriptor other)
    {
        // Equals(object) calls this only with a non-null instance of the exact same type.
        Always.RequiresNotNull(other, nameof(other));

        if (!base.Equals(other))
            return false;

        // String == compares the stored text ordinally and case-sensitively; it does not match
        // filters. A "#" descriptor is not equal to one holding a concrete device ID that "#"
        // would match.
        if (_deviceId != other._deviceId)
            return false;

        return true;
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
