/*
 * Forwards the results of the UADP discovery response processor to the
 * ToolkitDiscoveryUadpNetworkMessageProcessor passed to the constructor. Each override first calls
 * the base hook, then passes the network message and the decoded response to the matching method
 * of that processor. Parse failures and unknown message types are both reported through its
 * ReportParseError, with this object as the source.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp
{
	internal class ToolkitDiscoveryUadpDiscoveryResponsePayloadProcessor : UadpDiscoveryResponsePayloadProcessor
	{
		[NotNull]
		private readonly ToolkitDiscoveryUadpNetworkMessageProcessor _toolkitDiscoveryUadpNetworkMessageProcessor;

		public ToolkitDiscoveryUadpDiscoveryResponsePayloadProcessor([NotNull] ToolkitDiscoveryUadpNetworkMessageProcessor toolkitDiscoveryUadpNetworkMessageProcessor)
		{
			// Stored as given without a null check, so a null would only surface when the first
			// hook forwards.
			this._toolkitDiscoveryUadpNetworkMessageProcessor = toolkitDiscoveryUadpNetworkMessageProcessor;
		}

		protected override void OnParseFailure(OperationResult operationResult)
		{
			base.OnParseFailure(operationResult);
			this._toolkitDiscoveryUadpNetworkMessageProcessor.ReportParseError(this, operationResult);
		}

		protected override void OnUnknownMessageType(Type messageType)
		{
			base.OnUnknownMessageType(messageType);
			// Wraps the message type in a new failure result with code -1, so unknown types reach
			// ReportParseError the same way as decoding failures.
			this._toolkitDiscoveryUadpNetworkMessageProcessor.ReportParseError(this,
				OperationResult.Failure(new CustomException(
						$"Unknown DataSet message type ({messageType}) in toolkit UADP discovery response message processor."), -1));
		}

		protected override void ProcessDataSetMetaDataMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMetaDataMessage uadpDataSetMetaDataMessage)
		{
			base.ProcessDataSetMetaDataMessage(uadpNetworkMessage, uadpDataSetMetaDataMessage);
			// The network message is forwarded with the metadata so the receiver still has the
			// header fields.
			this._toolkitDiscoveryUadpNetworkMessageProcessor.ProcessDiscoveryDataSetMetaDataMessage(uadpNetworkMessage, uadpDataSetMetaDataMessage);
		}

		protected override void ProcessDataSetWriterConfigurationMessage(UadpNetworkMessage uadpNetworkMessage, UadpDataSetWriterConfigurationMessage uadpDataSetWriterConfigurationMessage)
		{
			base.ProcessDataSetWriterConfigurationMessage(uadpNetworkMessage, uadpDataSetWriterConfigurationMessage);
			this._toolkitDiscoveryUadpNetworkMessageProcessor.ProcessDiscoveryDataSetWriterConfigurationMessage(uadpNetworkMessage, uadpDataSetWriterConfigurationMessage);
		}

		protected override void ProcessPublisherEndpointsMessage(UadpNetworkMessage uadpNetworkMessage, UadpPublisherEndpointsMessage uadpPublisherEndpointsMessage)
		{
			base.ProcessPublisherEndpointsMessage(uadpNetworkMessage, uadpPublisherEndpointsMessage);
			this._toolkitDiscoveryUadpNetworkMessageProcessor.ProcessDiscoveryPublisherEndpointsMessage(uadpNetworkMessage, uadpPublisherEndpointsMessage);
		}
	}
}
