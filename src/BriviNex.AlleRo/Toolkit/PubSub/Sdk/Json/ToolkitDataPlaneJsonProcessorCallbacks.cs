/*
 * Receives callbacks from the JSON PubSub message processor for one dataset reader and turns each
 * decoded message into toolkit notifications. Every handler first builds a capture notification
 * and hands it to the capture sink when one is set, so captures see messages even when no data or
 * metadata sink exists. Data messages are then converted to dataset notifications, and metadata
 * messages to metadata notifications. Both pass through the transport's preprocessing step, which
 * may rewrite them through a ref parameter or drop them by returning false, before they reach
 * their sink. Announcement messages such as status or endpoints are captured and otherwise
 * ignored.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using BriviNex.EasyOpc.UA.PubSub.Services;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;
using BriviNex.BaseLib.Annotations;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json
{
    /// <summary>
    /// Adds the JSON-specific handlers on top of the shared network-message callbacks base, from
    /// which Transport, the reader group and reader configuration, the capture sink,
    /// MessageMappingName and the custom properties used below are taken.
    /// </summary>
    internal class ToolkitDataPlaneJsonProcessorCallbacks : ToolkitDataPlaneNetworkMessageProcessorCallbacks,
        IJsonDataMessageProcessorCallbacks, IJsonDiscoveryMessageProcessorCallbacks
    {
        /// <summary>
        /// The null checks run inside the base-call argument list, so they apply before the base
        /// constructor receives the values. The data, metadata and capture sinks may be null, and a
        /// null sink simply switches off that delivery path.
        /// </summary>
        public ToolkitDataPlaneJsonProcessorCallbacks(
            [NotNull] Transport transport, [NotNull] ReaderGroupDataType readerGroupData,
            [ItemNotNull] [NotNull] KeyValuePairCollection customProperties, [NotNull] DataSetReaderDataType dataSetReaderData,
            [CanBeNull] IDataSink dataSink, [CanBeNull] IMetaDataSink metaDataSink, [CanBeNull] ICaptureSink captureSink, bool captureMode)
            : base("Json", Check.PassThroughNonNull(transport, nameof(transport)),
                Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
                Check.PassThroughAllNonNull(customProperties, nameof(customProperties)),
                Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)), captureSink, captureMode
            )
        {
            DataSink = dataSink;
            MetaDataSink = metaDataSink;
        }

        /// <summary>
        /// Optional; when null, OnDataMessage never builds dataset notifications.
        /// </summary>
        [CanBeNull]
        protected IDataSink DataSink { get; }

        /// <summary>
        /// Optional; when null, metadata notifications are still built and preprocessed, then
        /// discarded.
        /// </summary>
        [CanBeNull]
        protected IMetaDataSink MetaDataSink { get; }

        /// <summary>
        /// Both reordering settings are read from the reader's custom properties on each access
        /// rather than stored in this class.
        /// </summary>
        public int ReorderingAreaSize => ToolkitDataSetReaderDataCustomProperties.JsonReorderingAreaSize;
        public int SequenceRestartThreshold => ToolkitDataSetReaderDataCustomProperties.JsonSequenceRestartThreshold;

        /// <summary>
        /// Captures first, then delivers data; when dataSetFieldsData is null, only the capture
        /// happens.
        /// </summary>
        public void OnDataMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage,
            DataSetFieldsData dataSetFieldsData)
        {
            if (CaptureSink is {} captureSink)
            {
                CaptureNotification captureNotification = CreateCaptureNotification(jsonDataMessage, jsonDataSetMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }

            // A data sink and decoded field data are both required; without either, no dataset
            // notification is created.
            if (DataSink is {} dataSink && dataSetFieldsData is not null)
            {
                DataSetNotification dataSetNotification = CreateDataSetNotification(jsonDataMessage, jsonDataSetMessage,
                    dataSetFieldsData.DataSetMetaData, dataSetFieldsData.DataValuesByIndex,
                    dataSetFieldsData.DataValuesByName, dataSetFieldsData.NamespaceTable);

                // Preprocessing may replace the notification through the ref argument. A false
                // result vetoes delivery, and the capture that was already sent is not undone.
                if (!Transport.PreprocessDataSet(DataSetReaderData, ToolkitDataSetReaderDataCustomProperties, "Json",
                        ref dataSetNotification))
                {
                    return;
                }

                // The three flags sent to the sink come from the message type. Key frame gives
                // true, false, false; delta frame gives true, false, true; event gives false,
                // true, false; any other value or null gives all false.
                JsonDataSetMessageType? jsonDataSetMessageType = jsonDataSetMessage.DataSetMessageType;
                dataSink.OnDataSet(
                    Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, dataSetNotification,
                    jsonDataSetMessageType == JsonDataSetMessageType.KeyFrame ||
                    jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame,
                    jsonDataSetMessageType == JsonDataSetMessageType.Event,
                    jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame
                );
            }
        }

        /// <summary>
        /// Keep-alive messages carry no fields, so they are only captured and never reach the data
        /// sink.
        /// </summary>
        public void OnKeepAliveMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage)
        {
            if (CaptureSink is {} captureSink)
            {
                CaptureNotification captureNotification = CreateCaptureNotification(jsonDataMessage, jsonDataSetMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }
        }

        public void OnApplicationDescriptionMessage(JsonApplicationDescriptionMessage jsonApplicationDescriptionMessage)
        {
            if (CaptureSink is {} captureSink)
            {
                CaptureNotification captureNotification = CreateCaptureNotification(jsonApplicationDescriptionMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }
        }

        /// <summary>
        /// Unlike the other announcement handlers, metadata goes beyond capture: a metadata
        /// notification with Good status is built from the message's publisher, writer group,
        /// writer identity and metadata body.
        /// </summary>
        public void OnMetaDataMessage(JsonMetaDataMessage jsonMetaDataMessage)
        {
            if (CaptureSink is {} captureSink)
            {
                CaptureNotification captureNotification = CreateCaptureNotification(jsonMetaDataMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }

            NotificationHeader notificationHeader = CreateNotificationHeader(jsonMetaDataMessage);
            MetaDataNotification metaDataNotification = new MetaDataNotification(
                jsonMetaDataMessage.TickReceivedOrGenerated, jsonMetaDataMessage.DateTimeOffsetReceivedOrGenerated,
                notificationHeader, jsonMetaDataMessage.PublisherId, jsonMetaDataMessage.WriterGroupName,
                jsonMetaDataMessage.DataSetWriterId, jsonMetaDataMessage.DataSetWriterName,
                jsonMetaDataMessage.MetaData, StatusCodes.Good
            );
            // Preprocessing runs even when MetaDataSink is null, and a false result stops
            // delivery.
            if (!Transport.PreprocessMetaData(DataSetReaderData, ToolkitDataSetReaderDataCustomProperties, "Json",
                    ref metaDataNotification))
            {
                return;
            }

            // Without a metadata sink, the processed notification is dropped here.
            MetaDataSink?.OnDataSetMetaData(Transport.PubSubConnectionData, metaDataNotification);
        }

        public void OnPubSubConnectionMessage(JsonPubSubConnectionMessage jsonPubSubConnectionMessage)
        {
            if (CaptureSink is {} captureSink)
            {
                CaptureNotification captureNotification = CreateCaptureNotification(jsonPubSubConnectionMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }
        }

        public void OnServerEndpointsMessage(JsonServerEndpointsMessage jsonServerEndpointsMessage)
        {
            if (CaptureSink is {} captureSink)
            {
                CaptureNotification captureNotification = CreateCaptureNotification(jsonServerEndpointsMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }
        }

        public void OnStatusMessage(JsonStatusMessage jsonStatusMessage)
        {
            if (CaptureSink is {} captureSink)
            {
                CaptureNotification captureNotification = CreateCaptureNotification(jsonStatusMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }
        }

        /// <summary>
        /// Messages of unrecognized types are neither captured nor delivered.
        /// </summary>
        public void OnUnknownMessageType(Type messageType)
        {
        }

        /// <summary>
        /// The overloads below differ only in the capture type and the header they attach. This one
        /// derives the capture type from the dataset message type, while each announcement overload
        /// uses a fixed announcement capture type.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] JsonDataMessage jsonDataMessage,
            [NotNull] JsonDataSetMessage jsonDataSetMessage)
        {
            NotificationHeader notificationHeader = CreateNotificationHeader(jsonDataMessage, jsonDataSetMessage);
            UAPubSubCaptureTypes captureType = jsonDataSetMessage.DataSetMessageType.ToUAPubSubCaptureTypes();
            return new CaptureNotification(jsonDataMessage.TickReceivedOrGenerated,
                jsonDataMessage.DateTimeOffsetReceivedOrGenerated, captureType, notificationHeader);
        }

        [NotNull]
        private CaptureNotification CreateCaptureNotification(
            [NotNull] JsonApplicationDescriptionMessage jsonApplicationDescriptionMessage)
        {
            NotificationHeader notificationHeader = CreateNotificationHeader(jsonApplicationDescriptionMessage);
            return new CaptureNotification(jsonApplicationDescriptionMessage.TickReceivedOrGenerated,
                jsonApplicationDescriptionMessage.DateTimeOffsetReceivedOrGenerated,
                UAPubSubCaptureTypes.AnnouncementApplicationDescription, notificationHeader);
        }

        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] JsonMetaDataMessage jsonMetaDataMessage)
        {
            NotificationHeader notificationHeader = CreateNotificationHeader(jsonMetaDataMessage);
            return new CaptureNotification(jsonMetaDataMessage.TickReceivedOrGenerated,
                jsonMetaDataMessage.DateTimeOffsetReceivedOrGenerated, UAPubSubCaptureTypes.AnnouncementDataSetMetaData,
                notificationHeader);
        }

        [NotNull]
        private CaptureNotification CreateCaptureNotification(
            [NotNull] JsonPubSubConnectionMessage jsonPubSubConnectionMessage)
        {
            NotificationHeader notificationHeader = CreateNotificationHeader(jsonPubSubConnectionMessage);
            return new CaptureNotification(jsonPubSubConnectionMessage.TickReceivedOrGenerated,
                jsonPubSubConnectionMessage.DateTimeOffsetReceivedOrGenerated, UAPubSubCaptureTypes.AnnouncementPubSubConnection,
                notificationHeader);
        }

        [NotNull]
        private CaptureNotification CreateCaptureNotification(
            [NotNull] JsonServerEndpointsMessage jsonServerEndpointsMessage)
        {
            NotificationHeader notificationHeader = CreateNotificationHeader(jsonServerEndpointsMessage);
            return new CaptureNotification(jsonServerEndpointsMessage.TickReceivedOrGenerated,
                jsonServerEndpointsMessage.DateTimeOffsetReceivedOrGenerated, UAPubSubCaptureTypes.AnnouncementServerEndpoints,
                notificationHeader);
        }

        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] JsonStatusMessage jsonStatusMessage)
        {
            NotificationHeader notificationHeader = CreateNotificationHeader(jsonStatusMessage);
            return new CaptureNotification(jsonStatusMessage.TickReceivedOrGenerated,
                jsonStatusMessage.DateTimeOffsetReceivedOrGenerated, UAPubSubCaptureTypes.AnnouncementStatus, notificationHeader);
        }

        /// <summary>
        /// Repackages the decoded field data into a new DataSetFieldsData with the same metadata,
        /// dictionaries and namespace table, and pairs it with the message's receive tick and time.
        /// </summary>
        [NotNull]
        private DataSetNotification CreateDataSetNotification([NotNull] JsonDataMessage jsonDataMessage,
            [NotNull] JsonDataSetMessage jsonDataSetMessage, [CanBeNull] DataSetMetaDataType dataSetMetaData,
            [ElementsNotNull] [NotNull] Dictionary<int, DataValue> dataValuesByIndex,
            [ElementsNotNull] [NotNull] Dictionary<string, DataValue> dataValuesByName,
            [CanBeNull] NamespaceTable namespaceTable)
        {
            NotificationHeader notificationHeader = CreateNotificationHeader(jsonDataMessage, jsonDataSetMessage);
            return new DataSetNotification(jsonDataMessage.TickReceivedOrGenerated,
                jsonDataMessage.DateTimeOffsetReceivedOrGenerated, notificationHeader,
                new DataSetFieldsData(dataSetMetaData, dataValuesByIndex, dataValuesByName, namespaceTable));
        }

        /// <summary>
        /// Combines network-level values (origin, publisher, dataset class, retain, compressed)
        /// with dataset-level ones (writer group, writer id and name, timestamp, status, metadata
        /// version). The zeros and the two false flags are fixed values for every JSON data
        /// message.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] JsonDataMessage jsonDataMessage,
            [NotNull] JsonDataSetMessage jsonDataSetMessage)
        {
            return new NotificationHeader(Transport.MappingName, jsonDataMessage.Origin, MessageMappingName,
                jsonDataMessage.PublisherId, jsonDataMessage.DataSetClassId, 0, jsonDataSetMessage.WriterGroupName, 0,
                jsonDataSetMessage.DataSetWriterId, jsonDataSetMessage.DataSetWriterName,
                jsonDataSetMessage.Timestamp, 0, jsonDataSetMessage.StatusCode,
                new ConfigurationVersionDataType
                {
                    MajorVersion = jsonDataSetMessage.MetaDataVersionMajorVersion,
                    MinorVersion = jsonDataSetMessage.MetaDataVersionMinorVersion
                },
                false, false, jsonDataMessage.Retain, jsonDataMessage.Compressed);
        }

        /// <summary>
        /// Used for announcement messages that name no dataset writer, so writer id 0, writer name
        /// null, Good status and a default configuration version are filled in.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] JsonDiscoveryMessage jsonDiscoveryMessage)
        {
            return new NotificationHeader(Transport.MappingName, jsonDiscoveryMessage.Origin, MessageMappingName,
                jsonDiscoveryMessage.PublisherId, jsonDiscoveryMessage.DataSetClassId, 0,
                jsonDiscoveryMessage.WriterGroupName, 0,
                0, null,
                jsonDiscoveryMessage.Timestamp, 0, StatusCodes.Good, new ConfigurationVersionDataType(),
                false, false, jsonDiscoveryMessage.Retain, jsonDiscoveryMessage.Compressed);
        }

        /// <summary>
        /// Metadata messages do identify a writer, so its id and name are kept. The configuration
        /// version is copied from the metadata body, and each part falls back to 0 when the body or
        /// its version is missing.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] JsonMetaDataMessage jsonMetaDataMessage)
        {
            return new NotificationHeader(Transport.MappingName, jsonMetaDataMessage.Origin, MessageMappingName,
                jsonMetaDataMessage.PublisherId, jsonMetaDataMessage.DataSetClassId, 0,
                jsonMetaDataMessage.WriterGroupName, 0,
                jsonMetaDataMessage.DataSetWriterId, jsonMetaDataMessage.DataSetWriterName,
                jsonMetaDataMessage.Timestamp, 0, StatusCodes.Good, new ConfigurationVersionDataType
                {
                    MajorVersion = jsonMetaDataMessage.MetaData?.ConfigurationVersion?.MajorVersion ?? 0,
                    MinorVersion = jsonMetaDataMessage.MetaData?.ConfigurationVersion?.MinorVersion ?? 0
                },
                false, false, jsonMetaDataMessage.Retain, jsonMetaDataMessage.Compressed);
        }
    }
}
