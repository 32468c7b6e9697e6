/*
 * Turns UADP parsing and processing callbacks into notifications for up to four optional sinks:
 * capture, data, metadata and discovery. Most handlers first build a capture notification when a
 * capture sink is set. They then build the data set, metadata or discovery payload, pass data sets
 * and metadata through the transport's preprocessing step, which can change or drop them, and
 * deliver the result. Discovery probes and unparsed messages produce captures only. A family of
 * CreateNotificationHeader overloads copies the common fields from the network message and, where
 * the inner message carries them, fills in the writer id, status and configuration version. Parse
 * failures and unknown data set message types reach only the data sink's OnError.
 */
using System;
using System.Collections.Generic;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using Opc.Ua;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

/// <summary>
/// Callbacks that process UADP network messages in a toolkit, and forward data, metadata, discovery information and
/// captures to the sinks.
/// </summary>
internal class ToolkitUadpProcessorCallbacks : ToolkitNetworkMessageParserCallbacks, IDataSetMessageProcessorCallbacks,
    IParsingErrorCallback, IUadpDataSetMessageProcessorCallbacks, IUadpDataSetPayloadProcessorCallbacks,
    IUadpDiscoveryAnnouncementPayloadProcessorCallbacks, IUadpDiscoveryProbePayloadProcessorCallbacks
{
    /// <summary>
    /// Creates a new instance of the type.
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
        bool captureMode
        ) :
        base(Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
            Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
            Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)))
    {
        // Only the three values handed to the base constructor are null-checked here; the
        // remaining arguments are stored as given and never change. Any sink may be null, and each
        // handler tests the sink it needs before calling it.
        CaptureMode = captureMode;
        CaptureSink = captureSink;
        DataSink = dataSink;
        DiscoverySink = discoverySink;
        MetaDataSink = metaDataSink;
        PubSubConnectionData = pubSubConnectionData;
        Transport = transport;
        UadpDataSetReaderMessageData = uadpDataSetReaderMessageData;
    }

    /// <summary>
    /// A message passes only when the base filter accepts it and the reader's configured
    /// DataSetClassId matches the message's. The &amp;&amp; short-circuits, so the base filter runs
    /// first and the local comparison runs only for messages it accepted.
    /// </summary>
    public override bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId)
    {
        return base.AcceptDataSetClassId(publisherId, dataSetClassId)
               // When the configured DataSetClassId is empty, do not filter by it.
               && (((Guid)UadpDataSetReaderMessageData.DataSetClassId).IsEmpty()
                   || dataSetClassId == (Guid)UadpDataSetReaderMessageData.DataSetClassId);
    }

    #region 'IDataSetMessageProcessorCallbacks' Members

    /// <summary>
    /// Hands the failure to ReportProcessingError, which forwards it only to the data sink. When no
    /// data sink is set, the failure is dropped without any other trace.
    /// </summary>
    public void OnParseFailure(long tick, DateTimeOffset dateTimeOffset, object target, object source,
        // ReSharper disable once SuggestBaseTypeForParameterInConstructor
        OperationResult operationResult, PubSubLocators pubSubLocators)
    {
        ReportProcessingError(target, source, operationResult, pubSubLocators);
    }
    #endregion

    #region 'IUadpDataSetMessageProcessorCallbacks' Members


    /// <summary>
    /// Gets called when a new message is received that contains a delta frame.
    /// </summary>
    public void OnDataDeltaFrameMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage,
        DataSetFieldsData? dataSetFieldsData)
    {
        // The capture is sent before any decoding check or preprocessing. A delta frame whose
        // fields could not be decoded, or that preprocessing later drops, is therefore still
        // captured.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            //capture.
            CaptureNotification captureNotification = CreateCaptureNotification(CaptureTypes.DataSetDeltaFrame,
                uadpNetworkMessage, uadpDataSetMessage);
            captureSink.OnCapture(PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
        }

        IDataSink? dataSink = DataSink;
        // A null dataSetFieldsData means there are no decoded fields to deliver, so the message
        // yields only its capture.
        if (dataSink != null && dataSetFieldsData != null)
        {
            // The notification carries the decoded metadata, the field values keyed by field index
            // and the namespace table. Its header comes from the network message and this data set
            // message.
            DataSetNotification dataSetNotification = CreateDataSetNotification(uadpNetworkMessage, uadpDataSetMessage,
                dataSetFieldsData.DataSetMetaData, dataSetFieldsData.DataValuesByIndex,
                dataSetFieldsData.NamespaceTable);
            // The notification is passed by ref, so preprocessing can replace it. A false result
            // drops the data set, and the data sink then never sees it.
            if (!Transport.PreprocessDataSet(DataSetReaderData,
                    ToolkitDataSetReaderDataCustomProperties, "Uadp", ref dataSetNotification))
            {
                return;
            }

            // The three flags fall into a fixed pattern. The first is true for key and delta
            // frames and false for events, the second is true only for events, and the third is
            // true only for delta frames, as here.
            dataSink.OnDataSet(PubSubConnectionData, ReaderGroupData, DataSetReaderData, dataSetNotification, true, false, true);
        }
    }

    /// <summary>
    /// Gets called when a new message is received that contains a key frame.
    /// </summary>
    public void OnDataKeyFrameMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMessage uadpDataSetMessage,
        DataSetFieldsData? dataSetFieldsData
    )
    {
        // Same order as the delta frame path: capture first, then decode check, preprocessing and
        // delivery. Only the capture type and the last delivery flag differ.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            // Capture it.
            CaptureNotification captureNotification = CreateCaptureNotification(CaptureTypes.DataSetKeyFrame,
                uadpNetworkMessage, uadpDataSetMessage);
            captureSink.OnCapture(PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
        }

        IDataSink? dataSink = DataSink;
        // Without decoded fields or a data sink, the key frame stops after its capture.
        if (dataSink != null && dataSetFieldsData != null)
        {
            // Metadata is included for key frames, so a sink can read field names along with the
            // values.
            DataSetNotification dataSetNotification = CreateDataSetNotification(uadpNetworkMessage, uadpDataSetMessage,
                dataSetFieldsData.DataSetMetaData, dataSetFieldsData.DataValuesByIndex,
                dataSetFieldsData.NamespaceTable);
            // A false result from preprocessing drops the key frame before it reaches the data
            // sink.
            if (!Transport.PreprocessDataSet(DataSetReaderData,
                    ToolkitDataSetReaderDataCustomProperties, "Uadp", ref dataSetNotification))
            {
                return;
            }

            // The flags read true, false, false: this is a data frame, not an event and not a
            // delta frame.
            dataSink.OnDataSet(PubSubConnectionData, ReaderGroupData, DataSetReaderData, dataSetNotification, true, false, false);
        }
    }

    /// <summary>
    /// Gets called when a new message is received that contains events.
    /// </summary>
    public void OnEventMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMessage uadpDataSetMessage,
        DataSetFieldsData? dataSetFieldsData
    )
    {
        // Events are captured before any decoding check, like the data frame paths.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            // Capture it.
            CaptureNotification captureNotification = CreateCaptureNotification(CaptureTypes.DataSetEvent,
                uadpNetworkMessage, uadpDataSetMessage);
            captureSink.OnCapture(PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
        }

        IDataSink? dataSink = DataSink;
        if (dataSink != null && dataSetFieldsData != null)
        {
            // Events pass null metadata, even when dataSetFieldsData holds some. Only the values
            // by index and the namespace table are forwarded.
            DataSetNotification dataSetNotification = CreateDataSetNotification(
                uadpNetworkMessage, uadpDataSetMessage, null, dataSetFieldsData.DataValuesByIndex,
                dataSetFieldsData.NamespaceTable);
            // Events go through the same preprocessing veto as data frames.
            if (!Transport.PreprocessDataSet(DataSetReaderData,
                    ToolkitDataSetReaderDataCustomProperties, "Uadp", ref dataSetNotification))
            {
                return;
            }

            // The flags read false, true, false, the only combination that marks an event.
            dataSink.OnDataSet(PubSubConnectionData, ReaderGroupData, DataSetReaderData, dataSetNotification, false, true, false);
        }
    }

    /// <summary>
    /// Gets called when a new message is received with keepAlive data.
    /// </summary>
    public void OnKeepAliveMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage,
        DataSetData? dataSetData)
    {
        // A keep-alive yields only a capture. The dataSetData argument is not forwarded to any
        // sink.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            //capture.
            CaptureNotification captureNotification = CreateCaptureNotification(CaptureTypes.DataSetKeepAlive,
                uadpNetworkMessage, uadpDataSetMessage);
            captureSink.OnCapture(PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
        }
    }

    /// <summary>
    /// Taken from the reader's UADP message settings. It is virtual, so a derived callback class
    /// can supply a different offset.
    /// </summary>
    public virtual ushort DataSetOffset => UadpDataSetReaderMessageData.DataSetOffset;

    /// <summary>
    /// The writer id this reader expects, taken from the reader configuration. It is virtual, so a
    /// derived class can override it.
    /// </summary>
    public virtual ushort DataSetWriterId => DataSetReaderData.DataSetWriterId;

    /// <summary>
    /// Read from the toolkit custom properties of the reader, not from the standard reader
    /// configuration.
    /// </summary>
    public int ReorderingAreaSize => ToolkitDataSetReaderDataCustomProperties.UadpReorderingAreaSize;

    /// <summary>
    /// Also read from the toolkit custom properties, so it can be changed per reader along with the
    /// reordering area size.
    /// </summary>
    public int SequenceRestartThreshold => ToolkitDataSetReaderDataCustomProperties.UadpSequenceRestartThreshold;

    /// <summary>
    /// An unknown message type byte is turned into a failed OperationResult and routed through
    /// OnParseFailure, so it reaches the data sink's OnError like any parse failure. The processor
    /// is passed as both target and source, and the locators are built from the publisher id,
    /// writer group id and DataSetWriterId.
    /// </summary>
    public void OnUnknownDataSetMessageType(long tick, DateTimeOffset dateTimeOffset,
        UadpDataSetPayloadProcessor dataSetPayloadProcessor,
        byte dataSetMessageType, object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        OnParseFailure(tick, dateTimeOffset, dataSetPayloadProcessor, dataSetPayloadProcessor,
            OperationResult.Failure(new UAEngineException(25152,
                $"Unknown DataSet message type ({dataSetMessageType}) in toolkit UADP DataSet payload processor ({this}).")),
            new PubSubLocators(publisherId, writerGroupId, dataSetWriterId));
    }

    /// <summary>
    /// Gets called when a new message is received that does not even contain a DataSet message.
    /// </summary>
    public void OnUnparsedMessage(UadpNetworkMessage uadpNetworkMessage)
    {
        // capture only.
        ICaptureSink? captureSink = CaptureSink;
        // The helper yields one UnparsedDataSet capture per DataSetWriterId listed in the network
        // message. With a null or empty list it yields nothing, so no capture is sent.
        if (captureSink != null)
        {
            // CreateCaptureNotifications is an iterator, so each header and notification is built
            // only as this loop reaches it.
            foreach (CaptureNotification captureNotification in CreateCaptureNotifications(uadpNetworkMessage))
            {
                captureSink.OnCapture(PubSubConnectionData, ReaderGroupData, DataSetReaderData, captureNotification);
            }
        }
    }

    #endregion

    #region 'IUadpDiscoveryAnnouncementPayloadProcessorCallbacks' Members

    /// <summary>
    /// The handler captures first, then builds and preprocesses the metadata notification whether
    /// or not a metadata sink is set. A null metadata sink is only checked at the very end.
    /// </summary>
    public void OnDataSetMetaDataMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage)
    {
        // The capture goes out before preprocessing, so metadata that preprocessing drops is still
        // captured.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            CaptureNotification captureNotification = CreateCaptureNotification(uadpNetworkMessage,
                uadpDataSetMetaDataAnnouncementMessage);
            // Discovery-side captures pass the transport's connection data, whereas the data frame
            // handlers pass the stored PubSubConnectionData.
            captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                captureNotification);
        }

        // Prepare the notification header.
        NotificationHeader notificationHeader = CreateNotificationHeader(
            uadpNetworkMessage, uadpDataSetMetaDataAnnouncementMessage);

        // Deliver it.
        MetaDataNotification metaDataNotification = new(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, notificationHeader,
            uadpNetworkMessage.PublisherId, null,
            uadpDataSetMetaDataAnnouncementMessage.DataSetWriterId, null,
            StatusCode.IsNotBad(uadpDataSetMetaDataAnnouncementMessage.StatusCode)
                ? uadpDataSetMetaDataAnnouncementMessage.MetaData
                : null,
            uadpDataSetMetaDataAnnouncementMessage.StatusCode);
        // When the status is bad, the notification carries null metadata but keeps the status
        // code, so a sink still learns of the failure. Preprocessing can replace the notification
        // or, by returning false, drop it.
        if (!Transport.PreprocessMetaData(DataSetReaderData,
                ToolkitDataSetReaderDataCustomProperties, "Uadp", ref metaDataNotification))
        {
            return;
        }

        // The metadata sink receives only the connection data and the notification, not the reader
        // group or reader configuration.
        MetaDataSink?.OnDataSetMetaData(PubSubConnectionData, metaDataNotification);
    }

    /// <summary>
    /// The announcement holds parallel lists: DataSetWriterIds[i] goes with StatusCodes[i]. The
    /// writer configurations themselves sit in DataSetWriterConfig.DataSetWriters.
    /// </summary>
    public void OnDataSetWriterConfigurationMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetWriterConfigurationAnnouncementMessage uadpDataSetWriterConfigurationAnnouncementMessage)
    {
        // One capture is sent per listed writer id, each with its own writer id and status in the
        // header.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            foreach (CaptureNotification captureNotification in CreateCaptureNotifications(uadpNetworkMessage,
                uadpDataSetWriterConfigurationAnnouncementMessage))
            {
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                    captureNotification);
            }
        }

        // Discovery is the only consumer beyond capture, so without a discovery sink the handler
        // stops after capturing.
        if (DiscoverySink == null)
        {
            return;
        }

        // Prepare DataSetWriter dictionary.
        SelectorDefinedKeyedCollection<ushort, DataSetWriterDataType> dataSetWriterDataKeyedCollection =
            new(data => data.DataSetWriterId);
        // Builds a lookup of the announced writer configurations keyed by DataSetWriterId. A null
        // DataSetWriters list leaves the lookup empty, so only bad-status entries can then be
        // announced.
        uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterConfig.DataSetWriters?.ForEach(
            data => dataSetWriterDataKeyedCollection.WeakAdd(data));

        // Announce DataSetWriter configurations.
        HashSet<ushort> announcedDataSetWriterIds = new();
        // For example, take ids [5, 5, 7], statuses [Good, Good, Bad] and a lookup holding writer
        // 5. Index 0 reports writer 5 with its configuration, index 1 is skipped as a repeat, and
        // index 2 reports writer 7 with nulls and the bad status.
        for (int index = 0; index < uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds.Count; index++)
        {
            ushort dataSetWriterId = uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds[index];
            // The set keeps each writer id from being reported more than once per announcement.
            if (!announcedDataSetWriterIds.Contains(dataSetWriterId))
            {
                StatusCode statusCode = uadpDataSetWriterConfigurationAnnouncementMessage.StatusCodes[index];
                DataSetWriterDataType? dataSetWriterData = null;
                // The || short-circuits, so the lookup runs only for a good status; for a bad
                // status dataSetWriterData stays null. A good status with no matching
                // configuration reports nothing.
                if (!StatusCode.IsNotBad(statusCode)
                    || dataSetWriterDataKeyedCollection.TryGetValue(dataSetWriterId,
                        out dataSetWriterData))
                {
                    // Notify when the status is bad, or when the configuration can be found.
                    DiscoverySink.OnDataSetWriterConfiguration(uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                        uadpNetworkMessage.PublisherId, dataSetWriterId,
                        StatusCode.IsNotBad(statusCode)
                            ? uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterConfig
                            : null, StatusCode.IsNotBad(statusCode) ? dataSetWriterData : null, statusCode);
                    // The id is recorded only after a report. A good-status id whose configuration
                    // is missing is not recorded, so a later entry with the same id is still
                    // examined.
                    announcedDataSetWriterIds.Add(dataSetWriterId);
                }
            }
        }
    }

    /// <summary>
    /// The message is captured even when no discovery sink is set and even when the publisher id is
    /// missing.
    /// </summary>
    public void OnOpcUAApplicationInformationMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpOpcUAApplicationInformationAnnouncementMessage opcUAApplicationInformationAnnouncementMessage)
    {
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            CaptureNotification captureNotification = CreateCaptureNotification(uadpNetworkMessage,
                opcUAApplicationInformationAnnouncementMessage);
            captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                captureNotification);
        }

        if (DiscoverySink != null)
        {
            object? publisherId = uadpNetworkMessage.PublisherId;
            // Without a publisher id the announcement cannot be attributed to a publisher, so
            // nothing goes to the discovery sink.
            if (publisherId == null)
            {
                return;
            }

            // Only the two known information types reach the discovery sink. Any other value is
            // ignored here, although its capture was already sent with type None.
            switch (opcUAApplicationInformationAnnouncementMessage.ApplicationInformationType)
            {
                case (byte)UadpApplicationInformationType.ApplicationDescription:
                    // An application description is stamped with the network message's timestamp,
                    // converted to UTC.
                    DiscoverySink.OnApplicationDescription(uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                        publisherId,
                        uadpNetworkMessage.Timestamp
                            .ToUniversalTime(),
                        opcUAApplicationInformationAnnouncementMessage.ApplicationDescription,
                        opcUAApplicationInformationAnnouncementMessage.Capabilities);
                    break;
                case (byte)UadpApplicationInformationType.Status:
                    // A status report uses the announcement's own timestamp, converted to UTC, and
                    // passes its cyclic flag, status and next report time along with the "Uadp"
                    // label.
                    DiscoverySink.OnStatus(uadpNetworkMessage.TickReceivedOrGenerated,
                        uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                        publisherId,
                        opcUAApplicationInformationAnnouncementMessage.Timestamp
                            .ToUniversalTime(),
                        opcUAApplicationInformationAnnouncementMessage.IsCyclic,
                        opcUAApplicationInformationAnnouncementMessage.Status,
                        opcUAApplicationInformationAnnouncementMessage.NextReportTime, "Uadp");
                    break;
            }
        }
    }

    /// <summary>
    /// The endpoints are captured first, then handed to the discovery sink when one is set.
    /// </summary>
    public void OnServerEndpointsMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpServerEndpointsAnnouncementMessage uadpServerEndpointsAnnouncementMessage)
    {
        // Capture it.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            CaptureNotification captureNotification =
                CreateCaptureNotification(uadpNetworkMessage, uadpServerEndpointsAnnouncementMessage);
            captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                captureNotification);
        }

        // Announce server endpoints.
        DiscoverySink?.OnServerEndpoints(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
            uadpNetworkMessage.PublisherId,
            StatusCode.IsNotBad(uadpServerEndpointsAnnouncementMessage.StatusCode) ? uadpServerEndpointsAnnouncementMessage.Endpoints : null,
            uadpServerEndpointsAnnouncementMessage.StatusCode);
    }

    /// <summary>
    /// A single announcement may describe several connections, and each one becomes a separate
    /// discovery call.
    /// </summary>
    public void OnPubSubConnectionConfigurationMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpPubSubConnectionConfigurationAnnouncementMessage uadpPubSubConnectionConfigurationAnnouncementMessage)
    {
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            CaptureNotification captureNotification = CreateCaptureNotification(uadpNetworkMessage,
                uadpPubSubConnectionConfigurationAnnouncementMessage);
            captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                captureNotification);
        }

        // A null PubSubConnections list produces no discovery calls, but the capture above has
        // still been sent.
        if (DiscoverySink != null &&
            uadpPubSubConnectionConfigurationAnnouncementMessage.PubSubConnections != null)
        {
            foreach (PubSubConnectionDataType pubSubConnectionData in uadpPubSubConnectionConfigurationAnnouncementMessage.PubSubConnections)
            {
                // Each call passes the reader's own connection data together with the announced
                // connection configuration, so the sink can tell the two apart.
                DiscoverySink.OnPubSubConnection(uadpNetworkMessage.TickReceivedOrGenerated,
                    uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                    uadpNetworkMessage.PublisherId,
                    pubSubConnectionData);
            }
        }
    }

    /// <summary>
    /// Explicit interface implementation. An announcement of an unknown type is ignored, with no
    /// capture and no error.
    /// </summary>
    void IUadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnUnknownMessageType(System.Type messageType) { }

    /// <summary>
    /// Gets called when a new discovery announcement is received that could not be parsed.
    /// </summary>
    public void OnUnparsedAnnouncement(UadpNetworkMessage uadpNetworkMessage)
    {
        // Capture only.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            // The header comes from the network message alone, so its writer id and status are 0.
            CaptureNotification captureNotification = CreateCaptureNotification(CaptureTypes.UnparsedDiscoveryAnnouncement, uadpNetworkMessage);
            captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                    captureNotification);
        }

    }

    #endregion

    #region 'IUadpDiscoveryProbePayloadProcessorCallbacks' Members

    /// <summary>
    /// Probes are not forwarded to the discovery sink. They are only captured.
    /// </summary>
    public void OnFindApplicationsMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpFindApplicationsProbeMessage uadpFindApplicationsProbeMessage)
    {
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            CaptureNotification captureNotification = CreateCaptureNotification(uadpNetworkMessage,
                uadpFindApplicationsProbeMessage);
            captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                captureNotification);
        }
    }

    /// <summary>
    /// Depending on the requested information type, one probe can yield none, one or several
    /// captures.
    /// </summary>
    public void OnPublisherInformationMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage)
    {
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            foreach (CaptureNotification captureNotification in CreateCaptureNotifications(uadpNetworkMessage,
                uadpPublisherInformationProbeMessage))
            {
                captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                    captureNotification);
            }
        }
    }

    /// <summary>
    /// Gets called when a new discovery probe is received that could not be parsed.
    /// </summary>
    public void OnUnparsedProbe(UadpNetworkMessage uadpNetworkMessage)
    {
        // Capture only.
        ICaptureSink? captureSink = CaptureSink;
        if (captureSink != null)
        {
            // As with unparsed announcements, the header carries only network message fields.
            CaptureNotification captureNotification = CreateCaptureNotification(CaptureTypes.UnparsedDiscoveryProbe, uadpNetworkMessage);
            captureSink.OnCapture(Transport.PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                    captureNotification);
        }
    }

    /// <summary>
    /// Explicit interface implementation. A probe of an unknown type is silently ignored.
    /// </summary>
    void IUadpDiscoveryProbePayloadProcessorCallbacks.OnUnknownMessageType(System.Type messageType) { }

    #endregion

    #region Private Properties

    protected bool CaptureMode { get; }

    /// <summary>
    /// Null when nothing should be captured. Every handler reads it once into a local before
    /// testing it.
    /// </summary>
    [CanBeNull]
    protected ICaptureSink? CaptureSink { get; }

    /// <summary>
    /// Receives data sets and the processing errors from ReportProcessingError. When it is null,
    /// both are dropped.
    /// </summary>
    [CanBeNull]
    protected IDataSink? DataSink { get; }

    /// <summary>
    /// Receives the discovery announcements for writer configurations, application information,
    /// server endpoints and connections.
    /// </summary>
    [CanBeNull]
    protected IDiscoverySink? DiscoverySink { get; }

    [CanBeNull]
    protected IMetaDataSink? MetaDataSink { get; }

    /// <summary>
    /// The connection this reader belongs to. It is passed to the data and metadata sinks and to
    /// every discovery call.
    /// </summary>
    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }

    /// <summary>
    /// Supplies the mapping name for every header, the preprocessing hooks and the connection data
    /// used in discovery-side captures.
    /// </summary>
    [NotNull]
    protected Transport Transport { get; }

    /// <summary>
    /// The source of both the DataSetClassId filter and the DataSetOffset.
    /// </summary>
    [NotNull]
    protected UadpDataSetReaderMessageDataType UadpDataSetReaderMessageData { get; }


    #endregion

    #region Private Methods

    /// <summary>
    /// All capture notifications take their tick and DateTimeOffset from the network message. This
    /// overload lets the caller choose the capture type and uses a header with writer id 0.
    /// </summary>
    [NotNull]
    private CaptureNotification CreateCaptureNotification(CaptureTypes captureType,
        [NotNull] UadpNetworkMessage uadpNetworkMessage)
    {
        NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage);
        return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, captureType, notificationHeader);
    }

    /// <summary>
    /// The header for this overload takes its writer id, timestamp, status and metadata version
    /// from the data set message.
    /// </summary>
    [NotNull]
    private CaptureNotification CreateCaptureNotification(CaptureTypes captureType,
        [NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage)
    {
        NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage, uadpDataSetMessage);
        return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, captureType, notificationHeader);
    }

    /// <summary>
    /// The capture type is fixed to the metadata announcement, and the header carries the
    /// announcement's writer id and status.
    /// </summary>
    [NotNull]
    private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage)
    {
        NotificationHeader notificationHeader =
            CreateNotificationHeader(uadpNetworkMessage, uadpDataSetMetaDataAnnouncementMessage);
        return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, CaptureTypes.AnnouncementDataSetMetaData,
            notificationHeader);
    }

    [NotNull]
    private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpFindApplicationsProbeMessage uadpFindApplicationsProbeMessage)
    {
        NotificationHeader notificationHeader =
            CreateNotificationHeader(uadpNetworkMessage, uadpFindApplicationsProbeMessage);
        return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, CaptureTypes.ProbeFindApplications,
            notificationHeader);
    }

    [NotNull]
    private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpOpcUAApplicationInformationAnnouncementMessage opcUAApplicationInformationAnnouncementMessage)
    {
        NotificationHeader notificationHeader =
            CreateNotificationHeader(uadpNetworkMessage, opcUAApplicationInformationAnnouncementMessage);
        // The type stays None for any information type other than the two known ones, so such an
        // announcement is still captured, only untyped.
        CaptureTypes captureType = CaptureTypes.None;
        switch (opcUAApplicationInformationAnnouncementMessage.ApplicationInformationType)
        {
            case (byte)UadpApplicationInformationType.ApplicationDescription:
                captureType = CaptureTypes.AnnouncementApplicationDescription;
                break;
            case (byte)UadpApplicationInformationType.Status:
                captureType = CaptureTypes.AnnouncementStatus;
                break;
        }

        return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, captureType, notificationHeader);
    }

    [NotNull]
    private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpServerEndpointsAnnouncementMessage uadpServerEndpointsAnnouncementMessage)
    {
        NotificationHeader notificationHeader =
            CreateNotificationHeader(uadpNetworkMessage, uadpServerEndpointsAnnouncementMessage);
        return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, CaptureTypes.AnnouncementServerEndpoints,
            notificationHeader);
    }

    [NotNull]
    private CaptureNotification CreateCaptureNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpPubSubConnectionConfigurationAnnouncementMessage uadpPubSubConnectionConfigurationAnnouncementMessage)
    {
        NotificationHeader notificationHeader =
            CreateNotificationHeader(uadpNetworkMessage, uadpPubSubConnectionConfigurationAnnouncementMessage);
        return new CaptureNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, CaptureTypes.AnnouncementPubSubConnection,
            notificationHeader);
    }

    /// <summary>
    /// One capture per writer id listed in the network message, each with a header naming that
    /// writer. A null list yields no items.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private IEnumerable<CaptureNotification> CreateCaptureNotifications(
        [NotNull] UadpNetworkMessage uadpNetworkMessage)
    {
        if (uadpNetworkMessage.DataSetWriterIds != null)
        {
            for (int index = 0; index < uadpNetworkMessage.DataSetWriterIds.Count; index++)
            {
                NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage, index);

                yield return new CaptureNotification(
                    uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                    CaptureTypes.UnparsedDataSet, notificationHeader);
            }
        }
    }

    // ReSharper disable once AnnotateNotNullTypeMember
    [NotNull]
    [ItemNotNull]
    private IEnumerable<CaptureNotification> CreateCaptureNotifications([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetWriterConfigurationAnnouncementMessage uadpDataSetWriterConfigurationAnnouncementMessage)
    {
        // StatusCodes must be at least as long as DataSetWriterIds, because the header overload
        // indexes both lists with the same index.
        for (int index = 0; index < uadpDataSetWriterConfigurationAnnouncementMessage.DataSetWriterIds.Count; index++)
        {
            NotificationHeader notificationHeader =
                CreateNotificationHeader(uadpNetworkMessage, uadpDataSetWriterConfigurationAnnouncementMessage, index);

            yield return new CaptureNotification(
                uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                CaptureTypes.AnnouncementDataSetWriter, notificationHeader);
        }
    }

    // ReSharper disable once AnnotateNotNullTypeMember
    [NotNull]
    [ItemNotNull]
    private IEnumerable<CaptureNotification> CreateCaptureNotifications(
        [NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage)
    {
        // ServerEndpoints, WriterGroupConfiguration and PubSubConnections each yield one capture.
        // DataSetMetaData and DataSetWriterConfiguration yield one capture per requested writer
        // id. Any other type yields nothing.
        switch (uadpPublisherInformationProbeMessage.InformationType)
        {
            case (byte)UadpDiscoveryProbePublisherInformationType.ServerEndpoints:
                {
                    NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage);
                    yield return new CaptureNotification(
                        uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        CaptureTypes.ProbePublisherServerEndpoints, notificationHeader);
                    break;
                }
            case (byte)UadpDiscoveryProbePublisherInformationType.DataSetMetaData:
                {
                    // With a null DataSetWriterIds the lifted comparison index < null is false, so
                    // the loop does not run and no capture is produced.
                    for (int index = 0;
                         index < uadpPublisherInformationProbeMessage.DataSetWriterIds?.Count;
                         index++)
                    {
                        NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage, index);
                        yield return new CaptureNotification(
                            uadpNetworkMessage.TickReceivedOrGenerated,
                            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                            CaptureTypes.ProbePublisherDataSetMetaData, notificationHeader);
                    }

                    break;
                }
            case (byte)UadpDiscoveryProbePublisherInformationType.DataSetWriterConfiguration:
                {
                    for (int index = 0;
                         index < uadpPublisherInformationProbeMessage.DataSetWriterIds?.Count;
                         index++)
                    {
                        NotificationHeader notificationHeader = CreateNotificationHeader(
                            uadpNetworkMessage, uadpPublisherInformationProbeMessage, index);
                        yield return new CaptureNotification(
                            uadpNetworkMessage.TickReceivedOrGenerated,
                            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, CaptureTypes.ProbePublisherDataSetWriter,
                            notificationHeader);
                    }

                    break;
                }
            case (byte)UadpDiscoveryProbePublisherInformationType.WriterGroupConfiguration:
                {
                    NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage);
                    yield return new CaptureNotification(
                        uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        CaptureTypes.ProbePublisherWriterGroup, notificationHeader);
                    break;
                }
            case (byte)UadpDiscoveryProbePublisherInformationType.PubSubConnections:
                {
                    NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage, uadpPublisherInformationProbeMessage);
                    yield return new CaptureNotification(
                        uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                        CaptureTypes.ProbePublisherPubSubConnections, notificationHeader);
                    break;
                }
        }
    }

    /// <summary>
    /// Wraps the values in a new DataSetFieldsData whose third argument is null, together with a
    /// header built from the network and data set messages.
    /// </summary>
    [NotNull]
    private DataSetNotification CreateDataSetNotification([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetMessage uadpDataSetMessage, [CanBeNull] DataSetMetaDataType? dataSetMetaData,
        // ReSharper disable once SuggestBaseTypeForParameterInConstructor
        [NotNull] [ElementsNotNull] Dictionary<int, DataValue> dataValuesByIndex, [CanBeNull] NamespaceTable? namespaceTable)
    {
        NotificationHeader notificationHeader = CreateNotificationHeader(uadpNetworkMessage, uadpDataSetMessage);
        return new DataSetNotification(uadpNetworkMessage.TickReceivedOrGenerated,
            uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, notificationHeader,
            new DataSetFieldsData(dataSetMetaData, dataValuesByIndex, null, namespaceTable));
    }

    /// <summary>
    /// The base header takes everything from the network message and uses writer id 0, status 0 and
    /// an empty configuration version. Overloads for messages that carry no per-writer data build
    /// the same header.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// The ! operator assumes the writer id list is present. The only caller tests it for null
    /// first and keeps dataSetWriterIndex below its Count.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        int dataSetWriterIndex)
    {
        return new NotificationHeader(
            Transport.MappingName,
            uadpNetworkMessage.Origin,
            "Uadp",
            uadpNetworkMessage.PublisherId,
            uadpNetworkMessage.DataSetClassId,
            uadpNetworkMessage.WriterGroupId,
            null,
            uadpNetworkMessage.GroupVersion,
            uadpNetworkMessage.DataSetWriterIds![dataSetWriterIndex],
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
    /// DataSetClassId comes from the announced metadata rather than the network message, falling
    /// back to Uuid.Empty when the metadata is null. Missing version parts become 0.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
            uadpNetworkMessage.Origin,
            "Uadp",
            uadpNetworkMessage.PublisherId,
            uadpDataSetMetaDataAnnouncementMessage.MetaData?.DataSetClassId ?? Uuid.Empty,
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
                MajorVersion = uadpDataSetMetaDataAnnouncementMessage.MetaData?.ConfigurationVersion?.MajorVersion ??
                               0,
                MinorVersion = uadpDataSetMetaDataAnnouncementMessage.MetaData?.ConfigurationVersion?.MinorVersion ??
                               0
            },
            uadpNetworkMessage.Signed,
            uadpNetworkMessage.Encrypted,
            uadpNetworkMessage.Retain,
            uadpNetworkMessage.Compressed);
    }

    /// <summary>
    /// The 16-bit status is shifted into the upper half of a StatusCode; for example 0x8000 becomes
    /// 0x80000000. Timestamp, picoseconds and version come from the data set message rather than
    /// the network message.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetMessage uadpDataSetMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
            (StatusCode)((uint)uadpDataSetMessage.Status << 16),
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
    /// The writer group id comes from the announced configuration rather than the network message.
    /// The writer id and status are taken from the parallel lists at the same index.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetWriterConfigurationAnnouncementMessage uadpDataSetWriterConfigurationAnnouncementMessage,
        int index)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// A find-applications probe adds nothing beyond the network message, so the header matches the
    /// base one.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpFindApplicationsProbeMessage uadpFindApplicationsProbeMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// The application information is not reflected in the header. Only network message fields and
    /// default values are used.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpOpcUAApplicationInformationAnnouncementMessage opcUAApplicationInformationAnnouncementMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// Differs from the base header only in carrying the announcement's status code.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpServerEndpointsAnnouncementMessage uadpServerEndpointsAnnouncementMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// Used for probe types that name no specific writer, so the writer id is 0.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// Used for the per-writer probe types. The index must be below the probe's DataSetWriterIds
    /// count, which the calling loop ensures.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage,
        int dataSetWriterIndex)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// The announced connections do not affect the header, which stays at the network message
    /// defaults.
    /// </summary>
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpPubSubConnectionConfigurationAnnouncementMessage uadpPubSubConnectionConfigurationAnnouncementMessage)
    {
        return new NotificationHeader(
            Transport.MappingName,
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
    /// Only the result, the configuration data and the locators reach the sink. The target and
    /// source are not forwarded, and without a data sink nothing is reported.
    /// </summary>
    private void ReportProcessingError([NotNull] object target, [NotNull] object source,
        [NotNull] OperationResult operationResult, [NotNull] PubSubLocators pubSubLocators)
    {
        if (DataSink != null)
        {
            DataSink.OnError(operationResult, PubSubConnectionData, ReaderGroupData,
                DataSetReaderData, pubSubLocators);
        }
    }
    #endregion
}
