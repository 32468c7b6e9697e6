/*
 * Fills a UAPubSubConnectionElement from an SDK PubSubConnectionDataType. The component helper
 * sets the name, properties and Enabled. After that come the network address, publisher ID,
 * transport parameters and transport profile URI. Each of the last three has a fallback for values
 * that do not map.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
    internal static class UAPubSubConnectionElementUtilities
    {
        public static void AssignFrom([NotNull] UAPubSubConnectionElement uaPubSubConnectionElement,
            [NotNull] PubSubConnectionDataType sdkPubSubConnectionData, [NotNull] UAConverter converter,
            [NotNull] StringTable sdkNamespaceTable)
        {
            // Copy content of sdkPubSubConnectionData into uaPubSubConnectionElement
            UAPubSubComponentElementUtilities.AssignFrom(uaPubSubConnectionElement, 
                sdkPubSubConnectionData.Name, sdkPubSubConnectionData.ConnectionProperties, converter, 
                    sdkNamespaceTable, sdkPubSubConnectionData.Enabled);
            uaPubSubConnectionElement.NetworkAddress =
                ExtensionObjectUtilities.ToNetworkAddressNotNull(sdkPubSubConnectionData.Address);
            // PublisherId is an SDK variant. Its raw Value is tested with IsValidInternalValue
            // before conversion, and any value the test rejects becomes UAPublisherId.Null instead
            // of reaching FromInternalValue.
            object sdkPublisherIdValue = sdkPubSubConnectionData.PublisherId.Value;
            uaPubSubConnectionElement.PublisherId = UAPublisherId.IsValidInternalValue(sdkPublisherIdValue, true)
                ? UAPublisherId.FromInternalValue(sdkPublisherIdValue, true)
                : UAPublisherId.Null;
            var sdkTransportSettingsBody = sdkPubSubConnectionData.TransportSettings?.Body;
            // Only broker and datagram transport bodies are recognized. Missing settings or any
            // other body type match no case, and the switch has no default, so TransportParameters
            // keeps its previous value.
            switch (sdkTransportSettingsBody)
            {
                case BrokerConnectionTransportDataType sdkBrokerConnectionTransport:
                    uaPubSubConnectionElement.TransportParameters =
                        UABrokerConnectionTransportParametersUtilities.CreateFrom(sdkBrokerConnectionTransport,
                            sdkNamespaceTable);
                    break;
                case DatagramConnectionTransportDataType sdkDatagramConnectionTransport:
                    uaPubSubConnectionElement.TransportParameters =
                        UADatagramConnectionTransportParametersUtilities.CreateFrom(sdkDatagramConnectionTransport,
                            sdkNamespaceTable);
                    break;
            }

            // A null profile URI is stored as the empty string.
            uaPubSubConnectionElement.TransportProfileUriString = sdkPubSubConnectionData.TransportProfileUri ?? "";
        }

        /// <summary>
        /// Returns a new element filled by AssignFrom.
        /// </summary>
        [NotNull]
        public static UAPubSubConnectionElement CreateFrom([NotNull] PubSubConnectionDataType sdkPubSubConnectionData,
            [NotNull] UAConverter converter, [NotNull] StringTable sdkNamespaceTable)
        {
            var uaPubSubConnectionElement = new UAPubSubConnectionElement();
            AssignFrom(uaPubSubConnectionElement, sdkPubSubConnectionData, converter, sdkNamespaceTable);
            return uaPubSubConnectionElement;
        }
    }
}
