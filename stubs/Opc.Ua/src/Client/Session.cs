// Stand-in for the OPC UA .NET stack (not the real library): the client Session. It creates and activates a
// session on the server its channel reaches, keeps the namespace table, runs the keep-alive (a read of the server
// state) and the publish loop that delivers NotificationMessages to its subscriptions. Private member names follow
// the ones callers look up by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Opc.Ua.Client
{
public delegate void KeepAliveEventHandler(ISession session, KeepAliveEventArgs e);
public delegate void PublishErrorEventHandler(ISession session, PublishErrorEventArgs e);
public delegate IUserIdentity RenewUserIdentityEventHandler(ISession session, IUserIdentity identity);
public delegate void NotificationEventHandler(ISession session, NotificationEventArgs e);

public class KeepAliveEventArgs : EventArgs
{
    public KeepAliveEventArgs(ServiceResult status, ServerState currentState, DateTime currentTime)
    { Status = status; CurrentState = currentState; CurrentTime = currentTime; }
    public ServiceResult Status { get; }
    public ServerState CurrentState { get; }
    public DateTime CurrentTime { get; }
    public bool CancelKeepAlive { get; set; }
}

public class PublishErrorEventArgs : EventArgs
{
    public PublishErrorEventArgs(ServiceResult status) { Status = status; }
    public PublishErrorEventArgs(ServiceResult status, uint subscriptionId, uint sequenceNumber) : this(status) { SubscriptionId = subscriptionId; SequenceNumber = sequenceNumber; }
    public ServiceResult Status { get; }
    public uint SubscriptionId { get; }
    public uint SequenceNumber { get; }
}

public class NotificationEventArgs : EventArgs
{
    internal NotificationEventArgs(Subscription subscription, NotificationMessage message, IList<string> stringTable)
    { Subscription = subscription; NotificationMessage = message; StringTable = stringTable; }
    public Subscription Subscription { get; }
    public NotificationMessage NotificationMessage { get; }
    public IList<string> StringTable { get; }
}

/// <summary>The client session as its event handlers see it.</summary>
public interface ISession : IDisposable
{
    NodeId SessionId { get; }
    string SessionName { get; }
    bool Connected { get; }
    double SessionTimeout { get; }
    int KeepAliveInterval { get; set; }
    bool KeepAliveStopped { get; }
    DateTime LastKeepAliveTime { get; }
    NamespaceTable NamespaceUris { get; }
    StringTable ServerUris { get; }
    IEncodeableFactory Factory { get; }
    IUserIdentity Identity { get; }
    ConfiguredEndpoint ConfiguredEndpoint { get; }
    EndpointDescription Endpoint { get; }
    IEnumerable<Subscription> Subscriptions { get; }
    int SubscriptionCount { get; }
    Subscription DefaultSubscription { get; set; }
    int OperationTimeout { get; set; }
    event KeepAliveEventHandler KeepAlive;
    event PublishErrorEventHandler PublishError;
    Task<StatusCode> CloseAsync(CancellationToken ct = default);
}

public class Session : SessionClient, ISession
{
    // ---- fields looked up by name ----
    private bool m_checkDomain;
    private ApplicationConfiguration m_configuration;
    private Nonce m_eccServerEphemeralKey;
    private ConfiguredEndpoint m_endpoint;
    private IUserIdentity m_identity;
    private X509Certificate2 m_instanceCertificate;
    private X509Certificate2Collection m_instanceCertificateChain;
    private readonly object m_lock = new object();
    private uint m_maxRequestMessageSize;
    private StringCollection m_preferredLocales;
    private byte[] m_previousServerNonce;
    private X509Certificate2 m_serverCertificate;
    private byte[] m_serverNonce;
    private string m_sessionName;
    private double m_sessionTimeout;
    private SessionSystemContext m_systemContext;
    private string m_userTokenSecurityPolicyUri;
    protected ITelemetryContext m_telemetry;
    protected ILogger m_logger;

    // ---- other state ----
    private readonly List<Subscription> m_subscriptions = new List<Subscription>();
    private NodeId m_sessionId;
    private int m_keepAliveInterval = 5000;
    private Timer m_keepAliveTimer;
    private bool m_keepAliveStopped;
    private DateTime m_lastKeepAliveTime;
    private Thread m_publishThread;
    private readonly ManualResetEventSlim m_publishWake = new ManualResetEventSlim(false);
    private volatile bool m_publishStop;
    private readonly List<SubscriptionAcknowledgement> m_acknowledgementsToSend = new List<SubscriptionAcknowledgement>();
    private KeepAliveEventHandler m_KeepAlive;
    private PublishErrorEventHandler m_PublishError;
    private bool m_disposedSession;

    public Session(ITransportChannel channel, ApplicationConfiguration configuration, ConfiguredEndpoint endpoint, X509Certificate2 clientCertificate,
        EndpointDescriptionCollection availableEndpoints = null, StringCollection discoveryProfileUris = null)
        : base(channel)
    {
        Initialize(channel, configuration, endpoint, clientCertificate);
    }

    public Session(ITransportChannel channel, Session template, bool copyEventHandlers)
        : base(channel)
    {
        Initialize(channel, template.m_configuration, template.m_endpoint, template.m_instanceCertificate);
        m_identity = template.m_identity;
        m_sessionName = template.m_sessionName;
        m_sessionTimeout = template.m_sessionTimeout;
        m_preferredLocales = template.m_preferredLocales;
        m_keepAliveInterval = template.m_keepAliveInterval;
        DefaultSubscription = template.DefaultSubscription;
        ReturnDiagnostics = template.ReturnDiagnostics;
        if (copyEventHandlers)
        {
            m_KeepAlive = template.m_KeepAlive;
            m_PublishError = template.m_PublishError;
            SubscriptionsChanged = template.SubscriptionsChanged;
            SessionClosing = template.SessionClosing;
            RenewUserIdentity = template.RenewUserIdentity;
        }
        foreach (var subscription in template.Subscriptions) AddSubscription(new Subscription(subscription, copyEventHandlers));
    }

    private void Initialize(ITransportChannel channel, ApplicationConfiguration configuration, ConfiguredEndpoint endpoint, X509Certificate2 clientCertificate)
    {
        m_configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        m_endpoint = endpoint ?? throw new ArgumentNullException(nameof(endpoint));
        m_instanceCertificate = clientCertificate;
        m_instanceCertificateChain = clientCertificate == null ? null : new X509Certificate2Collection(clientCertificate);
        m_telemetry = configuration.Telemetry ?? NullTelemetryContext.Instance;
        m_logger = m_telemetry.LoggerFactory?.CreateLogger("Opc.Ua.Client.Session") ?? NullLogger.Instance;
        m_sessionTimeout = configuration.ClientConfiguration?.DefaultSessionTimeout ?? 60000;
        m_preferredLocales = new StringCollection();
        m_systemContext = new SessionSystemContext(m_telemetry)
        {
            NamespaceUris = channel?.MessageContext?.NamespaceUris ?? new NamespaceTable(),
            ServerUris = channel?.MessageContext?.ServerUris ?? new StringTable(),
            EncodeableFactory = channel?.MessageContext?.Factory ?? EncodeableFactory.GlobalFactory
        };
        Factory = channel?.MessageContext?.Factory ?? EncodeableFactory.Create();
        DefaultSubscription = new Subscription { DisplayName = "Subscription", PublishingInterval = 1000, KeepAliveCount = 10, LifetimeCount = 1000, Priority = 255 };
        if (channel?.OperationTimeout > 0) OperationTimeout = channel.OperationTimeout;
    }

    // ---- public state ----
    public NodeId SessionId => m_sessionId;
    public string SessionName => m_sessionName;
    public bool Connected { get { lock (m_lock) return !NodeId.IsNull(m_sessionId); } }
    public double SessionTimeout => m_sessionTimeout;
    public IUserIdentity Identity => m_identity;
    public IEnumerable<string> IdentityHistory => m_identity == null ? Enumerable.Empty<string>() : new[] { m_identity.DisplayName };
    public ConfiguredEndpoint ConfiguredEndpoint => m_endpoint;
    public NamespaceTable NamespaceUris => m_systemContext.NamespaceUris;
    public StringTable ServerUris => m_systemContext.ServerUris;
    public ISystemContext SystemContext => m_systemContext;
    public IEncodeableFactory Factory { get; private set; }
    public TypeTree TypeTree { get; } = TypeTree.Standard;
    public IList<string> PreferredLocales => m_preferredLocales;
    public bool CheckDomain => m_checkDomain;
    public Subscription DefaultSubscription { get; set; }
    public bool DeleteSubscriptionsOnClose { get; set; } = true;
    public bool TransferSubscriptionsOnReconnect { get; set; }
    public object Handle { get; set; }
    public OperationLimits OperationLimits { get; } = new OperationLimits();
    public int MinPublishRequestCount { get; set; } = 1;
    public int GoodPublishRequestCount => m_publishThread != null ? 1 : 0;
    public int OutstandingRequestCount => 0;
    public int DefunctRequestCount => 0;
    public IEnumerable<Subscription> Subscriptions { get { lock (m_lock) return m_subscriptions.ToList(); } }
    public int SubscriptionCount { get { lock (m_lock) return m_subscriptions.Count; } }
    public X509Certificate2 ServerCertificate => m_serverCertificate;

    public int KeepAliveInterval
    {
        get => m_keepAliveInterval;
        set { m_keepAliveInterval = value; if (m_keepAliveTimer != null) StartKeepAliveTimerAsync().AsTask().Wait(); }
    }
    public bool KeepAliveStopped => m_keepAliveStopped;
    public DateTime LastKeepAliveTime => m_lastKeepAliveTime;

    public event KeepAliveEventHandler KeepAlive { add { lock (m_lock) m_KeepAlive += value; } remove { lock (m_lock) m_KeepAlive -= value; } }
    public event PublishErrorEventHandler PublishError { add { lock (m_lock) m_PublishError += value; } remove { lock (m_lock) m_PublishError -= value; } }
    public event NotificationEventHandler Notification;
    public event EventHandler SubscriptionsChanged;
    public event EventHandler SessionClosing;
    public event EventHandler SessionConfigurationChanged;
    public event RenewUserIdentityEventHandler RenewUserIdentity;

    public override void SessionCreated(NodeId sessionId, NodeId sessionCookie)
    {
        lock (m_lock)
        {
            m_sessionId = sessionId;
            base.SessionCreated(sessionId, sessionCookie);
        }
    }

    /// <summary>Reads what the server put in the additional header (an ECC ephemeral key; this stand-in's servers send none).</summary>
    protected virtual void ProcessResponseAdditionalHeader(ResponseHeader responseHeader, X509Certificate2 serverCertificate)
    {
        if (responseHeader?.AdditionalHeader?.Body == null) m_eccServerEphemeralKey = null;
    }

    // ---- opening ----
    /// <summary>Creates a session from a configured endpoint (opens the channel, then creates and activates the session).</summary>
    public static Task<Session> Create(ApplicationConfiguration configuration, ConfiguredEndpoint endpoint, bool updateBeforeConnect, string sessionName,
        uint sessionTimeout, IUserIdentity identity, IList<string> preferredLocales)
        => Create(configuration, endpoint, updateBeforeConnect, false, sessionName, sessionTimeout, identity, preferredLocales);

    public static async Task<Session> Create(ApplicationConfiguration configuration, ConfiguredEndpoint endpoint, bool updateBeforeConnect, bool checkDomain,
        string sessionName, uint sessionTimeout, IUserIdentity identity, IList<string> preferredLocales, CancellationToken ct = default)
    {
        if (updateBeforeConnect) endpoint.UpdateFromServer();
        var endpointConfiguration = endpoint.Configuration ?? (endpoint.Configuration = EndpointConfiguration.Create(configuration));
        X509Certificate2 certificate = null;
        if (endpoint.Description.SecurityPolicyUri != SecurityPolicies.None)
            certificate = await configuration.SecurityConfiguration.ApplicationCertificate.Find(true).ConfigureAwait(false);
        var channel = SessionChannel.Create(configuration, endpoint.Description, endpointConfiguration, certificate, configuration.CreateMessageContext());
        var session = new Session(channel, configuration, endpoint, certificate);
        try { await session.OpenAsync(sessionName, sessionTimeout, identity, preferredLocales, checkDomain, ct).ConfigureAwait(false); }
        catch { session.Dispose(); throw; }
        return session;
    }

    public void Open(string sessionName, IUserIdentity identity) => OpenAsync(sessionName, 0, identity, null, true, default).GetAwaiter().GetResult();

    /// <summary>CreateSession + ActivateSession, then namespace table, operation limits and keep-alive.</summary>
    public async Task OpenAsync(string sessionName, uint sessionTimeout, IUserIdentity identity, IList<string> preferredLocales, bool checkDomain, CancellationToken ct)
    {
        ThrowIfDisposed();
        identity = identity ?? new UserIdentity();
        if (sessionTimeout == 0) sessionTimeout = (uint)m_configuration.ClientConfiguration.DefaultSessionTimeout;
        var clientNonce = Nonce.CreateRandomNonceData((uint)m_configuration.SecurityConfiguration.NonceLength);
        BuildCertificateData(out var clientCertificateData, out var clientCertificateChainData);
        var clientDescription = new ApplicationDescription
        {
            ApplicationUri = m_configuration.ApplicationUri, ApplicationName = m_configuration.ApplicationName, ApplicationType = ApplicationType.Client,
            ProductUri = m_configuration.ProductUri
        };
        var response = await CreateSessionAsync(null, clientDescription, m_endpoint.Description.Server?.ApplicationUri, m_endpoint.EndpointUrl?.ToString(),
            sessionName, clientNonce, clientCertificateChainData ?? clientCertificateData, sessionTimeout, (uint)MessageContext.MaxMessageSize, ct).ConfigureAwait(false);
        m_sessionTimeout = response.RevisedSessionTimeout;
        m_maxRequestMessageSize = response.MaxRequestMessageSize;
        SessionCreated(response.SessionId, response.AuthenticationToken);
        try
        {
            var token = identity.GetIdentityToken();
            var policy = m_endpoint.Description.FindUserTokenPolicy(token.PolicyId, m_endpoint.Description.SecurityPolicyUri)
                ?? m_endpoint.Description.FindUserTokenPolicy(identity.TokenType, identity.IssuedTokenType, m_endpoint.Description.SecurityPolicyUri);
            if (policy != null) token.PolicyId = policy.PolicyId;
            if (preferredLocales != null && preferredLocales.Count > 0) m_preferredLocales = new StringCollection(preferredLocales);
            var activate = await ActivateSessionAsync(null, new SignatureData(), new SignedSoftwareCertificateCollection(), m_preferredLocales,
                new ExtensionObject(token), new SignatureData(), ct).ConfigureAwait(false);
            m_serverNonce = activate.ServerNonce;
            m_sessionName = sessionName;
            m_identity = identity;
            m_checkDomain = checkDomain;
            m_systemContext.SessionId = response.SessionId;
            m_systemContext.UserIdentity = identity;
            m_systemContext.PreferredLocales = m_preferredLocales;
            await FetchNamespaceTablesAsync(ct).ConfigureAwait(false);
            await FetchOperationLimitsAsync(ct).ConfigureAwait(false);
            await StartKeepAliveTimerAsync().ConfigureAwait(false);
            IndicateSessionConfigurationChanged();
        }
        catch
        {
            try { CloseSession(null, false); } catch { }
            SessionCreated(null, null);
            throw;
        }
    }

    /// <summary>Re-activates the session with another identity or locales.</summary>
    public void UpdateSession(IUserIdentity identity, StringCollection preferredLocales)
    {
        identity = identity ?? m_identity ?? new UserIdentity();
        var token = identity.GetIdentityToken();
        var policy = m_endpoint.Description.FindUserTokenPolicy(token.PolicyId, m_endpoint.Description.SecurityPolicyUri)
            ?? m_endpoint.Description.FindUserTokenPolicy(identity.TokenType, identity.IssuedTokenType, m_endpoint.Description.SecurityPolicyUri);
        if (policy == null) throw ServiceResultException.Create(StatusCodes.BadUserAccessDenied, "Endpoint does not support the user identity type provided.");
        token.PolicyId = policy.PolicyId;
        if (preferredLocales != null) m_preferredLocales = preferredLocales;
        var response = ActivateSessionAsync(null, new SignatureData(), new SignedSoftwareCertificateCollection(), m_preferredLocales, new ExtensionObject(token),
            new SignatureData(), CancellationToken.None).GetAwaiter().GetResult();
        lock (m_lock)
        {
            m_previousServerNonce = m_serverNonce;
            m_serverNonce = response.ServerNonce;
            m_identity = identity;
            m_systemContext.UserIdentity = identity;
            m_systemContext.PreferredLocales = m_preferredLocales;
        }
        IndicateSessionConfigurationChanged();
    }

    // ---- private helpers looked up by name ----
    private RequestHeader CreateRequestHeaderPerUserTokenPolicy(string identityTokenSecurityPolicyUri, string endpointSecurityPolicyUri)
    {
        var requestHeader = new RequestHeader();
        m_userTokenSecurityPolicyUri = string.IsNullOrEmpty(identityTokenSecurityPolicyUri) ? endpointSecurityPolicyUri : identityTokenSecurityPolicyUri;
        return requestHeader;
    }

    private byte[] GetCurrentTokenServerNonce() => m_serverNonce;

    private void IndicateSessionConfigurationChanged()
    {
        try { SessionConfigurationChanged?.Invoke(this, EventArgs.Empty); } catch (Exception e) { m_logger.LogError(e, "A SessionConfigurationChanged handler failed."); }
    }

    private void BuildCertificateData(out byte[] clientCertificateData, out byte[] clientCertificateChainData)
    {
        clientCertificateData = m_instanceCertificate?.RawData;
        clientCertificateChainData = null;
        if (m_instanceCertificateChain != null && m_instanceCertificateChain.Count > 1)
            clientCertificateChainData = Utils.Append(m_instanceCertificateChain.Cast<X509Certificate2>().Select(c => c.RawData).ToArray());
    }

    private ValueTask StartKeepAliveTimerAsync()
    {
        lock (m_lock)
        {
            m_keepAliveTimer?.Dispose();
            m_keepAliveStopped = false;
            m_lastKeepAliveTime = DateTime.UtcNow;
            var interval = Math.Max(10, m_keepAliveInterval);
            m_keepAliveTimer = new Timer(_ => OnKeepAliveTimer(), null, interval, interval);
        }
        return default;
    }

    private void ValidateServerCertificateApplicationUri(X509Certificate2 serverCertificate, ConfiguredEndpoint endpoint)
    {
        if (serverCertificate == null) return;
        var applicationUri = endpoint?.Description?.Server?.ApplicationUri;
        if (string.IsNullOrEmpty(applicationUri)) return;
        var uris = X509Utils.GetApplicationUrisFromCertificate(serverCertificate);
        if (uris.Count > 0 && !uris.Contains(applicationUri))
            throw ServiceResultException.Create(StatusCodes.BadCertificateUriInvalid, "The server certificate does not name the application URI {0}.", applicationUri);
    }

    private void ValidateServerCertificateData(byte[] serverCertificateData)
    {
        var expected = m_endpoint.Description.ServerCertificate;
        if (serverCertificateData != null && expected != null && expected.Length > 0 && !Utils.IsEqual(serverCertificateData, expected))
        {
            // the endpoint may carry a chain; compare the leaf only.
            try
            {
                var leaf = Utils.ParseCertificateChainBlob(new ReadOnlyMemory<byte>(expected), m_telemetry)[0].RawData;
                var returned = Utils.ParseCertificateChainBlob(new ReadOnlyMemory<byte>(serverCertificateData), m_telemetry)[0].RawData;
                if (Utils.IsEqual(leaf, returned)) return;
            }
            catch { }
            throw ServiceResultException.Create(StatusCodes.BadCertificateInvalid, "The server certificate differs from the one of the endpoint.");
        }
    }

    private void ValidateServerEndpoints(EndpointDescriptionCollection serverEndpoints)
    {
        if (serverEndpoints == null || serverEndpoints.Count == 0) return;
        var d = m_endpoint.Description;
        if (!serverEndpoints.Any(e => e.SecurityMode == d.SecurityMode && e.SecurityPolicyUri == d.SecurityPolicyUri))
            throw ServiceResultException.Create(StatusCodes.BadSecurityChecksFailed, "None of the endpoints the server returned has the security mode and policy of the session's endpoint.");
    }

    private void ValidateServerNonce(IUserIdentity identity, byte[] serverNonce, string securityPolicyUri, byte[] previousServerNonce,
        MessageSecurityMode channelSecurityMode = MessageSecurityMode.None)
    {
        if (identity == null || identity.TokenType == UserTokenType.Anonymous) return;
        if (securityPolicyUri == SecurityPolicies.None || string.IsNullOrEmpty(securityPolicyUri)) return;
        if (serverNonce == null || serverNonce.Length < m_configuration.SecurityConfiguration.NonceLength)
        {
            if (!m_configuration.SecurityConfiguration.SuppressNonceValidationErrors)
                throw ServiceResultException.Create(StatusCodes.BadNonceInvalid, "The server nonce is missing or too short.");
        }
        else if (previousServerNonce != null && Utils.IsEqual(serverNonce, previousServerNonce) && !m_configuration.SecurityConfiguration.SuppressNonceValidationErrors)
            throw ServiceResultException.Create(StatusCodes.BadNonceInvalid, "The server nonce repeats the previous one.");
    }

    private void ValidateServerSignature(X509Certificate2 serverCertificate, SignatureData serverSignature, byte[] clientCertificateData,
        byte[] clientCertificateChainData, byte[] clientNonce)
    {
        if (serverSignature == null || serverSignature.Signature == null || serverSignature.Signature.Length == 0) return;
        if (serverCertificate == null) return;
        var data = Utils.Append(clientCertificateData, clientNonce);
        if (!SecurityPolicies.Verify(serverCertificate, m_endpoint.Description.SecurityPolicyUri, data, serverSignature))
        {
            if (clientCertificateChainData != null && SecurityPolicies.Verify(serverCertificate, m_endpoint.Description.SecurityPolicyUri,
                    Utils.Append(clientCertificateChainData, clientNonce), serverSignature)) return;
            throw ServiceResultException.Create(StatusCodes.BadApplicationSignatureInvalid, "The server signature does not verify against the client certificate and nonce.");
        }
    }

    // ---- namespace table and operation limits ----
    public virtual async Task FetchNamespaceTablesAsync(CancellationToken ct = default)
    {
        await Task.Yield();
        var nodes = new ReadValueIdCollection
        {
            new ReadValueId { NodeId = VariableIds.Server_NamespaceArray, AttributeId = Attributes.Value },
            new ReadValueId { NodeId = VariableIds.Server_ServerArray, AttributeId = Attributes.Value }
        };
        Read(null, 0, TimestampsToReturn.Neither, nodes, out var values, out _);
        if (values.Count > 0 && values[0].Value is string[] namespaces) m_systemContext.NamespaceUris.Update(namespaces);
        if (values.Count > 1 && values[1].Value is string[] servers) m_systemContext.ServerUris.Update(servers);
    }

    public void FetchNamespaceTables() => FetchNamespaceTablesAsync().GetAwaiter().GetResult();

    public virtual async Task FetchOperationLimitsAsync(CancellationToken ct = default)
    {
        await Task.Yield();
        var ids = new[]
        {
            VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRead, VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerWrite,
            VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall, VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerBrowse,
            VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes,
            VariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds,
            VariableIds.Server_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall
        };
        try
        {
            Read(null, 0, TimestampsToReturn.Neither, new ReadValueIdCollection(ids.Select(i => new ReadValueId { NodeId = i, AttributeId = Attributes.Value })),
                out var values, out _);
            uint V(int i) => i < values.Count && values[i].Value is uint u ? u : 0;
            OperationLimits.MaxNodesPerRead = V(0); OperationLimits.MaxNodesPerWrite = V(1); OperationLimits.MaxNodesPerMethodCall = V(2);
            OperationLimits.MaxNodesPerBrowse = V(3); OperationLimits.MaxNodesPerRegisterNodes = V(4); OperationLimits.MaxNodesPerTranslateBrowsePathsToNodeIds = V(5);
            OperationLimits.MaxMonitoredItemsPerCall = V(6);
        }
        catch (ServiceResultException e) { m_logger.LogWarning(e, "The operation limits of the server could not be read."); }
    }

    // ---- keep-alive ----
    private void OnKeepAliveTimer()
    {
        if (m_keepAliveStopped || Disposed || !Connected) return;
        ServiceResult status = null;
        var state = ServerState.Unknown;
        var currentTime = DateTime.UtcNow;
        try
        {
            var nodes = new ReadValueIdCollection
            {
                new ReadValueId { NodeId = VariableIds.Server_ServerStatus_State, AttributeId = Attributes.Value },
                new ReadValueId { NodeId = VariableIds.Server_ServerStatus_CurrentTime, AttributeId = Attributes.Value }
            };
            var header = new RequestHeader { TimeoutHint = (uint)Math.Max(1000, m_keepAliveInterval * 2), ReturnDiagnostics = 0 };
            Read(header, 0, TimestampsToReturn.Neither, nodes, out var values, out _);
            if (values.Count > 0 && values[0].Value is int s) state = (ServerState)s;
            if (values.Count > 1 && values[1].Value is DateTime t) currentTime = t;
            m_lastKeepAliveTime = DateTime.UtcNow;
        }
        catch (ServiceResultException e) { status = e.Result; }
        catch (Exception e) { status = new ServiceResult(e, StatusCodes.BadUnexpectedError); }
        if (status == null && state != ServerState.Running && state != ServerState.Unknown) status = new ServiceResult(StatusCodes.BadServerHalted);
        var args = new KeepAliveEventArgs(status, state, currentTime);
        KeepAliveEventHandler handler;
        lock (m_lock) handler = m_KeepAlive;
        try { handler?.Invoke(this, args); } catch (Exception e) { m_logger.LogError(e, "A KeepAlive handler failed."); }
        if (args.CancelKeepAlive) StopKeepAliveTimer();
    }

    private void StopKeepAliveTimer()
    {
        lock (m_lock)
        {
            m_keepAliveStopped = true;
            m_keepAliveTimer?.Dispose();
            m_keepAliveTimer = null;
        }
    }

    // ---- subscriptions ----
    public bool AddSubscription(Subscription subscription)
    {
        if (subscription == null) throw new ArgumentNullException(nameof(subscription));
        lock (m_lock)
        {
            if (m_subscriptions.Contains(subscription)) return false;
            subscription.Session = this;
            m_subscriptions.Add(subscription);
        }
        SubscriptionsChanged?.Invoke(this, EventArgs.Empty);
        return true;
    }

    public bool RemoveSubscription(Subscription subscription)
    {
        if (subscription == null) throw new ArgumentNullException(nameof(subscription));
        if (subscription.Created) subscription.Delete(false);
        bool removed;
        lock (m_lock)
        {
            removed = m_subscriptions.Remove(subscription);
            if (removed) subscription.Session = null;
        }
        if (removed) SubscriptionsChanged?.Invoke(this, EventArgs.Empty);
        return removed;
    }

    public Task<bool> RemoveSubscriptionAsync(Subscription subscription, CancellationToken ct = default) => Task.FromResult(RemoveSubscription(subscription));

    public bool RemoveSubscriptions(IEnumerable<Subscription> subscriptions)
    {
        bool any = false;
        foreach (var s in subscriptions.ToList()) any |= RemoveSubscription(s);
        return any;
    }

    /// <summary>Starts the loop that asks the server for notifications (once a subscription exists on the server).</summary>
    internal void StartPublishing()
    {
        lock (m_lock)
        {
            m_publishWake.Set();
            if (m_publishThread != null) return;
            m_publishStop = false;
            m_publishThread = new Thread(PublishLoop) { IsBackground = true, Name = "Opc.Ua.Client.Session.Publish" };
            m_publishThread.Start();
        }
    }

    private void StopPublishing()
    {
        Thread thread;
        lock (m_lock)
        {
            m_publishStop = true;
            m_publishWake.Set();
            thread = m_publishThread;
            m_publishThread = null;
        }
        if (thread != null && thread != Thread.CurrentThread) thread.Join(2000);
    }

    private void PublishLoop()
    {
        while (!m_publishStop)
        {
            bool anyCreated;
            lock (m_lock) anyCreated = m_subscriptions.Any(s => s.Created);
            if (!anyCreated || !Connected)
            {
                m_publishWake.Wait(500);
                m_publishWake.Reset();
                continue;
            }
            SubscriptionAcknowledgementCollection acks;
            lock (m_acknowledgementsToSend)
            {
                acks = new SubscriptionAcknowledgementCollection(m_acknowledgementsToSend);
                m_acknowledgementsToSend.Clear();
            }
            try
            {
                var header = new RequestHeader { TimeoutHint = (uint)Math.Min(Math.Max(OperationTimeout, 1000), 10000) };
                Publish(header, acks, out var subscriptionId, out var available, out var more, out var message, out _, out _);
                ProcessPublishResponse(subscriptionId, available, more, message);
            }
            catch (ServiceResultException e)
            {
                if (m_publishStop) return;
                var code = e.StatusCode;
                if (code == StatusCodes.BadTimeout || code == StatusCodes.BadNoSubscription) { if (code == StatusCodes.BadNoSubscription) Thread.Sleep(100); continue; }
                lock (m_acknowledgementsToSend) m_acknowledgementsToSend.InsertRange(0, acks);
                RaisePublishError(new PublishErrorEventArgs(e.Result));
                for (int i = 0; i < 10 && !m_publishStop; i++) Thread.Sleep(100);
            }
            catch (Exception e)
            {
                if (m_publishStop) return;
                RaisePublishError(new PublishErrorEventArgs(new ServiceResult(e, StatusCodes.BadUnexpectedError)));
                for (int i = 0; i < 10 && !m_publishStop; i++) Thread.Sleep(100);
            }
        }
    }

    private void RaisePublishError(PublishErrorEventArgs args)
    {
        PublishErrorEventHandler handler;
        lock (m_lock) handler = m_PublishError;
        try { handler?.Invoke(this, args); } catch (Exception e) { m_logger.LogError(e, "A PublishError handler failed."); }
    }

    private void ProcessPublishResponse(uint subscriptionId, UInt32Collection availableSequenceNumbers, bool moreNotifications, NotificationMessage message)
    {
        Subscription subscription;
        lock (m_lock) subscription = m_subscriptions.FirstOrDefault(s => s.Id == subscriptionId && s.Created);
        if (message != null && message.NotificationData.Count > 0)
            lock (m_acknowledgementsToSend) m_acknowledgementsToSend.Add(new SubscriptionAcknowledgement { SubscriptionId = subscriptionId, SequenceNumber = message.SequenceNumber });
        if (subscription == null || message == null) return;
        subscription.SaveMessageInCache(availableSequenceNumbers, message);
        try { Notification?.Invoke(this, new NotificationEventArgs(subscription, message, null)); } catch (Exception e) { m_logger.LogError(e, "A Notification handler failed."); }
    }

    // ---- closing ----
    [Obsolete("Call Close instead. Service Call doesn't clean up Session.")]
    public override ResponseHeader CloseSession(RequestHeader requestHeader, bool deleteSubscriptions) => base.CloseSession(requestHeader, deleteSubscriptions);

    public StatusCode Close() => Close(OperationTimeout);
    public StatusCode Close(int timeout) => CloseAsync(timeout).GetAwaiter().GetResult();
    public Task<StatusCode> CloseAsync(CancellationToken ct = default) => CloseAsync(OperationTimeout, ct);

    /// <summary>Stops keep-alive and publishing, closes the session on the server (errors are not thrown) and closes the channel.</summary>
    public virtual Task<StatusCode> CloseAsync(int timeout, CancellationToken ct = default)
    {
        StatusCode result = StatusCodes.Good;
        try { SessionClosing?.Invoke(this, EventArgs.Empty); } catch { }
        StopKeepAliveTimer();
        StopPublishing();
        if (Connected)
        {
            try
            {
#pragma warning disable 618
                CloseSession(new RequestHeader { TimeoutHint = timeout > 0 ? (uint)timeout : 0 }, DeleteSubscriptionsOnClose);
#pragma warning restore 618
            }
            catch (ServiceResultException e) { result = e.StatusCode; }
            catch (Exception) { result = StatusCodes.Bad; }
            lock (m_lock) SessionCreated(null, null);
            foreach (var s in Subscriptions) s.SetDeleted();
        }
        CloseChannel();
        return Task.FromResult(result);
    }

    public void Reconnect() => Reconnect(null);
    public void Reconnect(ITransportChannel channel)
    {
        throw new ServiceResultException(StatusCodes.BadNotSupported, "Reconnect is not supported; create a new session.");
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && !m_disposedSession)
        {
            m_disposedSession = true;
            StopKeepAliveTimer();
            StopPublishing();
            foreach (var s in Subscriptions) s.SetDeleted();
        }
        base.Dispose(disposing);
    }
}

/// <summary>The server's operation limits as read at connect.</summary>
public class OperationLimits
{
    public uint MaxNodesPerRead { get; set; }
    public uint MaxNodesPerWrite { get; set; }
    public uint MaxNodesPerMethodCall { get; set; }
    public uint MaxNodesPerBrowse { get; set; }
    public uint MaxNodesPerRegisterNodes { get; set; }
    public uint MaxNodesPerTranslateBrowsePathsToNodeIds { get; set; }
    public uint MaxNodesPerNodeManagement { get; set; }
    public uint MaxMonitoredItemsPerCall { get; set; }
    public uint MaxNodesPerHistoryReadData { get; set; }
    public uint MaxNodesPerHistoryReadEvents { get; set; }
}

/// <summary>The stack's helpers kept for calls marked obsolete there.</summary>
public static class SessionObsolete
{
    public static void UpdateSession(Session session, IUserIdentity identity, StringCollection preferredLocales) => session.UpdateSession(identity, preferredLocales);
    public static bool RemoveSubscription(Session session, Subscription subscription) => session.RemoveSubscription(subscription);
}
}
