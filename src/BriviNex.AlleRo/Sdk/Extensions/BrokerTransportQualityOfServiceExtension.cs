/*
 * Maps the OPC UA broker transport quality of service to MQTT QoS levels 0, 1 and 2, falling back
 * to 0 for any other value.
 */
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal static class BrokerTransportQualityOfServiceExtension
    {
        public static byte ToMqttQoS(this BrokerTransportQualityOfService brokerTransportQualityOfService)
        {
            switch (brokerTransportQualityOfService)
            {
                case BrokerTransportQualityOfService.AtMostOnce:
                    return 0;
                case BrokerTransportQualityOfService.AtLeastOnce:
                    return 1;
                case BrokerTransportQualityOfService.ExactlyOnce:
                    return 2;
                default:
                    return 0;
            }
        }
    }
}
