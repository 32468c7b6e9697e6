/*
 * Converts the results of UADP message parsing into notifications for up to four optional sinks:
 * capture, data, metadata and discovery. The parser calls one handler per message kind, and each
 * handler picks a CreateCaptureNotification or CreateNotificationHeader overload matched to its
 * message type, which copies network-message fields into a NotificationHeader. Data and metadata
 * messages are then wrapped in DataSetNotification or MetaDataNotification, passed through the
 * transport's preprocessing hook, and delivered unless that hook returns false. Discovery
 * announcements go to the discovery sink, while parse failures and unknown DataSet message types
 * become OnError calls on the data sink. All state is set once in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;
using Opc.Ua;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.Services;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp
{
    /// <summary>
    /// This class turns UADP parser callbacks into sink calls. Each handler first offers a capture
    /// notification when a capture sink is present, and only then notifies the data, metadata or
    /// discovery sink. Any of these sinks may be null.
    /// </summary>
    internal class ToolkitUadpProcessorCallbacks : ToolkitNetworkMessageParserCallbacks,
        IDataSetMessageProcessorCallbacks, IParsingErrorCallback, IUadpDataSetMessageProcessorCallbacks,
        IUadpDataSetPayloadProcessorCallbacks, IUadpDiscoveryAnnouncementPayloadProcessorCallbacks,
        IUadpDiscoveryProbePayloadProcessorCallbacks
    {
        /// <summary>
        /// Only the schema header, reader group and DataSet reader settings go through
        /// Check.PassThroughNonNull on their way to the base class. The transport, connection data
        /// and reader message settings are stored as given, and handlers read their members
        /// directly, so callers must pass non-null values. Each sink may be null, and every handler
        /// tests the sink it uses before calling it.
        /// </summary>
        public ToolkitUadpProcessorCallbacks(
            [NotNull] Transport transport,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData,
            [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] UadpDataSetReaderMessageDataType uadpDataSetReaderMessageData,
            [CanBeNull] IDataSink dataSink,
            [CanBeNull] IMetaDataSink metaDataSink,
            [CanBeNull] ICaptureSink captureSink,
            [CanBeNull] IDiscoverySink discoverySink,
            bool captureMode)
            : base(Check.PassThroughNonNull(dataTypeSchemaHeader), Check.PassThroughNonNull(readerGroupData),
                Check.PassThroughNonNull(dataSetReaderData))
        {
            this.CaptureMode = captureMode;
            this.CaptureSink = captureSink;
            this.DataSink = dataSink;
            this.DiscoverySink = discoverySink;
            this.MetaDataSink = metaDataSink;
            this.PubSubConnectionData = pubSubConnectionData;
            this.Transport = transport;
            this.UadpDataSetReaderMessageData = uadpDataSetReaderMessageData;
        }

        /// <summary>
        /// Trace of the filter: if the base filter rejects, the &amp;&amp; short-circuits and the
        /// reader message settings are not read at all. If it accepts and the settings hold an
        /// empty class id, any incoming id passes. If the settings hold id A, an incoming A passes
        /// and an incoming B is rejected.
        /// </summary>
        public override bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId)
        {
            // The base filter must accept the message first. An empty class id in the reader
            // message settings accepts any class; otherwise the class ids must match exactly.
            return base.AcceptDataSetClassId(publisherId, dataSetClassId) &&
                   (((Guid)this.UadpDataSetReaderMessageData.DataSetClassId).IsEmpty() ||
                    dataSetClassId == (Guid)this.UadpDataSetReaderMessageData.DataSetClassId);
        }

        /// <summary>
        /// Forwards parse errors to ReportProcessingError, so they reach only the data sink's
        /// OnError and never the capture sink.
        /// </summary>
        public void OnParseFailure(long tick, DateTimeOffset dateTimeOffset, object target, object source,
            OperationResult operationResult, PubSubLocators pubSubLocators)
        {
            this.ReportProcessingError(target, source, operationResult, pubSubLocators);
        }

        /// <summary>
        /// Handles a delta frame in two independent steps: a capture notification typed
        /// DataSetDeltaFrame, then delivery to the data sink. Both notifications are built through
        /// CreateNotificationHeader(network, DataSet), so their writer id, timestamp and status
        /// come from the DataSet message.
        /// </summary>
        public void OnDataDeltaFrameMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage,
            DataSetFieldsData dataSetFieldsData)
        {
            // Each sink is read into a local once, so the null test and the call use the same
            // reference.
            ICaptureSink captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                // The capture notification is stamped with the network message's tick and time of
                // receipt, not with the DataSet message's own timestamp, which goes into the
                // header instead.
                CaptureNotification captureNotification = this.CreateCaptureNotification(
                    BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetDeltaFrame,
                    uadpNetworkMessage, uadpDataSetMessage);
                captureSink.OnCapture(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    captureNotification);
            }

            // The data path does not depend on capture: a missing capture sink does not stop
            // delivery, and a missing data sink does not stop capture.
            IDataSink dataSink = this.DataSink;
            // Field data can be null. In that case only the capture notification is produced, and
            // the data sink is not called.
            if (dataSink != null && dataSetFieldsData != null)
            {
                // CreateDataSetNotification wraps the parsed metadata, value map and namespace
                // table in a new DataSetFieldsData, so the notification does not hold the parser's
                // DataSetFieldsData instance itself.
                DataSetNotification dataSetNotification = this.CreateDataSetNotification(uadpNetworkMessage,
                    uadpDataSetMessage, dataSetFieldsData.DataSetMetaData, dataSetFieldsData.DataValuesByIndex,
                    dataSetFieldsData.NamespaceTable);
                // PreprocessDataSet may replace the notification through the ref parameter, or
                // veto it. When it returns false nothing reaches the data sink, but the capture
                // notification above has already been sent.
                if (!this.Transport.PreprocessDataSet(this.DataSetReaderData,
                        this.ToolkitDataSetReaderDataCustomProperties, "Uadp", ref dataSetNotification))
                    return;
                // The three flags differ between the handlers. Delta frames pass true, false,
                // true; key frames pass true, false, false; events pass false, true, false.
                dataSink.OnDataSet(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    dataSetNotification, true, false, true);
            }
        }

        /// <summary>
        /// Same shape as the delta-frame handler; it differs only in the capture type
        /// DataSetKeyFrame and in the last flag passed to OnDataSet. A change to one of the three
        /// data handlers should be checked against the other two.
        /// </summary>
        public void OnDataKeyFrameMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage,
            DataSetFieldsData dataSetFieldsData)
        {
            ICaptureSink captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(
                    BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetKeyFrame,
                    uadpNetworkMessage, uadpDataSetMessage);
                captureSink.OnCapture(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    captureNotification);
            }

            // As with delta frames, null field data skips both preprocessing and the data sink.
            IDataSink dataSink = this.DataSink;
            if (dataSink != null && dataSetFieldsData != null)
            {
                DataSetNotification dataSetNotification = this.CreateDataSetNotification(uadpNetworkMessage,
                    uadpDataSetMessage, dataSetFieldsData.DataSetMetaData, dataSetFieldsData.DataValuesByIndex,
                    dataSetFieldsData.NamespaceTable);
                // A false result returns before OnDataSet is called; the key-frame capture
                // notification has already gone out by then.
                if (!this.Transport.PreprocessDataSet(this.DataSetReaderData,
                        this.ToolkitDataSetReaderDataCustomProperties, "Uadp", ref dataSetNotification))
                    return;
                dataSink.OnDataSet(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    dataSetNotification, true, false, false);
            }
        }

        /// <summary>
        /// Event handler: captured as DataSetEvent and delivered with flags that differ from both
        /// frame handlers.
        /// </summary>
        public void OnEventMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage,
            DataSetFieldsData dataSetFieldsData)
        {
            ICaptureSink captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(
                    BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetEvent,
                    uadpNetworkMessage, uadpDataSetMessage);
                captureSink.OnCapture(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    captureNotification);
            }

            IDataSink dataSink = this.DataSink;
            if (dataSink != null && dataSetFieldsData != null)
            {
                // Event notifications are built without metadata, unlike data frames, which pass
                // the field metadata along.
                DataSetNotification dataSetNotification = this.CreateDataSetNotification(uadpNetworkMessage,
                    uadpDataSetMessage, null, dataSetFieldsData.DataValuesByIndex, dataSetFieldsData.NamespaceTable);
                // The preprocessing hook receives a notification whose field data has null
                // metadata, so any hook logic that reads metadata must handle null for events.
                if (!this.Transport.PreprocessDataSet(this.DataSetReaderData,
                        this.ToolkitDataSetReaderDataCustomProperties, "Uadp", ref dataSetNotification))
                    return;
                dataSink.OnDataSet(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    dataSetNotification, false, true, false);
            }
        }

        /// <summary>
        /// Keep-alive messages are only captured, typed DataSetKeepAlive; nothing is sent to the
        /// data sink even when one is attached.
        /// </summary>
        public void OnKeepAliveMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage,
            DataSetData dataSetData)
        {
            ICaptureSink captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(
                    BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetKeepAlive,
                    uadpNetworkMessage, uadpDataSetMessage);
                captureSink.OnCapture(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    captureNotification);
            }
        }

        protected bool CaptureMode { get; }
        [CanBeNull]
        protected ICaptureSink CaptureSink { get; }

        /// <summary>
        /// Taken directly from the reader message settings on every read; the property is virtual,
        /// so a derived class can override it.
        /// </summary>
        public virtual ushort DataSetOffset => this.UadpDataSetReaderMessageData.DataSetOffset;

        [CanBeNull]
        protected IDataSink DataSink { get; }

        /// <summary>
        /// Read from the DataSet reader settings held by the base class on every access.
        /// </summary>
        public virtual ushort DataSetWriterId => this.DataSetReaderData.DataSetWriterId;

        [CanBeNull]
        protected IDiscoverySink DiscoverySink { get; }

        [CanBeNull]
        protected IMetaDataSink MetaDataSink { get; }

        /// <summary>
        /// This and SequenceRestartThreshold are read from the reader's custom properties on each
        /// access rather than being cached here.
        /// </summary>
        public int ReorderingAreaSize => this.ToolkitDataSetReaderDataCustomProperties.UadpReorderingAreaSize;

        [NotNull]
        protected PubSubConnectionDataType PubSubConnectionData { get; }

        public int SequenceRestartThreshold => this.ToolkitDataSetReaderDataCustomProperties
            .UadpSequenceRestartThreshold;

        /// <summary>
        /// The transport supplies the mapping name placed in every header, the connection data used
        /// for discovery-related captures, and the PreprocessDataSet and PreprocessMetaData hooks.
        /// </summary>
        [NotNull]
        protected Transport Transport { get; }

        /// <summary>
        /// Supplies the class id used by AcceptDataSetClassId and the DataSetOffset exposed above.
        /// </summary>
        [NotNull]
        protected UadpDataSetReaderMessageDataType UadpDataSetReaderMessageData { get; }

        /// <summary>
        /// Builds a failed OperationResult around a UAEngineException whose message embeds the type
        /// byte and this object's string form; a type byte of 7, for example, yields "Unknown
        /// DataSet message type (7) ...". Since it goes through OnParseFailure, it is reported only
        /// when a data sink exists.
        /// </summary>
        public void OnUnknownDataSetMessageType(long tick, DateTimeOffset dateTimeOffset,
            UadpDataSetPayloadProcessor dataSetPayloadProcessor, byte dataSetMessageType, object publisherId,
            ushort writerGroupId, ushort dataSetWriterId)
        {
            // An unknown DataSet message type is reported as a parse failure. The payload
            // processor is passed both as target and source, and the locators identify the
            // publisher, writer group and writer.
            this.OnParseFailure(tick, dateTimeOffset,
                dataSetPayloadProcessor, dataSetPayloadProcessor,
                OperationResult.Failure(
                    new UAEngineException(25152,
                        $"Unknown DataSet message type ({dataSetMessageType}) in toolkit UADP DataSet payload processor ({this}).")),
                new PubSubLocators(publisherId, writerGroupId, dataSetWriterId));
        }

        /// <summary>
        /// Capture for a whole network message with no single writer; its header comes from
        /// CreateNotificationHeader(network), so writer id and status are 0. OnUnparsedAnnouncement
        /// and OnUnparsedProbe use it.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification(
            BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes captureType,
            [NotNull] UadpNetworkMessage uadpNetworkMessage)
        {
            NotificationHeader messageInfo = this.CreateNotificationHeader(uadpNetworkMessage);
            return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, captureType, messageInfo);
        }

        /// <summary>
        /// Capture for one DataSet message, used by the delta-frame, key-frame, event and
        /// keep-alive handlers with the capture type they pass in; time and tick still come from
        /// the network message.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification(
            BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes captureType,
            [NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage)
        {
            NotificationHeader messageInfo = this.CreateNotificationHeader(uadpNetworkMessage, uadpDataSetMessage);
            return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, captureType, messageInfo);
        }

        /// <summary>
        /// Each notification is typed UnparsedDataSet and carries the writer id at its index with
        /// status 0. CreateCaptureNotifications is an iterator, so each header is built only when
        /// the foreach asks for the next item.
        /// </summary>
        public void OnUnparsedMessage(UadpNetworkMessage uadpNetworkMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                // The capture sink receives one notification per writer id listed in the network
                // message. If the message lists no writer ids, the sink receives none.
                foreach (CaptureNotification captureNotification in this.CreateCaptureNotifications(uadpNetworkMessage))
                    captureSink.OnCapture(this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                        captureNotification);
            }
        }

        /// <summary>
        /// Capture for a metadata announcement, always typed AnnouncementDataSetMetaData; its
        /// header comes from the metadata overload, so class id and version reflect the announced
        /// metadata.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage)
        {
            NotificationHeader notificationHeader = this.CreateNotificationHeader(uadpNetworkMessage, uadpDataSetMetaDataAnnouncementMessage);
            return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementDataSetMetaData, notificationHeader);
        }

        /// <summary>
        /// Unlike the other header builders, this one takes class id and configuration version from
        /// the announced metadata, with fallbacks: no metadata or no class id gives Guid.Empty, and
        /// a missing version gives 0.0. Writer id and status come from the announcement, writer
        /// group id from the network message.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage)
        {
            // The metadata may be null, so every read of it below goes through ?., and the class
            // id pattern match falls back to Guid.Empty when the lifted value is null.
            DataSetMetaDataType metaData = uadpDataSetMetaDataAnnouncementMessage.MetaData;
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                metaData?.DataSetClassId is { } dataSetClassId ? (Guid)dataSetClassId : Guid.Empty,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                uadpDataSetMetaDataAnnouncementMessage.DataSetWriterId,
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                uadpDataSetMetaDataAnnouncementMessage.StatusCode,
                new ConfigurationVersionDataType
                {
                    MajorVersion = metaData?.ConfigurationVersion?.MajorVersion ?? 0,
                    MinorVersion = metaData?.ConfigurationVersion?.MinorVersion ?? 0
                },
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Unknown announcement message types are ignored. They produce neither an error nor a
        /// capture notification.
        /// </summary>
        void IUadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnUnknownMessageType(Type messageType)
        {
        }

        /// <summary>
        /// Three steps in order: capture with the transport's connection data, then a
        /// MetaDataNotification through PreprocessMetaData, then the metadata sink. The sink's null
        /// test happens only at the final call, so the preprocessing hook runs even when no
        /// metadata sink is attached.
        /// </summary>
        public void OnDataSetMetaDataMessage(UadpNetworkMessage uadpNetworkMessage,
            UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage)
        {
            ICaptureSink captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(uadpNetworkMessage,
                    uadpDataSetMetaDataAnnouncementMessage);
                // The discovery-related handlers pass the connection data taken from the transport
                // to the capture sink. The data-message handlers pass the connection data held by
                // this object.
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, DataSetReaderData,
                    captureNotification);
            }

            // A second header is built instead of reusing the capture's, so the capture and
            // metadata notifications never share one NotificationHeader instance.
            NotificationHeader notificationHeader = this.CreateNotificationHeader(uadpNetworkMessage, uadpDataSetMetaDataAnnouncementMessage);

            // With a bad status the metadata is replaced by null while the status code is still
            // passed, so a receiver gets the status without the payload; with a good or uncertain
            // status it gets the announced metadata, which may itself be null.
            var dataSetNotification = new MetaDataNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, notificationHeader, uadpNetworkMessage.PublisherId, null,
                uadpDataSetMetaDataAnnouncementMessage.DataSetWriterId, null,
                StatusCode.IsNotBad(uadpDataSetMetaDataAnnouncementMessage.StatusCode)
                    ? uadpDataSetMetaDataAnnouncementMessage.MetaData
                    : null, uadpDataSetMetaDataAnnouncementMessage.StatusCode);

            // A false result from preprocessing suppresses delivery to the metadata sink. The
            // capture notification sent above is not affected.
            if (!this.Transport.PreprocessMetaData(this.DataSetReaderData,
                    this.ToolkitDataSetReaderDataCustomProperties, "Uadp", ref dataSetNotification))
                return;

            // The metadata sink receives this object's connection data, not the transport's. The
            // null-conditional call ends quietly when no sink is attached.
            MetaDataSink?.OnDataSetMetaData(this.PubSubConnectionData, dataSetNotification);
        }

        /// <summary>
        /// Iterator: nothing is built until enumerated. Each step goes through the
        /// writer-configuration header overload, which reads DataSetWriterIds and StatusCodes at
        /// the same index, so StatusCodes must have at least as many entries as DataSetWriterIds.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private IEnumerable<CaptureNotification> CreateCaptureNotifications([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetWriterConfigurationAnnouncementMessage uadpDataSetWriterConfigurationAnnouncementMessage)
        {
            // One capture notification is produced per writer id in the announcement. All of them
            // share the network-level tick and time.
            for (int index = 0; index < uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds.Count; index++)
                yield return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                    uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                    BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementDataSetWriter,
                    this.CreateNotificationHeader(uadpNetworkMessage, uadpDataSetWriterConfigurationAnnouncementMessage, index));
        }

        /// <summary>
        /// Header for one listed writer: the writer group id comes from the announced writer group
        /// configuration, not from the network message, and the configuration version is left
        /// empty. For ids [10, 11] with statuses [Good, Bad], index 1 yields writer 11 with the Bad
        /// status.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetWriterConfigurationAnnouncementMessage uadpDataSetWriterConfigurationAnnouncementMessage,
            int index) // Index = 0..DataSetWriterCount - 1
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterConfig.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds[index],
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                uadpDataSetWriterConfigurationAnnouncementMessage.StatusCodes[index],
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Used only by OnUnparsedMessage; each yielded header takes the writer id at that index of
        /// the network message's own DataSetWriterIds and a status of 0.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private IEnumerable<CaptureNotification> CreateCaptureNotifications([NotNull] UadpNetworkMessage uadpNetworkMessage)
        {
            // The comparison with a nullable count is false when DataSetWriterIds is null, so a
            // message without writer ids yields no capture notifications at all. Indexing inside
            // the loop is therefore only reached with a non-null list.
            for (int index = 0; index < uadpNetworkMessage.DataSetWriterIds?.Count; index++)
                yield return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.UnparsedDataSet,
                        CreateNotificationHeader(uadpNetworkMessage, index));
        }

        /// <summary>
        /// Capture runs first with one notification per listed writer id, then the discovery phase
        /// pairs each id with its announced configuration. DataSetWriterIds is read with .Count
        /// without a null test here, so the announcement must carry a non-null list.
        /// </summary>
        public void OnDataSetWriterConfigurationMessage(UadpNetworkMessage uadpNetworkMessage,
            UadpDataSetWriterConfigurationAnnouncementMessage uadpDataSetWriterConfigurationAnnouncementMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                foreach (var captureNotification in this.CreateCaptureNotifications(uadpNetworkMessage, uadpDataSetWriterConfigurationAnnouncementMessage))
                    captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }

            // Capture runs before this check, so capture notifications are still produced when no
            // discovery sink is attached.
            if (DiscoverySink is null)
                return;

            // Indexes the announced writer configurations by DataSetWriterId for lookup per listed
            // id. When DataSetWriters is null the collection stays empty, so every good-status id
            // then fails the lookup and is dropped.
            var dataSetWriterDataKeyedCollection = new SelectorDefinedKeyedCollection<ushort, DataSetWriterDataType>(data => data.DataSetWriterId);
            // WeakAdd is used so that duplicate DataSetWriterId values in the announced
            // configuration do not make the build fail. Which of the duplicates is kept depends on
            // WeakAdd.
            uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterConfig.DataSetWriters?.ForEach(data => dataSetWriterDataKeyedCollection.WeakAdd(data));

            // Example: ids [5, 5, 7] with statuses [Good, Good, Bad] and a configuration holding
            // writer 5. Index 0 finds writer 5, reports it and records it; index 1 skips the
            // repeated 5; index 2 has a bad status, skips the lookup and reports 7 with null
            // configuration and writer data.
            var dataSetWriterIdSet = new HashSet<ushort>();
            // Each writer id is reported to the discovery sink at most once per message. The set
            // records ids only after they have been reported, so a repeated id is skipped only if
            // its first occurrence got through. If the first occurrence was skipped because no
            // matching writer configuration exists, a later duplicate is tried again.
            for (var index = 0; index < uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds.Count; index++)
            {
                var dataSetWriterId = uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds[index];
                if (dataSetWriterIdSet.Contains(dataSetWriterId))
                    continue;
                // The status is read at the same index as the id, so StatusCodes is treated as a
                // list parallel to DataSetWriterIds.
                var statusCode = uadpDataSetWriterConfigurationAnnouncementMessage.StatusCodes[index];
                DataSetWriterDataType dataSetWriterData = null;
                // A non-bad status requires a writer configuration with the same id in the
                // announced writer group. Without one the id is dropped silently, so the sink
                // never sees a good status paired with null writer data.
                if (StatusCode.IsNotBad(statusCode))
                {
                    if (!dataSetWriterDataKeyedCollection.TryGetValue(dataSetWriterId, out dataSetWriterData))
                        continue;
                }
                // A good status passes the announced writer group configuration and the matched
                // writer data; a bad one passes null for both along with the status. The discovery
                // sink gets this object's connection data, while the capture above used the
                // transport's.
                DiscoverySink.OnDataSetWriterConfiguration(
                    uadpNetworkMessage.TickReceivedOrGenerated,
                    uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                    this.PubSubConnectionData,
                    uadpNetworkMessage.PublisherId,
                    dataSetWriterId,
                    StatusCode.IsNotBad(statusCode) ? uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterConfig : null,
                    StatusCode.IsNotBad(statusCode) ? dataSetWriterData : null,
                    statusCode
                    );
                // The id is recorded only after the sink call returns. If
                // OnDataSetWriterConfiguration throws, the exception leaves this method and the
                // remaining ids are not processed.
                dataSetWriterIdSet.Add(dataSetWriterId);
            }
        }

        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage)
        {
            // This header is used for whole-message captures that have no single writer, so the
            // writer id and status are both 0.
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                0,
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                0,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Header for one writer id listed in the network message, with status 0. The index must be
        /// within DataSetWriterIds; the only caller bounds it by the list's Count.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
            int dataSetWriterIndex) // Index = 0..DataSetWriterCount - 1
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                uadpNetworkMessage.DataSetWriterIds[dataSetWriterIndex],
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                0,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Capture for an application information announcement; its header has writer id and status
        /// 0, and only the capture type depends on the information type.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpOpcUAApplicationInformationAnnouncementMessage opcUAApplicationInformationAnnouncementMessage)
        {
            NotificationHeader messageInfo = this.CreateNotificationHeader(uadpNetworkMessage, opcUAApplicationInformationAnnouncementMessage);
            // Any application information type other than the two handled cases stays None, and a
            // capture notification is still produced with that type.
            BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes uaPubSubCaptureType = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.None;
            // ApplicationDescription maps to AnnouncementApplicationDescription and Status to
            // AnnouncementStatus.
            switch (opcUAApplicationInformationAnnouncementMessage.ApplicationInformationType)
            {
                case OpcUAApplicationInformationTypes.ApplicationDescription:
                    uaPubSubCaptureType = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementApplicationDescription;
                    break;
                case OpcUAApplicationInformationTypes.Status:
                    uaPubSubCaptureType = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementStatus;
                    break;
            }
            return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, uaPubSubCaptureType, messageInfo);
        }

        /// <summary>
        /// Capture always runs first when a capture sink exists; the discovery sink is reached only
        /// when it is attached and the network message carries a publisher id.
        /// </summary>
        public void OnOpcUAApplicationInformationMessage(UadpNetworkMessage uadpNetworkMessage, UadpOpcUAApplicationInformationAnnouncementMessage opcUAApplicationInformationAnnouncementMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(uadpNetworkMessage, opcUAApplicationInformationAnnouncementMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }

            if (DiscoverySink is not null)
            {
                // Discovery notifications need a publisher id. Without one the message is captured
                // but not reported to the discovery sink.
                if (uadpNetworkMessage.PublisherId is not {} publisherId)
                    return;
                // An information type other than the two cases reaches neither discovery method,
                // although it was already captured with type None.
                switch (opcUAApplicationInformationAnnouncementMessage.ApplicationInformationType)
                {
                    case OpcUAApplicationInformationTypes.ApplicationDescription:
                        // The description report uses the network message's timestamp, converted
                        // to UTC.
                        DiscoverySink.OnApplicationDescription(
                            uadpNetworkMessage.TickReceivedOrGenerated,
                            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                            this.PubSubConnectionData,
                            publisherId,
                            uadpNetworkMessage.Timestamp.ToUniversalTime(),
                            opcUAApplicationInformationAnnouncementMessage.ApplicationDescription,
                            opcUAApplicationInformationAnnouncementMessage.Capabilities
                        );
                        break;
                    case OpcUAApplicationInformationTypes.Status:
                        // The status report uses the announcement's own timestamp in UTC, together
                        // with its cyclic flag, status and next report time, and the literal
                        // "Uadp".
                        DiscoverySink.OnStatus(
                            uadpNetworkMessage.TickReceivedOrGenerated,
                            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                            this.PubSubConnectionData,
                            publisherId,
                            opcUAApplicationInformationAnnouncementMessage.Timestamp.ToUniversalTime(),
                            opcUAApplicationInformationAnnouncementMessage.IsCyclic,
                            opcUAApplicationInformationAnnouncementMessage.Status,
                            opcUAApplicationInformationAnnouncementMessage.NextReportTime,
                            "Uadp"
                        );
                        break;
                }
            }
        }

        /// <summary>
        /// Capture typed AnnouncementServerEndpoints; its header carries the announcement's status
        /// rather than 0.
        /// </summary>
        [NotNull]
        private CaptureNotification
            CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpServerEndpointsAnnouncementMessage uadpServerEndpointsAnnouncementMessage)
        {
            NotificationHeader notificationHeader = this.CreateNotificationHeader(uadpNetworkMessage, uadpServerEndpointsAnnouncementMessage);
            return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
    BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementServerEndpoints,
                notificationHeader);
        }

        /// <summary>
        /// Unlike the application information handler, this one passes the publisher id without a
        /// null test, so the discovery sink may receive a null publisher id.
        /// </summary>
        public void OnServerEndpointsMessage(UadpNetworkMessage uadpNetworkMessage,
            UadpServerEndpointsAnnouncementMessage uadpServerEndpointsAnnouncementMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(uadpNetworkMessage,
                uadpServerEndpointsAnnouncementMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    captureNotification);
            }
            // With a bad status the endpoints are replaced by null while the status is still
            // passed, the same pattern used for metadata.
            DiscoverySink?.OnServerEndpoints(
                uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                this.PubSubConnectionData,
                uadpNetworkMessage.PublisherId,
                StatusCode.IsNotBad(uadpServerEndpointsAnnouncementMessage.StatusCode) ? uadpServerEndpointsAnnouncementMessage.Endpoints : null,
                uadpServerEndpointsAnnouncementMessage.StatusCode
            );
        }

        /// <summary>
        /// Every field comes from the network message; writer id and status are 0 because the
        /// announcement names no single writer.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpOpcUAApplicationInformationAnnouncementMessage
                opcUAApplicationInformationAnnouncementMessage)
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                0,
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                0,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Same layout as the application information header, except that the status comes from the
        /// server endpoints announcement.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpServerEndpointsAnnouncementMessage uadpServerEndpointsAnnouncementMessage)
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                0,
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                uadpServerEndpointsAnnouncementMessage.StatusCode,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Capture typed AnnouncementPubSubConnection, one per announcement regardless of how many
        /// connections it lists.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpPubSubConnectionConfigurationAnnouncementMessage pubSubConnectionConfigurationAnnouncementMessage)
        {
            NotificationHeader notificationHeader = this.CreateNotificationHeader(uadpNetworkMessage, pubSubConnectionConfigurationAnnouncementMessage);
            return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementPubSubConnection, notificationHeader);
        }

        /// <summary>
        /// Built once for the whole announcement, so writer id and status are 0 even when several
        /// connections are announced.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpPubSubConnectionConfigurationAnnouncementMessage pubSubConnectionConfigurationAnnouncementMessage)
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                0,
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                0,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Produces a single capture notification but possibly several discovery calls, one per
        /// announced connection.
        /// </summary>
        public void OnPubSubConnectionConfigurationMessage(UadpNetworkMessage uadpNetworkMessage, UadpPubSubConnectionConfigurationAnnouncementMessage uadpPubSubConnectionConfigurationAnnouncementMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(uadpNetworkMessage, uadpPubSubConnectionConfigurationAnnouncementMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }

            // A null connection list produces no discovery calls. Each connection in a non-null
            // list is reported separately.
            if (DiscoverySink is not null && uadpPubSubConnectionConfigurationAnnouncementMessage.PubSubConnections is not null)
            {
                // Connections are reported in list order, each with the same tick, time and
                // publisher id; the publisher id is not checked for null here.
                foreach (var pubSubConnectionConfigData in uadpPubSubConnectionConfigurationAnnouncementMessage.PubSubConnections)
                    DiscoverySink.OnPubSubConnection(
                        uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        this.PubSubConnectionData,
                        uadpNetworkMessage.PublisherId,
                        pubSubConnectionConfigData
                    );
            }
        }

        /// <summary>
        /// An announcement that could not be parsed is only captured, typed
        /// UnparsedDiscoveryAnnouncement, with a whole-message header whose writer id and status
        /// are 0.
        /// </summary>
        public void OnUnparsedAnnouncement(UadpNetworkMessage uadpNetworkMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(
                    BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.UnparsedDiscoveryAnnouncement,
                    uadpNetworkMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData,
                    captureNotification);
            }
        }

        /// <summary>
        /// Capture typed ProbeFindApplications, built from a header whose writer id and status are
        /// 0.
        /// </summary>
        [NotNull]
        private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpFindApplicationsProbeMessage findApplicationsProbeMessage)
        {
            NotificationHeader notificationHeader = this.CreateNotificationHeader(uadpNetworkMessage, findApplicationsProbeMessage);
            return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.ProbeFindApplications, notificationHeader);
        }

        /// <summary>
        /// Same whole-message layout as the other probe and announcement headers; nothing is read
        /// from the probe message itself.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpFindApplicationsProbeMessage findApplicationsProbeMessage)
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                0,
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                0,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Find-applications probes are only captured; the discovery sink is not called for them.
        /// </summary>
        public void OnFindApplicationsMessage(UadpNetworkMessage uadpNetworkMessage, UadpFindApplicationsProbeMessage uadpFindApplicationsProbeMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(uadpNetworkMessage, uadpFindApplicationsProbeMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }
        }

        /// <summary>
        /// Iterator: because an unhandled information type yields nothing,
        /// OnPublisherInformationMessage then sends no capture notification for that probe.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private IEnumerable<CaptureNotification> CreateCaptureNotifications([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage)
        {
            // Information types outside 1 to 5 yield no capture notifications. Types 2 and 3 yield
            // one notification per writer id, or none when the list is null. The other types yield
            // a single notification that carries no writer id.
            switch (uadpPublisherInformationProbeMessage.InformationType)
            {
                case 1: // PublisherServerEndpoints
                    yield return new CaptureNotification(
                        uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        UAPubSubCaptureTypes.ProbePublisherServerEndpoints,
                        this.CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage));
                    break;
                case 2: // DataSetMetaData
                    // Example: writer ids [3, 4] yield two notifications, for writers 3 and 4; a
                    // null list makes the lifted comparison false and the loop never runs.
                    for (int index = 0; index < uadpPublisherInformationProbeMessage.DataSetWriterIds?.Count; index++)
                        yield return new CaptureNotification(
                            uadpNetworkMessage.TickReceivedOrGenerated,
                            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                            UAPubSubCaptureTypes.ProbePublisherDataSetMetaData,
                            this.CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage, index));
                    break;
                case 3: // DataSetWriterConfiguration
                    for (int index = 0; index < uadpPublisherInformationProbeMessage.DataSetWriterIds?.Count; index++)
                        yield return new CaptureNotification(
                            uadpNetworkMessage.TickReceivedOrGenerated,
                            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                            UAPubSubCaptureTypes.ProbePublisherDataSetWriter,
                            this.CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage, index));
                    break;
                case 4: // WriterGroupConfiguration
                    yield return new CaptureNotification(
                        uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        UAPubSubCaptureTypes.ProbePublisherWriterGroup,
                        this.CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage));
                    break;
                case 5: // PubSubConnections
                    yield return new CaptureNotification(
                        uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        UAPubSubCaptureTypes.ProbePublisherPubSubConnections,
                        this.CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage));
                    break;
            }
        }

        /// <summary>
        /// Header without a writer id, used for information types 1, 4 and 5.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage)
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                0,
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                0,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Header for types 2 and 3: the writer id is taken from the probe's list at the given
        /// index, and the status stays 0.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage, int dataSetWriterIndex) // Index = 0..DataSetWriterCount - 1
        {
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                uadpPublisherInformationProbeMessage.DataSetWriterIds[dataSetWriterIndex],
                null,
                uadpNetworkMessage.Timestamp,
                uadpNetworkMessage.Picoseconds,
                0,
                new ConfigurationVersionDataType(),
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Probes of this kind are only captured; the number of notifications depends on the
        /// information type and, for types 2 and 3, on the listed writer ids.
        /// </summary>
        public void OnPublisherInformationMessage(UadpNetworkMessage uadpNetworkMessage, UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                foreach (var captureNotification in this.CreateCaptureNotifications(uadpNetworkMessage, uadpPublisherInformationProbeMessage))
                    captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }
        }

        /// <summary>
        /// A probe that could not be parsed is captured once as UnparsedDiscoveryProbe with a
        /// whole-message header.
        /// </summary>
        public void OnUnparsedProbe(UadpNetworkMessage uadpNetworkMessage)
        {
            var captureSink = this.CaptureSink;
            if (captureSink != null)
            {
                CaptureNotification captureNotification = this.CreateCaptureNotification(BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.UnparsedDiscoveryProbe, uadpNetworkMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }
        }

        /// <summary>
        /// Unknown probe message types are ignored in the same way.
        /// </summary>
        void IUadpDiscoveryProbePayloadProcessorCallbacks.OnUnknownMessageType(Type messageType)
        {
        }

        /// <summary>
        /// Metadata may be null, as the event handler passes none; the value map is placed in a new
        /// DataSetFieldsData whose third argument is null.
        /// </summary>
        [NotNull]
        private DataSetNotification CreateDataSetNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMessage uadpDataSetMessage, [CanBeNull] DataSetMetaDataType dataSetMetaData,
            [ElementsNotNull] [NotNull] Dictionary<int, DataValue> dataValuesByIndex, [CanBeNull] NamespaceTable namespaceTable)
        {
            NotificationHeader notificationHeader = this.CreateNotificationHeader(uadpNetworkMessage, uadpDataSetMessage);
            // The notification's tick and time come from the network message, while the header's
            // timestamp and picoseconds come from the DataSet message.
            return new DataSetNotification(
                uadpNetworkMessage.TickReceivedOrGenerated,
                uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                notificationHeader,
                new DataSetFieldsData(dataSetMetaData, dataValuesByIndex, null, namespaceTable));
        }

        /// <summary>
        /// The 16-bit DataSet status is shifted into the upper half of a 32-bit StatusCode: 0 gives
        /// 0x00000000, which is Good, and 0x8000 gives 0x80000000, which has the Bad severity bits.
        /// The configuration version is built from the DataSet message's metadata version fields.
        /// </summary>
        [NotNull]
        private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMessage uadpDataSetMessage)
        {
            // Both UADP discovery announcements and probes report through headers that share this
            // layout; only the writer id, status and configuration version vary. Writer id and
            // status come from the DataSet message, and the timestamp and picoseconds come from
            // the DataSet message rather than the network message.
            return new NotificationHeader(
                this.Transport.MappingName,
                uadpNetworkMessage.Origin,
                "Uadp",
                uadpNetworkMessage.PublisherId,
                uadpNetworkMessage.DataSetClassId,
                uadpNetworkMessage.WriterGroupId,
                null,
                uadpNetworkMessage.GroupVersion,
                uadpDataSetMessage.DataSetWriterId,
                null,
                uadpDataSetMessage.Timestamp,
                uadpDataSetMessage.Picoseconds,
                (StatusCode) ((uint) uadpDataSetMessage.Status << 16),
                new ConfigurationVersionDataType
                {
                    MajorVersion = uadpDataSetMessage.MetaDataVersionMajorVersion,
                    MinorVersion = uadpDataSetMessage.MetaDataVersionMinorVersion
                },
                uadpNetworkMessage.Signed,
                uadpNetworkMessage.Encrypted,
                uadpNetworkMessage.Retain,
                uadpNetworkMessage.Compressed);
        }

        /// <summary>
        /// Reached through OnParseFailure, including the unknown DataSet message type path. The
        /// data sink's OnError receives this object's connection data, reader group and DataSet
        /// reader settings along with the locators.
        /// </summary>
        private void ReportProcessingError([NotNull] object target, [NotNull] object source, [NotNull] OperationResult operationResult, [NotNull] PubSubLocators pubSubLocators)
        {
            var dataSink = this.DataSink;
            // Without a data sink, parse failures are dropped without any report.
            if (dataSink != null)
            {
                dataSink.OnError(operationResult, this.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, pubSubLocators);
            }
        }
    } // class ToolkitUadpProcessorCallbacks
} // namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp
