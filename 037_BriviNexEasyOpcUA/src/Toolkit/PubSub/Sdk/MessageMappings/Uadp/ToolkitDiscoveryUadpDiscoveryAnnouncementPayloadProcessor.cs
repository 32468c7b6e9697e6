/*
 * Routes the decoded parts of a discovery announcement to the owning toolkit discovery network
 * message processor. The base processor parses the payload and calls the overridden hooks. Each
 * hook first runs the base behaviour, then hands the network message and the typed message to the
 * owner, which passes the content on to the discovery sink. Parse failures and unknown message
 * types become error reports on the owner, so the errors of the whole chain meet in one object.
 * The owner is fixed at construction and is the only state this class keeps.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadProcessor : BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryAnnouncementPayloadProcessor
{
    #region Initialization

    /// <summary>
    /// Created by
    /// ToolkitDiscoveryUadpNetworkMessageProcessor.CreateUadpDiscoveryAnnouncementPayloadProcessor,
    /// which passes itself in as the owner.
    /// </summary>
    public ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadProcessor(
        [NotNull] ToolkitDiscoveryUadpNetworkMessageProcessor toolkitDiscoveryUadpNetworkMessageProcessor)
    {
        _toolkitDiscoveryUadpNetworkMessageProcessor = toolkitDiscoveryUadpNetworkMessageProcessor;
    }

    #endregion

    #region Overridden members

    protected override void OnParseFailure(OperationResult operationResult)
    {
        base.OnParseFailure(operationResult);
        _toolkitDiscoveryUadpNetworkMessageProcessor.ReportParseError(this, operationResult);
    }

    protected override void OnUnknownMessageType(Type messageType)
    {
        base.OnUnknownMessageType(messageType);

        // Wraps the unknown type in a failure result so that it follows the same error path as a
        // parse failure; the message text names the type that was not recognised.
        _toolkitDiscoveryUadpNetworkMessageProcessor.ReportParseError(this, OperationResult.Failure(
            new CustomException($"Unknown DataSet message type ({messageType}) in toolkit UADP discovery announcement message processor."),
            -1));
    }

    protected override void ProcessDataSetMetaDataMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMetaDataMessage uadpDataSetMetaDataMessage)
    {
        base.ProcessDataSetMetaDataMessage(uadpNetworkMessage, uadpDataSetMetaDataMessage);
        // Base handling runs first, then the owner receives both the network message, for its
        // publisher id, and the metadata message.
        _toolkitDiscoveryUadpNetworkMessageProcessor.ProcessDiscoveryDataSetMetaDataMessage(uadpNetworkMessage, uadpDataSetMetaDataMessage);
    }

    protected override void ProcessDataSetWriterConfigurationMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetWriterConfigurationMessage uadpDataSetWriterConfigurationMessage)
    {
        base.ProcessDataSetWriterConfigurationMessage(uadpNetworkMessage, uadpDataSetWriterConfigurationMessage);
        _toolkitDiscoveryUadpNetworkMessageProcessor.ProcessDiscoveryDataSetWriterConfigurationMessage(
            uadpNetworkMessage, uadpDataSetWriterConfigurationMessage);
    }

    protected override void ProcessPublisherEndpointsMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpPublisherEndpointsMessage uadpPublisherEndpointsMessage)
    {
        base.ProcessPublisherEndpointsMessage(uadpNetworkMessage, uadpPublisherEndpointsMessage);
        _toolkitDiscoveryUadpNetworkMessageProcessor.ProcessDiscoveryPublisherEndpointsMessage(
            uadpNetworkMessage, uadpPublisherEndpointsMessage);
    }

    #endregion

    #region Private members

    /// <summary>
    /// Back reference to the network message processor that receives every forwarded message and
    /// every error.
    /// </summary>
    [NotNull]
    private readonly ToolkitDiscoveryUadpNetworkMessageProcessor _toolkitDiscoveryUadpNetworkMessageProcessor;

    #endregion
}
