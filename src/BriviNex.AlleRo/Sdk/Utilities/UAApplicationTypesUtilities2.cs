/*
 * Maps an SDK `ApplicationType` to the `UAApplicationTypes` flags.
 */
using Opc.Ua;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of the class <see cref="UAApplicationTypes"/>.
/// </summary>
internal static class UAApplicationTypesUtilities2
{
    public static UAApplicationTypes FromSdkApplicationType(ApplicationType sdkApplicationType)
    {
        switch (sdkApplicationType)
        {
            case ApplicationType.Server:
                return UAApplicationTypes.Server;
            case ApplicationType.Client:
                return UAApplicationTypes.Client;

            case ApplicationType.ClientAndServer:
                // `ClientAndServer` has no single flag here, so it is expressed as the combination
                // of both flags.
                return UAApplicationTypes.Client | UAApplicationTypes.Server;
            case ApplicationType.DiscoveryServer:
                return UAApplicationTypes.DiscoveryServer;

            default:
                // Any value not listed, including one cast from an unknown integer, maps to
                // `None`.
                return UAApplicationTypes.None;
        }
    }
}
