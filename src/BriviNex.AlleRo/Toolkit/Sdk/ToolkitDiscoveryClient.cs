/*
 * Discovery client used through ISdkDiscoveryClient to ask a server for endpoints, servers and
 * servers on the network. Create opens a DiscoveryChannel on a URL whose opc.http and opc.https
 * schemes are mapped to http and https. It lets the caller configure that channel and then wraps
 * it. The synchronous GetEndpoints blocks on the async service call. For a few recognized
 * exception shapes, it attaches a diagnostic hint before rethrowing the same exception.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Opc.Ua.Client;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal class ToolkitDiscoveryClient : DiscoveryClientShim, ISdkDiscoveryClient
{
    #region Construction

    public ToolkitDiscoveryClient([NotNull] ITransportChannel channel) : base(
        Check.PassThroughNonNull(channel, "channel"))
    {
    }

    /// <summary>
    /// This overload always builds the endpoint configuration from the application configuration
    /// and then delegates to the full overload.
    /// </summary>
    [NotNull]
    public static ToolkitDiscoveryClient Create([NotNull] Uri discoveryUrl,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel)
    {
        var configuration = EndpointConfiguration.Create(sdkApplicationConfiguration);
        return ToolkitDiscoveryClient.Create(discoveryUrl, sdkApplicationConfiguration, configuration, setupTransportChannel);
    }

    [NotNull]
    public static ToolkitDiscoveryClient Create([NotNull] Uri discoveryUrl, [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        EndpointConfiguration? configuration, [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel)
    {
        // A null configuration gets the same default as the short overload, so both entry points
        // create channels the same way.
        if (configuration == null)
        {
            configuration = EndpointConfiguration.Create(sdkApplicationConfiguration);
        }

        // Create transport channel
        var sdkDiscoveryUrl = discoveryUrl.SafeReplaceScheme("opc.http", "http").SafeReplaceScheme("opc.https", "https");
        var channel = DiscoveryChannel.Create(sdkDiscoveryUrl, configuration, ServiceMessageContextUtilities.CreateDefaultBetter());

        // Failure to create the channel is most likely due to incorrect discovery URL or something missing in configuration
        if (channel == null)
        {
            // A null result from DiscoveryChannel.Create becomes a ServiceResultException with a
            // fixed error ID, so setupTransportChannel never receives a null channel.
            throw new ServiceResultException("Could not create transport channel for the discovery client.").SetErrorId("BriviNex.{C1F77DDD}");
        }

        // We want to limit the amount of "magic" hiding in DiscoveryChannel.Create.
        setupTransportChannel(sdkApplicationConfiguration, channel);

        // Create discovery client
        return new ToolkitDiscoveryClient(channel);
    }

    #endregion

    #region ISdkDiscoveryClient Members

    /// <summary>
    /// Blocks on GetEndpointsAsync with CancellationToken.None, passing null for the request header
    /// and locale IDs, and returns only the Endpoints part of the response.
    /// </summary>
    EndpointDescriptionCollection ISdkDiscoveryClient.GetEndpoints(string? endpointUrl,
        StringCollection? sdkProfileUris)
    {
        GetEndpointsResponse response;
        try
        {
            // The returned value is a composite of the result + output parameters.
            response = this.GetEndpointsAsync(null, endpointUrl, null, sdkProfileUris, CancellationToken.None).GetAwaiter().GetResult();
        }
        catch (ArgumentNullException exception)
        {
            // Ugly, but something must be done here ;)
            var targetSite = exception.TargetSite;
            // Matches only an exception thrown from a method named EndGetResponse with parameter
            // asyncResult. The detail is added to that same exception object, and throw; rethrows
            // it with its original stack.
            if (targetSite != null && targetSite.Name == "EndGetResponse" && exception.ParamName == "asyncResult")
            {
                exception.AddDetail("This error can indicate a timeout while executing the GetEndpoints service.");
            }
            throw;
        }
        catch (System.Net.WebException webException)
        {
            // Ugly, but something must be done here ;)
            // https://stackoverflow.com/questions/18873269/net-webexception-underlying-connection-was-closed-send-failure
            var targetSite = webException.TargetSite;
            if (targetSite != null && targetSite.Name == "EndGetResponse")
            {
                var innerException = webException.InnerException;
                if (innerException is System.IO.IOException ioException)
                {
                    var ioExceptionTargetSite = ioException.TargetSite;
                    if (ioExceptionTargetSite != null && ioExceptionTargetSite.Name == "EndWrite")
                    {
                        // Every level must match: a WebException from EndGetResponse, an inner
                        // IOException from EndWrite, its inner SocketException from EndReceive
                        // with error code 10054, and an endpointUrl with the https scheme. Any
                        // mismatch rethrows with no detail added.
                        if (ioException.InnerException is System.Net.Sockets.SocketException
                            socketException)
                        {
                            var socketExceptionTargetSite = socketException.TargetSite;
                            if (socketExceptionTargetSite != null &&
                                socketExceptionTargetSite.Name == "EndReceive" &&
                                socketException.ErrorCode == 10054 && UriUtilities.HasScheme(endpointUrl, "https"))
                            {
                                socketException.AddDetail(
                                    "One possible cause for this error is that there is no SSL/TLS certificate bound to the HTTPS port on the server.");
                            }
                        }
                    }
                }
            }
            throw;
        }
        return response.Endpoints;
    }

    /// <summary>
    /// Forwards to the class's public FindServers overload with only the server URIs.
    /// </summary>
    ApplicationDescriptionCollection ISdkDiscoveryClient.FindServers(StringCollection? sdkServerUris)
    {
        // A bit shortened
        return this.FindServers(sdkServerUris);
    }

    /// <summary>
    /// Passes 0 and 0 as the starting-record and maximum-records arguments, discards the first
    /// output of Expand and returns the server list.
    /// </summary>
    [NotNull]
    public ServerOnNetworkCollection FindServersOnNetwork([CanBeNull] StringCollection sdkServerCapabilityFilter)
    {
        // A bit shortened
        this.FindServersOnNetwork(0, 0, sdkServerCapabilityFilter).Expand(out _, out var sdkServers);
        return sdkServers;
    }

    #endregion

    #region Overridden Base Methods

    protected override void Dispose(bool disposing)
    {
        // Blocks on CloseAsync before base disposal, on every Dispose call and whatever the
        // disposing flag is.
        _ = this.CloseAsync(default).Result;
        base.Dispose(disposing);
    }

    #endregion

}
