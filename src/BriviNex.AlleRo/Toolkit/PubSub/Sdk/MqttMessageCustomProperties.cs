namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

/// <summary>
/// MQTT message-specific parameters (custom properties) as <see cref="KeyValuePair{TKey,TValue}"/> objects (<see cref="String"/> -> <see cref="Object"/>).
/// </summary>
[Serializable]
[CLSCompliant(false)]
[ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
[DisplayName("MQTT Message Custom Properties")]
public sealed class MqttMessageCustomProperties : BriviNex.BaseLib.Info
{
    /// <summary>
    /// The prefix of the name.
    /// </summary>
    public const string PropertyNamePrefix = "message-";

    /// <summary>
    /// Parameterless constructor.
    /// </summary>
    public MqttMessageCustomProperties()
    {
    }

    /// <summary>
    /// Deep cloning constructor.
    /// </summary>
    public MqttMessageCustomProperties([NotNull] MqttMessageCustomProperties mqttMessageCustomProperties) : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(mqttMessageCustomProperties))
    {
        // The correlation bytes are copied so that the clone and the original never share one
        // array; the other members are values or immutable strings.
        CorrelationData = (byte[]?)mqttMessageCustomProperties.CorrelationData?.Clone();
        MessageExpiryInterval = mqttMessageCustomProperties.MessageExpiryInterval;
        ResponseTopic = mqttMessageCustomProperties.ResponseTopic;
        Retain = mqttMessageCustomProperties.Retain;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>
    /// True if the values are equal, false if not.
    /// </returns>
    [Pure]
    public static bool operator ==([CanBeNull] MqttMessageCustomProperties left,
    [CanBeNull] MqttMessageCustomProperties right)
    {
        // The static Equals handles null on either side, so two nulls compare equal and one null
        // compares unequal without throwing.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>
    /// True if the values are not equal, false if they are equal.
    /// </returns>
    [Pure]
    public static bool operator !=([CanBeNull] MqttMessageCustomProperties left,
    [CanBeNull] MqttMessageCustomProperties right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Correlation data.
    /// </summary>
    [CanBeNull]
    [DefaultValue((string?)null)]
    [DisplayName("Correlation Data")]
    [PropertyBehavior(true)]
    public byte[]? CorrelationData { get; set; }

    /// <summary>
    /// Message expiry interval.
    /// </summary>
    [DefaultValue((string?)null)]
    [DisplayName("Message Expiry Interval")]
    [PropertyBehavior(true)]
    public long? MessageExpiryInterval { get; set; }

    /// <summary>
    /// Response topic.
    /// </summary>
    [CanBeNull]
    [DefaultValue((string?)null)]
    [DisplayName("Response Topic")]
    [PropertyBehavior(true)]
    public string? ResponseTopic { get; set; }

    /// <summary>
    /// Retain.
    /// </summary>
    [DefaultValue(false)]
    [DisplayName("Retain")]
    [PropertyBehavior(true)]
    public bool Retain { get; set; }

    /// <summary>
    /// Makes a deep clone of this object.
    /// </summary>
    /// <returns>
    /// A deep cloned object.
    /// </returns>
    [Pure]
    public override object Clone()
    {
        // The clone goes through the copy constructor, so any new property has to be copied there
        // too, or clones will lose it.
        return DeepClone();
    }

    /// <inheritdoc />
    [Pure]
    public override bool Equals(object? obj)
    {
        // A reference check comes first, as a shortcut for comparing an instance with itself.
        if (ReferenceEquals(this, obj))
            return true;
        return (obj is MqttMessageCustomProperties other) && Equals(other);
    }

    /// <inheritdoc />
    [Pure]
    public override int GetHashCode()
    {
        // CorrelationData is left out of the hash because arrays hash by reference, and instances
        // with equal bytes must still hash alike. Equal objects therefore keep equal hashes.
        return HashCode.Combine(base.GetHashCode(), MessageExpiryInterval, ResponseTopic, Retain);
    }

    /// <summary>
    /// Makes a deep clone of this object.
    /// </summary>
    /// <returns>
    /// A deep cloned object.
    /// </returns>
    [NotNull]
    [Pure]
    private MqttMessageCustomProperties DeepClone()
    {
        return new MqttMessageCustomProperties(this);
    }

    /// <summary>
    /// Determines whether this object contains the same values as another.
    /// </summary>
    /// <param name="other">The object to compare with this instance.</param>
    /// <returns>
    /// True if this object contains the same values as the other; otherwise false.
    /// </returns>
    [Pure]
    private bool Equals([NotNull] MqttMessageCustomProperties other)
    {
        // The correlation data is compared byte by byte, not by reference. Any new property has to
        // be added here, in GetHashCode when it is not an array, and in the copy constructor.
        return base.Equals(other)
               && BriviNex.BaseLib.Collections.Generic.Utilities.EnumerableUtilities.SequenceEqual<byte>(CorrelationData, other.CorrelationData)
               && MessageExpiryInterval == other.MessageExpiryInterval
               && ResponseTopic == other.ResponseTopic
               && Retain == other.Retain;
    }
}
