/*
 * Identifies a publisher by its PublisherId and PubSub connection data, and compares keys in two
 * ways. Equals and GetHashCode need both parts to be equal, while Match treats a null PublisherId
 * on this key as a wildcard. Connection data is always compared through
 * PubSubConnectionDataTypeConnectionOnlyEqualityComparer, so equality and hashing agree.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk;

/// <summary></summary>
[Designable(false)]
internal class PubSubPublisherKey
{
    /// <summary></summary>
    public PubSubPublisherKey(
        [NotNull] PubSubConnectionDataType pubSubConnectionData, [CanBeNull] object publisherId)
    {
        this.PublisherId = publisherId;
        this.PubSubConnectionData = pubSubConnectionData;
    }

    /// <summary></summary>
    public PubSubPublisherKey([NotNull] PubSubPublisherKey pubSubPublisherKey)
        : this(pubSubPublisherKey.PassThroughNonNull().PubSubConnectionData,
               pubSubPublisherKey.PassThroughNonNull().PublisherId)
    {
    }

    /// <summary></summary>
    public static bool operator ==(
        [CanBeNull] PubSubPublisherKey left, [CanBeNull] PubSubPublisherKey right)
    {
        // The static object.Equals handles null on either side before calling the override, so two
        // null keys compare equal.
        return Equals(left, right);
    }

    /// <summary></summary>
    public static bool operator !=(
        [CanBeNull] PubSubPublisherKey left, [CanBeNull] PubSubPublisherKey right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// The Publisher Id.
    /// </summary>
    [CanBeNull]
    public object PublisherId { get; }

    /// <summary>
    /// The PubSub connection data.
    /// </summary>
    [NotNull]
    public PubSubConnectionDataType PubSubConnectionData { get; }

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

        // Because the types must match exactly, a base key never equals a derived key such as
        // PubSubDataSetWriterKey, even when the publisher parts match.
        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        return this.Equals((PubSubPublisherKey)obj);
    }

    /// <summary></summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // A null PublisherId hashes as 0. Otherwise its hash is multiplied by 397 and XORed with
        // the connection hash; for example, a PublisherId hash of 2 contributes 794.
        return ((this.PublisherId?.GetHashCode() ?? 0) * 397)
               ^ PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default.GetHashCode(
                    this.PubSubConnectionData);
    }

    /// <summary>
    /// Tests whether this key matches the parameter key.
    /// </summary>
    /// <remarks>
    /// Any members of the key currently set to null are left out of consideration during matching.
    /// </remarks>
    public bool Match([NotNull] PubSubPublisherKey pubSubPublisherKey)
    {
        // This calls Equals on the stored ID, so boxed values of different numeric types do not
        // match; for example, a ushort 5 and an int 5 are unequal.
        if ((this.PublisherId != null) && !this.PublisherId.Equals(pubSubPublisherKey.PublisherId))
        {
            return false;
        }

        if (!PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default.Equals(this.PubSubConnectionData, pubSubPublisherKey.PubSubConnectionData))
        {
            return false;
        }

        return true;
    }

    /// <summary></summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        return $"{this.PubSubConnectionData}, {this.PublisherId}";
    }

    /// <summary></summary>
    [NotNull]
    public virtual object Clone()
    {
        return this.DeepClone();
    }

    /// <summary></summary>
    protected bool Equals([NotNull] PubSubPublisherKey other)
    {
        return Equals(this.PublisherId, other.PublisherId)
               && PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default.Equals(this.PubSubConnectionData, other.PubSubConnectionData);
    }

    [NotNull]
    private PubSubPublisherKey DeepClone()
    {
        // The copy holds the same PublisherId and connection data references as this key.
        return new PubSubPublisherKey(this);
    }
}
