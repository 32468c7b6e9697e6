// Stand-in for the OPC UA .NET stack (not the real library): the transport. No socket is opened: a server's
// listener registers itself in a process-wide registry under its endpoint URL, and a client channel looks the URL up
// there. No server at the URL gives BadNotConnected, as a refused connection would on a network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Opc.Ua.Bindings;

namespace Opc.Ua
{
public enum RequestEncoding { Binary = 0, Xml = 1, Json = 2 }

/// <summary>What the server knows of the channel a request came on.</summary>
public class SecureChannelContext
{
    public SecureChannelContext(string secureChannelId, EndpointDescription endpointDescription, RequestEncoding messageEncoding)
    { SecureChannelId = secureChannelId; EndpointDescription = endpointDescription; MessageEncoding = messageEncoding; }
    public SecureChannelContext(string secureChannelId, EndpointDescription endpointDescription, RequestEncoding messageEncoding,
        byte[] clientChannelCertificate) : this(secureChannelId, endpointDescription, messageEncoding) { ClientChannelCertificate = clientChannelCertificate; }
    public string SecureChannelId { get; }
    public EndpointDescription EndpointDescription { get; }
    public RequestEncoding MessageEncoding { get; }
    public byte[] ClientChannelCertificate { get; }
    [ThreadStatic] private static SecureChannelContext s_current;
    public static SecureChannelContext Current { get => s_current; set => s_current = value; }
}

/// <summary>The services an in-process server offers to a channel (implemented by ServerBase/StandardServer).</summary>
internal interface IInProcessServer
{
    EndpointDescriptionCollection GetEndpoints(string endpointUrl, StringCollection profileUris);
    ApplicationDescriptionCollection FindServers(string endpointUrl, StringCollection serverUris);
    void OnChannelOpened(SecureChannelContext context, X509Certificate2 clientCertificate);
    void OnChannelClosed(SecureChannelContext context);
}

/// <summary>The process-wide table of listening endpoints, keyed by endpoint URL.</summary>
public static class InProcessEndpointRegistry
{
    internal sealed class Registration
    {
        public Uri Url;
        public IInProcessServer Server;
        public ITransportListener Listener;
        public EndpointDescriptionCollection Endpoints;
    }

    private static readonly List<Registration> s_registrations = new List<Registration>();

    /// <summary>The endpoint URLs currently listening in this process.</summary>
    public static IReadOnlyList<string> ListeningUrls { get { lock (s_registrations) return s_registrations.Select(r => r.Url.ToString()).ToList(); } }

    internal static void Register(Uri url, IInProcessServer server, ITransportListener listener, EndpointDescriptionCollection endpoints)
    {
        lock (s_registrations)
        {
            var key = Key(url);
            if (s_registrations.Any(r => Key(r.Url) == key && r.Server != server))
                throw ServiceResultException.Create(StatusCodes.BadCommunicationError,
                    "Only one usage of each socket address is normally permitted: {0}.", url);
            s_registrations.RemoveAll(r => r.Listener == listener);
            s_registrations.Add(new Registration { Url = url, Server = server, Listener = listener, Endpoints = endpoints });
        }
    }

    internal static void Unregister(ITransportListener listener)
    {
        lock (s_registrations) s_registrations.RemoveAll(r => r.Listener == listener);
    }

    internal static Registration Find(Uri url)
    {
        if (url == null) return null;
        var key = Key(url);
        lock (s_registrations)
        {
            var matches = s_registrations.Where(r => Key(r.Url) == key).ToList();
            if (matches.Count == 0) return null;
            string path = NormalizePath(url.AbsolutePath);
            return matches.FirstOrDefault(r => NormalizePath(r.Url.AbsolutePath) == path) ?? matches[0];
        }
    }

    internal static Registration Find(string url) => Find(Utils.ParseUri(url));

    private static string NormalizePath(string path) => (path ?? "/").TrimEnd('/').ToLowerInvariant();

    /// <summary>scheme + host (all names of this machine count as one) + port.</summary>
    private static string Key(Uri url)
    {
        string scheme = url.Scheme.ToLowerInvariant();
        if (scheme == "opc.https") scheme = "https";
        if (scheme == "opc.http") scheme = "http";
        int port = url.Port;
        if (port <= 0) port = scheme == "opc.tcp" ? 4840 : scheme == "https" ? 443 : scheme == "http" ? 80 : 4840;
        return scheme + "://" + NormalizeHost(url.Host) + ":" + port.ToString(CultureInfo.InvariantCulture);
    }

    private static string NormalizeHost(string host)
    {
        host = (host ?? "").Trim('[', ']').ToLowerInvariant();
        if (host == "localhost" || host == "127.0.0.1" || host == "::1" || host == "0.0.0.0" || host == "::" || host.StartsWith("127.", StringComparison.Ordinal))
            return "localhost";
        string machine = SafeHostName();
        if (host == machine || (machine.Length > 0 && host.StartsWith(machine + ".", StringComparison.Ordinal))) return "localhost";
        return host;
    }

    private static string s_hostName;
    private static string SafeHostName()
    {
        if (s_hostName != null) return s_hostName;
        try { s_hostName = Dns.GetHostName().ToLowerInvariant(); } catch { s_hostName = ""; }
        return s_hostName;
    }
}

/// <summary>A client's channel to a server.</summary>
public interface ITransportChannel : IDisposable
{
    TransportChannelFeatures SupportedFeatures { get; }
    EndpointDescription EndpointDescription { get; }
    EndpointConfiguration EndpointConfiguration { get; }
    IServiceMessageContext MessageContext { get; }
    ChannelToken CurrentToken { get; }
    int OperationTimeout { get; set; }
    void Open();
    Task OpenAsync(CancellationToken ct = default);
    void Close();
    Task CloseAsync(CancellationToken ct = default);
    void Reconnect();
}

[Flags] public enum TransportChannelFeatures { None = 0, Open = 1, BeginOpen = 2, Reconnect = 4, BeginClose = 8, BeginSendRequest = 16, SendRequestAsync = 32 }

public class ChannelToken
{
    public uint ChannelId { get; set; }
    public uint TokenId { get; set; }
    public DateTime CreatedAt { get; set; }
    public int Lifetime { get; set; }
}

/// <summary>The in-process channel: it holds the server found for the endpoint URL and the channel context requests carry.</summary>
public class InProcessTransportChannel : ITransportChannel
{
    private static int s_channelIds;
    private InProcessEndpointRegistry.Registration m_registration;
    private bool m_closed;

    public InProcessTransportChannel(EndpointDescription endpoint, EndpointConfiguration configuration, IServiceMessageContext messageContext,
        X509Certificate2 clientCertificate)
    {
        EndpointDescription = endpoint ?? throw new ArgumentNullException(nameof(endpoint));
        EndpointConfiguration = configuration ?? EndpointConfiguration.Create();
        MessageContext = messageContext ?? new ServiceMessageContext();
        ClientCertificate = clientCertificate;
        OperationTimeout = EndpointConfiguration.OperationTimeout;
        var id = (uint)Interlocked.Increment(ref s_channelIds);
        CurrentToken = new ChannelToken { ChannelId = id, TokenId = 1, CreatedAt = DateTime.UtcNow, Lifetime = EndpointConfiguration.SecurityTokenLifetime };
    }

    public TransportChannelFeatures SupportedFeatures => TransportChannelFeatures.Open | TransportChannelFeatures.Reconnect | TransportChannelFeatures.SendRequestAsync;
    public EndpointDescription EndpointDescription { get; }
    public EndpointConfiguration EndpointConfiguration { get; }
    public IServiceMessageContext MessageContext { get; }
    public ChannelToken CurrentToken { get; }
    public int OperationTimeout { get; set; }
    public X509Certificate2 ClientCertificate { get; }
    internal SecureChannelContext ChannelContext { get; private set; }

    /// <summary>Finds the server listening at the endpoint URL; none there gives BadNotConnected.</summary>
    public void Open()
    {
        var url = EndpointDescription.EndpointUrl;
        var registration = InProcessEndpointRegistry.Find(url);
        if (registration == null)
            throw ServiceResultException.Create(StatusCodes.BadNotConnected, "Error establishing a connection: no server is listening at {0}.", url);
        if (EndpointDescription.SecurityMode != MessageSecurityMode.Invalid && !string.IsNullOrEmpty(EndpointDescription.SecurityPolicyUri)
            && registration.Endpoints != null && registration.Endpoints.Count > 0
            && !registration.Endpoints.Any(e => e.SecurityPolicyUri == EndpointDescription.SecurityPolicyUri && e.SecurityMode == EndpointDescription.SecurityMode))
        {
            // a discovery-only channel (None) may still talk to the server's discovery services.
            if (EndpointDescription.SecurityPolicyUri != SecurityPolicies.None || !IsDiscoveryOnly)
                throw ServiceResultException.Create(StatusCodes.BadSecurityPolicyRejected,
                    "The server does not offer security policy {0} with mode {1} at {2}.", EndpointDescription.SecurityPolicyUri, EndpointDescription.SecurityMode, url);
        }
        var serverEndpoint = registration.Endpoints?.FirstOrDefault(e => e.SecurityPolicyUri == EndpointDescription.SecurityPolicyUri && e.SecurityMode == EndpointDescription.SecurityMode)
            ?? EndpointDescription;
        m_registration = registration;
        m_closed = false;
        ChannelContext = new SecureChannelContext("inproc-" + CurrentToken.ChannelId.ToString(CultureInfo.InvariantCulture), serverEndpoint,
            EndpointConfiguration.UseBinaryEncoding ? RequestEncoding.Binary : RequestEncoding.Xml, ClientCertificate?.RawData);
        registration.Server.OnChannelOpened(ChannelContext, ClientCertificate);
    }

    internal bool IsDiscoveryOnly { get; set; }

    public Task OpenAsync(CancellationToken ct = default) { Open(); return Task.CompletedTask; }
    public void Reconnect() { Close(); Open(); }

    public void Close()
    {
        if (m_closed) return;
        m_closed = true;
        var registration = m_registration;
        if (registration != null && ChannelContext != null) registration.Server.OnChannelClosed(ChannelContext);
    }
    public Task CloseAsync(CancellationToken ct = default) { Close(); return Task.CompletedTask; }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing) { if (disposing) Close(); }

    /// <summary>The server this channel talks to; fails as a lost connection would when it is gone.</summary>
    internal IInProcessServer GetServer()
    {
        if (m_closed) throw new ServiceResultException(StatusCodes.BadSecureChannelClosed, "The channel is closed.");
        var registration = m_registration ?? throw new ServiceResultException(StatusCodes.BadNotConnected, "The channel is not open.");
        var current = InProcessEndpointRegistry.Find(EndpointDescription.EndpointUrl);
        if (current == null || current.Server != registration.Server)
            throw ServiceResultException.Create(StatusCodes.BadNotConnected, "Connection lost: no server is listening at {0}.", EndpointDescription.EndpointUrl);
        return registration.Server;
    }
}

/// <summary>Creates session channels (opened at once, so an absent server fails here).</summary>
public static class SessionChannel
{
    public static ITransportChannel Create(ApplicationConfiguration configuration, EndpointDescription description, EndpointConfiguration endpointConfiguration,
        X509Certificate2 clientCertificate, IServiceMessageContext messageContext)
        => Create(configuration, description, endpointConfiguration, clientCertificate, null, messageContext);

    public static ITransportChannel Create(ApplicationConfiguration configuration, EndpointDescription description, EndpointConfiguration endpointConfiguration,
        X509Certificate2 clientCertificate, X509Certificate2Collection clientCertificateChain, IServiceMessageContext messageContext)
    {
        var url = Utils.ParseUri(description?.EndpointUrl);
        var channel = url != null && (url.Scheme == Utils.UriSchemeHttps || url.Scheme == Utils.UriSchemeOpcHttps)
            ? new HttpsTransportChannel(description, endpointConfiguration, messageContext, clientCertificate)
            : new InProcessTransportChannel(description, endpointConfiguration, messageContext, clientCertificate);
        channel.Open();
        // A secure channel checks the server's certificate with the client's validator as it opens.
        if (description.SecurityMode != MessageSecurityMode.None && description.ServerCertificate?.Length > 0 && configuration?.CertificateValidator != null)
        {
            try { configuration.CertificateValidator.Validate(Utils.ParseCertificateChainBlob(new ReadOnlyMemory<byte>(description.ServerCertificate))); }
            catch { channel.Close(); throw; }
        }
        return channel;
    }
}

/// <summary>Creates discovery channels (security None).</summary>
public static class DiscoveryChannel
{
    public static ITransportChannel Create(Uri discoveryUrl, EndpointConfiguration endpointConfiguration, IServiceMessageContext messageContext,
        X509Certificate2 clientCertificate = null)
    {
        var description = new EndpointDescription { EndpointUrl = discoveryUrl?.ToString(), SecurityMode = MessageSecurityMode.None, SecurityPolicyUri = SecurityPolicies.None };
        var channel = discoveryUrl != null && (discoveryUrl.Scheme == Utils.UriSchemeHttps || discoveryUrl.Scheme == Utils.UriSchemeOpcHttps)
            ? new HttpsTransportChannel(description, endpointConfiguration, messageContext, clientCertificate)
            : new InProcessTransportChannel(description, endpointConfiguration, messageContext, clientCertificate);
        channel.IsDiscoveryOnly = true;
        channel.Open();
        return channel;
    }
    public static ITransportChannel Create(ApplicationConfiguration configuration, Uri discoveryUrl, EndpointConfiguration endpointConfiguration,
        IServiceMessageContext messageContext, X509Certificate2 clientCertificate = null)
        => Create(discoveryUrl, endpointConfiguration, messageContext, clientCertificate);
}

/// <summary>Closes a channel the way the stack's obsolete helpers did.</summary>
public static class TransportChannelObsolete
{
    public static void Close(ITransportChannel channel) => channel?.Close();
}

/// <summary>The listener a service host opens for one base address: it registers the server in the registry.</summary>
public interface ITransportListener : IDisposable
{
    string UriScheme { get; }
    Uri EndpointUrl { get; }
    void Open(Uri baseAddress, TransportListenerSettings settings, object callback);
    void Close();
}

public class TransportListenerSettings
{
    public EndpointDescriptionCollection Descriptions { get; set; }
    public EndpointConfiguration Configuration { get; set; }
    public X509Certificate2 ServerCertificate { get; set; }
    public ICertificateValidator CertificateValidator { get; set; }
    public IServiceMessageContext NamespaceUris { get; set; }
    public bool ReverseConnectListener { get; set; }
}

public class ServiceHost
{
    private readonly List<ITransportListener> m_listeners = new List<ITransportListener>();
    public ServiceHost(ServerBase server, IList<Uri> addresses) { Server = server; BaseAddresses = addresses?.ToList() ?? new List<Uri>(); }
    public ServerBase Server { get; }
    public IList<Uri> BaseAddresses { get; }
    public IList<ITransportListener> Listeners => m_listeners;
    public void Close()
    {
        foreach (var listener in m_listeners.ToArray()) listener.Close();
    }
}
}

namespace Opc.Ua.Bindings
{
/// <summary>The in-process channel used for https endpoint URLs (carries an HttpClient that is never used for I/O).</summary>
public class HttpsTransportChannel : InProcessTransportChannel
{
    private readonly HttpClient m_client;
    public HttpsTransportChannel(EndpointDescription endpoint, EndpointConfiguration configuration, IServiceMessageContext messageContext, X509Certificate2 clientCertificate)
        : base(endpoint, configuration, messageContext, clientCertificate)
    {
        m_client = new HttpClient(new HttpClientHandler());
    }
    protected override void Dispose(bool disposing) { if (disposing) m_client.Dispose(); base.Dispose(disposing); }
}

/// <summary>Creates in-process listeners for any URL scheme.</summary>
public interface ITransportListenerBindings
{
    ITransportListener GetListener(string uriScheme);
    IEnumerable<string> Schemes { get; }
}

public static class TransportBindings
{
    public static ITransportListenerBindings Listeners { get; } = new InProcessListenerBindings();

    private sealed class InProcessListenerBindings : ITransportListenerBindings
    {
        public ITransportListener GetListener(string uriScheme) => new InProcessTransportListener(uriScheme);
        public IEnumerable<string> Schemes => new[] { Utils.UriSchemeOpcTcp, Utils.UriSchemeHttps, Utils.UriSchemeOpcHttps, "opc.wss", "http" };
    }
}

/// <summary>A listener that, when open, makes its server reachable at its URL through the in-process registry.</summary>
public class InProcessTransportListener : ITransportListener
{
    public InProcessTransportListener(string uriScheme) { UriScheme = uriScheme; }
    public string UriScheme { get; }
    public Uri EndpointUrl { get; private set; }
    public void Open(Uri baseAddress, TransportListenerSettings settings, object callback)
    {
        var server = callback as IInProcessServer ?? throw new ArgumentException("The callback must be an in-process server.", nameof(callback));
        EndpointUrl = baseAddress;
        InProcessEndpointRegistry.Register(baseAddress, server, this, settings?.Descriptions ?? new EndpointDescriptionCollection());
    }
    public void Close() => InProcessEndpointRegistry.Unregister(this);
    public void Dispose() => Close();
}
}
