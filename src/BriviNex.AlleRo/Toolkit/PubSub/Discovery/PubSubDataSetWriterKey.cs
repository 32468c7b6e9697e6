namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// A DataSetWriter key.
/// </summary>
[Designable(false)]
internal class PubSubDataSetWriterKey : PubSubPublisherKey
{
    /// <summary></summary>
    public PubSubDataSetWriterKey(
        [NotNull] PubSubConnectionDataType pubSubConnectionData, [CanBeNull] object publisherId,
        [CanBeNull] string writerGroupName, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName)
        : base(pubSubConnectionData.PassThroughNonNull(), publisherId)
    {
        // The ID, the writer name and the group name join the publisher part of the key; Equals
        // compares all three.
        this.DataSetWriterId = dataSetWriterId;
        this.DataSetWriterName = dataSetWriterName;
        this.WriterGroupName = writerGroupName;
    }

    /// <summary></summary>
    public PubSubDataSetWriterKey(
        [NotNull] PubSubDataSetWriterKey pubSubDataSetWriterKey)
        : base(pubSubDataSetWriterKey.PassThroughNonNull())
    {
        // Copies every field so a clone compares equal to its source; the base constructor copies
        // the publisher part.
        this.DataSetWriterId = pubSubDataSetWriterKey.DataSetWriterId;
        this.DataSetWriterName = pubSubDataSetWriterKey.DataSetWriterName;
        this.WriterGroupName = pubSubDataSetWriterKey.WriterGroupName;
    }

    /// <summary></summary>
    public static bool operator ==(
        [CanBeNull] PubSubDataSetWriterKey left, [CanBeNull] PubSubDataSetWriterKey right)
    {
        // Goes through object.Equals, so two nulls are equal and a null never reaches the instance
        // Equals.
        return Equals(left, right);
    }

    /// <summary></summary>
    public static bool operator !=(
        [CanBeNull] PubSubDataSetWriterKey left, [CanBeNull] PubSubDataSetWriterKey right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// The DataSetWriter Id.
    /// </summary>
    public ushort DataSetWriterId { get; }

    /// <summary>
    /// The DataSetWriter name.
    /// </summary>
    [CanBeNull]
    public string DataSetWriterName { get; }

    /// <summary>
    /// The WriterGroup name.
    /// </summary>
    [CanBeNull]
    public string WriterGroupName { get; }

    /// <summary></summary>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Exact type check, so a publisher key never equals a writer key that has the same
        // publisher part.
        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        return this.Equals((PubSubDataSetWriterKey)obj);
    }

    /// <summary></summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Leaves out WriterGroupName, which Equals compares; keys that differ only in group name
        // share a hash, which stays legal because equal keys still hash alike.
        return ((base.GetHashCode() * 397)
            ^ this.DataSetWriterId.GetHashCode()) * 397
            ^ (this.DataSetWriterName != null ? this.DataSetWriterName.GetHashCode() : 0);
    }

    /// <summary>
    /// Tests whether this key matches the parameter key.
    /// </summary>
    /// <remarks>
    /// Any members of the key currently set to null are left out of consideration during matching.
    /// </remarks>
    public bool Match([NotNull] PubSubDataSetWriterKey pubSubDataSetWriterKey)
    {
        // Check the base (publisher key)
        if (!base.Match(pubSubDataSetWriterKey))
        {
            // The publisher part must match first; a null PublisherId on this key matches any
            // publisher.
            return false;
        }

        // Check the WriterGroupName
        if (!string.IsNullOrEmpty(this.WriterGroupName))
        {
            // An empty or null group name on this key acts as a wildcard for any group.
            if (pubSubDataSetWriterKey.WriterGroupName != this.WriterGroupName)
            {
                return false;
            }
        }

        // Optionally check DataSetWriterId and DataSetWriterName
        if (this.DataSetWriterId != 0)
        {
            // A zero DataSetWriterId matches any writer ID.
            if (pubSubDataSetWriterKey.DataSetWriterId != this.DataSetWriterId)
            {
                return false;
            }
        }
        // The name is checked whenever it is set on this key, with or without an ID.
        if (!string.IsNullOrEmpty(this.DataSetWriterName))
        {
            if (pubSubDataSetWriterKey.DataSetWriterName != this.DataSetWriterName)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary></summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Writes publisher part, group, then "id/name", for example "..., G1, 5/W" or "..., , 0/"
        // when unset.
        return $"{base.ToString()}, {this.WriterGroupName}, {this.DataSetWriterId}/{this.DataSetWriterName}";
    }

    /// <summary></summary>
    public override Object Clone()
    {
        // Returns a new writer key via the copy constructor; the connection data and PublisherId
        // objects are shared, not copied.
        return this.DeepClone();
    }

    /// <summary></summary>
    protected bool Equals([NotNull] PubSubDataSetWriterKey other)
    {
        // Unlike Match, this is exact: null and empty strings differ and ID 0 is not a wildcard.
        return base.Equals(other)
               && this.DataSetWriterId == other.DataSetWriterId
               && this.DataSetWriterName == other.DataSetWriterName
               && this.WriterGroupName == other.WriterGroupName;
    }

    [NotNull]
    private PubSubDataSetWriterKey DeepClone()
    {
        return new PubSubDataSetWriterKey(this);
    }
}
