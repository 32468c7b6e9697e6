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
/// Sparkplug edge node descriptor.
/// </summary>
[Serializable]
[DisplayName("Sparkplug Edge Node Descriptor")]
[ExceptionContractAnnotation(true)]
public class SparkplugEdgeNodeDescriptor : Info
{
    /// <summary>
    /// Default value of the <see cref="GroupId"/> property.
    /// </summary>
    public const string DefaultGroupId = "#";

    /// <summary>
    /// Default value of the <see cref="EdgeNodeId"/> property.
    /// </summary>
    public const string DefaultEdgeNodeId = "#";

    /// <summary>
    /// <see cref="EdgeNodeId"/> property.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _edgeNodeId = DefaultEdgeNodeId; // Will never be null in practice

    /// <summary>
    /// <see cref="GroupId"/> property.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _groupId = DefaultGroupId; // Will never be null in practice

    /// <summary>
    /// The instance constructor.
    /// </summary>
    [ThrowsNothing]
    public SparkplugEdgeNodeDescriptor()
        : this(DefaultGroupId, DefaultEdgeNodeId)
    {
    }

    /// <summary>
    /// The copy instance constructor.
    /// </summary>
    /// <param name="edgeNodeDescriptor">Edge node descriptor to create a copy of.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugEdgeNodeDescriptor([NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
        : this(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).GroupId, Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).EdgeNodeId)
    {
    }

    /// <summary>
    /// The side/complete instance constructor.
    /// </summary>
    /// <param name="groupId">Sparkplug group ID of an edge node or a filter.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugEdgeNodeDescriptor(
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
        string groupId)
    {
        // The edge node ID stays at its field default "#", so such a descriptor covers every edge
        // node of the group.
        Always.RequiresNotNull(groupId, nameof(groupId));
        _groupId = groupId;
    }

    /// <summary>
    /// The side/complete instance constructor.
    /// </summary>
    /// <param name="groupId">Sparkplug group ID of an edge node or a filter.</param>
    /// <param name="edgeNodeId">Sparkplug edge node ID of an edge node or a filter.</param>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugEdgeNodeDescriptor(
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
        string groupId,
        [NotNull]
        [ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))]
        string edgeNodeId)
    {
        // Both IDs are checked before either is assigned, so neither field can end up null.
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        _edgeNodeId = edgeNodeId;
        _groupId = groupId;
    }

    /// <summary>
    /// The deserialization constructor.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected SparkplugEdgeNodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // These keys must match those written in GetObjectData. SerializationInfo looks values up
        // by name, so the order of reading does not matter.
        _edgeNodeId = info.GetStringNotNull("EdgeNodeId");
        _groupId = info.GetStringNotNull("GroupId");
    }

    /// <summary>
    /// Null-object pattern implementation.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new static SparkplugEdgeNodeDescriptor Null => new SparkplugEdgeNodeDescriptor();

    /// <summary>
    /// Are the arguments equal to each other?
    /// </summary>
    /// <param name="left">Left parameter.</param>
    /// <param name="right">Right parameter.</param>
    /// <returns>True if equal.</returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] SparkplugEdgeNodeDescriptor left, [CanBeNull] SparkplugEdgeNodeDescriptor right)
    {
        // The static object.Equals handles nulls and then defers to the virtual Equals. A
        // comparison through a base-typed reference therefore still reaches the derived override.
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
        [CanBeNull] SparkplugEdgeNodeDescriptor left,
        [CanBeNull] SparkplugEdgeNodeDescriptor right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Sparkplug edge node ID.
    /// </summary>
    [DefaultValue(DefaultEdgeNodeId)]
    [Description("The Sparkplug edge node ID.")]
    [DisplayName("Edge Node ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))]
    public string EdgeNodeId
    {
        [ThrowsNothing]
        get { return _edgeNodeId; }
        // Only null is rejected. Wildcard strings are stored as given.
        [Throws(typeof(ArgumentNullException))]
        set { _edgeNodeId = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Sparkplug group ID of the edge node.
    /// </summary>
    [DefaultValue(DefaultGroupId)]
    [Description("The Sparkplug group ID of the edge node.")]
    [DisplayName("Group ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
    public string GroupId
    {
        [ThrowsNothing]
        get { return _groupId; }
        [Throws(typeof(ArgumentNullException))]
        set { _groupId = Always.PassThroughNonNull(value, nameof(value)); }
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
        // The runtime types must match exactly, so an edge node descriptor never equals a device
        // descriptor built from it.
        if (obj.GetType() != GetType())
            return false;
        return Equals((SparkplugEdgeNodeDescriptor) obj);
    }

    /// <inheritdoc />
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // unchecked lets the multiplications wrap instead of throwing when the project builds with
        // overflow checking on.
        unchecked
        {
            var hashCode = base.GetHashCode();
            // Base hash 1, edge node hash 3 and group hash 7 give 1*397^3 = 398, then 398*397^7 =
            // 158006^7 = 158001. Swapping the two steps gives a different value.
            hashCode = (hashCode * 397) ^ _edgeNodeId.GetHashCode();
            hashCode = (hashCode * 397) ^ _groupId.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Checks whether the specified device system group ID and edge node ID match the filter
    /// represented by this instance.
    /// </summary>
    /// <param name="groupId">The device system group ID to check, as a device ID (no wildcards).</param>
    /// <param name="edgeNodeId">The edge node ID to check, as a device ID (no wildcards).</param>
    /// <returns><b>True</b> if the specified device system group ID and edge node ID match the filter; otherwise, <b>False</b>.</returns>
    [Throws(typeof(ArgumentNullException))]
    public bool Match(
        [NotNull]
        [ValueDomain(typeof(SparkplugGroupIdValueDomain))]
        string groupId,
        [NotNull]
        [ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId)
    {
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        // Each level passes the concrete ID first and the stored filter second. Group and edge
        // node are matched separately, so a wildcard applies to its own level only. && skips the
        // edge node test when the group fails.
        return MqttUtilities.MatchTopicFilter(groupId, GroupId) && MqttUtilities.MatchTopicFilter(edgeNodeId, EdgeNodeId);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    public override string ToString()
    {
        // A default instance gives "#, #". The device descriptor appends its device ID to this
        // text.
        return $"{GroupId}, {EdgeNodeId}";
    }

    /// <summary>
    /// This builds a SparkplugEdgeNodeDescriptor only. Subclasses override it, as the device
    /// descriptor does, so a clone keeps its type and stays equal under the exact-type rule.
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

        // Base data goes first. The keys below must match the deserialization constructor and stay
        // distinct from those written by the device descriptor and the base class.
        base.GetObjectData(info, context);
        info.AddValue("EdgeNodeId", EdgeNodeId);
        info.AddValue("GroupId", GroupId);
    }

    /// <summary>
    /// Gets a deep clone. Stated not to throw so that it can return covariant return result.
    /// </summary>
    /// <returns>Deep clone.</returns>
    [NotNull]
    [ThrowsNothing]
    private SparkplugEdgeNodeDescriptor DeepClone()
    {
        // Strings are immutable, so copying the two references is a full deep clone.
        return new SparkplugEdgeNodeDescriptor(this);
    }

    /// <summary>
    /// Equals to other instance.
    /// </summary>
    /// <param name="other">Other instance to compare to.</param>
    /// <returns>True if equals.</returns>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] SparkplugEdgeNodeDescriptor other)
    {
        // Equals(object) calls this only with a non-null instance of the same type.
        Always.RequiresNotNull(other, nameof(other));

        if (!base.Equals(other))
            return false;

        // This is an ordinal, case-sensitive text comparison, not filter matching, so "#" does not
        // equal an ID it would match.
        if (_edgeNodeId != other._edgeNodeId)
            return false;

        if (_groupId != other._groupId)
            return false;

        return true;
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
