/*
 * Maps the OPC UA SDK's application type enumeration onto the library's own UAApplicationTypes,
 * one result per SDK value.
 */
namespace BriviNex.EasyOpc.UA.Discovery
{
public static partial class UAApplicationTypesUtilities
{
    internal static UAApplicationTypes FromSdkApplicationType(Opc.Ua.ApplicationType sdkApplicationType)
    {
        switch (sdkApplicationType)
        {
            case Opc.Ua.ApplicationType.Server:
                return UAApplicationTypes.Server;
            case Opc.Ua.ApplicationType.Client:
                return UAApplicationTypes.Client;
            // The SDK's combined client-and-server value maps to the ClientOrServer member.
            case Opc.Ua.ApplicationType.ClientAndServer:
                return UAApplicationTypes.ClientOrServer;
            case Opc.Ua.ApplicationType.DiscoveryServer:
                return UAApplicationTypes.DiscoveryServer;
            // Any SDK value not listed above yields None rather than throwing.
            default:
                return UAApplicationTypes.None;
        }
    }
}
}
