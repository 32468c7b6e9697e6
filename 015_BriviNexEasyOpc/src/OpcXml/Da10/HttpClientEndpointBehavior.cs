/*
 * Caps concurrent HTTP connections per server for WCF client channels: the binding-parameter hook
 * registers a delegate, and when the HTTP channel factory builds its HttpClientHandler, it passes
 * that handler through ModifyHandler. The other behavior hooks do nothing.
 */
using System.Net.Http;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace OpcXml.Da10;

internal class HttpClientEndpointBehavior : IEndpointBehavior
{
    private readonly int _maxConnectionPerServer;

    public HttpClientEndpointBehavior(int maxConnectionPerServer)
    {
        _maxConnectionPerServer = maxConnectionPerServer;
    }

    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
        bindingParameters.Add(new System.Func<HttpClientHandler, HttpMessageHandler>((HttpClientHandler handler) => ModifyHandler(handler)));
    }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
    }

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
    }

    public void Validate(ServiceEndpoint endpoint)
    {
    }

    private HttpMessageHandler ModifyHandler(HttpClientHandler handler)
    {
        // The value is not checked here; HttpClientHandler rejects values below 1 with
        // ArgumentOutOfRangeException, at channel creation.
        handler.MaxConnectionsPerServer = _maxConnectionPerServer;
        // Returns the same handler instance, so no extra handler layer is added.
        return handler;
    }
}
