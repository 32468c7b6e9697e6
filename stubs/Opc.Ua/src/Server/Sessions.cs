// Stand-in for the OPC UA .NET stack (not the real library): server-side sessions and the session manager
// (create, activate with user identity tokens and the ImpersonateUser hook, close, timeout), and role-based identities.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace Opc.Ua.Server
{
public enum SessionEventReason { Created = 0, Activated = 1, Impersonating = 2, Closing = 3, ChannelKeepAlive = 4 }
public delegate void SessionEventHandler(ISession session, SessionEventReason reason);
public delegate void ImpersonateEventHandler(ISession session, ImpersonateEventArgs args);

/// <summary>What a session-manager ImpersonateUser handler sees and decides.</summary>
public class ImpersonateEventArgs : EventArgs
{
    public ImpersonateEventArgs(UserIdentityToken newIdentity, UserTokenPolicy userTokenPolicy, EndpointDescription endpointDescription = null)
    { NewIdentity = newIdentity; UserTokenPolicy = userTokenPolicy; EndpointDescription = endpointDescription; }
    public UserIdentityToken NewIdentity { get; }
    public UserTokenPolicy UserTokenPolicy { get; }
    public EndpointDescription EndpointDescription { get; }
    public IUserIdentity Identity { get; set; }
    public IUserIdentity EffectiveIdentity { get; set; }
    public ServiceResult IdentityValidationError { get; set; }
}

public class CreateSessionResult
{
    public ISession Session { get; set; }
    public NodeId SessionId { get; set; }
    public NodeId AuthenticationToken { get; set; }
    public double RevisedSessionTimeout { get; set; }
    public byte[] ServerNonce { get; set; }
}

/// <summary>A session as the server sees it.</summary>
public interface ISession
{
    NodeId Id { get; }
    NodeId AuthenticationToken { get; }
    SessionDiagnosticsDataType SessionDiagnostics { get; }
    EndpointDescription EndpointDescription { get; }
    SecureChannelContext ChannelContext { get; }
    string SecureChannelId { get; }
    X509Certificate2 ClientCertificate { get; }
    IUserIdentity Identity { get; }
    IUserIdentity EffectiveIdentity { get; }
    UserIdentityToken IdentityToken { get; }
    string[] PreferredLocales { get; }
    bool Activated { get; }
    DateTime ClientLastContactTime { get; }
}

public class Session : ISession
{
    private readonly List<ContinuationPoint> m_continuationPoints = new List<ContinuationPoint>();
    private readonly object m_lock = new object();

    public Session(OperationContext context, IServerInternal server, X509Certificate2 serverCertificate, NodeId authenticationToken, byte[] clientNonce,
        byte[] serverNonce, string sessionName, ApplicationDescription clientDescription, string endpointUrl, X509Certificate2 clientCertificate,
        double sessionTimeout, uint maxResponseMessageSize, int maxBrowseContinuationPoints)
    {
        Server = server;
        Id = new NodeId(Guid.NewGuid(), 1);
        AuthenticationToken = authenticationToken;
        ClientNonce = clientNonce;
        ServerNonce = serverNonce;
        ClientCertificate = clientCertificate;
        ChannelContext = context?.ChannelContext;
        SessionTimeout = sessionTimeout;
        MaxBrowseContinuationPoints = maxBrowseContinuationPoints;
        SessionDiagnostics = new SessionDiagnosticsDataType
        {
            SessionId = Id, SessionName = sessionName, ClientDescription = clientDescription, EndpointUrl = endpointUrl,
            ServerUri = server?.ServerUris.GetString(0), ActualSessionTimeout = sessionTimeout, MaxResponseMessageSize = maxResponseMessageSize,
            ClientConnectionTime = DateTime.UtcNow, ClientLastContactTime = DateTime.UtcNow
        };
        PreferredLocales = Array.Empty<string>();
    }

    public IServerInternal Server { get; }
    public NodeId Id { get; }
    public NodeId AuthenticationToken { get; }
    public SessionDiagnosticsDataType SessionDiagnostics { get; }
    public EndpointDescription EndpointDescription => ChannelContext?.EndpointDescription;
    public SecureChannelContext ChannelContext { get; internal set; }
    public string SecureChannelId => ChannelContext?.SecureChannelId;
    public X509Certificate2 ClientCertificate { get; }
    public byte[] ClientNonce { get; }
    public byte[] ServerNonce { get; internal set; }
    public IUserIdentity Identity { get; internal set; }
    public IUserIdentity EffectiveIdentity { get; internal set; }
    public UserIdentityToken IdentityToken { get; internal set; }
    public string[] PreferredLocales { get; internal set; }
    public bool Activated { get; internal set; }
    public double SessionTimeout { get; }
    public int MaxBrowseContinuationPoints { get; }
    public DateTime ClientLastContactTime => SessionDiagnostics.ClientLastContactTime;
    internal bool Closed { get; set; }

    internal void Touch() => SessionDiagnostics.ClientLastContactTime = DateTime.UtcNow;
    internal bool HasExpired => !Closed && SessionTimeout > 0 && (DateTime.UtcNow - SessionDiagnostics.ClientLastContactTime).TotalMilliseconds > SessionTimeout;

    /// <summary>Keeps a continuation point; fails when the session already holds the maximum.</summary>
    public void SaveContinuationPoint(ContinuationPoint continuationPoint)
    {
        lock (m_lock)
        {
            if (MaxBrowseContinuationPoints > 0 && m_continuationPoints.Count >= MaxBrowseContinuationPoints)
                throw new ServiceResultException(StatusCodes.BadNoContinuationPoints);
            m_continuationPoints.Add(continuationPoint);
        }
    }
    public ContinuationPoint RestoreContinuationPoint(byte[] continuationPoint)
    {
        if (continuationPoint == null || continuationPoint.Length != 16) return null;
        var id = new Guid(continuationPoint);
        lock (m_lock)
        {
            var cp = m_continuationPoints.FirstOrDefault(c => c.Id == id);
            if (cp != null) m_continuationPoints.Remove(cp);
            return cp;
        }
    }
    internal void ReleaseContinuationPoints() { lock (m_lock) m_continuationPoints.Clear(); }
    public override string ToString() => SessionDiagnostics.SessionName + " " + Id;
}

public interface ISessionManager
{
    event SessionEventHandler SessionCreated;
    event SessionEventHandler SessionActivated;
    event SessionEventHandler SessionClosing;
    event ImpersonateEventHandler ImpersonateUser;
    void Startup();
    void Shutdown();
    ValueTask<CreateSessionResult> CreateSessionAsync(OperationContext context, X509Certificate2 serverCertificate, string sessionName, byte[] clientNonce,
        ApplicationDescription clientDescription, string endpointUrl, X509Certificate2 clientCertificate, X509Certificate2Collection clientCertificateChain,
        double requestedSessionTimeout, uint maxResponseMessageSize, CancellationToken cancellationToken = default);
    ValueTask<(bool, byte[])> ActivateSessionAsync(OperationContext context, NodeId authenticationToken, SignatureData clientSignature,
        ExtensionObject userIdentityToken, SignatureData userTokenSignature, StringCollection localeIds, CancellationToken cancellationToken = default);
    void CloseSession(NodeId sessionId);
    ISession GetSession(NodeId authenticationToken);
    IList<ISession> GetSessions();
    OperationContext ValidateRequest(RequestHeader requestHeader, SecureChannelContext secureChannelContext, RequestType requestType);
}

public class SessionManager : ISessionManager, IDisposable
{
    private readonly IServerInternal m_server;
    private readonly ConcurrentDictionary<NodeId, Session> m_sessions = new ConcurrentDictionary<NodeId, Session>();
    private Timer m_timer;
    private readonly double m_minSessionTimeout;
    private readonly double m_maxSessionTimeout;
    private readonly int m_maxSessionCount;
    private readonly int m_maxBrowseContinuationPoints;

    public SessionManager(IServerInternal server, ApplicationConfiguration configuration)
    {
        m_server = server ?? throw new ArgumentNullException(nameof(server));
        var sc = configuration?.ServerConfiguration;
        m_minSessionTimeout = sc?.MinSessionTimeout ?? 10000;
        m_maxSessionTimeout = sc?.MaxSessionTimeout ?? 3600000;
        m_maxSessionCount = sc?.MaxSessionCount ?? 100;
        m_maxBrowseContinuationPoints = sc?.MaxBrowseContinuationPoints ?? 10;
    }

    public event SessionEventHandler SessionCreated;
    public event SessionEventHandler SessionActivated;
    public event SessionEventHandler SessionClosing;
    public event ImpersonateEventHandler ImpersonateUser;

    public virtual void Startup()
    {
        m_timer = new Timer(_ => MonitorSessions(), null, 1000, 1000);
    }

    public virtual void Shutdown()
    {
        m_timer?.Dispose();
        m_timer = null;
        foreach (var session in m_sessions.Values.ToList()) CloseSession(session.Id);
    }

    public void Dispose() => Shutdown();

    private void MonitorSessions()
    {
        foreach (var session in m_sessions.Values.ToList())
            if (session.HasExpired) { try { CloseSession(session.Id); } catch { } }
    }

    public virtual async ValueTask<CreateSessionResult> CreateSessionAsync(OperationContext context, X509Certificate2 serverCertificate, string sessionName,
        byte[] clientNonce, ApplicationDescription clientDescription, string endpointUrl, X509Certificate2 clientCertificate,
        X509Certificate2Collection clientCertificateChain, double requestedSessionTimeout, uint maxResponseMessageSize, CancellationToken cancellationToken = default)
    {
        await Task.Yield();
        if (m_sessions.Count >= m_maxSessionCount) throw new ServiceResultException(StatusCodes.BadTooManySessions);
        var timeout = requestedSessionTimeout <= 0 ? m_maxSessionTimeout : Math.Max(m_minSessionTimeout, Math.Min(m_maxSessionTimeout, requestedSessionTimeout));
        var authenticationToken = new NodeId(Nonce.CreateRandomNonceData(32));
        var serverNonce = Nonce.CreateRandomNonceData(32);
        var session = new Session(context, m_server, serverCertificate, authenticationToken, clientNonce, serverNonce, sessionName, clientDescription,
            endpointUrl, clientCertificate, timeout, maxResponseMessageSize, m_maxBrowseContinuationPoints);
        m_sessions[authenticationToken] = session;
        SessionCreated?.Invoke(session, SessionEventReason.Created);
        return new CreateSessionResult { Session = session, SessionId = session.Id, AuthenticationToken = authenticationToken,
            RevisedSessionTimeout = timeout, ServerNonce = serverNonce };
    }

    public virtual async ValueTask<(bool, byte[])> ActivateSessionAsync(OperationContext context, NodeId authenticationToken, SignatureData clientSignature,
        ExtensionObject userIdentityToken, SignatureData userTokenSignature, StringCollection localeIds, CancellationToken cancellationToken = default)
    {
        await Task.Yield();
        if (authenticationToken == null || !m_sessions.TryGetValue(authenticationToken, out var session) || session.Closed)
            throw new ServiceResultException(StatusCodes.BadSessionIdInvalid);
        session.Touch();

        var endpoint = context?.ChannelContext?.EndpointDescription ?? session.EndpointDescription;
        var token = userIdentityToken?.Body as UserIdentityToken;
        if (userIdentityToken?.Body != null && token == null) throw new ServiceResultException(StatusCodes.BadIdentityTokenInvalid);
        if (token == null) token = new AnonymousIdentityToken();

        // find the policy the token was issued for.
        var policies = endpoint?.UserIdentityTokens ?? new UserTokenPolicyCollection();
        var policy = policies.FirstOrDefault(p => p.PolicyId == token.PolicyId && TokenTypeOf(token) == p.TokenType)
            ?? (string.IsNullOrEmpty(token.PolicyId) && token is AnonymousIdentityToken ? policies.FirstOrDefault(p => p.TokenType == UserTokenType.Anonymous) : null);
        if (policy == null && policies.Count > 0)
            throw ServiceResultException.Create(StatusCodes.BadIdentityTokenInvalid, "The user token policy '{0}' is not supported by the endpoint.", token.PolicyId);

        if (token is UserNameIdentityToken userName && userName.DecryptedPassword == null) userName.DecryptedPassword = userName.Password;

        // let the application check the identity.
        var args = new ImpersonateEventArgs(token, policy, endpoint);
        ImpersonateUser?.Invoke(session, args);
        if (ServiceResult.IsBad(args.IdentityValidationError)) throw new ServiceResultException(args.IdentityValidationError);
        var identity = args.Identity ?? new UserIdentity(token);
        var effectiveIdentity = args.EffectiveIdentity ?? identity;

        bool contextChanged = !session.Activated || !SameIdentity(session.IdentityToken, token) || session.ChannelContext?.SecureChannelId != context?.ChannelContext?.SecureChannelId;
        session.Identity = identity;
        session.EffectiveIdentity = effectiveIdentity;
        session.IdentityToken = token;
        if (localeIds != null && localeIds.Count > 0) session.PreferredLocales = localeIds.ToArray();
        if (context?.ChannelContext != null) session.ChannelContext = context.ChannelContext;
        session.ServerNonce = Nonce.CreateRandomNonceData(32);
        session.Activated = true;
        if (contextChanged) SessionActivated?.Invoke(session, SessionEventReason.Activated);
        return (contextChanged, session.ServerNonce);
    }

    private static UserTokenType TokenTypeOf(UserIdentityToken token)
    {
        switch (token)
        {
            case UserNameIdentityToken _: return UserTokenType.UserName;
            case X509IdentityToken _: return UserTokenType.Certificate;
            case IssuedIdentityToken _: return UserTokenType.IssuedToken;
            default: return UserTokenType.Anonymous;
        }
    }

    private static bool SameIdentity(UserIdentityToken a, UserIdentityToken b)
    {
        if (a == null || b == null || a.GetType() != b.GetType()) return false;
        switch (a)
        {
            case UserNameIdentityToken u: return u.UserName == ((UserNameIdentityToken)b).UserName && Utils.IsEqual(u.DecryptedPassword, ((UserNameIdentityToken)b).DecryptedPassword);
            case X509IdentityToken x: return Utils.IsEqual(x.CertificateData, ((X509IdentityToken)b).CertificateData);
            default: return true;
        }
    }

    public virtual void CloseSession(NodeId sessionId)
    {
        var session = m_sessions.Values.FirstOrDefault(s => s.Id == sessionId);
        if (session == null) return;
        if (session.Closed) return;
        session.Closed = true;
        SessionClosing?.Invoke(session, SessionEventReason.Closing);
        (m_server.SubscriptionManager as SubscriptionManager)?.SessionClosing(session, true);
        session.ReleaseContinuationPoints();
        m_sessions.TryRemove(session.AuthenticationToken, out _);
    }

    public ISession GetSession(NodeId authenticationToken)
        => authenticationToken != null && m_sessions.TryGetValue(authenticationToken, out var s) ? s : null;

    public IList<ISession> GetSessions() => m_sessions.Values.Cast<ISession>().ToList();

    /// <summary>Checks the request's authentication token and returns the operation context for it.</summary>
    public virtual OperationContext ValidateRequest(RequestHeader requestHeader, SecureChannelContext secureChannelContext, RequestType requestType)
    {
        if (requestHeader == null) throw new ServiceResultException(StatusCodes.BadRequestHeaderInvalid);
        if (NodeId.IsNull(requestHeader.AuthenticationToken) || !m_sessions.TryGetValue(requestHeader.AuthenticationToken, out var session) || session.Closed)
            throw new ServiceResultException(StatusCodes.BadSessionIdInvalid);
        if (!session.Activated && requestType != RequestType.ActivateSession && requestType != RequestType.CloseSession)
            throw new ServiceResultException(StatusCodes.BadSessionNotActivated);
        if (session.Activated && secureChannelContext != null && session.ChannelContext != null
            && session.ChannelContext.SecureChannelId != secureChannelContext.SecureChannelId && requestType != RequestType.ActivateSession)
            throw new ServiceResultException(StatusCodes.BadSecureChannelIdInvalid);
        session.Touch();
        return new OperationContext(requestHeader, secureChannelContext, requestType, session);
    }
}

/// <summary>A role a user may be granted.</summary>
public class Role
{
    public Role(NodeId roleId, string name) { RoleId = roleId; Name = name; }
    public NodeId RoleId { get; }
    public string Name { get; }
    public static Role Anonymous { get; } = new Role(ObjectIds.WellKnownRole_Anonymous, BrowseNames.WellKnownRole_Anonymous);
    public static Role AuthenticatedUser { get; } = new Role(ObjectIds.WellKnownRole_AuthenticatedUser, BrowseNames.WellKnownRole_AuthenticatedUser);
    public override string ToString() => Name;
}

/// <summary>An identity with the roles granted to it.</summary>
public class RoleBasedIdentity : IUserIdentity
{
    private readonly IUserIdentity m_identity;
    public RoleBasedIdentity(IUserIdentity identity, IEnumerable<Role> roles)
    {
        m_identity = identity ?? throw new ArgumentNullException(nameof(identity));
        Roles = roles ?? Enumerable.Empty<Role>();
        GrantedRoleIds = new NodeIdCollection(Roles.Select(r => r.RoleId));
    }
    public RoleBasedIdentity(IUserIdentity identity, IEnumerable<Role> roles, NamespaceTable namespaces) : this(identity, roles) { }
    public IEnumerable<Role> Roles { get; }
    public NodeIdCollection GrantedRoleIds { get; }
    public string DisplayName => m_identity.DisplayName;
    public string PolicyId => m_identity.PolicyId;
    public UserTokenType TokenType => m_identity.TokenType;
    public XmlQualifiedNameLike IssuedTokenType => m_identity.IssuedTokenType;
    public bool SupportsSignatures => m_identity.SupportsSignatures;
    public UserIdentityToken GetIdentityToken() => m_identity.GetIdentityToken();
    public override string ToString() => m_identity.ToString();
}
}
