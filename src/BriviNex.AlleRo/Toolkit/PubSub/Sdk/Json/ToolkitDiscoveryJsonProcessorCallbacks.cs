/*
 * Forwards decoded JSON discovery announcements to a discovery sink, tagging each with the PubSub
 * connection it arrived on and with the message's receive tick and time. Application description,
 * connection, endpoints and status messages are passed on; metadata messages and unknown message
 * types are ignored.
 */
using System;

using JetBrains.Annotations;

using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json
{
    internal class ToolkitDiscoveryJsonProcessorCallbacks : IJsonDiscoveryMessageProcessorCallbacks
    {
        /// <summary>
        /// Both dependencies are stored without checks and read on every callback.
        /// </summary>
        public ToolkitDiscoveryJsonProcessorCallbacks([NotNull] Opc.Ua.PubSubConnectionDataType pubSubConnectionData,
            [NotNull] IDiscoverySink discoverySink)
        {
            DiscoverySink = discoverySink;
            PubSubConnectionData = pubSubConnectionData;
        }

        [NotNull]
        protected IDiscoverySink DiscoverySink { get; }

        [NotNull]
        protected Opc.Ua.PubSubConnectionDataType PubSubConnectionData { get; }

        /// <summary>
        /// PubSubConnectionData is the connection this processor was created for, not one taken
        /// from the message.
        /// </summary>
        public void OnApplicationDescriptionMessage(JsonApplicationDescriptionMessage jsonApplicationDescriptionMessage)
        {
            DiscoverySink.OnApplicationDescription(jsonApplicationDescriptionMessage.TickReceivedOrGenerated,
                jsonApplicationDescriptionMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                jsonApplicationDescriptionMessage.PublisherId,
                jsonApplicationDescriptionMessage.Timestamp, jsonApplicationDescriptionMessage.Description,
                jsonApplicationDescriptionMessage.ServerCapabilities);
        }

        /// <summary>
        /// Metadata announcements are not reported to the discovery sink.
        /// </summary>
        public void OnMetaDataMessage(JsonMetaDataMessage jsonMetaDataMessage)
        {
        }

        public void OnPubSubConnectionMessage(JsonPubSubConnectionMessage jsonPubSubConnectionMessage)
        {
            DiscoverySink.OnPubSubConnection(jsonPubSubConnectionMessage.TickReceivedOrGenerated,
                jsonPubSubConnectionMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                jsonPubSubConnectionMessage.PublisherId, jsonPubSubConnectionMessage.Connection);
        }

        public void OnServerEndpointsMessage(JsonServerEndpointsMessage jsonServerEndpointsMessage)
        {
            // Good is passed as the status for every endpoints message.
            DiscoverySink.OnServerEndpoints(jsonServerEndpointsMessage.TickReceivedOrGenerated,
                jsonServerEndpointsMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                jsonServerEndpointsMessage.PublisherId, jsonServerEndpointsMessage.Endpoints,
                Opc.Ua.StatusCodes.Good);
        }

        public void OnStatusMessage(JsonStatusMessage jsonStatusMessage)
        {
            // The cyclic flag, the status and the next report time are passed through, and the
            // literal "Json" is passed as the final argument.
            DiscoverySink.OnStatus(jsonStatusMessage.TickReceivedOrGenerated,
                jsonStatusMessage.DateTimeOffsetReceivedOrGenerated, PubSubConnectionData,
                jsonStatusMessage.PublisherId, jsonStatusMessage.Timestamp, jsonStatusMessage.IsCyclic,
                jsonStatusMessage.Status, jsonStatusMessage.NextReportTime, "Json");
        }

        public void OnUnknownMessageType(Type messageType)
        {
        }
    }
}
