/*
 * Defines fixed qualified-name keys for toolkit custom properties, one static class per kind of
 * configuration object, each key pairing a plain name with one shared toolkit namespace URI. The
 * connection-level keys are what the accessors of ToolkitPubSubConnectionDataCustomProperties pass
 * to their PropertyMap when reading and writing values kept in the connection properties. Each key
 * is a static readonly instance built once when its class is first used, so every accessor that
 * names a key gets the same object.
 */
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Keys for data set reader settings, in the same namespace URI as the connection keys below, so
/// within that namespace only the Name text tells the two sets apart.
/// </summary>
internal static class ToolkitDataSetReaderDataCustomPropertyNames
{
    /// <summary>
    /// The four queue-name keys (application, connection, endpoints, status) differ only in their
    /// Name text.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName ApplicationQueueName = new()
    {
        Name = "ApplicationQueueName",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName AssumeTopicTree = new()
    {
        Name = "AssumeTopicTree",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName CaptureMode = new()
    {
        Name = "CaptureMode",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName ConnectionQueueName = new()
    {
        Name = "ConnectionQueueName",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName DataSetIndex = new()
    {
        Name = "DataSetIndex",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName DataSetWriterName = new()
    {
        Name = "DataSetWriterName",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName EndpointsQueueName = new()
    {
        Name = "EndpointsQueueName",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// The reordering-area and sequence-restart keys come in pairs, one JSON-prefixed and one
    /// Uadp-prefixed further down, so each message encoding gets its own entry.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName JsonReorderingAreaSize = new()
    {
        Name = "JsonReorderingAreaSize",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName JsonSequenceRestartThreshold = new()
    {
        Name = "JsonSequenceRestartThreshold",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// Property name
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName MaximumChunkReassemblySequenceNumberDifference = new()
    {
        Name = "MaximumChunkReassemblySequenceNumberDifference",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName MessageOriginFilter = new()
    {
        Name = "MessageOriginFilter",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName OriginPattern = new()
    {
        Name = "OriginPattern",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName PromotedFieldsFilter = new()
    {
        Name = "PromotedFieldsFilter",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName StatusQueueName = new()
    {
        Name = "StatusQueueName",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName TopicPrefixes = new()
    {
        Name = "TopicPrefixes",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName UadpReorderingAreaSize = new()
    {
        Name = "UadpReorderingAreaSize",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName UadpSequenceRestartThreshold = new()
    {
        Name = "UadpSequenceRestartThreshold",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName WriterGroupName = new()
    {
        Name = "WriterGroupName",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };
}

/// <summary>
/// Keys behind the properties of ToolkitPubSubConnectionDataCustomProperties, one per property;
/// each Name equals its field name except MessageChannelBang.
/// </summary>
internal static class ToolkitPubSubConnectionDataCustomPropertyNames
{
    /// <summary>
    /// Read with GetBooleanValueOrNull, so the accessor can return null for this key, while the
    /// other Boolean keys here are read with a fallback default.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName AutoDecompressGZip = new()
    {
        Name = "AutoDecompressGZip",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// Read with a fallback of DefaultCustomCertificateSecurity, which is true.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName CustomCertificateSecurity = new()
    {
        Name = "CustomCertificateSecurity",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName FillInCyclicTimestamps = new()
    {
        Name = "FillInCyclicTimestamps",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// The Name carries a literal exclamation mark, "MessageChannel!", and it is this Name, not the
    /// field name, that the MessageChannelBang accessor hands to the PropertyMap, so editing it
    /// changes which stored property that accessor reads and writes.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName MessageChannelBang = new()
    {
        Name = "MessageChannel!",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName MqttCleanSession = new()
    {
        Name = "MqttCleanSession",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName MqttClientId = new()
    {
        Name = "MqttClientId",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName MqttFileCopyReceivedRoot = new()
    {
        Name = "MqttFileCopyReceivedRoot",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    [NotNull]
    public static readonly PortableQualifiedName MqttFileCopySentRoot = new()
    {
        Name = "MqttFileCopySentRoot",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// Read as Int32 milliseconds with a fallback of 60000, one minute.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName PublisherClockAheadIncrease = new()
    {
        Name = "PublisherClockAheadIncrease",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// The setter for this key rejects negative values with ArgumentOutOfRangeException; the getter
    /// falls back to 2000 milliseconds.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName PublisherStatusTimeoutIncrease = new()
    {
        Name = "PublisherStatusTimeoutIncrease",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// The setter for this key accepts -1 through 65535 and throws ArgumentOutOfRangeException
    /// otherwise; -1, which is also the fallback default, leaves the local port to the system,
    /// while 65535 is the highest port accepted.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName UdpLocalPort = new()
    {
        Name = "UdpLocalPort",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };

    /// <summary>
    /// Read with a fallback of false, so IPv4 is preferred unless this key is set to true.
    /// </summary>
    [NotNull]
    public static readonly PortableQualifiedName UdpPreferIpv6 = new()
    {
        Name = "UdpPreferIpv6",
        NamespaceUri = "http://brivinex.com/OpcUA/PubSub"
    };
}
