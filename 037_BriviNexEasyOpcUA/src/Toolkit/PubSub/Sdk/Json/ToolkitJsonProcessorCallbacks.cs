using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;
using StatusCode = Opc.Ua.StatusCode;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json
{
    /// <summary>
    /// Implementation of callback interfaces for the JSON message processor, for the Toolkit API.
    /// </summary>
    /// <remarks>
    /// An instance of this class is used internally by the Toolkit API, and not intended for direct use.
    /// </remarks>
    internal class ToolkitJsonProcessorCallbacks : ToolkitNetworkMessageProcessorCallbacks, IJsonDataMessageProcessorCallbacks, IJsonMetaDataMessageProcessorCallbacks
    {
        /// <summary>
        /// Default value for the reordering area size property.
        /// </summary>
        public const int DefaultReorderingAreaSize = 0;

        /// <summary>
        /// Default value for the sequence restart threshold property.
        /// </summary>
        public const int DefaultSequenceRestartThreshold = 20;

        /// <summary>
        /// Name of the reordering area size property.
        /// </summary>
        public const string ReorderingAreaSizePropertyName = "ReorderingAreaSize";

        /// <summary>
        /// Name of the Sequence restart threshold property.
        /// </summary>
        public const string SequenceRestartThresholdPropertyName = "SequenceRestartThreshold";

        /// <summary>
        /// Resolved on first use. A validation predicate in the constructor allows only
        /// non-negative values.
        /// </summary>
        [NotNull]
        private readonly Initialize<int> _initializeReorderingAreaSize;

        /// <summary>
        /// Resolved on first use, defaulting to 20. Unlike the reordering size, no validation
        /// predicate is registered for it.
        /// </summary>
        [NotNull]
        private readonly Initialize<int> _initializeSequenceRestartThreshold;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitJsonProcessorCallbacks" /> class.
        /// </summary>
        /// <param name="transport">The transport.</param>
        /// <param name="pubSubConnectionData">The pub sub connection data.</param>
        /// <param name="readerGroupData">The reader group data.</param>
        /// <param name="customProperties">The custom properties.</param>
        /// <param name="dataSetReaderData">The data set reader data.</param>
        /// <param name="dataSink">The data sink.</param>
        /// <param name="discoverySink">The discovery sink.</param>
        /// <param name="captureSink">The capture sink.</param>
        /// <param name="captureMode">Whether the callbacks are to be used in network message capture mode.</param>
        public ToolkitJsonProcessorCallbacks([NotNull] Transport transport, [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] ReaderGroupDataType readerGroupData, [NotNull] [ElementsNotNull] KeyValuePairCollection customProperties, [NotNull] DataSetReaderDataType dataSetReaderData, [CanBeNull] IDataSink dataSink, [CanBeNull] IDiscoverySink discoverySink, [CanBeNull] ICaptureSink captureSink, bool captureMode)
            : base(
                "Json",
                Check.PassThroughNonNull(transport, nameof(transport)),
                Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
                Check.PassThroughAllNonNull(customProperties, nameof(customProperties)),
                Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)),
                captureSink, captureMode)
        {
            // Any of the sinks may be null; each one is then simply skipped.
            DataSink = dataSink;
            DiscoverySink = discoverySink;
            // Stored without a null check, unlike the arguments passed to the base constructor.
            PubSubConnectionData = pubSubConnectionData;
            // Reader properties are resolved against the transport's schema namespaces, so the
            // BriviNex namespace lookups below can find their values.
            var propertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties, transport.DataTypeSchemaHeader.Namespaces);
            // The predicate must be registered before the first Value read, because the
            // initializer below is lazy.
            propertyMap.AddValidationPredicate(ExtensionFieldNames.BriviNexNamespace, ReorderingAreaSizePropertyName, value => (value is int i) && i >= 0);
            // A value of 0 is the default reordering area size.
            _initializeReorderingAreaSize = new Initialize<int>(() => propertyMap.GetInt32ValueWithDefault(ExtensionFieldNames.BriviNexNamespace, ReorderingAreaSizePropertyName, DefaultReorderingAreaSize));
            // If the property is absent, the threshold is 20.
            _initializeSequenceRestartThreshold = new Initialize<int>(() => propertyMap.GetInt32ValueWithDefault(ExtensionFieldNames.BriviNexNamespace, SequenceRestartThresholdPropertyName, DefaultSequenceRestartThreshold));
        }

        /// <summary>
        /// Gets the data sink, or null if none.
        /// </summary>
        [CanBeNull]
        protected IDataSink DataSink { get; }

        /// <summary>
        /// Gets the discovery sink, or null if none.
        /// </summary>
        [CanBeNull]
        protected IDiscoverySink DiscoverySink { get; }

        /// <summary>
        /// Gets the pub sub connection data.
        /// </summary>
        [NotNull]
        protected PubSubConnectionDataType PubSubConnectionData { get; }

        /// <summary>
        /// Gets the reordering area size.
        /// </summary>
        public int ReorderingAreaSize => _initializeReorderingAreaSize.Value;

        /// <summary>
        /// Gets the sequence restart threshold.
        /// </summary>
        public int SequenceRestartThreshold => _initializeSequenceRestartThreshold.Value;

        /// <inheritdoc/>
        public void OnDataMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)
        {
            // Copied into a local so that the null check and the call use the same instance.
            var captureSink = CaptureSink;
            if (captureSink != null)
            {
                // Capture happens first and does not depend on parsed fields, so it still works in
                // capture mode, where fields are not parsed.
                var captureNotification = CreateCaptureNotification(jsonDataMessage, jsonDataSetMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }

            var dataSink = DataSink;
            // Field data is null when field parsing is off, as in capture mode; then no data set
            // is delivered.
            if (dataSink != null && dataSetFieldsData != null)
            {
                var dataSetNotification = CreateDataSetNotification(jsonDataMessage, jsonDataSetMessage, dataSetFieldsData.DataSetMetaData, dataSetFieldsData.DataValuesByIndex, dataSetFieldsData.DataValuesByName);
                // Cast to a nullable type so that a message without a type matches none of the
                // flags below.
                var jsonDataSetMessageType = (JsonDataSetMessageType?)jsonDataSetMessage.DataSetMessageType;
                // A delta frame is also reported as a key frame, with isDeltaFrame telling the two
                // apart.
                dataSink.OnDataSet(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, dataSetNotification,
                    isKeyFrame: jsonDataSetMessageType == JsonDataSetMessageType.KeyFrame || jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame,
                    isEvent: jsonDataSetMessageType == JsonDataSetMessageType.Event,
                    isDeltaFrame: jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame);
            }
        }

        /// <inheritdoc/>
        public void OnKeepAliveMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage)
        {
            // Keep-alive messages carry no data, so only the capture sink is told.
            var captureSink = CaptureSink;
            if (captureSink != null)
            {
                var captureNotification = CreateCaptureNotification(jsonDataMessage, jsonDataSetMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }
        }

        /// <inheritdoc/>
        public void OnMetaDataMessage(JsonMetaDataMessage jsonMetaDataMessage)
        {
            // Capture comes before discovery, matching the order used for data messages.
            var captureSink = CaptureSink;
            if (captureSink != null)
            {
                var captureNotification = CreateCaptureNotification(jsonMetaDataMessage);
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }

            // Metadata that arrives is always reported with Good status, whether or not its
            // content is checked.
            DiscoverySink?.OnDataSetMetaData(jsonMetaDataMessage.TickReceivedOrGenerated, jsonMetaDataMessage.DateTimeOffsetReceivedOrGenerated,
                PubSubConnectionData, jsonMetaDataMessage.PublisherId, jsonMetaDataMessage.DataSetWriterId, jsonMetaDataMessage.DataSetWriterName,
                jsonMetaDataMessage.MetaData, StatusCodes.Good);
        }

        /// <summary>
        /// The capture types come from the DataSet message type, so data, keep-alive and event
        /// messages can be told apart.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage)
        {
            var notificationHeader = CreateNotificationHeader(jsonDataMessage, jsonDataSetMessage);
            var captureTypes = jsonDataSetMessage.DataSetMessageType.ToCaptureTypes();
            return new CaptureNotification(jsonDataMessage.TickReceivedOrGenerated, jsonDataMessage.DateTimeOffsetReceivedOrGenerated, captureTypes, notificationHeader);
        }

        /// <summary>
        /// Metadata messages are always captured as DataSet metadata announcements.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] JsonMetaDataMessage jsonMetaDataMessage)
        {
            var notificationHeader = CreateNotificationHeader(jsonMetaDataMessage);
            return new CaptureNotification(jsonMetaDataMessage.TickReceivedOrGenerated, jsonMetaDataMessage.DateTimeOffsetReceivedOrGenerated, CaptureTypes.AnnouncementDataSetMetaData, notificationHeader);
        }

        /// <summary>
        /// The final null is an argument this encoding does not fill.
        /// </summary>
        [NotNull]
        private DataSetNotification CreateDataSetNotification([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage, [CanBeNull] DataSetMetaDataType dataSetMetaData, [NotNull] [ElementsNotNull] System.Collections.Generic.Dictionary<int, DataValue> dataValuesByIndex, [NotNull] [ElementsNotNull] System.Collections.Generic.Dictionary<string, DataValue> dataValuesByName)
        {
            var notificationHeader = CreateNotificationHeader(jsonDataMessage, jsonDataSetMessage);
            return new DataSetNotification(jsonDataMessage.TickReceivedOrGenerated, jsonDataMessage.DateTimeOffsetReceivedOrGenerated,
                notificationHeader, dataSetMetaData, dataValuesByIndex, dataValuesByName, null);
        }

        /// <summary>
        /// Fields that the JSON encoding does not carry are filled with zero or false, for example
        /// the two values after DataSetClassId and the sequence number.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage)
        {
            return new NotificationHeader(
                Transport.MappingName, jsonDataMessage.Origin,
                MessageMappingName, jsonDataMessage.PublisherId,
                jsonDataMessage.DataSetClassId, // NOTE: According to OPC Foundation, DataSetClassId has no use with the JSON message encoding
                0, 0,
                jsonDataSetMessage.DataSetWriterId, jsonDataSetMessage.DataSetWriterName, jsonDataSetMessage.Timestamp,
                0, (StatusCode)jsonDataSetMessage.StatusCode,
                new ConfigurationVersionDataType() { MajorVersion = jsonDataSetMessage.MetaDataVersionMajorVersion, MinorVersion = jsonDataSetMessage.MetaDataVersionMinorVersion },
                false, false, jsonDataMessage.Retain, jsonDataMessage.Compressed
            );
        }

        /// <summary>
        /// No DataSet timestamp exists here, so default is used. The version is taken from the
        /// metadata itself, with 0 when it is missing.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] JsonMetaDataMessage jsonMetaDataMessage)
        {
            return new NotificationHeader(
                Transport.MappingName, jsonMetaDataMessage.Origin,
                MessageMappingName, jsonMetaDataMessage.PublisherId,
                jsonMetaDataMessage.DataSetClassId, // NOTE: According to OPC Foundation, DataSetClassId has no use with the JSON message encoding
                0, 0,
                jsonMetaDataMessage.DataSetWriterId, jsonMetaDataMessage.DataSetWriterName, default,
                0, StatusCodes.Good,
                new ConfigurationVersionDataType() { MajorVersion = jsonMetaDataMessage.MetaData?.ConfigurationVersion?.MajorVersion ?? 0, MinorVersion = jsonMetaDataMessage.MetaData?.ConfigurationVersion?.MinorVersion ?? 0 },
                false, false, jsonMetaDataMessage.Retain, jsonMetaDataMessage.Compressed
            );
        }
    }
}
