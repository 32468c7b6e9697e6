/*
 * Receives discovery messages and sends each one to the callback that matches its runtime type.
 * Types that match no case are reported by type only. Completion and errors are ignored, so no
 * callback is made for them.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    internal class JsonDiscoveryMessageProcessor : IObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived, object Origin, JsonDiscoveryMessage Value)>
    {
        public JsonDiscoveryMessageProcessor([NotNull] IJsonDiscoveryMessageProcessorCallbacks jsonDiscoveryMessageProcessorCallbacks)
        {
            this.JsonDiscoveryMessageProcessorCallbacks = jsonDiscoveryMessageProcessorCallbacks;
        }

        /////////////////////////
        // IObserver

        public void OnCompleted()
        {
        }

        /// <summary>
        /// Errors from the source are discarded here.
        /// </summary>
        public void OnError(
            Exception error)
        {
        }

        public void OnNext((long
            TickReceived, DateTimeOffset DateTimeOffsetReceived, object Origin, JsonDiscoveryMessage
            Value) value)
        {
            this.Process(value);
        }

        /////////////////////////

        [NotNull]
        protected IJsonDiscoveryMessageProcessorCallbacks JsonDiscoveryMessageProcessorCallbacks
        {
            get;
        }

        protected virtual void ProcessMessage([NotNull] JsonDiscoveryMessage jsonDiscoveryMessage)
        {
            // Cases test the runtime type in order, and the first match wins. Each case returns,
            // so at most one callback fires per message.
            switch (jsonDiscoveryMessage)
            {
                case JsonApplicationDescriptionMessage jsonApplicationDescriptionMessage:
                    this.JsonDiscoveryMessageProcessorCallbacks.OnApplicationDescriptionMessage(
                        jsonApplicationDescriptionMessage);
                    return;
                case JsonMetaDataMessage jsonMetaDataMessage:
                    this.JsonDiscoveryMessageProcessorCallbacks.OnMetaDataMessage(jsonMetaDataMessage);
                    return;
                case JsonPubSubConnectionMessage jsonPubSubConnectionMessage:
                    this.JsonDiscoveryMessageProcessorCallbacks.OnPubSubConnectionMessage(
                        jsonPubSubConnectionMessage);
                    return;
                case JsonServerEndpointsMessage jsonServerEndpointsMessage:
                    this.JsonDiscoveryMessageProcessorCallbacks.OnServerEndpointsMessage(
                        jsonServerEndpointsMessage);
                    return;
                case JsonStatusMessage jsonStatusMessage:
                    this.JsonDiscoveryMessageProcessorCallbacks.OnStatusMessage(jsonStatusMessage);
                    return;
            }

            // Reached for a plain JsonDiscoveryMessage or any subtype not listed above. Only the
            // type is passed on, not the message itself.
            this.JsonDiscoveryMessageProcessorCallbacks.OnUnknownMessageType(jsonDiscoveryMessage.GetType());
        }

        private void Process((long TickReceived, DateTimeOffset DateTimeOffsetReceived, object
            Origin, JsonDiscoveryMessage Value) input)
        {
            var message = input.Value;
            // The tick, timestamp and origin in the input tuple are not used here; only the
            // message is dispatched.
            this.ProcessMessage(message);
        }
    }
}
