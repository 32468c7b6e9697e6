// Stand-in for the OPC UA .NET stack (not the real library): ServerBase (start/stop, service hosts whose listeners
// register the server in the in-process endpoint registry, endpoint descriptions) and StandardServer (the session,
// attribute, view, method, subscription and monitored-item services over the node managers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Opc.Ua.Bindings;
using Opc.Ua.Server;

namespace Opc.Ua
{
public class ServerBase : IDisposable, IInProcessServer
{
    private readonly List<ITransportListener> m_listeners = new List<ITransportListener>();
    private readonly List<EndpointDescription> m_listenerEndpoints = new List<EndpointDescription>();
    private bool m_disposed;

    /// <summary>A base address the server listens on.</summary>
    public class BaseAddress
    {
        public Uri Url { get; set; }
        public string ProfileUri { get; set; }
        public Uri DiscoveryUrl { get; set; }
    }

    public ServerBase() { }

    protected ApplicationConfiguration Configuration { get; private set; }
    public IServiceMessageContext MessageContext { get; private set; }
    public ICertificateValidator CertificateValidator { get; private set; }
    public X509Certificate2 InstanceCertificate { get; private set; }
    protected ReadOnlyList<EndpointDescription> Endpoints { get; private set; } = new ReadOnlyList<EndpointDescription>(new List<EndpointDescription>());
    protected List<ServiceHost> ServiceHosts { get; private set; } = new List<ServiceHost>();
    protected IList<BaseAddress> BaseAddresses { get; private set; } = new List<BaseAddress>();
    protected ApplicationDescription ServerDescription { get; private set; }
    public ServerState CurrentState { get; protected set; } = ServerState.Shutdown;
    public ServiceResult ServerError { get; protected set; }

    public ReadOnlyList<EndpointDescription> GetEndpoints() => Endpoints;

    public void Start(ApplicationConfiguration configuration) => StartAsync(configuration).AsTask().GetAwaiter().GetResult();

    /// <summary>Starts the application part of the server, then opens the service hosts of the configured base addresses.</summary>
    public virtual async ValueTask StartAsync(ApplicationConfiguration configuration, CancellationToken cancellationToken = default)
    {
        if (configuration == null) throw new ArgumentNullException(nameof(configuration));
        Configuration = configuration;
        MessageContext = configuration.CreateMessageContext();
        if (MessageContext is ServiceMessageContext smc && smc.NamespaceUris.GetIndex(configuration.ApplicationUri) < 0 && !string.IsNullOrEmpty(configuration.ApplicationUri))
            smc.NamespaceUris.Set(1, configuration.ApplicationUri);
        CertificateValidator = configuration.CertificateValidator;
        InstanceCertificate = configuration.SecurityConfiguration?.ApplicationCertificate?.Certificate;
        InitializeBaseAddresses(configuration);
        OnServerStarting(configuration);
        await StartApplicationAsync(configuration, cancellationToken).ConfigureAwait(false);
        var hosts = InitializeServiceHosts(configuration, TransportBindings.Listeners, out var serverDescription, out var endpoints);
        ServerDescription = serverDescription;
        ServiceHosts = hosts?.ToList() ?? new List<ServiceHost>();
        Endpoints = new ReadOnlyList<EndpointDescription>(endpoints ?? new EndpointDescriptionCollection());
        CurrentState = ServerState.Running;
    }

    protected virtual void OnServerStarting(ApplicationConfiguration configuration) { }

    [Obsolete("Use StartApplicationAsync.")]
    protected virtual void StartApplication(ApplicationConfiguration configuration) { }

    protected virtual ValueTask StartApplicationAsync(ApplicationConfiguration configuration, CancellationToken cancellationToken = default)
    {
#pragma warning disable 618
        StartApplication(configuration);
#pragma warning restore 618
        return default;
    }

    protected virtual void OnServerStopping() { }

    public void Stop() => StopAsync().AsTask().GetAwaiter().GetResult();

    public virtual ValueTask StopAsync(CancellationToken cancellationToken = default)
    {
        OnServerStopping();
        CloseListeners();
        CurrentState = ServerState.Shutdown;
        return default;
    }

    private void CloseListeners()
    {
        lock (m_listeners)
        {
            foreach (var listener in m_listeners) { try { listener.Close(); } catch { } }
            m_listeners.Clear();
            m_listenerEndpoints.Clear();
        }
        foreach (var host in ServiceHosts) { try { host.Close(); } catch { } }
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing)
    {
        if (m_disposed) return;
        m_disposed = true;
        if (disposing) CloseListeners();
    }

    private void InitializeBaseAddresses(ApplicationConfiguration configuration)
    {
        BaseAddresses = new List<BaseAddress>();
        var sc = configuration.ServerConfiguration;
        if (sc?.BaseAddresses == null) return;
        foreach (var address in sc.BaseAddresses)
        {
            var uri = Utils.ParseUri(address);
            if (uri != null) BaseAddresses.Add(new BaseAddress { Url = uri, ProfileUri = TransportProfileOf(uri) });
        }
    }

    internal static string TransportProfileOf(Uri uri)
    {
        switch (uri?.Scheme)
        {
            case "opc.tcp": return Profiles.UaTcpTransport;
            case "https": return Profiles.HttpsBinaryTransport;
            case "opc.https": return Profiles.HttpsBinaryTransport;
            case "opc.wss": return Profiles.UaWssTransport;
            default: return Profiles.UaTcpTransport;
        }
    }

    /// <summary>Creates the endpoints of each configured base address and opens a listener for it.</summary>
    protected virtual IList<ServiceHost> InitializeServiceHosts(ApplicationConfiguration configuration, ITransportListenerBindings bindingFactory,
        out ApplicationDescription serverDescription, out EndpointDescriptionCollection endpoints)
    {
        var sc = configuration.ServerConfiguration ?? new ServerConfiguration();
        var addresses = (sc.BaseAddresses ?? new StringCollection()).Select(Utils.ParseUri).Where(u => u != null).ToList();
        serverDescription = new ApplicationDescription
        {
            ApplicationUri = configuration.ApplicationUri, ApplicationName = new LocalizedText("en-US", configuration.ApplicationName),
            ApplicationType = configuration.ApplicationType, ProductUri = configuration.ProductUri,
            DiscoveryUrls = new StringCollection(addresses.Select(a => a.ToString()))
        };
        endpoints = new EndpointDescriptionCollection();
        var hosts = new List<ServiceHost>();
        var endpointConfiguration = EndpointConfiguration.Create(configuration);
        var policies = sc.SecurityPolicies ?? new ServerSecurityPolicyCollection();
        if (policies.Count == 0) policies = new ServerSecurityPolicyCollection { new ServerSecurityPolicy() };
        foreach (var uri in addresses)
        {
            var forUrl = new EndpointDescriptionCollection();
            foreach (var policy in policies)
            {
                forUrl.Add(new EndpointDescription
                {
                    EndpointUrl = uri.ToString(), Server = serverDescription, ServerCertificate = InstanceCertificate?.RawData,
                    SecurityMode = policy.SecurityMode, SecurityPolicyUri = policy.SecurityPolicyUri,
                    SecurityLevel = policy.SecurityLevel != 0 ? policy.SecurityLevel : ServerSecurityPolicy.CalculateSecurityLevel(policy.SecurityMode, policy.SecurityPolicyUri),
                    UserIdentityTokens = GetUserTokenPolicies(configuration, policy), TransportProfileUri = TransportProfileOf(uri)
                });
            }
            var listener = bindingFactory?.GetListener(uri.Scheme) ?? new InProcessTransportListener(uri.Scheme);
            var host = new ServiceHost(this, new[] { uri });
            CreateServiceHostEndpoint(uri, forUrl, endpointConfiguration, listener, configuration.CertificateValidator);
            host.Listeners.Add(listener);
            hosts.Add(host);
            endpoints.AddRange(forUrl);
        }
        return hosts;
    }

    /// <summary>The user token policies of an endpoint, with policy ids filled in.</summary>
    protected virtual UserTokenPolicyCollection GetUserTokenPolicies(ApplicationConfiguration configuration, ServerSecurityPolicy securityPolicy)
    {
        var result = new UserTokenPolicyCollection();
        var configured = configuration.ServerConfiguration?.UserTokenPolicies;
        if (configured == null || configured.Count == 0) configured = new UserTokenPolicyCollection { new UserTokenPolicy { TokenType = UserTokenType.Anonymous } };
        int index = 0;
        foreach (var p in configured)
        {
            var copy = (UserTokenPolicy)p.Clone();
            if (string.IsNullOrEmpty(copy.PolicyId)) copy.PolicyId = copy.TokenType + "_" + index;
            if (securityPolicy.SecurityMode == MessageSecurityMode.None && copy.TokenType != UserTokenType.Anonymous && string.IsNullOrEmpty(copy.SecurityPolicyUri))
                copy.SecurityPolicyUri = SecurityPolicies.Basic256Sha256;
            result.Add(copy);
            index++;
        }
        return result;
    }

    /// <summary>Opens the listener of one base address (it registers this server under the URL).</summary>
    public virtual void CreateServiceHostEndpoint(Uri endpointUri, EndpointDescriptionCollection endpoints, EndpointConfiguration endpointConfiguration,
        ITransportListener listener, ICertificateValidator certificateValidator)
    {
        var settings = new TransportListenerSettings
        {
            Descriptions = endpoints, Configuration = endpointConfiguration, ServerCertificate = InstanceCertificate, CertificateValidator = certificateValidator,
            NamespaceUris = MessageContext
        };
        listener.Open(endpointUri, settings, this);
        lock (m_listeners)
        {
            m_listeners.Add(listener);
            m_listenerEndpoints.AddRange(endpoints);
        }
    }

    public virtual void ReportAuditCertificateEvent(X509Certificate2 clientCertificate, Exception exception) { }
    public virtual void ReportAuditCloseSecureChannelEvent(string globalChannelId, Exception exception) { }
    public virtual void ReportAuditOpenSecureChannelEvent(string globalChannelId, EndpointDescription endpointDescription, OpenSecureChannelRequest request,
        X509Certificate2 clientCertificate, Exception exception) { }

    // ---- IInProcessServer ----
    EndpointDescriptionCollection IInProcessServer.GetEndpoints(string endpointUrl, StringCollection profileUris)
    {
        List<EndpointDescription> all;
        lock (m_listeners) all = Endpoints.Count > 0 ? Endpoints.ToList() : m_listenerEndpoints.ToList();
        var result = new EndpointDescriptionCollection();
        foreach (var e in all)
            if (profileUris == null || profileUris.Count == 0 || profileUris.Contains(e.TransportProfileUri)) result.Add((EndpointDescription)e.Clone());
        return result;
    }

    ApplicationDescriptionCollection IInProcessServer.FindServers(string endpointUrl, StringCollection serverUris)
    {
        var description = ServerDescription ?? new ApplicationDescription
        {
            ApplicationUri = Configuration?.ApplicationUri, ApplicationName = Configuration?.ApplicationName, ApplicationType = ApplicationType.Server,
            ProductUri = Configuration?.ProductUri, DiscoveryUrls = new StringCollection(BaseAddresses.Select(b => b.Url.ToString()))
        };
        var result = new ApplicationDescriptionCollection();
        if (serverUris == null || serverUris.Count == 0 || serverUris.Contains(description.ApplicationUri))
        {
            // As the stack's FindServers does, the server is described with its base addresses as the discovery URLs.
            var found = (ApplicationDescription)description.Clone();
            if (found.DiscoveryUrls == null || found.DiscoveryUrls.Count == 0)
                found.DiscoveryUrls = new StringCollection(BaseAddresses.Select(b => b.Url.ToString()));
            result.Add(found);
        }
        return result;
    }

    void IInProcessServer.OnChannelOpened(SecureChannelContext context, X509Certificate2 clientCertificate)
    {
        try { ReportAuditOpenSecureChannelEvent(context.SecureChannelId, context.EndpointDescription, new OpenSecureChannelRequest(), clientCertificate, null); }
        catch { }
    }

    void IInProcessServer.OnChannelClosed(SecureChannelContext context)
    {
        try { ReportAuditCloseSecureChannelEvent(context.SecureChannelId, null); } catch { }
    }
}

public static class Profiles
{
    public const string UaTcpTransport = "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary";
    public const string HttpsBinaryTransport = "http://opcfoundation.org/UA-Profile/Transport/https-uabinary";
    public const string UaWssTransport = "http://opcfoundation.org/UA-Profile/Transport/wss-uasc-uabinary";
    public const string HttpsXmlTransport = "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml";
    public const string AnonymousUserToken = "http://opcfoundation.org/UA-Profile/Security/UserToken/Anonymous";
    public const string UserNameUserToken = "http://opcfoundation.org/UA-Profile/Security/UserToken/UserName";
    public const string X509UserToken = "http://opcfoundation.org/UA-Profile/Security/UserToken/X509";
    public static string NormalizeUri(string profileUri) => profileUri;
}
}

namespace Opc.Ua.Server
{
/// <summary>A complete server: shared state, node managers, session and subscription managers, and the services.</summary>
public class StandardServer : ServerBase
{
    private readonly List<INodeManagerFactory> m_nodeManagerFactories = new List<INodeManagerFactory>();
    private ServerInternalData m_serverInternal;
    private readonly object m_lock = new object();

    public StandardServer() { }

    public IServerInternal CurrentInstance
    {
        get
        {
            var server = m_serverInternal;
            if (server == null) throw new ServiceResultException(StatusCodes.BadServerHalted);
            return server;
        }
    }

    protected IServerInternal ServerInternal => m_serverInternal;
    public IReadOnlyList<INodeManagerFactory> NodeManagerFactories => m_nodeManagerFactories;

    public void AddNodeManager(INodeManagerFactory nodeManagerFactory) { lock (m_lock) m_nodeManagerFactories.Add(nodeManagerFactory); }
    public void RemoveNodeManager(INodeManagerFactory nodeManagerFactory) { lock (m_lock) m_nodeManagerFactories.Remove(nodeManagerFactory); }

    protected virtual ServerProperties LoadServerProperties()
        => new ServerProperties { ManufacturerName = "OPC Foundation", ProductName = "UA Server", ProductUri = "http://opcfoundation.org/UA/Server",
            SoftwareVersion = "1.0", BuildNumber = "1", BuildDate = DateTime.UtcNow };

    protected virtual MasterNodeManager CreateMasterNodeManager(IServerInternal server, ApplicationConfiguration configuration)
    {
        var managers = new List<INodeManager>();
        lock (m_lock)
            foreach (var factory in m_nodeManagerFactories) managers.Add(factory.Create(server, configuration));
        return new MasterNodeManager(server, configuration, null, managers.ToArray());
    }

    protected virtual ISessionManager CreateSessionManager(IServerInternal server, ApplicationConfiguration configuration) => new SessionManager(server, configuration);
    protected virtual ISubscriptionManager CreateSubscriptionManager(IServerInternal server, ApplicationConfiguration configuration) => new SubscriptionManager(server, configuration);

    protected virtual void OnServerStarted(IServerInternal server) { }

    [Obsolete("Use StartApplicationAsync.")]
    protected override void StartApplication(ApplicationConfiguration configuration)
    {
        base.StartApplication(configuration);
        var properties = LoadServerProperties();
        var server = new ServerInternalData(properties, configuration, MessageContext, configuration.Telemetry);
        m_serverInternal = server;
        var nodeManager = CreateMasterNodeManager(server, configuration);
        server.SetNodeManager(nodeManager);
        var sessionManager = CreateSessionManager(server, configuration);
        var subscriptionManager = CreateSubscriptionManager(server, configuration);
        server.SetSessionManager(sessionManager, subscriptionManager);
        nodeManager.Startup();
        sessionManager.Startup();
        subscriptionManager.Startup();
        server.ServerStatus.State = ServerState.Running;
        server.ServerStatus.StartTime = DateTime.UtcNow;
        OnServerStarted(server);
    }

    public override async ValueTask StopAsync(CancellationToken cancellationToken = default)
    {
        await base.StopAsync(cancellationToken).ConfigureAwait(false);
        var server = m_serverInternal;
        if (server == null) return;
        server.ServerStatus.State = ServerState.Shutdown;
        try { server.SubscriptionManager?.Shutdown(); } catch { }
        try { server.SessionManager?.Shutdown(); } catch { }
        try { server.NodeManager?.Shutdown(); server.NodeManager?.Dispose(); } catch { }
        m_serverInternal = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && m_serverInternal != null) { try { StopAsync().AsTask().GetAwaiter().GetResult(); } catch { } }
        base.Dispose(disposing);
    }

    /// <summary>Reports an event from the Server object to the event monitored items on it.</summary>
    public void ReportEvent(IFilterTarget e) => CurrentInstance.ReportEvent(e);

    // ---- value conversions at the service boundary (what the wire would do) ----
    internal static object ToWireValue(object value)
    {
        switch (value)
        {
            case null: return null;
            case Enum e: return Convert.ToInt32(e, System.Globalization.CultureInfo.InvariantCulture);
            case ExtensionObject _: return value;
            case IEncodeable enc: return new ExtensionObject(enc);
            case byte[] _: return value;
            case string _: return value;
            case Array a:
            {
                var elementType = a.GetType().GetElementType();
                if (elementType.IsEnum) { var r = new int[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = Convert.ToInt32(a.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); return r; }
                if (typeof(IEncodeable).IsAssignableFrom(elementType)) return a.Cast<IEncodeable>().Select(x => x == null ? ExtensionObject.Null : new ExtensionObject(x)).ToArray();
                if (elementType == typeof(object)) return a.Cast<object>().Select(x => new Variant(ToWireValue(x))).ToArray();
                return value;
            }
            case IList list when value.GetType().IsGenericType:
            {
                var elementType = value.GetType().GetGenericArguments()[0];
                var array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return ToWireValue(array);
            }
        }
        return value;
    }

    internal static object FromWireValue(object value) => value;

    // ---- request validation ----
    private IServerInternal RunningServer()
    {
        var server = m_serverInternal;
        if (server == null || !server.IsRunning) throw new ServiceResultException(StatusCodes.BadServerHalted);
        return server;
    }

    protected virtual OperationContext ValidateRequest(SecureChannelContext secureChannelContext, RequestHeader requestHeader, RequestType requestType)
        => RunningServer().SessionManager.ValidateRequest(requestHeader, secureChannelContext, requestType);

    private static ResponseHeader CreateResponse(RequestHeader requestHeader, StatusCode statusCode = default)
        => new ResponseHeader { Timestamp = DateTime.UtcNow, RequestHandle = requestHeader?.RequestHandle ?? 0, ServiceResult = statusCode };

    private static void CheckNotEmpty(ICollection items)
    {
        if (items == null || items.Count == 0) throw new ServiceResultException(StatusCodes.BadNothingToDo);
    }

    private SubscriptionManager Subscriptions => RunningServer().SubscriptionManager as SubscriptionManager
        ?? throw new ServiceResultException(StatusCodes.BadInternalError, "The subscription manager must derive from SubscriptionManager.");

    // ---- session services ----
    public virtual CreateSessionResponse CreateSession(SecureChannelContext secureChannelContext, RequestHeader requestHeader, ApplicationDescription clientDescription,
        string serverUri, string endpointUrl, string sessionName, byte[] clientNonce, byte[] clientCertificate, double requestedSessionTimeout,
        uint maxResponseMessageSize)
    {
        var server = RunningServer();
        var context = new OperationContext(requestHeader, secureChannelContext, RequestType.CreateSession, (ISession)null);
        X509Certificate2 certificate = null;
        X509Certificate2Collection chain = null;
        if (clientCertificate != null && clientCertificate.Length > 0)
        {
            try
            {
                chain = Utils.ParseCertificateChainBlob(new ReadOnlyMemory<byte>(clientCertificate), server.Telemetry);
                certificate = chain.Count > 0 ? chain[0] : null;
            }
            catch (Exception e) { throw new ServiceResultException(StatusCodes.BadCertificateInvalid, e); }
        }
        var result = SessionManagerOf(server).CreateSessionAsync(context, InstanceCertificate, sessionName, clientNonce, clientDescription, endpointUrl, certificate,
            chain, requestedSessionTimeout, maxResponseMessageSize).AsTask().GetAwaiter().GetResult();
        SignatureData serverSignature = new SignatureData();
        if (InstanceCertificate != null && certificate != null && secureChannelContext?.EndpointDescription?.SecurityPolicyUri != SecurityPolicies.None)
            serverSignature = SecurityPolicies.Sign(InstanceCertificate, secureChannelContext?.EndpointDescription?.SecurityPolicyUri, Utils.Append(clientCertificate, clientNonce));
        var endpoints = new EndpointDescriptionCollection(((IInProcessServer)this).GetEndpoints(endpointUrl, null));
        return new CreateSessionResponse
        {
            ResponseHeader = CreateResponse(requestHeader), SessionId = result.SessionId, AuthenticationToken = result.AuthenticationToken,
            RevisedSessionTimeout = result.RevisedSessionTimeout, ServerNonce = result.ServerNonce, ServerCertificate = InstanceCertificate?.RawData,
            ServerEndpoints = endpoints, ServerSoftwareCertificates = new SignedSoftwareCertificateCollection(), ServerSignature = serverSignature,
            MaxRequestMessageSize = (uint)(Configuration?.TransportQuotas?.MaxMessageSize ?? 4 * 1024 * 1024)
        };
    }

    private static ISessionManager SessionManagerOf(IServerInternal server) => server.SessionManager;

    public virtual ActivateSessionResponse ActivateSession(SecureChannelContext secureChannelContext, RequestHeader requestHeader, SignatureData clientSignature,
        SignedSoftwareCertificateCollection clientSoftwareCertificates, StringCollection localeIds, ExtensionObject userIdentityToken, SignatureData userTokenSignature)
    {
        var server = RunningServer();
        var session = server.SessionManager.GetSession(requestHeader?.AuthenticationToken) ?? throw new ServiceResultException(StatusCodes.BadSessionIdInvalid);
        var context = new OperationContext(requestHeader, secureChannelContext, RequestType.ActivateSession, session);
        var (_, nonce) = server.SessionManager.ActivateSessionAsync(context, requestHeader.AuthenticationToken, clientSignature, userIdentityToken,
            userTokenSignature, localeIds ?? new StringCollection()).AsTask().GetAwaiter().GetResult();
        var results = new StatusCodeCollection();
        if (clientSoftwareCertificates != null) foreach (var _ in clientSoftwareCertificates) results.Add(StatusCodes.Good);
        return new ActivateSessionResponse { ResponseHeader = CreateResponse(requestHeader), ServerNonce = nonce, Results = results, DiagnosticInfos = new DiagnosticInfoCollection() };
    }

    public virtual ResponseHeader CloseSession(SecureChannelContext secureChannelContext, RequestHeader requestHeader, bool deleteSubscriptions)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.CloseSession);
        RunningServer().SessionManager.CloseSession(context.Session.Id);
        return CreateResponse(requestHeader);
    }

    // ---- attribute, view and method services ----
    public virtual ResponseHeader Read(SecureChannelContext secureChannelContext, RequestHeader requestHeader, double maxAge, TimestampsToReturn timestampsToReturn,
        ReadValueIdCollection nodesToRead, out DataValueCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.Read);
        CheckNotEmpty(nodesToRead);
        RunningServer().NodeManager.Read(context, maxAge, timestampsToReturn, nodesToRead, out results, out diagnosticInfos);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader Write(SecureChannelContext secureChannelContext, RequestHeader requestHeader, WriteValueCollection nodesToWrite,
        out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.Write);
        CheckNotEmpty(nodesToWrite);
        RunningServer().NodeManager.Write(context, nodesToWrite, out results, out diagnosticInfos);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader Browse(SecureChannelContext secureChannelContext, RequestHeader requestHeader, ViewDescription view, uint requestedMaxReferencesPerNode,
        BrowseDescriptionCollection nodesToBrowse, out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.Browse);
        CheckNotEmpty(nodesToBrowse);
        RunningServer().NodeManager.Browse(context, view, requestedMaxReferencesPerNode, nodesToBrowse, out results, out diagnosticInfos);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader BrowseNext(SecureChannelContext secureChannelContext, RequestHeader requestHeader, bool releaseContinuationPoints,
        ByteStringCollection continuationPoints, out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.BrowseNext);
        CheckNotEmpty(continuationPoints);
        RunningServer().NodeManager.BrowseNext(context, releaseContinuationPoints, continuationPoints, out results, out diagnosticInfos);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader TranslateBrowsePathsToNodeIds(SecureChannelContext secureChannelContext, RequestHeader requestHeader, BrowsePathCollection browsePaths,
        out BrowsePathResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.TranslateBrowsePathsToNodeIds);
        CheckNotEmpty(browsePaths);
        RunningServer().NodeManager.TranslateBrowsePathsToNodeIds(context, browsePaths, out results, out diagnosticInfos);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader RegisterNodes(SecureChannelContext secureChannelContext, RequestHeader requestHeader, NodeIdCollection nodesToRegister,
        out NodeIdCollection registeredNodeIds)
    {
        ValidateRequest(secureChannelContext, requestHeader, RequestType.RegisterNodes);
        CheckNotEmpty(nodesToRegister);
        registeredNodeIds = new NodeIdCollection(nodesToRegister);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader UnregisterNodes(SecureChannelContext secureChannelContext, RequestHeader requestHeader, NodeIdCollection nodesToUnregister)
    {
        ValidateRequest(secureChannelContext, requestHeader, RequestType.UnregisterNodes);
        CheckNotEmpty(nodesToUnregister);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader Call(SecureChannelContext secureChannelContext, RequestHeader requestHeader, CallMethodRequestCollection methodsToCall,
        out CallMethodResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.Call);
        CheckNotEmpty(methodsToCall);
        RunningServer().NodeManager.Call(context, methodsToCall, out results, out diagnosticInfos);
        return CreateResponse(requestHeader);
    }

    // ---- subscription services ----
    public virtual ResponseHeader CreateSubscription(SecureChannelContext secureChannelContext, RequestHeader requestHeader, double requestedPublishingInterval,
        uint requestedLifetimeCount, uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, bool publishingEnabled, byte priority,
        out uint subscriptionId, out double revisedPublishingInterval, out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.CreateSubscription);
        Subscriptions.CreateSubscription(context, requestedPublishingInterval, requestedLifetimeCount, requestedMaxKeepAliveCount, maxNotificationsPerPublish,
            publishingEnabled, priority, out subscriptionId, out revisedPublishingInterval, out revisedLifetimeCount, out revisedMaxKeepAliveCount);
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader ModifySubscription(SecureChannelContext secureChannelContext, RequestHeader requestHeader, uint subscriptionId,
        double requestedPublishingInterval, uint requestedLifetimeCount, uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, byte priority,
        out double revisedPublishingInterval, out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.ModifySubscription);
        Subscriptions.ModifySubscription(context, subscriptionId, requestedPublishingInterval, requestedLifetimeCount, requestedMaxKeepAliveCount,
            maxNotificationsPerPublish, priority, out revisedPublishingInterval, out revisedLifetimeCount, out revisedMaxKeepAliveCount);
        return CreateResponse(requestHeader);
    }

    public virtual Task<SetPublishingModeResponse> SetPublishingModeAsync(SecureChannelContext secureChannelContext, RequestHeader requestHeader,
        bool publishingEnabled, UInt32Collection subscriptionIds, CancellationToken ct)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.SetPublishingMode);
        CheckNotEmpty(subscriptionIds);
        var results = new StatusCodeCollection(subscriptionIds.Select(id => Subscriptions.SetPublishingMode(context, id, publishingEnabled)));
        return Task.FromResult(new SetPublishingModeResponse { ResponseHeader = CreateResponse(requestHeader), Results = results, DiagnosticInfos = new DiagnosticInfoCollection() });
    }

    public virtual ResponseHeader DeleteSubscriptions(SecureChannelContext secureChannelContext, RequestHeader requestHeader, UInt32Collection subscriptionIds,
        out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.DeleteSubscriptions);
        CheckNotEmpty(subscriptionIds);
        results = new StatusCodeCollection(subscriptionIds.Select(id => Subscriptions.DeleteSubscription(context, id)));
        diagnosticInfos = new DiagnosticInfoCollection();
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader CreateMonitoredItems(SecureChannelContext secureChannelContext, RequestHeader requestHeader, uint subscriptionId,
        TimestampsToReturn timestampsToReturn, MonitoredItemCreateRequestCollection itemsToCreate, out MonitoredItemCreateResultCollection results,
        out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.CreateMonitoredItems);
        CheckNotEmpty(itemsToCreate);
        if (timestampsToReturn < TimestampsToReturn.Source || timestampsToReturn > TimestampsToReturn.Neither)
            throw new ServiceResultException(StatusCodes.BadTimestampsToReturnInvalid);
        var manager = Subscriptions;
        var subscription = manager.GetSubscription(context, subscriptionId);
        var errors = itemsToCreate.Select(_ => (ServiceResult)null).ToList();
        var items = itemsToCreate.Select(_ => (IMonitoredItem)null).ToList();
        RunningServer().NodeManager.CreateMonitoredItems(context, subscriptionId, subscription.PublishingInterval, timestampsToReturn, itemsToCreate, errors, items,
            manager.NextMonitoredItemId);
        results = new MonitoredItemCreateResultCollection();
        for (int i = 0; i < itemsToCreate.Count; i++)
        {
            var result = new MonitoredItemCreateResult { StatusCode = errors[i]?.StatusCode ?? StatusCodes.Good };
            if (items[i] is MonitoredItem item && ServiceResult.IsGood(errors[i]))
            {
                subscription.AddMonitoredItem(item);
                result.MonitoredItemId = item.Id;
                result.RevisedSamplingInterval = item.SamplingInterval;
                result.RevisedQueueSize = item.QueueSize;
            }
            results.Add(result);
        }
        diagnosticInfos = new DiagnosticInfoCollection();
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader ModifyMonitoredItems(SecureChannelContext secureChannelContext, RequestHeader requestHeader, uint subscriptionId,
        TimestampsToReturn timestampsToReturn, MonitoredItemModifyRequestCollection itemsToModify, out MonitoredItemModifyResultCollection results,
        out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.ModifyMonitoredItems);
        CheckNotEmpty(itemsToModify);
        if (timestampsToReturn < TimestampsToReturn.Source || timestampsToReturn > TimestampsToReturn.Neither)
            throw new ServiceResultException(StatusCodes.BadTimestampsToReturnInvalid);
        var subscription = Subscriptions.GetSubscription(context, subscriptionId);
        var items = itemsToModify.Select(r => (IMonitoredItem)subscription.FindMonitoredItem(r.MonitoredItemId)).ToList();
        var errors = items.Select(i => i == null ? new ServiceResult(StatusCodes.BadMonitoredItemIdInvalid) : null).ToList();
        foreach (var r in itemsToModify) r.Processed = false;
        for (int i = 0; i < items.Count; i++) if (items[i] == null) itemsToModify[i].Processed = true;
        RunningServer().NodeManager.ModifyMonitoredItems(context, timestampsToReturn, items, itemsToModify, errors);
        results = new MonitoredItemModifyResultCollection();
        for (int i = 0; i < itemsToModify.Count; i++)
        {
            var item = items[i] as MonitoredItem;
            results.Add(new MonitoredItemModifyResult
            {
                StatusCode = errors[i]?.StatusCode ?? StatusCodes.Good, RevisedSamplingInterval = item?.SamplingInterval ?? 0, RevisedQueueSize = item?.QueueSize ?? 0
            });
        }
        diagnosticInfos = new DiagnosticInfoCollection();
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader SetMonitoringMode(SecureChannelContext secureChannelContext, RequestHeader requestHeader, uint subscriptionId,
        MonitoringMode monitoringMode, UInt32Collection monitoredItemIds, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.SetMonitoringMode);
        CheckNotEmpty(monitoredItemIds);
        if (monitoringMode < MonitoringMode.Disabled || monitoringMode > MonitoringMode.Reporting) throw new ServiceResultException(StatusCodes.BadMonitoringModeInvalid);
        var subscription = Subscriptions.GetSubscription(context, subscriptionId);
        var items = monitoredItemIds.Select(id => (IMonitoredItem)subscription.FindMonitoredItem(id)).ToList();
        var errors = items.Select(i => i == null ? new ServiceResult(StatusCodes.BadMonitoredItemIdInvalid) : null).ToList();
        RunningServer().NodeManager.SetMonitoringMode(context, monitoringMode, items, errors);
        results = new StatusCodeCollection(errors.Select(e => e?.StatusCode ?? StatusCodes.Good));
        diagnosticInfos = new DiagnosticInfoCollection();
        return CreateResponse(requestHeader);
    }

    public virtual ResponseHeader DeleteMonitoredItems(SecureChannelContext secureChannelContext, RequestHeader requestHeader, uint subscriptionId,
        UInt32Collection monitoredItemIds, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.DeleteMonitoredItems);
        CheckNotEmpty(monitoredItemIds);
        var subscription = Subscriptions.GetSubscription(context, subscriptionId);
        var items = monitoredItemIds.Select(id => (IMonitoredItem)subscription.FindMonitoredItem(id)).ToList();
        var errors = items.Select(i => i == null ? new ServiceResult(StatusCodes.BadMonitoredItemIdInvalid) : null).ToList();
        RunningServer().NodeManager.DeleteMonitoredItems(context, subscriptionId, items, errors);
        foreach (var item in items.OfType<MonitoredItem>()) subscription.RemoveMonitoredItem(item.Id);
        results = new StatusCodeCollection(errors.Select(e => e?.StatusCode ?? StatusCodes.Good));
        diagnosticInfos = new DiagnosticInfoCollection();
        return CreateResponse(requestHeader);
    }

    public virtual PublishResponse Publish(SecureChannelContext secureChannelContext, RequestHeader requestHeader, SubscriptionAcknowledgementCollection subscriptionAcknowledgements)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.Publish);
        return Subscriptions.Publish(context, requestHeader, subscriptionAcknowledgements);
    }

    public virtual ResponseHeader Republish(SecureChannelContext secureChannelContext, RequestHeader requestHeader, uint subscriptionId, uint retransmitSequenceNumber,
        out NotificationMessage notificationMessage)
    {
        var context = ValidateRequest(secureChannelContext, requestHeader, RequestType.Republish);
        notificationMessage = Subscriptions.Republish(context, subscriptionId, retransmitSequenceNumber);
        return CreateResponse(requestHeader);
    }
}
}
