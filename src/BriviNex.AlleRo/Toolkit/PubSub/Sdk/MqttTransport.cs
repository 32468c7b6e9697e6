/*
 * Adapts the generic message-channel PubSub transport to MQTT, covering both sending and
 * receiving. On the send side, writer groups and dataset writers are registered in two
 * lock-guarded record maps as they join. Each outgoing payload is then wrapped in an MQTT message
 * that carries retain, expiry, response-topic and correlation settings, plus user properties built
 * from configured properties and promoted fields. On the receive side, messages are filtered by
 * the UAMessageType user property, content type, payload format and promoted fields. When a
 * standard topic tree is assumed, the topic levels are parsed to fill in and check publisher,
 * writer group and dataset writer locators. The channel can be teed so that received or sent
 * messages are also copied to files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.Json;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json;
using BriviNex.BaseLib.Communication;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// A OPC UA transport that uses <a href="https://en.wikipedia.org/wiki/MQTT">MQTT</a>.
/// </summary>
[DisplayName(@"MQTT Transport")]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
internal class MqttTransport : MessageChannelTransport<
    MqttMessageChannelDescriptor, MqttReceiveTopicDescriptor, MqttSendTopicDescriptor,
    (object? handle, string topic, MqttMessage message),
    (object? handle, MqttMessage message), BrokerConnectionTransportDataType>
{
    /// <summary>
    /// Connection properties whose names start with this prefix become MQTT connection user
    /// properties, with the prefix removed.
    /// </summary>
    private const string ConnectionPropertyNamePrefix = @"connection-";

    /// <summary>
    /// Built lazily on first use by GetEnvelopeMappingResult. User-property encoding and
    /// promoted-field comparison share it, so the JSON mapping is created at most once per
    /// transport.
    /// </summary>
    [NotNull]
    private readonly Initialize<ValueResult<IEnvelopeMapping>> _initializeEnvelopeMappingResult;

    /// <summary>
    /// Built lazily on first use by GetApplicationUriString. Its value is the namespace in which
    /// connection and message properties are looked up when user properties are made.
    /// </summary>
    [NotNull]
    private readonly Initialize<string> _initializeApplicationUriString;

    /// <summary>
    /// Send topic records for data messages, by writer group.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<WriterGroupDataType, MqttSendTopicRecord> _dataSendTopicRecordDictionary =
        new(ReferenceEqualityComparer<WriterGroupDataType>.Default);

    /// <summary>
    /// Send topic records for metadata messages, by dataset writer.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<DataSetWriterDataType, MqttSendTopicRecord> _metaDataSendTopicRecordDictionary =
        new(ReferenceEqualityComparer<DataSetWriterDataType>.Default);

    /// <summary>
    /// Constructor.
    /// </summary>
    [ThrowsNothing]
    public MqttTransport(
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [ItemCanBeNull] [NotNull] PublishedDataSetDataTypeCollection? publishedDataSetDataCollection,
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] IReceiveMessageMapping receiveMessageMapping, [NotNull] ISendMessageMapping sendMessageMapping)
        : base(
            timing.PassThroughNonNull(nameof(timing)),
            systemClock.PassThroughNonNull(nameof(systemClock)),
            dataTypeSchemaHeader.PassThroughNonNull(nameof(dataTypeSchemaHeader)),
            pubSubConnectionData.PassThroughNonNull(nameof(pubSubConnectionData)),
            publishedDataSetDataCollection.PassThroughNonNull(nameof(publishedDataSetDataCollection)),
            serviceProvider.PassThroughNonNull(nameof(serviceProvider)),
            receiveMessageMapping.PassThroughNonNull(nameof(receiveMessageMapping)),
            sendMessageMapping.PassThroughNonNull(nameof(sendMessageMapping)))

    {
        // Both initializers only store the factory method here. Neither the service provider nor
        // the JSON mapping is touched until the value is first read.
        _initializeApplicationUriString = new Initialize<string>(GetApplicationUriString);
        _initializeEnvelopeMappingResult = new Initialize<ValueResult<IEnvelopeMapping>>(GetEnvelopeMappingResult);
    }

    /// <summary>
    /// Applies the reader's own filters to locators that may have been completed from the topic. An
    /// unset PublisherId, or an empty writer-group or dataset-writer name, imposes no constraint. A
    /// set value must match, or the message is rejected.
    /// </summary>
    [ThrowsNothing]
    private static bool AcceptPubSubLocators(
        [NotNull] DataSetReaderDataType dataSetReaderData,
        [NotNull] ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties,
        [NotNull] PubSubLocators pubSubLocators)
    {
        // If PublisherId property is specified but does not match the expected value, reject.
        object? publisherId = dataSetReaderData.PublisherId.Value;
        // The comparison is told that the locator's publisher ID may have been coerced to a
        // string, since a value taken from a topic level is always a string.
        if (publisherId is not null && !NetworkMessageProcessor.PublisherIdsEqual(
                pubSubLocators.PublisherId, publisherId,
                wasCoercedToString: true))
        {
            return false;
        }

        // If WriterGroupName property is specified but does not match the expected value, reject.
        if(!String.IsNullOrEmpty(toolkitDataSetReaderDataCustomProperties.WriterGroupName) &&
            pubSubLocators.WriterGroupName != toolkitDataSetReaderDataCustomProperties.WriterGroupName)
        {
            return false;
        }

        // If DataSetWriterName property is specified but does not match the expected value, reject.
        if(!String.IsNullOrEmpty(toolkitDataSetReaderDataCustomProperties.DataSetWriterName) &&
            pubSubLocators.DataSetWriterName != toolkitDataSetReaderDataCustomProperties.DataSetWriterName)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Splits a topic on '/' and assigns, in order, the prefix levels, then encoding, message type,
    /// publisher ID, writer group and dataset writer. It stops at the end of the topic, so outputs
    /// past that point stay null. The return value says whether the number of levels consumed lies
    /// within the given bounds. Example: "opcua/json/data/pub1/wg1" with one prefix consumes five
    /// levels and fills everything except dataSetWriter.
    /// </summary>
    [ThrowsNothing]
    private static bool ParseStandardTopicName(
        [NotNull] string topicName, int prefixCount, int minimumLevels, int maximumLevels,
        [ItemNotNull] [NotNull] out string[] prefixes, [CanBeNull] out string encoding,
        [CanBeNull] out string messageType, [CanBeNull] out string publisherId,
        [CanBeNull] out string writerGroup, [CanBeNull] out string dataSetWriter)
    {
        // A topic without '/' gives a single component, and two adjacent slashes give an empty
        // component in that position.
        string[] components = topicName.Split('/');
        prefixes = components.Take(prefixCount).ToArray();
        encoding = default;
        messageType = default;
        publisherId = default;
        writerGroup = default;
        dataSetWriter = default;

        // level counts the components consumed so far. It starts at the number of prefixes
        // actually taken, which is less than prefixCount when the topic is shorter than the
        // prefix.
        int level = prefixes.Length;
        if (level >= components.Length)
        {
            // Each early return checks the count reached so far against the bounds. A topic that
            // ends before the required levels yields false with the remaining outputs still null.
            return minimumLevels <= level && level <= maximumLevels;
        }

        encoding = components[level];
        level++;
        if (level >= components.Length)
        {
            return minimumLevels <= level && level <= maximumLevels;
        }

        messageType = components[level];
        level++;
        if (level >= components.Length)
        {
            return minimumLevels <= level && level <= maximumLevels;
        }

        publisherId = components[level];
        level++;
        if (level >= components.Length)
        {
            return minimumLevels <= level && level <= maximumLevels;
        }

        writerGroup = components[level];
        level++;
        if (level >= components.Length)
        {
            return minimumLevels <= level && level <= maximumLevels;
        }

        dataSetWriter = components[level];
        level++;

        return minimumLevels <= level && level <= maximumLevels;
    }

    /// <inheritdoc/>
    public override string MappingName => "Mqtt";

    /// <summary>
    /// Runs the base acceptance first, then, only under AssumeTopicTree, takes locators from the
    /// topic (the notification header's Origin) as a "Data" message. It filters them against the
    /// reader settings and swaps in a copy of the notification whose header carries the completed
    /// locators.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public override bool PreprocessDataSet(
        DataSetReaderDataType dataSetReaderData, ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties,
        string messageMappingName,
        ref DataSetNotification newDataSetNotification)
    {
        // Invoke the base.
        bool result = base.PreprocessDataSet(
            dataSetReaderData, toolkitDataSetReaderDataCustomProperties, messageMappingName, ref newDataSetNotification);
        if (!result)
        {
            return false;
        }

        // If the option of being specific about the received topic isn't checked, there's nothing to check here, and the result of accepting is the default.
        if (!toolkitDataSetReaderDataCustomProperties.AssumeTopicTree)
        {
            return true;
        }

        // Get the current notification header.
        var oldNotificationHeader = newDataSetNotification.NotificationHeader;

        // Initialize a new instance of PubSubLocators for use in further processing of the contents.
        PubSubLocators newPubSubLocators = new PubSubLocators(oldNotificationHeader);

        // Origin must be the topic string for this to succeed. Any other origin rejects the
        // notification.
        if (!this.PreprocessPubSubLocators(
                toolkitDataSetReaderDataCustomProperties, oldNotificationHeader.Origin, messageMappingName, @"Data",
                ref newPubSubLocators))
        {
            return false;
        }

        // The reader filters are checked against the merged locators, so a value found only in the
        // topic can still cause rejection.
        if (!AcceptPubSubLocators(dataSetReaderData, toolkitDataSetReaderDataCustomProperties, newPubSubLocators))
        {
            return false;
        }

        // Replace the notification header.
        NotificationHeader newNotificationHeader =
            oldNotificationHeader.MemberwiseCloneWith(newPubSubLocators);
        // Copies are made instead of mutating the header or notification; the caller sees the
        // change through the ref parameter.
        newDataSetNotification = newDataSetNotification.MemberwiseCloneWith(newNotificationHeader);

        return true;
    }

    [Throws(typeof(ArgumentNullException))]
    public override bool PreprocessMetaData(
        DataSetReaderDataType dataSetReaderData,
        ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties,
        string messageMappingName,
        ref MetaDataNotification newMetaDataNotification)
    {
        // Invoke the base.
        bool result = base.PreprocessMetaData(
            dataSetReaderData, toolkitDataSetReaderDataCustomProperties, messageMappingName, ref newMetaDataNotification);
        if (!result)
        {
            return false;
        }

        // If the option of being specific about the received topic isn't checked, there's nothing to check here, and the result of accepting is the default.
        if (!toolkitDataSetReaderDataCustomProperties.AssumeTopicTree)
        {
            return true;
        }

        // Get the current notification header.
        var oldNotificationHeader = newMetaDataNotification.NotificationHeader;

        // Initialize a new instance of PubSubLocators for use in further processing of the contents.
        PubSubLocators newPubSubLocators = new PubSubLocators(oldNotificationHeader);

        if (!this.PreprocessPubSubLocators(
                toolkitDataSetReaderDataCustomProperties, oldNotificationHeader.Origin, messageMappingName, @"Metadata",
                ref newPubSubLocators))
        {
            return false;
        }

        if (!AcceptPubSubLocators(dataSetReaderData, toolkitDataSetReaderDataCustomProperties, newPubSubLocators))
        {
            return false;
        }

        // Replace the notification header.
        NotificationHeader newNotificationHeader =
            oldNotificationHeader.MemberwiseCloneWith(newPubSubLocators);
        newMetaDataNotification = newMetaDataNotification.MemberwiseCloneWith(newNotificationHeader);

        return true;
    }

    /// <summary>
    /// Under AssumeTopicTree, parses the topic and requires the expected prefixes, the lower-cased
    /// mapping name as encoding, and the lower-cased message type name. Locator values missing from
    /// the incoming locators are then filled from the topic. Example: mapping "Json" and type
    /// "Data" need the levels "json" and "data".
    /// </summary>
    [ThrowsNothing]
    public override bool PreprocessPubSubLocators(
        ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties,
        [CanBeNull] object? origin, string expectedMessageMappingName, string expectedMessageTypeName,
        ref PubSubLocators pubSubLocators)
    {
        // Invoke the base.
        bool result = base.PreprocessPubSubLocators(
            toolkitDataSetReaderDataCustomProperties, origin, expectedMessageMappingName, expectedMessageTypeName,
            ref pubSubLocators);
        if (!result)
        {
            return false;
        }

        // If the option of being specific about the received topic isn't checked, there's nothing to check here, and the result of accepting is the default.
        if (!toolkitDataSetReaderDataCustomProperties.AssumeTopicTree)
        {
            return true;
        }

        // Cast "origin" into the type it is expected to have.
        if(origin is not string topicName)
        {
            // Without AssumeTopicTree the origin is never inspected; with it, a non-string origin
            // means no topic to parse.
            return false;
        }

        // We expect the "origin"/topic to adhere to <prefix/>/<encoding>/<messageType>/<publisherId>/<1..2 more levels>,
        // where <prefix> is one or more levels and each of <encoding>, <messageType>, and <publisherId> a single level, and <more levels> are one additional level
        // in the case of metadata messages or one or two additional levels in the case of data messages.
        string[] expectedTopicPrefixes = toolkitDataSetReaderDataCustomProperties.TopicPrefixes;
        // The number of configured prefixes fixes where the encoding level sits in the topic.
        int prefixCount = expectedTopicPrefixes.Length;

        // Both bounds count prefix levels plus the fixed levels after them.
        int minimumLevels;
        int maximumLevels;
        // Only "Data" and "Metadata" are recognised; any other message type name rejects.
        switch (expectedMessageTypeName)
        {
            case "Data":
                // Data topics need prefix, encoding, type, publisher and writer group, with the
                // dataset writer optional. With two prefixes, 6 or 7 levels are accepted.
                minimumLevels = prefixCount + 4;
                maximumLevels = prefixCount + 5;
                break;

            // Metadata topics need all five levels after the prefix, dataset writer included. With
            // two prefixes, exactly 7 levels are needed.
            case "Metadata":
                minimumLevels = prefixCount + 5;
                maximumLevels = prefixCount + 5;
                break;

            default:
                return false;
        }

        // The out values are null past the end of the topic, so a short topic leaves the later
        // ones unset.
        if(!ParseStandardTopicName(topicName, prefixCount, minimumLevels, maximumLevels, out string[] prefixes,
                out string? encoding, out string? messageType, out string? publisherString,
                out string? writerGroupName, out string? dataSetWriterName))
        {
            return false;
        }

        // Guards the prefix loop below, which indexes prefixes by position up to prefixCount.
        if (prefixes.Length != prefixCount)
        {
            return false;
        }

        // Check that the prefixes are as expected. Only check those positions that have non-empty expected values.
        for (int i = 0; i < prefixCount; i++)
        {
            // An empty expected prefix acts as a single-level wildcard in that position.
            if (!String.IsNullOrEmpty(expectedTopicPrefixes[i]) && prefixes[i] != expectedTopicPrefixes[i])
            {
                return false;
            }
        }

        // Check that the encoding / message mapping is as expected, lower-cased.
        if (encoding != expectedMessageMappingName.ToLowerInvariant())
        {
            return false;
        }

        // Check that the message type are as expected, lower-cased.
        if (messageType != expectedMessageTypeName.ToLowerInvariant())
        {
            return false;
        }

        // We expect that the values from the "origin"/topic would be used, but only in the case when the locators don't already have a specific value for the property.
        object? newPublisherId = pubSubLocators.PublisherId;
        // IDs have no topic level, so the numeric writer-group and dataset-writer IDs always pass
        // through unchanged.
        ushort newWriterGroupId = pubSubLocators.WriterGroupId;
        string? newWriterGroupName = pubSubLocators.WriterGroupName;
        ushort newDataSetWriterId = pubSubLocators.DataSetWriterId;
        string? newDataSetWriterName = pubSubLocators.DataSetWriterName;

        // The publisher ID from the topic is adopted whenever the locators have none. This happens
        // even if it is null, which leaves the result unset.
        if (pubSubLocators.PublisherId == default)
        {
            newPublisherId = publisherString;
        }

        // Names already present in the locators take precedence over the topic, and a missing
        // topic level never clears them.
        if(writerGroupName != default && pubSubLocators.WriterGroupName == default)
        {
            newWriterGroupName = writerGroupName;
        }

        if(dataSetWriterName != default && pubSubLocators.DataSetWriterName == default)
        {
            newDataSetWriterName = dataSetWriterName;
        }

        // A new locator set replaces the caller's instead of being modified in place.
        PubSubLocators newPubSubLocators = new PubSubLocators(newPublisherId, newWriterGroupId, newWriterGroupName, newDataSetWriterId, newDataSetWriterName);
        pubSubLocators = newPubSubLocators;
        
        return true;
    }

    /// <summary>
    /// The application's URI string, or <c>null</c> if it is not available.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    protected string? ApplicationUriString => _initializeApplicationUriString.Value;

    /// <summary>
    /// Gzip-compressed payloads are decompressed automatically unless configured otherwise.
    /// </summary>
    [ThrowsNothing]
    protected override bool DefaultAutoDecompressGZip => true;

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override bool TopicsSupportRequired => true;

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override ValueResult<IMessageChannel<(object? handle, string topic, MqttMessage message), (object? handle, MqttMessage message)>> CreateMessageChannel()
    {
        // Get the base implementation.
        var messageChannelResult = base.CreateMessageChannel();
        // A failed base result is passed on unchanged, and no tee channels are created.
        if (!messageChannelResult.Succeeded)
        {
            return messageChannelResult;
        }
        var messageChannel = messageChannelResult.Value;
        
        // The file-copy roots come from the connection's custom properties. An empty or null root
        // disables that copy.
        var toolkitDataSourceConnectionDataCustomProperties = ToolkitPubSubConnectionDataCustomProperties;
        // Received messages are copied to files under this root.
        string? mqttFileCopyReceivedRoot = toolkitDataSourceConnectionDataCustomProperties.MqttFileCopyReceivedRoot;
        if (!String.IsNullOrEmpty(mqttFileCopyReceivedRoot))
        {
            // The copy channel is described as send-only, because it only writes out what the
            // primary channel receives.
            var secondaryMessageChannel = new FileMqttMessageChannel(
                new MqttMessageChannelDescriptor(false, true) { },
                Timing, SystemClock, ServiceProvider) { PhysicalFileProviderRoot = mqttFileCopyReceivedRoot };
            // Received messages pass through the primary channel and are also written to the file
            // channel. The topic becomes the file channel's send topic, and the message is sent
            // without a handle.
            messageChannel =
                new TopicalizedReceivedTeeMessageChannel<
                    (object? handle, string topic, MqttMessage message), (object? handle, MqttMessage message),
                    MqttReceiveTopicDescriptor, MqttSendTopicDescriptor
                >(messageChannel, secondaryMessageChannel,
                    tuple => new(default, tuple.message), tuple => new(tuple.topic), (tuple, handle) => new(handle, tuple.message));
        }

        // Sent messages are copied to files under this root.
        string? mqttFileCopySentRoot = toolkitDataSourceConnectionDataCustomProperties.MqttFileCopySentRoot;
        if (!String.IsNullOrEmpty(mqttFileCopySentRoot))
        {
            var secondaryMessageChannel = new FileMqttMessageChannel(
                new MqttMessageChannelDescriptor(false, true) { },
                Timing, SystemClock, ServiceProvider) { PhysicalFileProviderRoot = mqttFileCopySentRoot };
            // Wraps whatever channel came before, possibly the received tee, so both copies can be
            // active at once. Each sent message is forwarded with its handle, and the handle is
            // mapped to the secondary channel.
            messageChannel =
                new TopicalizedSentTeeMessageChannel<
                    (object? handle, string topic, MqttMessage message), (object? handle, MqttMessage message),
                    MqttReceiveTopicDescriptor, MqttSendTopicDescriptor
                >(messageChannel, secondaryMessageChannel,
                    tuple => tuple.handle, (tuple, handle) => new(handle, tuple.message));
        }
        
        // The result may be the base channel, or it may be wrapped in one or two tee layers.
        return ValueResult.Success(messageChannel);
    }

    /// <inheritdoc/>
    protected override void DisjoinDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData, [CanBeNull] object? metaDataSendTopicHandle)
    {
        // Invoke the base.
        base.DisjoinDataSetWriter(writerGroupData, dataSetWriterData, metaDataSendTopicHandle);

        // Remove the information about the send topic.
        if (metaDataSendTopicHandle is not null)
        {
            // Every access to this map takes a lock on the map itself, because joins, disjoins and
            // sends may run on different threads.
            lock (_metaDataSendTopicRecordDictionary)
            {
                _metaDataSendTopicRecordDictionary.RemoveExisting(dataSetWriterData);
            }
        }
    }

    /// <inheritdoc/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void DisjoinWriterGroup(WriterGroupDataType writerGroupData, [CanBeNull] object? dataSendTopicHandle)
    {
        // Invoke the base.
        base.DisjoinWriterGroup(writerGroupData, dataSendTopicHandle);

        // Remove the information about the send topic.
        if (dataSendTopicHandle is not null)
        {
            // The record is removed after the base has detached the writer group. This mirrors the
            // join, which adds it before the base runs.
            lock (_dataSendTopicRecordDictionary)
            {
                _dataSendTopicRecordDictionary.RemoveExisting(writerGroupData);
            }
        }
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override ReceiveTopicState ExtractReceiveTopicState((object? handle, string topic, MqttMessage message) receiveMessage)
    {
        // The handle is expected to be the ReceiveTopicState that the base attached to the
        // subscription, and it is cast without a check.
        return (ReceiveTopicState)receiveMessage.handle!;
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override bool FilterReceiveMessage((object? handle, string topic, MqttMessage message) receiveMessage)
    {
        // Invoke the base.
        if (!base.FilterReceiveMessage(receiveMessage))
        {
            return false;
        }

        // Check the UAMessageType user property.
        ReceiveTopicState receiveTopicState = (ReceiveTopicState)receiveMessage.handle!;
        // The message type the subscription expects, compared against the sender's UAMessageType
        // user property.
        string uaMessageType = receiveTopicState.UAMessageType;
        var userProperties = receiveMessage.message.UserProperties;
        // When the property is absent, FirstOrDefault returns a default pair, so the value is
        // null.
        string? uaMessageTypeUserProperty = userProperties.FirstOrDefault(pair => pair.Key == "UAMessageType").Value;
        // A missing or empty UAMessageType property passes, and only a differing non-empty value
        // rejects.
        if (!String.IsNullOrEmpty(uaMessageTypeUserProperty) && uaMessageTypeUserProperty != uaMessageType)
        {
            return false;
        }

        // Filter the Content-Type.
        string inputContentType = receiveMessage.message.ContentType ?? String.Empty;
        if (!ReceiveMessageMapping.AcceptInputContentType(inputContentType))
        {
            return false;
        }

        // Filter the encoding.
        byte? payloadFormatIndicator = receiveMessage.message.PayloadFormatIndicator;
        // MQTT payload format indicator 1 marks UTF-8 character data. Any other value, or none, is
        // passed as an empty encoding name.
        string inputEncodingName = (payloadFormatIndicator is 1) ? @"utf-8" : String.Empty;
        if (!ReceiveMessageMapping.AcceptInputEncodingName(inputEncodingName))
        {
            return false;
        }

        // Get the promoted fields.
        KeyValuePairCollection? promotedFieldsFilter = GetPromotedFieldsFilter(receiveTopicState);
        
        // Check the promoted fields
        if (promotedFieldsFilter is not null)
        {
            // Promoted-field filtering compares the filter against the message's user properties
            // by name.
            var userPropertyDictionary = userProperties.ToDictionary(pair => pair.Key, pair => pair.Value);
            if (!AcceptPromotedFields(promotedFieldsFilter, userPropertyDictionary))
            {
                return false;
            }
        }
        
        return true;
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override ValueResult<MqttSendTopicDescriptor> GetDataSendTopicDescriptor(WriterGroupDataType writerGroupData)
    {
        // The writer group must carry broker transport settings, or the descriptor fails with the
        // settings error.
        var transportSettingsResult = writerGroupData.TransportSettings.GetBodyNotNull<BrokerWriterGroupTransportDataType>(
            nameof(WriterGroupDataType) + ".TransportSettings");
        if (!transportSettingsResult.Succeeded)
        {
            return ValueResult.FromFailed<MqttSendTopicDescriptor>(transportSettingsResult);
        }

        var transportSettings = transportSettingsResult.Value;
        // The delivery guarantee is translated to an MQTT QoS level by ToMqttQoS.
        byte qualityOfService = transportSettings.RequestedDeliveryGuarantee.ToMqttQoS();
        string queueName = transportSettings.QueueName ?? String.Empty;
        
        // A writer group cannot send without a queue name, so an empty one fails with error 21302
        // instead of yielding a topic.
        if (String.IsNullOrEmpty(queueName))
        {
            return ValueResult.Failure<MqttSendTopicDescriptor>(new UAEngineException(
                21302,
                $@"OPC-UA MQTT transport: The send queue name is empty (writer group '{writerGroupData.Name}')."));
        }

        return ValueResult.Success(new MqttSendTopicDescriptor(queueName, qualityOfService));
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override IObservable<(byte[] payload, IEnumerable<DataSetMessage> dataSetMessages)>? GetDataSendObservable(
        WriterGroupDataType writerGroupData)
    {
        // A null base observable means there is nothing to send for this group, and null is
        // returned unchanged.
        IObservable<(byte[] payload, IEnumerable<DataSetMessage> dataSetMessages)>? observable = base.GetDataSendObservable(writerGroupData);
        if (observable is null)
        {
            return null;
        }
        // Retain is taken from the group properties and defaults to false for data messages.
        var mqttMessageCustomProperties = MqttMessageCustomPropertiesUtilities.CreateFrom(DataTypeSchemaHeader, writerGroupData.GroupProperties, defaultRetain: false);
        if (!mqttMessageCustomProperties.Retain)
        {
            // When retain is off, an empty payload with no dataset messages is emitted before any
            // real payload.
            observable = observable.StartWith((Array.Empty<byte>(), Enumerable.Empty<DataSetMessage>()));
        }
        return observable;
    }

    /// <summary>
    /// Return the default client ID.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected virtual string GetDefaultClientId()
    {
        // The connection name seeds the generated client ID. An unnamed connection passes an empty
        // string.
        string dataSink = PubSubConnectionData.Name ?? String.Empty;
        return MqttUtilities.GenerateClientId(dataSink);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override ValueResult<string> GetDefaultMessageChannelTypeName(string interfaceName, string urlString, BrokerConnectionTransportDataType transportSettings)
    {
        // Handle the special case of file-based communication.
        if (UriUtilities.IsFile(urlString))
        {
            // File URLs are served by the file-based MQTT channel, named by its assembly-qualified
            // type name.
            var type = typeof(FileMqttMessageChannel);
            string? assemblyQualifiedName = type.AssemblyQualifiedName;
            return !String.IsNullOrEmpty(assemblyQualifiedName)
                ? ValueResult.Success(assemblyQualifiedName)
                : ValueResult.Failure<string>(new CustomException($@"Could not determine the assembly-qualified name of the type ""{type}"", possibly because it represents a generic type parameter.").SetErrorId(@"BriviNex.{8A2BFAB9}"));
        }

        // All other URLs use this fixed assembly-qualified type name for the broker client
        // channel.
        return ValueResult.Success("BriviNex.MqttNet.ManagedMqttClientMessageChannel,BriviNex.MqttNet");
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override ValueResult<MqttMessageChannelDescriptor> GetMessageChannelDescriptor(
        string interfaceName, string urlString, BrokerConnectionTransportDataType transportSettings)
    {
        // Get MQTT Client Id
        string? mqttClientId = ToolkitPubSubConnectionDataCustomProperties.MqttClientId;
        // A configured client ID wins, and an empty one falls back to the generated default.
        if (String.IsNullOrEmpty(mqttClientId))
        {
            mqttClientId = GetDefaultClientId();
        }

        // Get Clean Session
        bool cleanSession = ToolkitPubSubConnectionDataCustomProperties.MqttCleanSession;

        // Make user properties
        StringStringDictionary userProperties = new();

        // Without an application URI there is no namespace to search, so no connection user
        // properties are added.
        string? applicationUriString = ApplicationUriString;
        if (applicationUriString is not null)
        {
            // Only connection properties in the application URI namespace that start with
            // "connection-" are used. For example, "connection-site" becomes user property "site".
            userProperties.AddRange(this.MakeUserProperties(
                new PropertyMap(this.PubSubConnectionData.ConnectionProperties, this.DataTypeSchemaHeader.Namespaces),
                applicationUriString, ConnectionPropertyNamePrefix));
        }

        // Create the result.
        var connectionDescriptor = new MqttMessageChannelDescriptor(
            canReceive: DataSink is not null || MetaDataSink is not null || CaptureSink is not null,
            canSend: DataSource is not null || MetaDataSource is not null,
            interfaceName, urlString, mqttClientId, cleanSession,
            userProperties);

        return ValueResult.Success(connectionDescriptor);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override IObservable<byte[]>? GetMetaDataSendObservable(WriterGroupDataType writerGroupData,
        DataSetWriterDataType dataSetWriterData)
    {
        // A null base observable means no metadata is sent for this writer, and null is returned
        // unchanged.
        IObservable<byte[]>? observable = base.GetMetaDataSendObservable(writerGroupData, dataSetWriterData);
        if (observable is null)
        {
            return null;
        }
        // For metadata, retain defaults to true and is read from the dataset writer's properties.
        var mqttMessageCustomProperties = MqttMessageCustomPropertiesUtilities.CreateFrom(DataTypeSchemaHeader, dataSetWriterData.DataSetWriterProperties, defaultRetain: true);
        if (!mqttMessageCustomProperties.Retain)
        {
            // When retain is off, an empty payload is emitted before any metadata payload.
            observable = observable.StartWith(Array.Empty<byte>());
        }
        return observable;
    }
    
    /// <inheritdoc/>
    [ThrowsNothing]
    protected override ValueResult<MqttSendTopicDescriptor?> GetMetaDataSendTopicDescriptor(WriterGroupDataType writerGroupData,
        DataSetWriterDataType dataSetWriterData)
    {
        // Metadata QoS and queue name come from the dataset writer's broker transport settings.
        var transportSettingsResult = dataSetWriterData.TransportSettings.GetBodyNotNull<BrokerDataSetWriterTransportDataType>(
            nameof(DataSetWriterDataType) + ".TransportSettings");
        if (!transportSettingsResult.Succeeded)
        {
            return ValueResult.FromFailed<MqttSendTopicDescriptor?>(transportSettingsResult);
        }

        var transportSettings = transportSettingsResult.Value;
        byte qualityOfService = transportSettings.RequestedDeliveryGuarantee.ToMqttQoS();

        // An empty metadata queue name is not an error. It yields a successful null descriptor,
        // meaning no metadata topic for this writer.
        MqttSendTopicDescriptor? metaDataSendTopicDescriptor = default;
        string metaDataQueueName = transportSettings.MetaDataQueueName ?? String.Empty;
        if (!String.IsNullOrEmpty(metaDataQueueName))
        {
            metaDataSendTopicDescriptor = new MqttSendTopicDescriptor(metaDataQueueName, qualityOfService);
        }

        return ValueResult.Success(metaDataSendTopicDescriptor);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override ValueResult<TransportTopicDescriptors<MqttReceiveTopicDescriptor>> GetReceiveTopicDescriptors(
        ReaderGroupDataType readerGroupData,
        DataSetReaderDataType dataSetReaderData,
        ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties)
    {
        // Reader transport settings supply the QoS for every receive topic and the data and
        // metadata queue names.
        var transportSettingsResult = dataSetReaderData.TransportSettings.GetBodyNotNull<BrokerDataSetReaderTransportDataType>(
            nameof(DataSetReaderDataType) + ".TransportSettings");
        if (!transportSettingsResult.Succeeded)
        {
            return ValueResult.FromFailed<TransportTopicDescriptors<MqttReceiveTopicDescriptor>>(transportSettingsResult);
        }

        var transportSettings = transportSettingsResult.Value;
        byte qualityOfService = transportSettings.RequestedDeliveryGuarantee.ToMqttQoS();

        // Optional topics (application, connection, endpoints, metadata and status) stay null when
        // their name is empty.
        MqttReceiveTopicDescriptor? applicationQueueSubscriberDescriptor = default;
        string applicationQueueName = toolkitDataSetReaderDataCustomProperties.ApplicationQueueName;
        if (!String.IsNullOrEmpty(applicationQueueName))
        {
            applicationQueueSubscriberDescriptor = new MqttReceiveTopicDescriptor(applicationQueueName, qualityOfService);
        }

        MqttReceiveTopicDescriptor? connectionQueueSubscriberDescriptor = default;
        string connectionQueueName = toolkitDataSetReaderDataCustomProperties.ConnectionQueueName;
        if (!String.IsNullOrEmpty(connectionQueueName))
        {
            connectionQueueSubscriberDescriptor = new MqttReceiveTopicDescriptor(connectionQueueName, qualityOfService);
        }

        // Only the dataset queue name is mandatory. An empty one fails with error 21301 and a hint
        // about the "#" wildcard.
        string queueName = transportSettings.QueueName;
        if (String.IsNullOrEmpty(queueName))
        {
            return ValueResult.Failure<TransportTopicDescriptors<MqttReceiveTopicDescriptor>>(new UAEngineException(
                21301,
                $"OPC-UA MQTT transport: The receive queue name is empty (reader group '{readerGroupData.Name}', dataset reader '{dataSetReaderData.Name}').\r\n" +
                $@"Hint: If standard topic tree is used, enable the corresponding flag. Otherwise, you can also use the ""#"" wildcard to subscribe to all topics."));
        }
        // All receive topics of this reader share the single QoS derived above.
        MqttReceiveTopicDescriptor dataSetReceiveDescriptor = new MqttReceiveTopicDescriptor(queueName, qualityOfService);

        MqttReceiveTopicDescriptor? endpointsQueueSubscriberDescriptor = default;
        string? endpointsQueueName = toolkitDataSetReaderDataCustomProperties.EndpointsQueueName;
        if(!String.IsNullOrEmpty(endpointsQueueName))
        {
            endpointsQueueSubscriberDescriptor = new MqttReceiveTopicDescriptor(endpointsQueueName, qualityOfService);
        }

        MqttReceiveTopicDescriptor? metaDataSendTopicDescriptor = default;
        string? metaDataQueueName = transportSettings.MetaDataQueueName;
        if (!String.IsNullOrEmpty(metaDataQueueName))
        {
            metaDataSendTopicDescriptor = new MqttReceiveTopicDescriptor(metaDataQueueName, qualityOfService);
        }

        MqttReceiveTopicDescriptor? statusSubscriberDescriptor = default;
        string? statusQueueName = toolkitDataSetReaderDataCustomProperties.StatusQueueName;
        if (!String.IsNullOrEmpty(statusQueueName))
        {
            statusSubscriberDescriptor = new MqttReceiveTopicDescriptor(statusQueueName, qualityOfService);
        }

        // The argument order sets which subscription each descriptor becomes, so reordering would
        // swap topics.
        var transportTopicDescriptors = new TransportTopicDescriptors<MqttReceiveTopicDescriptor>(
            applicationQueueSubscriberDescriptor, connectionQueueSubscriberDescriptor,
            dataSetReceiveDescriptor, endpointsQueueSubscriberDescriptor, metaDataSendTopicDescriptor,
            statusSubscriberDescriptor);
        return ValueResult.Success(transportTopicDescriptors);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override bool IsReceiveMessageCompressed((object? handle, string topic, MqttMessage message) receiveMessage, byte[] messagePayload)
    {
        // Check well-known application.
        if (receiveMessage.message.ContentType == @"application/json+gzip")
        {
            // This content type marks gzip-compressed JSON without any payload inspection. Other
            // messages are left to the base check.
            return true;
        }

        return base.IsReceiveMessageCompressed(receiveMessage, messagePayload);
    }

    /// <inheritdoc/>
    protected override void JoinDataSetWriter(
        WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData,
        [CanBeNull] object? metaDataSendTopicHandle)
    {
        // A record is kept only for writers that actually have a metadata send topic, and a null
        // handle skips it.
        if (metaDataSendTopicHandle is not null)
        {
            var metaDataSendTopicRecord = GetMetaDataSendTopicRecord(writerGroupData, dataSetWriterData);
            // The record is added before the base join runs, so it is in place for any metadata
            // send that follows.
            lock (_metaDataSendTopicRecordDictionary)
            {
                _metaDataSendTopicRecordDictionary.AddNew(dataSetWriterData, metaDataSendTopicRecord);
            }
        }

        // Invoke the base.
        base.JoinDataSetWriter(writerGroupData, dataSetWriterData, metaDataSendTopicHandle);
    }

    /// <inheritdoc/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void JoinWriterGroup(WriterGroupDataType writerGroupData, [CanBeNull] object? dataSendTopicHandle)
    {
        // As for dataset writers, a null handle means no data topic and no record for this group.
        if (dataSendTopicHandle is not null)
        {
            var dataSendTopicRecord = GetDataSendTopicRecord(writerGroupData);
            lock (_dataSendTopicRecordDictionary)
            {
                _dataSendTopicRecordDictionary.AddNew(writerGroupData, dataSendTopicRecord);
            }
        }
        
        // Invoke the base.
        base.JoinWriterGroup(writerGroupData, dataSendTopicHandle);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override OperationResult SetupMessageChannel(IMessageChannel<(object? handle, string topic, MqttMessage message), (object? handle, MqttMessage message)> messageChannel)
    {
        // Some tweaks to the original channel.
        if (messageChannel is FileMqttMessageChannel fileMqttMessageChannel &&
            fileMqttMessageChannel.ChannelDescriptor.Url?.SafeIsFile() == true)
        {
            // File channels pointed at a file URL are told to use the input URL string.
            fileMqttMessageChannel.UseInputUrlString = true;
        }
        
        // Process by base.
        return base.SetupMessageChannel(messageChannel);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override (object objectTopologyHandle, byte[] payload, bool isLastMessage) TransformReceiveMessage(
        (object? handle, string topic, MqttMessage message) receiveMessage)
    {
        // The topic becomes the object topology handle, and the MQTT retain flag is passed as
        // isLastMessage.
        return (receiveMessage.topic, receiveMessage.message.Payload, receiveMessage.message.Retain);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override (object? handle, MqttMessage message) TransformDataSendMessage(
        [NotNull] WriterGroupDataType writerGroupData, [CanBeNull] object? dataSendTopicHandle, byte[] payload,
        IEnumerable<DataSetMessage> dataSetMessages)
    {
        // The record must have been added by the join. Indexing throws if the writer group is not
        // registered.
        MqttSendTopicRecord sendTopicRecord;
        lock (_dataSendTopicRecordDictionary)
        {
            sendTopicRecord = _dataSendTopicRecordDictionary[writerGroupData];
        }

        // Data messages carry the record's user properties, followed by the promoted fields of the
        // dataset message, when there is one.
        return (dataSendTopicHandle, this.MakeSendMessage(sendTopicRecord, payload, GetMessagePromotedFields(dataSetMessages)));
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    protected override (object? handle, MqttMessage message) TransformMetaDataSendMessage(
        WriterGroupDataType writerGroupData,
        DataSetWriterDataType dataSetWriterData,
        [CanBeNull] object? metaDataSendTopicHandle, byte[] payload)
    {
        MqttSendTopicRecord sendTopicRecord;
        lock (_metaDataSendTopicRecordDictionary)
        {
            // Keyed by reference on the dataset writer object registered during the join.
            sendTopicRecord = _metaDataSendTopicRecordDictionary[dataSetWriterData];
        }

        // Metadata messages add no promoted fields, only the record's user properties.
        return (metaDataSendTopicHandle, this.MakeSendMessage(sendTopicRecord, payload, Array.Empty<KeyValuePair<string, string>>()));
    }
    
    /// <summary>
    /// Returns false only when a filter entry has a matching user property and both values can be
    /// compared and differ. An entry is skipped when its key is null or outside namespace 0, when
    /// no user property has that name, or when encoding or comparison fails.
    /// </summary>
    [ThrowsNothing]
    private bool AcceptPromotedFields(
        [ItemCanBeNull] [NotNull] KeyValuePairCollection promotedFieldsFilter,
        [ElementsNotNull] [NotNull] Dictionary<string, string> userPropertyDictionary)
    {
        // Each filter key is a node ID whose name, in namespace 0, is the user property name to
        // compare.
        foreach (var keyValuePair in promotedFieldsFilter)
        {
            var nodeId = keyValuePair.Key;
            // Only namespace 0 names map to user property names, so other namespaces are skipped.
            if (nodeId is null || nodeId.NamespaceIndex != 0)
            {
                continue;
            }

            var key = nodeId.Name ?? String.Empty;
            // A filter field with no user property of that name in the message does not reject it.
            if (userPropertyDictionary.TryGetValue(key, out string? expectedString))
            {
                // Capture an exception, if any.
                ValueResult<string> encodeResult = this.EncodeUserProperty(keyValuePair.Value);
                if(encodeResult.Succeeded)
                {
                    string actualString = encodeResult.Value;
                    var envelopeMappingResult = _initializeEnvelopeMappingResult.Value;
                    if (envelopeMappingResult.Succeeded)
                    {
                        // A null return from TryEquals means the comparison succeeded, and only
                        // then can a mismatch reject. A failed comparison lets the message
                        // through.
                        if (envelopeMappingResult.Value.TryEquals(expectedString, actualString, out bool equals) is null && !equals)
                        {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Turns a Variant into the string used as an MQTT user property value. Strings are used
    /// verbatim, and any other value is encoded through the JSON envelope mapping.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private ValueResult<string> EncodeUserProperty(Variant variant)
    {
        // Strings skip JSON encoding, so they appear without quotes.
        if (variant.Value is string text)
        {
            return ValueResult.Success(text);
        }

        // Obtain the envelope mapping.
        var envelopeMappingResult = _initializeEnvelopeMappingResult.Value;
        if (!envelopeMappingResult.Succeeded)
        {
            return ValueResult.FromFailed<string>(envelopeMappingResult);
        }
        // A non-null result from TryEncodeVariant is the failure, and null means encoding is set.
        var encodeResult = envelopeMappingResult.Value.TryEncodeVariant(variant, out string? encoding);
        if (encodeResult is not null)
        {
            return ValueResult.Failure<string>(encodeResult);
        }

        return ValueResult.Success(encoding);
    }
    
    /// <summary>
    /// Returns null when no Func&lt;ApplicationDescription&gt; is registered, or when it yields no
    /// description.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    private string? GetApplicationUriString()
    {
        // The description is fetched once through the lazy initializer, not on each send.
        return ServiceProvider.GetService<Func<ApplicationDescription>>()?.Invoke()?.ApplicationUri;
    }

    /// <summary>
    /// Get send topic record.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private MqttSendTopicRecord GetDataSendTopicRecord([NotNull] WriterGroupDataType writerGroupData)
    {
        // Data records are tagged "ua-data", default to no retain, and read the writer group's
        // properties.
        return this.GetSendTopicRecord(@"ua-data", defaultRetain: false, writerGroupData.GroupProperties);
    }

    /// <summary>
    /// Get send topic record.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private MqttSendTopicRecord GetMetaDataSendTopicRecord([NotNull] WriterGroupDataType writerGroupData,
        [NotNull] DataSetWriterDataType dataSetWriterData)
    {
        // Metadata records are tagged "ua-metadata", default to retain, and read the dataset
        // writer's properties. The writer group argument is not read.
        return this.GetSendTopicRecord(@"ua-metadata", defaultRetain: true, dataSetWriterData.DataSetWriterProperties);
    }

    /// <summary>
    /// Always succeeds. It is wrapped in a result so callers handle it like other fallible steps.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private ValueResult<IEnvelopeMapping> GetEnvelopeMappingResult()
    {
        // We always generate in the last released version (the fullest variant), mainly to support metadata messages, possibly also to satisfy the subscriber.
        JsonEnvelopeMapping jsonEnvelopeMapping = new JsonEnvelopeMapping
        {
            JsonMessageSpecificationLevel = JsonMessageSpecificationLevel.LastReleasedVersion
        };
        return ValueResult.Success<IEnvelopeMapping>(jsonEnvelopeMapping);
    }

    /// <summary>
    /// A lazy iterator, so metadata lookup and encoding run only when the message's user properties
    /// are enumerated. That is after MakeSendMessage has returned.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private IEnumerable<KeyValuePair<string, string>> GetMessagePromotedFields(
        [NotNull] DataSetMessage dataSetMessage)
    {
        // Without metadata there is no way to tell which fields are promoted, so none are
        // produced.
        var obtainDataSetMetaDataResult = dataSetMessage.ObtainDataSetMetaDataFunction();
        if (!obtainDataSetMetaDataResult.Succeeded)
        {
            yield break;
        }

        var dataSetMetaData = obtainDataSetMetaDataResult.Value;
        var dataSetFields = dataSetMessage.DataSetFields;
        // Metadata fields and dataset fields are matched by position, so index i of each refers to
        // the same field.
        for (int index = 0; index < dataSetMetaData.Fields.Count; index++)
        {
            var fieldMetaData = dataSetMetaData.Fields[index];
            // Bit 0x01 of the field flags marks a promoted field; fields without it are never sent
            // as user properties.
            if ((fieldMetaData.FieldFlags & 0x01/*=PromotedField*/) != 0)
            {
                var name = fieldMetaData.Name;
                // A message with fewer fields than the metadata stops the scan at its last field.
                if (index >= dataSetFields.Length)
                {
                    break;
                }
                var dataSetField = dataSetFields[index];
                if (dataSetField is not null)
                {
                    // Capture an exception.
                    var encodeResult = this.EncodeUserProperty(dataSetField.WrappedValue);
                    if (encodeResult.Succeeded)
                    {
                        string value = encodeResult.Value;
                        yield return new(name, value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Promoted fields are taken only from the message that SoloElementOrDefault picks. When it
    /// yields none, no promoted fields are added.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private IEnumerable<KeyValuePair<string, string>> GetMessagePromotedFields(
        [NotNull] IEnumerable<DataSetMessage> dataSetMessages)
    {
        // A null result leads to an empty sequence instead of an exception.
        DataSetMessage? dataSetMessage = dataSetMessages.SoloElementOrDefault();
        return dataSetMessage is not null ? GetMessagePromotedFields(dataSetMessage) : Enumerable.Empty<KeyValuePair<string, string>>();
    }

    /// <summary>
    /// Make a generic send topic record.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private MqttSendTopicRecord GetSendTopicRecord(
        [NotNull] string uaMessageType, bool defaultRetain,
        [ItemCanBeNull] [NotNull] KeyValuePairCollection keyValuePairCollection)
    {
        // Retain, expiry, response topic and correlation data are read from the given properties,
        // with retain falling back to defaultRetain.
        MqttMessageCustomProperties mqttMessageCustomProperties =
            MqttMessageCustomPropertiesUtilities.CreateFrom(DataTypeSchemaHeader, keyValuePairCollection, defaultRetain);
        PropertyMap propertyMap = new PropertyMap(keyValuePairCollection, DataTypeSchemaHeader.Namespaces);

        // UAMessageType always comes first. Receivers compare it with the type their subscription
        // expects in FilterReceiveMessage.
        List<KeyValuePair<string, string>> userProperties = new List<KeyValuePair<string, string>>
        {
            new(@"UAMessageType", uaMessageType)
        };
        // Message-level user properties come from names starting with "message-" in the
        // application URI namespace. For example, "message-line" becomes user property "line".
        string? applicationUriString = ApplicationUriString;
        if (applicationUriString is not null)
        {
            userProperties.AddRange(MakeUserProperties(propertyMap, applicationUriString, @"message-"));
        }

        // The record is built once per join and reused for every message of that group or writer.
        return new MqttSendTopicRecord(mqttMessageCustomProperties.Retain, mqttMessageCustomProperties.MessageExpiryInterval,
            mqttMessageCustomProperties.ResponseTopic, mqttMessageCustomProperties.CorrelationData,
            userProperties);
    }

    /// <summary>
    /// Make an MQTT mesage for sending.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private MqttMessage MakeSendMessage(
        [NotNull] MqttSendTopicRecord sendTopicRecord, [NotNull] byte[] payload,
        [NotNull] IEnumerable<KeyValuePair<string, string>> additionalUserProperties)
    {
        // The record's properties come first and the per-message ones are appended lazily. The
        // combined sequence is therefore evaluated when read, not here.
        IEnumerable<KeyValuePair<string, string>> sendUserProperties = sendTopicRecord.UserProperties;
        sendUserProperties = sendUserProperties.Concat(additionalUserProperties);
        // Payload format indicator 1 declares UTF-8 data, and only the output encoding name
        // "utf-8" sets it; all else gives 0.
        byte payloadFormatIndicator = (byte)((SendMessageMapping.OutputEncodingName == @"utf-8") ? 1 : 0);
        return new MqttMessage(payload, sendTopicRecord.Retain, payloadFormatIndicator,
            sendTopicRecord.MessageExpiryInterval, SendMessageMapping.OutputContentType,
            sendTopicRecord.ResponseTopic, sendTopicRecord.CorrelationData,
            sendUserProperties);
    }
    
    /// <summary>
    /// Collects properties from one namespace whose names start with the prefix. The prefix is
    /// stripped to form the key, and each value is encoded with EncodeUserProperty. A property
    /// whose encoding fails is left out, and an empty list is returned when none match.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private List<KeyValuePair<string, string>> MakeUserProperties(
        [NotNull] PropertyMap propertyMap, [NotNull] string namespaceUri, [NotNull] string propertyNamePrefix)
    {
        var userProperties = new List<KeyValuePair<string, string>>();
        // Only names in the given namespace URI are considered. Properties in other namespaces
        // never become user properties.
        var names = propertyMap.NamesInNamespace(namespaceUri);
        foreach (var name in names)
        {
            // The prefix is matched case-sensitively, so "Connection-x" does not match
            // "connection-".
            if (name.StartsWith(propertyNamePrefix, StringComparison.Ordinal))
            {
                // The key is the rest of the name after the prefix. For example, "message-line"
                // with "message-" gives "line".
                string userPropertyKey = name.Mid(propertyNamePrefix.Length);
                Variant rawVariant = propertyMap.GetRawVariant(namespaceUri, name)!;

                // Mapping; failures are ignored.
                ValueResult<string> encodeResult = this.EncodeUserProperty(rawVariant);
                if(encodeResult.Succeeded)
                {
                    string userPropertyValue = encodeResult.Value;
                    userProperties.Add(new(userPropertyKey, userPropertyValue));
                }
            }
        }

        return userProperties;
    }
}
