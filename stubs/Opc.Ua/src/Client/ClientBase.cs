// Stand-in for the OPC UA .NET stack (not the real library): ClientBase/SessionClient (the service calls a client
// makes over its channel; the in-process channel hands them straight to the server's service methods),
// DiscoveryClient, EndpointConfiguration and ConfiguredEndpoint.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Opc.Ua.Server;

namespace Opc.Ua
{
[Flags]
public enum DiagnosticsMasks : uint
{
    None = 0, ServiceSymbolicId = 1, ServiceLocalizedText = 2, ServiceAdditionalInfo = 4, ServiceInnerStatusCode = 8, ServiceInnerDiagnostics = 16,
    ServiceSymbolicIdAndText = 3, ServiceNoInnerStatus = 15, All = 1023, OperationSymbolicId = 32, OperationLocalizedText = 64,
    OperationAdditionalInfo = 128, OperationInnerStatusCode = 256, OperationInnerDiagnostics = 512, OperationSymbolicIdAndText = 96,
    OperationAll = 992, ServiceAll = 31, SymbolicId = 33, SymbolicIdAndText = 99
}

/// <summary>Base of the clients: holds the channel and the request header conventions, and checks responses.</summary>
public class ClientBase : IDisposable
{
    private ITransportChannel m_channel;
    private int m_nextRequestHandle;
    private bool m_disposed;

    public ClientBase(ITransportChannel channel)
    {
        m_channel = channel ?? throw new ArgumentNullException(nameof(channel));
        if (channel.OperationTimeout > 0) OperationTimeout = channel.OperationTimeout;
    }

    public ITransportChannel TransportChannel => m_channel;
    public ITransportChannel NullableTransportChannel => m_channel;
    public EndpointDescription Endpoint => m_channel?.EndpointDescription;
    public EndpointConfiguration EndpointConfiguration => m_channel?.EndpointConfiguration;
    public IServiceMessageContext MessageContext => m_channel?.MessageContext;
    public int OperationTimeout { get; set; } = 120000;
    public DiagnosticsMasks ReturnDiagnostics { get; set; }
    public bool Disposed => m_disposed;
    [Obsolete("Use the session cookie of the session instead.")]
    public NodeId AuthenticationToken { get; set; }
    internal NodeId CurrentAuthenticationToken
    {
#pragma warning disable 618
        get => AuthenticationToken;
        set => AuthenticationToken = value;
#pragma warning restore 618
    }

    public virtual void SessionCreated(NodeId sessionId, NodeId sessionCookie) => CurrentAuthenticationToken = sessionCookie;

    protected void ThrowIfDisposed()
    {
        if (m_disposed) throw new ObjectDisposedException(GetType().Name);
    }

    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    protected virtual void Dispose(bool disposing)
    {
        if (disposing && !m_disposed) { m_disposed = true; try { m_channel?.Dispose(); } catch { } }
        m_disposed = true;
    }

    public virtual StatusCode Close() { CloseChannel(); return StatusCodes.Good; }
    public virtual Task<StatusCode> CloseAsync(CancellationToken ct = default) => Task.FromResult(Close());
    public void CloseChannel() { try { m_channel?.Close(); } catch { } }
    public Task CloseChannelAsync(CancellationToken ct = default) { CloseChannel(); return Task.CompletedTask; }
    public void DetachChannel() { m_channel = null; }
    protected void AttachChannel(ITransportChannel channel) { m_channel = channel; }

    /// <summary>Fills the header fields the client is responsible for.</summary>
    protected virtual void UpdateRequestHeader(RequestHeader requestHeader, bool useDefaults)
    {
        if (requestHeader == null) return;
        if (NodeId.IsNull(requestHeader.AuthenticationToken)) requestHeader.AuthenticationToken = CurrentAuthenticationToken;
        if (requestHeader.RequestHandle == 0) requestHeader.RequestHandle = (uint)Interlocked.Increment(ref m_nextRequestHandle);
        requestHeader.Timestamp = DateTime.UtcNow;
        if (useDefaults) requestHeader.ReturnDiagnostics = (uint)ReturnDiagnostics;
        if (requestHeader.TimeoutHint == 0) requestHeader.TimeoutHint = (uint)Math.Max(0, OperationTimeout);
    }

    protected RequestHeader PrepareHeader(RequestHeader requestHeader)
    {
        ThrowIfDisposed();
        var header = requestHeader ?? new RequestHeader();
        UpdateRequestHeader(header, requestHeader == null);
        return header;
    }

    /// <summary>Runs a service call on the server the channel reaches; a failure of the call comes back as ServiceResultException.</summary>
    internal T Invoke<T>(Func<StandardServer, SecureChannelContext, T> call)
    {
        var channel = m_channel as InProcessTransportChannel ?? throw new ServiceResultException(StatusCodes.BadNotConnected, "The client has no channel.");
        var server = channel.GetServer() as StandardServer ?? throw new ServiceResultException(StatusCodes.BadServiceUnsupported, "The endpoint offers no session services.");
        var saved = SecureChannelContext.Current;
        SecureChannelContext.Current = channel.ChannelContext;
        try
        {
            return call(server, channel.ChannelContext);
        }
        catch (ServiceResultException) { throw; }
        catch (AggregateException e) when (e.InnerException is ServiceResultException sre) { throw new ServiceResultException(sre.Result, sre); }
        catch (Exception e) { throw new ServiceResultException(e, StatusCodes.BadUnexpectedError); }
        finally { SecureChannelContext.Current = saved; }
    }

    internal IInProcessServer GetServerForDiscovery()
    {
        var channel = m_channel as InProcessTransportChannel ?? throw new ServiceResultException(StatusCodes.BadNotConnected, "The client has no channel.");
        return channel.GetServer();
    }

    public static void ValidateResponse(IList response, IList request)
    {
        if (response is DiagnosticInfoCollection) throw new ArgumentException("Must call ValidateDiagnosticInfos() for DiagnosticInfoCollections.", nameof(response));
        if (response == null || response.Count != (request?.Count ?? 0))
            throw new ServiceResultException(StatusCodes.BadUnexpectedError, "The number of results differs from the number of requests.");
    }

    public static void ValidateDiagnosticInfos(DiagnosticInfoCollection response, IList request)
    {
        if (response != null && response.Count > 0 && response.Count != (request?.Count ?? 0))
            throw new ServiceResultException(StatusCodes.BadUnexpectedError, "The number of diagnostic infos differs from the number of requests.");
    }

    public static ServiceResult GetResult(StatusCode statusCode, int index, DiagnosticInfoCollection diagnosticInfos, ResponseHeader responseHeader)
    {
        if (diagnosticInfos != null && diagnosticInfos.Count > index)
            return new ServiceResult(statusCode.Code, diagnosticInfos[index], responseHeader?.StringTable);
        return new ServiceResult(statusCode.Code);
    }
}

/// <summary>The session services (generated in the stack, hand-written here over the in-process channel).</summary>
public class SessionClient : ClientBase
{
    public SessionClient(ITransportChannel channel) : base(channel) { }

    public virtual Task<CreateSessionResponse> CreateSessionAsync(RequestHeader requestHeader, ApplicationDescription clientDescription, string serverUri,
        string endpointUrl, string sessionName, byte[] clientNonce, byte[] clientCertificate, double requestedSessionTimeout, uint maxResponseMessageSize,
        CancellationToken ct)
    {
        try
        {
            var header = PrepareHeader(requestHeader);
            var response = Invoke((server, context) => server.CreateSession(context, header, clientDescription, serverUri, endpointUrl, sessionName, clientNonce,
                clientCertificate, requestedSessionTimeout, maxResponseMessageSize));
            return Task.FromResult(response);
        }
        catch (Exception e) { return Task.FromException<CreateSessionResponse>(e); }
    }

    public virtual Task<ActivateSessionResponse> ActivateSessionAsync(RequestHeader requestHeader, SignatureData clientSignature,
        SignedSoftwareCertificateCollection clientSoftwareCertificates, StringCollection localeIds, ExtensionObject userIdentityToken,
        SignatureData userTokenSignature, CancellationToken ct)
    {
        try
        {
            var header = PrepareHeader(requestHeader);
            var response = Invoke((server, context) => server.ActivateSession(context, header, clientSignature, clientSoftwareCertificates, localeIds,
                userIdentityToken, userTokenSignature));
            return Task.FromResult(response);
        }
        catch (Exception e) { return Task.FromException<ActivateSessionResponse>(e); }
    }

    public virtual ResponseHeader CloseSession(RequestHeader requestHeader, bool deleteSubscriptions)
    {
        var header = PrepareHeader(requestHeader);
        return Invoke((server, context) => server.CloseSession(context, header, deleteSubscriptions));
    }

    public virtual Task<CloseSessionResponse> CloseSessionAsync(RequestHeader requestHeader, bool deleteSubscriptions, CancellationToken ct)
    {
        try { return Task.FromResult(new CloseSessionResponse { ResponseHeader = CloseSession(requestHeader, deleteSubscriptions) }); }
        catch (Exception e) { return Task.FromException<CloseSessionResponse>(e); }
    }

    public virtual ResponseHeader Cancel(RequestHeader requestHeader, uint requestHandle, out uint cancelCount)
    {
        var header = PrepareHeader(requestHeader);
        cancelCount = 0;
        return new ResponseHeader { Timestamp = DateTime.UtcNow, RequestHandle = header.RequestHandle };
    }

    public virtual ResponseHeader Read(RequestHeader requestHeader, double maxAge, TimestampsToReturn timestampsToReturn, ReadValueIdCollection nodesToRead,
        out DataValueCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        DataValueCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.Read(context, header, maxAge, timestampsToReturn, nodesToRead, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual Task<ReadResponse> ReadAsync(RequestHeader requestHeader, double maxAge, TimestampsToReturn timestampsToReturn, ReadValueIdCollection nodesToRead,
        CancellationToken ct)
    {
        try
        {
            var header = Read(requestHeader, maxAge, timestampsToReturn, nodesToRead, out var results, out var diagnosticInfos);
            return Task.FromResult(new ReadResponse { ResponseHeader = header, Results = results, DiagnosticInfos = diagnosticInfos });
        }
        catch (Exception e) { return Task.FromException<ReadResponse>(e); }
    }

    public virtual ResponseHeader Write(RequestHeader requestHeader, WriteValueCollection nodesToWrite, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        StatusCodeCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.Write(context, header, nodesToWrite, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader Browse(RequestHeader requestHeader, ViewDescription view, uint requestedMaxReferencesPerNode, BrowseDescriptionCollection nodesToBrowse,
        out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        BrowseResultCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.Browse(context, header, view, requestedMaxReferencesPerNode, nodesToBrowse, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader BrowseNext(RequestHeader requestHeader, bool releaseContinuationPoints, ByteStringCollection continuationPoints,
        out BrowseResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        BrowseResultCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.BrowseNext(context, header, releaseContinuationPoints, continuationPoints, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader TranslateBrowsePathsToNodeIds(RequestHeader requestHeader, BrowsePathCollection browsePaths,
        out BrowsePathResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        BrowsePathResultCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.TranslateBrowsePathsToNodeIds(context, header, browsePaths, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader RegisterNodes(RequestHeader requestHeader, NodeIdCollection nodesToRegister, out NodeIdCollection registeredNodeIds)
    {
        var header = PrepareHeader(requestHeader);
        NodeIdCollection r = null;
        var response = Invoke((server, context) => server.RegisterNodes(context, header, nodesToRegister, out r));
        registeredNodeIds = r;
        return response;
    }

    public virtual ResponseHeader UnregisterNodes(RequestHeader requestHeader, NodeIdCollection nodesToUnregister)
    {
        var header = PrepareHeader(requestHeader);
        return Invoke((server, context) => server.UnregisterNodes(context, header, nodesToUnregister));
    }

    public virtual ResponseHeader Call(RequestHeader requestHeader, CallMethodRequestCollection methodsToCall, out CallMethodResultCollection results,
        out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        CallMethodResultCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.Call(context, header, methodsToCall, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader CreateSubscription(RequestHeader requestHeader, double requestedPublishingInterval, uint requestedLifetimeCount,
        uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, bool publishingEnabled, byte priority, out uint subscriptionId,
        out double revisedPublishingInterval, out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
    {
        var header = PrepareHeader(requestHeader);
        uint id = 0, lifetime = 0, keepAlive = 0; double interval = 0;
        var response = Invoke((server, context) => server.CreateSubscription(context, header, requestedPublishingInterval, requestedLifetimeCount,
            requestedMaxKeepAliveCount, maxNotificationsPerPublish, publishingEnabled, priority, out id, out interval, out lifetime, out keepAlive));
        subscriptionId = id; revisedPublishingInterval = interval; revisedLifetimeCount = lifetime; revisedMaxKeepAliveCount = keepAlive;
        return response;
    }

    public virtual ResponseHeader ModifySubscription(RequestHeader requestHeader, uint subscriptionId, double requestedPublishingInterval,
        uint requestedLifetimeCount, uint requestedMaxKeepAliveCount, uint maxNotificationsPerPublish, byte priority, out double revisedPublishingInterval,
        out uint revisedLifetimeCount, out uint revisedMaxKeepAliveCount)
    {
        var header = PrepareHeader(requestHeader);
        uint lifetime = 0, keepAlive = 0; double interval = 0;
        var response = Invoke((server, context) => server.ModifySubscription(context, header, subscriptionId, requestedPublishingInterval, requestedLifetimeCount,
            requestedMaxKeepAliveCount, maxNotificationsPerPublish, priority, out interval, out lifetime, out keepAlive));
        revisedPublishingInterval = interval; revisedLifetimeCount = lifetime; revisedMaxKeepAliveCount = keepAlive;
        return response;
    }

    public virtual ResponseHeader SetPublishingMode(RequestHeader requestHeader, bool publishingEnabled, UInt32Collection subscriptionIds,
        out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        var response = Invoke((server, context) => server.SetPublishingModeAsync(context, header, publishingEnabled, subscriptionIds, CancellationToken.None)
            .GetAwaiter().GetResult());
        results = response.Results; diagnosticInfos = response.DiagnosticInfos;
        return response.ResponseHeader;
    }

    public virtual ResponseHeader DeleteSubscriptions(RequestHeader requestHeader, UInt32Collection subscriptionIds, out StatusCodeCollection results,
        out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        StatusCodeCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.DeleteSubscriptions(context, header, subscriptionIds, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader CreateMonitoredItems(RequestHeader requestHeader, uint subscriptionId, TimestampsToReturn timestampsToReturn,
        MonitoredItemCreateRequestCollection itemsToCreate, out MonitoredItemCreateResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        MonitoredItemCreateResultCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.CreateMonitoredItems(context, header, subscriptionId, timestampsToReturn, itemsToCreate, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader ModifyMonitoredItems(RequestHeader requestHeader, uint subscriptionId, TimestampsToReturn timestampsToReturn,
        MonitoredItemModifyRequestCollection itemsToModify, out MonitoredItemModifyResultCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        MonitoredItemModifyResultCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.ModifyMonitoredItems(context, header, subscriptionId, timestampsToReturn, itemsToModify, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader SetMonitoringMode(RequestHeader requestHeader, uint subscriptionId, MonitoringMode monitoringMode,
        UInt32Collection monitoredItemIds, out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        StatusCodeCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.SetMonitoringMode(context, header, subscriptionId, monitoringMode, monitoredItemIds, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader DeleteMonitoredItems(RequestHeader requestHeader, uint subscriptionId, UInt32Collection monitoredItemIds,
        out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        StatusCodeCollection r = null; DiagnosticInfoCollection d = null;
        var response = Invoke((server, context) => server.DeleteMonitoredItems(context, header, subscriptionId, monitoredItemIds, out r, out d));
        results = r; diagnosticInfos = d;
        return response;
    }

    public virtual ResponseHeader Publish(RequestHeader requestHeader, SubscriptionAcknowledgementCollection subscriptionAcknowledgements, out uint subscriptionId,
        out UInt32Collection availableSequenceNumbers, out bool moreNotifications, out NotificationMessage notificationMessage, out StatusCodeCollection results,
        out DiagnosticInfoCollection diagnosticInfos)
    {
        var header = PrepareHeader(requestHeader);
        var response = Invoke((server, context) => server.Publish(context, header, subscriptionAcknowledgements));
        subscriptionId = response.SubscriptionId; availableSequenceNumbers = response.AvailableSequenceNumbers; moreNotifications = response.MoreNotifications;
        notificationMessage = response.NotificationMessage; results = response.Results; diagnosticInfos = response.DiagnosticInfos;
        return response.ResponseHeader;
    }

    public virtual ResponseHeader Republish(RequestHeader requestHeader, uint subscriptionId, uint retransmitSequenceNumber, out NotificationMessage notificationMessage)
    {
        var header = PrepareHeader(requestHeader);
        NotificationMessage m = null;
        var response = Invoke((server, context) => server.Republish(context, header, subscriptionId, retransmitSequenceNumber, out m));
        notificationMessage = m;
        return response;
    }
}

/// <summary>The discovery services of a server (or of nothing, when no server listens at the URL).</summary>
public class DiscoveryClient : ClientBase
{
    public DiscoveryClient(ITransportChannel channel) : base(channel) { }

    public static DiscoveryClient Create(Uri discoveryUrl) => Create(discoveryUrl, null);
    public static DiscoveryClient Create(Uri discoveryUrl, EndpointConfiguration configuration)
        => new DiscoveryClient(DiscoveryChannel.Create(discoveryUrl, configuration ?? EndpointConfiguration.Create(), new ServiceMessageContext()));
    public static DiscoveryClient Create(ApplicationConfiguration application, Uri discoveryUrl, EndpointConfiguration configuration = null)
        => Create(discoveryUrl, configuration ?? EndpointConfiguration.Create(application));

    public virtual EndpointDescriptionCollection GetEndpoints(StringCollection profileUris)
        => GetEndpointsAsync(null, Endpoint?.EndpointUrl, null, profileUris, CancellationToken.None).GetAwaiter().GetResult().Endpoints;

    public virtual ResponseHeader GetEndpoints(RequestHeader requestHeader, string endpointUrl, StringCollection localeIds, StringCollection profileUris,
        out EndpointDescriptionCollection endpoints)
    {
        var response = GetEndpointsAsync(requestHeader, endpointUrl, localeIds, profileUris, CancellationToken.None).GetAwaiter().GetResult();
        endpoints = response.Endpoints;
        return response.ResponseHeader;
    }

    public virtual Task<GetEndpointsResponse> GetEndpointsAsync(RequestHeader requestHeader, string endpointUrl, StringCollection localeIds,
        StringCollection profileUris, CancellationToken ct)
    {
        try
        {
            var header = PrepareHeader(requestHeader);
            var server = GetServerForDiscovery();
            var endpoints = server.GetEndpoints(endpointUrl ?? Endpoint?.EndpointUrl, profileUris);
            return Task.FromResult(new GetEndpointsResponse
            {
                ResponseHeader = new ResponseHeader { Timestamp = DateTime.UtcNow, RequestHandle = header.RequestHandle },
                Endpoints = endpoints
            });
        }
        catch (Exception e) { return Task.FromException<GetEndpointsResponse>(e); }
    }

    public virtual ApplicationDescriptionCollection FindServers(StringCollection serverUris)
    {
        PrepareHeader(null);
        return GetServerForDiscovery().FindServers(Endpoint?.EndpointUrl, serverUris);
    }

    public virtual ResponseHeader FindServersOnNetwork(RequestHeader requestHeader, uint startingRecordId, uint maxRecordsToReturn,
        StringCollection serverCapabilityFilter, out DateTime lastCounterResetTime, out ServerOnNetworkCollection servers)
    {
        PrepareHeader(requestHeader);
        GetServerForDiscovery();
        // only a discovery server with a multicast extension answers this; ordinary servers do not offer it.
        throw new ServiceResultException(StatusCodes.BadServiceUnsupported, "The server does not support FindServersOnNetwork.");
    }
}

public partial class EndpointConfiguration
{
    public static EndpointConfiguration Create()
        => new EndpointConfiguration
        {
            OperationTimeout = 120000, UseBinaryEncoding = true, MaxArrayLength = ushort.MaxValue, MaxByteStringLength = ushort.MaxValue * 16,
            MaxMessageSize = 4 * 1024 * 1024, MaxStringLength = ushort.MaxValue, MaxBufferSize = ushort.MaxValue, ChannelLifetime = 300000,
            SecurityTokenLifetime = 3600000
        };

    public static EndpointConfiguration Create(ApplicationConfiguration applicationConfiguration)
    {
        var configuration = Create();
        var quotas = applicationConfiguration?.TransportQuotas;
        if (quotas != null)
        {
            configuration.OperationTimeout = quotas.OperationTimeout;
            configuration.MaxStringLength = quotas.MaxStringLength;
            configuration.MaxByteStringLength = quotas.MaxByteStringLength;
            configuration.MaxArrayLength = quotas.MaxArrayLength;
            configuration.MaxMessageSize = quotas.MaxMessageSize;
            configuration.MaxBufferSize = quotas.MaxBufferSize;
            configuration.ChannelLifetime = quotas.ChannelLifetime;
            configuration.SecurityTokenLifetime = quotas.SecurityTokenLifetime;
        }
        return configuration;
    }
}

/// <summary>An endpoint the client is configured to use (description plus transport settings).</summary>
public class ConfiguredEndpoint : ICloneable
{
    public ConfiguredEndpoint() { Description = new EndpointDescription(); }
    public ConfiguredEndpoint(ConfiguredEndpointCollection collection, EndpointDescription description, EndpointConfiguration configuration = null)
    {
        Collection = collection;
        Description = description ?? throw new ArgumentNullException(nameof(description));
        Configuration = configuration ?? collection?.DefaultConfiguration ?? EndpointConfiguration.Create();
        UpdateBeforeConnect = true;
    }
    public ConfiguredEndpoint(ApplicationDescription server, EndpointConfiguration configuration)
        : this(null, new EndpointDescription { Server = server, EndpointUrl = server?.DiscoveryUrls?.FirstOrDefault(),
            SecurityMode = MessageSecurityMode.None, SecurityPolicyUri = SecurityPolicies.None }, configuration) { }

    public ConfiguredEndpointCollection Collection { get; set; }
    public EndpointDescription Description { get; set; }
    public EndpointConfiguration Configuration { get; set; }
    public bool UpdateBeforeConnect { get; set; }
    public int SelectedUserTokenPolicyIndex { get; set; }
    public BinaryEncodingSupport BinaryEncodingSupport { get; set; }
    public Uri EndpointUrl
    {
        get => Utils.ParseUri(Description?.EndpointUrl);
        set { if (Description != null) Description.EndpointUrl = value?.ToString(); }
    }

    /// <summary>Asks the server at the endpoint URL for its endpoints and takes the one matching the security settings.</summary>
    public void UpdateFromServer() => UpdateFromServer(EndpointUrl, Description.SecurityMode, Description.SecurityPolicyUri);

    public void UpdateFromServer(Uri endpointUrl, MessageSecurityMode securityMode, string securityPolicyUri)
    {
        using (var client = DiscoveryClient.Create(endpointUrl, EndpointConfiguration.Create()))
        {
            var endpoints = client.GetEndpoints(null);
            var match = endpoints.FirstOrDefault(e => e.SecurityMode == securityMode && e.SecurityPolicyUri == securityPolicyUri
                    && Utils.ParseUri(e.EndpointUrl)?.Scheme == endpointUrl?.Scheme)
                ?? endpoints.FirstOrDefault(e => e.SecurityMode == securityMode && e.SecurityPolicyUri == securityPolicyUri);
            if (match == null)
                throw ServiceResultException.Create(StatusCodes.BadSecurityPolicyRejected, "The server does not support the requested security policy {0} / {1}.", securityPolicyUri, securityMode);
            var updated = (EndpointDescription)match.Clone();
            // keep the address the client used to reach the server.
            updated.EndpointUrl = endpointUrl?.ToString() ?? updated.EndpointUrl;
            Description = updated;
        }
    }

    public Task UpdateFromServerAsync(CancellationToken ct = default) { UpdateFromServer(); return Task.CompletedTask; }

    public object Clone() => new ConfiguredEndpoint(Collection, (EndpointDescription)Description?.Clone(), (EndpointConfiguration)Configuration?.Clone())
        { UpdateBeforeConnect = UpdateBeforeConnect, SelectedUserTokenPolicyIndex = SelectedUserTokenPolicyIndex };
    public override string ToString() => Description == null ? base.ToString()
        : string.Format(CultureInfo.InvariantCulture, "{0} - [{1}:{2}:{3}]", Description.EndpointUrl, Description.SecurityMode,
            SecurityPolicies.GetDisplayName(Description.SecurityPolicyUri), Configuration != null && Configuration.UseBinaryEncoding ? "Binary" : "XML");
}

public enum BinaryEncodingSupport { Optional = 0, Required = 1, None = 2 }

public class ConfiguredEndpointCollection : List<ConfiguredEndpoint>
{
    public ConfiguredEndpointCollection() { DefaultConfiguration = EndpointConfiguration.Create(); }
    public ConfiguredEndpointCollection(ApplicationConfiguration configuration) { DefaultConfiguration = EndpointConfiguration.Create(configuration); }
    public EndpointConfiguration DefaultConfiguration { get; set; }
    public new ConfiguredEndpoint Add(ConfiguredEndpoint endpoint) { endpoint.Collection = this; base.Add(endpoint); return endpoint; }
    public ConfiguredEndpoint Add(EndpointDescription description) => Add(new ConfiguredEndpoint(this, description, DefaultConfiguration));
}
}
