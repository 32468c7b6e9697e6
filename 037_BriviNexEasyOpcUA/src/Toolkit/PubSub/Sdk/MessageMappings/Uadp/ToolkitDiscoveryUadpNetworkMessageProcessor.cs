/*
 * Filters incoming UADP network messages down to discovery traffic and turns the announcements
 * they carry into calls on a discovery sink. The base class drives parsing. The Accept overrides
 * narrow what it takes in, and the factory override plugs in a
 * ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadProcessor that calls back the internal Process
 * methods here. Those methods pass the connection settings, the publisher id and the decoded
 * content to the sink, and they replace the content with null whenever the status code is bad.
 * Parse failures from this class and from its payload processor are routed to ReportParseError.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitDiscoveryUadpNetworkMessageProcessor : ToolkitUadpNetworkMessageProcessorBase
{
    #region Initialization

    /// <summary>
    /// Each argument is null checked as it is passed to the base. Arguments are evaluated left to
    /// right, so the check on pubSubConnectionData runs before its ConnectionProperties is read.
    /// </summary>
    public ToolkitDiscoveryUadpNetworkMessageProcessor(
        [NotNull] ITiming timing,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] ReaderGroupDataType readerGroupData,
        [NotNull] IDiscoverySink discoverySink)
        : base(
            Check.PassThroughNonNull(timing, nameof(timing)),
            Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
            Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
            Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
            pubSubConnectionData.ConnectionProperties)
    {
        _discoverySink = discoverySink;
    }

    #endregion

    #region Overridden members

    /// <summary>
    /// Besides the base rules, a message with a null publisher id is refused, so every sink call
    /// below carries a publisher id.
    /// </summary>
    public override bool AcceptPublisherId(object publisherId)
    {
        return base.AcceptPublisherId(publisherId)
            && publisherId != null;
    }

    public override bool AcceptSecurity(object publisherId, bool signed, bool encrypted)
    {
        if (!base.AcceptSecurity(publisherId, signed, encrypted))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only network message type 2 passes, and only if the base also accepts it.
    /// </summary>
    public override bool AcceptNetworkMessageType(byte networkMessageType)
    {
        return base.AcceptNetworkMessageType(networkMessageType)
            && networkMessageType == 2;
    }

    protected override UadpDiscoveryAnnouncementPayloadProcessor CreateUadpDiscoveryAnnouncementPayloadProcessor()
    {
        // The new payload processor keeps this instance and calls its internal Process methods and
        // ReportParseError.
        return new ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadProcessor(this);
    }

    protected override void OnParseFailure(OperationResult operationResult)
    {
        base.OnParseFailure(operationResult);
        this.ReportParseError(this, operationResult);
    }

    protected override void OnUnsupportedNetworkMessageType(byte networkMessageType, object origin)
    {
        base.OnUnsupportedNetworkMessageType(networkMessageType, origin);

        this.ReportParseError(this, OperationResult.Failure(
            new CustomException($"Unsupported network message type ({networkMessageType}) originating from \"{origin}\" ({origin.GetType().Name}) in toolkit discovery UADP NetworkMessage processor."),
            -1));
    }

    internal void ProcessDiscoveryDataSetMetaDataMessage(
        [NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetMetaDataMessage uadpDataSetMetaDataMessage)
    {
        // A bad status code hands the sink null metadata together with the status. Any status that
        // is not bad passes the metadata through.
        _discoverySink.OnDataSetMetaData(PubSubConnectionData,
            uadpNetworkMessage.PublisherId, uadpDataSetMetaDataMessage.DataSetWriterId,
            StatusCode.IsNotBad(uadpDataSetMetaDataMessage.StatusCode) ? uadpDataSetMetaDataMessage.MetaData : null,
            uadpDataSetMetaDataMessage.StatusCode);
    }

    internal void ProcessDiscoveryDataSetWriterConfigurationMessage(
        [NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpDataSetWriterConfigurationMessage uadpDataSetWriterConfigurationMessage)
    {
        // Indexes the writers in the announced configuration by DataSetWriterId so that each id in
        // the message can be looked up. A null DataSetWriters list leaves the index empty.
        var dataSetWriterDataKeyedCollection = new SelectorKeyedCollection<ushort, DataSetWriterDataType>(
            data => data.DataSetWriterId);
        uadpDataSetWriterConfigurationMessage.DataSetWriterConfig.DataSetWriters?.ForEach(
            data => dataSetWriterDataKeyedCollection.WeakAdd(data));
        // Ids that were reported once are remembered so that duplicates later in the list are
        // skipped.
        var alreadyReported = new HashSet<ushort>();
        for (var i = 0; i < uadpDataSetWriterConfigurationMessage.DataSetWriterIds.Count; i++)
        {
            var dataSetWriterId = uadpDataSetWriterConfigurationMessage.DataSetWriterIds[i];
            if (alreadyReported.Contains(dataSetWriterId))
            {
                continue;
            }
            // StatusCodes is read at the same index as DataSetWriterIds, so the two lists are
            // treated as parallel.
            var statusCode = uadpDataSetWriterConfigurationMessage.StatusCodes[i];
            DataSetWriterDataType dataSetWriterData = null;
            // A good or uncertain status with no matching writer in the configuration is skipped
            // without being marked as reported, so a later duplicate of that id is looked up
            // again. A bad status skips the lookup and is reported with null configuration and
            // writer data. Example: ids [5, 7, 5] with statuses [Good, Bad, Good] and only writer
            // 5 configured gives a report for 5 with data, one for 7 with nulls, and the second 5
            // is skipped.
            if (StatusCode.IsNotBad(statusCode)
                && !dataSetWriterDataKeyedCollection.TryGetValue(dataSetWriterId, out dataSetWriterData))
            {
                continue;
            }
            _discoverySink.OnDataSetWriterConfiguration(PubSubConnectionData,
                uadpNetworkMessage.PublisherId, dataSetWriterId,
                StatusCode.IsNotBad(statusCode) ? uadpDataSetWriterConfigurationMessage.DataSetWriterConfig : null,
                StatusCode.IsNotBad(statusCode) ? dataSetWriterData : null,
                statusCode);
            alreadyReported.Add(dataSetWriterId);
        }
    }

    internal void ProcessDiscoveryPublisherEndpointsMessage(
        [NotNull] UadpNetworkMessage uadpNetworkMessage,
        [NotNull] UadpPublisherEndpointsMessage uadpPublisherEndpointsMessage)
    {
        // Same status rule as for metadata: a bad status replaces the endpoint list with null.
        _discoverySink.OnPublisherEndpoints(PubSubConnectionData,
            uadpNetworkMessage.PublisherId,
            StatusCode.IsNotBad(uadpPublisherEndpointsMessage.StatusCode) ? uadpPublisherEndpointsMessage.Endpoints : null,
            uadpPublisherEndpointsMessage.StatusCode);
    }

    /// <summary>
    /// The failure hooks of this class and those of the announcement payload processor both call
    /// here.
    /// </summary>
    internal void ReportParseError(
        [NotNull] object source,
        [NotNull] OperationResult operationResult)
    {
    }

    #endregion

    #region Private members

    /// <summary>
    /// Receiver of every discovery result that this processor produces.
    /// </summary>
    [NotNull]
    private readonly IDiscoverySink _discoverySink;
    #endregion

}
