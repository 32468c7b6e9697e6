using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.EasyOpc.UA.Extensions;

namespace BriviNex.EasyOpc.UA.Utilities.Internal
{
/// <summary>
/// Contains methods usable at the SDK or Application level.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class EasyUAClientUtilities
{
    #region Public Methods

    /// <summary>
    /// Tests connection to OPC UA endpoint.
    /// </summary>
    /// <param name="interactionProvider">The interaction provider through which the possible error reporting or
    /// success reporting should be done.</param>
    /// <param name="serviceProvider">The service provider.</param>
    /// <param name="client">The OPC UA client.</param>
    /// <param name="endpointDescriptor">The OPC UA endpoint descriptor.</param>
    /// <param name="reportSuccess">If set to <c>true</c>, success will be reported via the
    /// <paramref name="interactionProvider"/>.</param>
    /// <returns>
    /// Boolean flag which reports success or failure of the test.</returns>
    public static bool EndpointConnectionTest(
        [NotNull] IInteractionProvider interactionProvider, [NotNull] IServiceProvider serviceProvider,
        [NotNull] IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, bool reportSuccess)
    {
        // All four arguments are checked before the endpoint is contacted, so a null argument
        // fails fast and no test connection is attempted.
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(client, nameof(client));

        var result = client.TestEndpoint(endpointDescriptor);
        // On failure the fault goes to the interaction provider and false is returned, so no
        // success message can follow an error.
        if (!result.Succeeded)
        {
            interactionProvider.Fault(
                serviceProvider, "OPC UA Endpoint Connection Test Error", result.Exception);
            return false;
        }

        // Success is reported only on request, so a caller running the test silently still gets
        // the boolean result.
        if (reportSuccess)
        {
            // The test result's value is the server's service level, shown on the 0 to 255 scale,
            // where 0 is worst and 255 is best.
            var serviceLevel = result.Value;
            interactionProvider.Message(
                serviceProvider,
                "OPC UA Endpoint Connection Test Success",
                "Successfully connected to OPC UA server\n" + $"on \"{endpointDescriptor}\"\n" + "\n" +
                $"Service level: {serviceLevel} (0=worst, 255=best).\n");
        }

        return true;
    }

    #endregion
}
}
