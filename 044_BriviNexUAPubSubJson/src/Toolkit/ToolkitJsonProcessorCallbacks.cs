/*
 * Adapts JSON data and metadata message processing to toolkit sinks. Each received data set
 * message becomes a DataSetNotification, which is passed to the data sink with flags derived from
 * its message type. Metadata messages go to the discovery sink when one was supplied. Keep-alive
 * messages are ignored. The constructor registers a validated, vendor-namespaced reordering area
 * size property, which is read lazily on first access.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using BriviNex.UAPubSubJson.Sdk.PubSub;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Toolkit
{
    internal
    class ToolkitJsonProcessorCallbacks: ToolkitNetworkMessageProcessorCallbacks, IJsonDataMessageProcessorCallbacks, IJsonMetaDataMessageProcessorCallbacks
    {
        /// <summary>
        /// ReorderingAreaSize returns this value when the reader properties do not supply the
        /// setting.
        /// </summary>
        public const int DefaultReorderingAreaSize = 0;

        /// <summary>
        /// This name is looked up together with the vendor namespace URI among the data set reader
        /// properties.
        /// </summary>
        public const string ReorderingAreaSizePropertyName = "ReorderingAreaSize";

        /// <summary>
        /// Defers the property lookup until ReorderingAreaSize is first read, rather than doing it
        /// at construction.
        /// </summary>
        [NotNull]
        private readonly Initialize<int> _initializeReorderingAreaSize;

        /// <summary>
        /// Four arguments are null-checked inline while being passed to the base constructor.
        /// dataSink, discoverySink and pubSubConnectionData are stored here without a check.
        /// </summary>
        public
        ToolkitJsonProcessorCallbacks(
            [NotNull] Transport transport,
            [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData,
            [ElementsNotNull, NotNull] KeyValuePairCollection customProperties,
            [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] IDataSink dataSink,
            [CanBeNull] IDiscoverySink discoverySink)
            : base(
                Check.PassThroughNonNull(transport, nameof(transport)),
                Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
                Check.PassThroughAllNonNull(customProperties, nameof(customProperties)),
                Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)))
        {
            DataSink = dataSink;
            DiscoverySink = discoverySink;
            PubSubConnectionData = pubSubConnectionData;

            // Property keys are resolved against the namespaces in the transport's data type
            // schema header.
            PropertyMap propertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties, transport.DataTypeSchemaHeader.Namespaces);
            // The predicate admits only int values of at least 0: 4 passes, while -1 or a string
            // value does not.
            propertyMap.AddValidationPredicate("http://vendor.example/OpcUA/PubSub", ReorderingAreaSizePropertyName,
                delegate(object value) { return value is int intValue && intValue >= 0; });
            // The lambda captures propertyMap, so the map outlives the constructor until the value
            // is evaluated.
            _initializeReorderingAreaSize = new Initialize<int>(
                () => { return propertyMap.GetInt32ValueWithDefault("http://vendor.example/OpcUA/PubSub", ReorderingAreaSizePropertyName, DefaultReorderingAreaSize); });
        }

        /// <summary>
        /// JSON messages carry no counterpart for some fields, so they are fixed: network message
        /// number, group count and position in message are 0, and the namespace table is null. The
        /// content type is "Json".
        /// </summary>
        [NotNull]
        private static DataSetNotification CreateDataSetNotification(
            [NotNull] JsonDataMessage jsonDataMessage,
            [NotNull] JsonDataSetMessage jsonDataSetMessage,
            [CanBeNull] DataSetMetaDataType dataSetMetaData,
            [ElementsNotNull, NotNull] Dictionary<int, DataValue> dataValuesByIndex,
            [ElementsNotNull, NotNull] Dictionary<string, DataValue> dataValuesByName)
        {
            return new(
                origin: jsonDataMessage.Origin,
                networkMessageContentType: "Json",
                publisherId: jsonDataMessage.PublisherId,
                dataSetClassId: jsonDataMessage.DataSetClassId,
                networkMessageNumber: 0,
                groupCountInNetworkMessage: 0,
                dataSetWriterId: jsonDataSetMessage.DataSetWriterId,
                dataSetWriterName: jsonDataSetMessage.DataSetWriterName,
                serverTimestamp: jsonDataSetMessage.Timestamp,
                dataSetPositionInMessage: 0,
                status: jsonDataSetMessage.StatusCode,
                configurationVersionData: new ConfigurationVersionDataType()
                {
                    MajorVersion = jsonDataSetMessage.MetaDataVersionMajorVersion,
                    MinorVersion = jsonDataSetMessage.MetaDataVersionMinorVersion
                },
                dataSetMetaData: dataSetMetaData,
                dataValuesByIndex: dataValuesByIndex,
                dataValuesByName: dataValuesByName,
                namespaceTable: null,
                retain: jsonDataMessage.Retain);
        }

        /// <summary>
        ///   Gets or sets the reordering area size.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     Default: 0.
        ///   </para>
        /// </remarks>
        public
        int ReorderingAreaSize
        {
            // Reads through the deferred initializer that was set up in the constructor.
            get { return _initializeReorderingAreaSize.Value; }
        }

        /// <summary>
        /// Processes a data message.
        /// </summary>
        /// <param name="jsonDataMessage">JSON data message.</param>
        /// <param name="jsonDataSetMessage">JSON data set message.</param>
        /// <param name="dataSetFieldsData">Data set fields data.</param>
        public
        void OnDataMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)
        {
            // The metadata and both value maps are passed on exactly as the parsed fields data
            // holds them.
            DataSetNotification dataSetNotification = CreateDataSetNotification(jsonDataMessage, jsonDataSetMessage, dataSetFieldsData.DataSetMetaData, dataSetFieldsData.DataValuesByIndex, dataSetFieldsData.DataValuesByName);
            // The type is nullable; when it is missing, all three flags below are false. As coded,
            // a DeltaFrame sets delta and keepAlive, a KeyFrame sets only delta, and an Event sets
            // only statusChange.
            JsonDataSetMessageType? jsonDataSetMessageType = jsonDataSetMessage.DataSetMessageType;
            // The connection data comes from Transport, not from the PubSubConnectionData stored
            // by the constructor.
            DataSink.OnDataSet(
                pubSubConnectionData: Transport.PubSubConnectionData,
                readerGroupData: ReaderGroupData,
                dataSetReaderData: DataSetReaderData,
                dataSetNotification: dataSetNotification,
                delta: jsonDataSetMessageType == JsonDataSetMessageType.KeyFrame || jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame,
                statusChange: jsonDataSetMessageType == JsonDataSetMessageType.Event,
                keepAlive: jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame);
        }

        /// <summary>
        /// Processes a data message that has been determined to be a keep-alive message.
        /// </summary>
        /// <param name="jsonDataMessage">JSON data message.</param>
        /// <param name="jsonDataSetMessage">JSON data set message.</param>
        public
        void OnKeepAliveMessage(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage)
        {
            // Ignored for now.
        }
        
        /// <summary>
        /// Only reaches a discovery sink when one was supplied; the status passed is always 0.
        /// </summary>
        public
        void OnMetaDataMessage(JsonMetaDataMessage jsonMetaDataMessage)
        {
            // The null-conditional call makes metadata messages a no-op without a discovery sink.
            DiscoverySink?
                .OnDataSetMetaData(
                    receivedTicks: jsonMetaDataMessage.TickReceivedOrGenerated,
                    pubSubConnectionData: PubSubConnectionData,
                    publisherId: jsonMetaDataMessage.PublisherId,
                    dataSetWriterId: jsonMetaDataMessage.DataSetWriterId,
                    dataSetWriterName: jsonMetaDataMessage.DataSetWriterName,
                    dataSetMetaData: jsonMetaDataMessage.MetaData,
                    status: 0);
        }

        /// <summary>
        /// Receives every data set notification built in OnDataMessage.
        /// </summary>
        [NotNull]
        protected
        IDataSink DataSink { get; }

        /// <summary>
        /// May be null, in which case metadata messages are dropped.
        /// </summary>
        [CanBeNull]
        protected
        IDiscoverySink DiscoverySink { get; }

        /// <summary>
        /// The constructor argument is used only for metadata reports to the discovery sink.
        /// </summary>
        [NotNull]
        protected
        PubSubConnectionDataType PubSubConnectionData { get; }
    } // class ToolkitJsonProcessorCallbacks
} // namespace BriviNex.UAPubSubJson.Toolkit
