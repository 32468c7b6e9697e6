/*
 * Builds and wraps an OPC UA discovery client. Create takes an endpoint configuration, or makes
 * one from the application configuration. It rewrites the URL scheme, opens a discovery channel,
 * runs the caller's setup on that channel and wraps the result. GetEndpoints, FindServers and
 * FindServersOnNetwork forward to the shim's services. GetEndpoints attaches explanatory details
 * to two recognised exception patterns and then rethrows them. Disposal closes the client before
 * the base disposes it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

internal class ToolkitDiscoveryClient : DiscoveryClientShim, ISdkDiscoveryClient
{
    public ToolkitDiscoveryClient([NotNull] ITransportChannel channel)
        : base(Check.PassThroughNonNull(channel, nameof(channel)))
    {
    }

    /// <summary>
    /// This overload always builds the endpoint configuration from the application configuration,
    /// then defers to the full overload.
    /// </summary>
    [NotNull]
    public static ToolkitDiscoveryClient Create([NotNull] Uri discoveryUrl,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel)
    {
        var configuration = EndpointConfiguration.Create(sdkApplicationConfiguration);
        return Create(discoveryUrl, sdkApplicationConfiguration, configuration, setupTransportChannel);
    }

    [NotNull]
    public static ToolkitDiscoveryClient Create([NotNull] Uri discoveryUrl,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] EndpointConfiguration configuration,
        [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel)
    {
        // A null configuration falls back to the same default the shorter overload uses.
        if (configuration == null) {configuration = EndpointConfiguration.Create(sdkApplicationConfiguration);}
        // The URL goes through two SafeReplaceScheme calls before the channel is made: opc.http to
        // http, then opc.https to https.
        var channel = DiscoveryChannel.Create(
            discoveryUrl.SafeReplaceScheme("opc.http", "http")
                .SafeReplaceScheme("opc.https", "https"), configuration,
                ServiceMessageContextUtilities.CreateDefaultBetter());
        // A null channel becomes a ServiceResultException tagged with an error id, so no client is
        // ever built without a channel.
        if (channel == null)
        {
            throw new ServiceResultException("Could not create transport channel for the discovery client.").SetErrorId("BriviNex.{C1F77DDD}");
        }

        // Perform setup tasks on a transport channel - e.g. associate security certificate
        setupTransportChannel.Invoke(sdkApplicationConfiguration, channel);

        // The caller's setup has already run, so the client wraps a fully prepared channel.
        return new ToolkitDiscoveryClient(channel);
    }

    /// <summary>
    /// The first and third arguments of the shim's GetEndpoints are passed as null. Only the
    /// endpoint URL and profile URIs come from the caller.
    /// </summary>
    EndpointDescriptionCollection ISdkDiscoveryClient.GetEndpoints([CanBeNull] string endpointUrl, [CanBeNull] StringCollection sdkProfileUris)
    {
        try
        {
            GetEndpoints(null, endpointUrl, null, sdkProfileUris, out var endpointDescriptionCollection);
            return endpointDescriptionCollection;
        }
        catch (ArgumentNullException anex)
        {
            var targetSite = anex.TargetSite;
            // The timeout hint is added only to an ArgumentNullException thrown by a method named
            // EndGetResponse for the parameter asyncResult. Every other ArgumentNullException is
            // rethrown untouched.
            if (targetSite != null && targetSite.Name == "EndGetResponse" && anex.ParamName == "asyncResult")
            {
                // Kludge detected; provide a message on cause of the exception.
                anex.AddDetail("This error can indicate a timeout while executing the GetEndpoints service.");
            }
            // A bare throw keeps the original stack trace, and the detail added above travels with
            // the same exception object.
            throw;
        }
        catch (WebException wex)
        {
            // A connection reset on an HTTPS endpoint; provide a message on a possible cause of the exception.
            if (wex.TargetSite?.Name == "EndGetResponse")
            {
                // The hint needs an exact nesting: a WebException from EndGetResponse wrapping an
                // IOException from EndWrite. That in turn must wrap a SocketException from
                // EndReceive with ConnectionReset, and the endpoint URL must use https.
                if (wex.InnerException is IOException ioException && ioException.TargetSite is { Name: "EndWrite" })
                {
                    if (ioException.InnerException is SocketException socketException
                        && socketException.TargetSite is { Name: "EndReceive" }
                        && socketException.ErrorCode == (int) SocketError.ConnectionReset
                        && UriUtilities.HasScheme(endpointUrl, "https"))
                    {
                        // The detail is attached to the innermost socket exception, but the outer
                        // WebException is what gets rethrown.
                        socketException.AddDetail("One possible cause for this error is that there is no SSL/TLS certificate bound to the HTTPS port on the server.");
                    }
                }
            }
            throw;
        }
    }

    /// <summary>
    /// Forwards directly, without the exception enrichment used by GetEndpoints.
    /// </summary>
    ApplicationDescriptionCollection ISdkDiscoveryClient.FindServers(StringCollection sdkServerUris)
    {
        return base.FindServers(sdkServerUris);
    }

    [NotNull]
    public ServerOnNetworkCollection FindServersOnNetwork(StringCollection sdkServerCapabilityFilter)
    {
        // Both leading arguments are zero. The DateTime produced by Expand is discarded and only
        // the server collection is returned.
        base.FindServersOnNetwork(0, 0, sdkServerCapabilityFilter).Expand(out DateTime _, out ServerOnNetworkCollection servers);
        return servers;
    }

    #region Private + protected definitions

    /// <summary>
    /// Close runs whatever the disposing flag is, and always before base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Since it is not possible to override or modify the .Close method (it is not virtual), we call it from here.
        Close();
        base.Dispose(disposing);
    }

    #endregion
}
