// Stand-in for the OPC UA .NET stack (not the real library): the server's shared state (IServerInternal), the
// operation context of a request, the server system context and the server properties.
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace Opc.Ua.Server
{
public enum RequestType
{
    Unknown = 0, FindServers, GetEndpoints, CreateSession, ActivateSession, CloseSession, Cancel, Read, HistoryRead, Write, HistoryUpdate, Call,
    CreateMonitoredItems, ModifyMonitoredItems, SetMonitoringMode, SetTriggering, DeleteMonitoredItems, CreateSubscription, ModifySubscription,
    SetPublishingMode, Publish, Republish, TransferSubscriptions, DeleteSubscriptions, AddNodes, AddReferences, DeleteNodes, DeleteReferences,
    Browse, BrowseNext, TranslateBrowsePathsToNodeIds, QueryFirst, QueryNext, RegisterNodes, UnregisterNodes
}

/// <summary>The state a server's parts share.</summary>
public interface IServerInternal
{
    NamespaceTable NamespaceUris { get; }
    StringTable ServerUris { get; }
    TypeTree TypeTree { get; }
    IEncodeableFactory Factory { get; }
    IServiceMessageContext MessageContext { get; }
    ServerSystemContext DefaultSystemContext { get; }
    MasterNodeManager NodeManager { get; }
    DiagnosticsNodeManager DiagnosticsNodeManager { get; }
    DiagnosticsNodeManager CoreNodeManager { get; }
    ISessionManager SessionManager { get; }
    ISubscriptionManager SubscriptionManager { get; }
    ServerStatusDataType ServerStatus { get; }
    bool IsRunning { get; }
    ApplicationConfiguration Configuration { get; }
    ITelemetryContext Telemetry { get; }
    void ReportEvent(IFilterTarget e);
    void ReportEvent(ISystemContext context, IFilterTarget e);
}

/// <summary>The server's shared state.</summary>
public class ServerInternalData : IServerInternal
{
    public ServerInternalData(ServerProperties serverDescription, ApplicationConfiguration configuration, IServiceMessageContext messageContext,
        ITelemetryContext telemetry)
    {
        ServerDescription = serverDescription;
        Configuration = configuration;
        MessageContext = messageContext;
        Telemetry = telemetry;
        NamespaceUris = messageContext?.NamespaceUris ?? new NamespaceTable();
        ServerUris = messageContext?.ServerUris ?? new StringTable();
        if (ServerUris.Count == 0) ServerUris.Append(configuration?.ApplicationUri ?? "urn:localhost:server");
        Factory = messageContext?.Factory ?? EncodeableFactory.GlobalFactory;
        DefaultSystemContext = new ServerSystemContext(this);
        ServerStatus = new ServerStatusDataType
        {
            StartTime = DateTime.UtcNow, CurrentTime = DateTime.UtcNow, State = ServerState.Shutdown,
            BuildInfo = new BuildInfo
            {
                ProductUri = serverDescription?.ProductUri, ManufacturerName = serverDescription?.ManufacturerName, ProductName = serverDescription?.ProductName,
                SoftwareVersion = serverDescription?.SoftwareVersion, BuildNumber = serverDescription?.BuildNumber, BuildDate = serverDescription?.BuildDate ?? DateTime.MinValue
            }
        };
    }

    public ServerProperties ServerDescription { get; }
    public ApplicationConfiguration Configuration { get; }
    public IServiceMessageContext MessageContext { get; }
    public ITelemetryContext Telemetry { get; }
    public NamespaceTable NamespaceUris { get; }
    public StringTable ServerUris { get; }
    public TypeTree TypeTree { get; } = TypeTree.Standard;
    public IEncodeableFactory Factory { get; }
    public ServerSystemContext DefaultSystemContext { get; }
    public MasterNodeManager NodeManager { get; private set; }
    public DiagnosticsNodeManager DiagnosticsNodeManager { get; private set; }
    public DiagnosticsNodeManager CoreNodeManager => DiagnosticsNodeManager;
    public ISessionManager SessionManager { get; private set; }
    public ISubscriptionManager SubscriptionManager { get; private set; }
    public ServerStatusDataType ServerStatus { get; }
    public bool IsRunning => ServerStatus.State == ServerState.Running;

    public void SetNodeManager(MasterNodeManager nodeManager)
    {
        NodeManager = nodeManager;
        DiagnosticsNodeManager = nodeManager?.DiagnosticsNodeManager;
    }
    public void SetSessionManager(ISessionManager sessionManager, ISubscriptionManager subscriptionManager)
    {
        SessionManager = sessionManager;
        SubscriptionManager = subscriptionManager;
    }

    /// <summary>Reports an event from the Server object (it reaches all event monitored items on the Server object).</summary>
    public void ReportEvent(IFilterTarget e) => ReportEvent(DefaultSystemContext, e);
    public void ReportEvent(ISystemContext context, IFilterTarget e)
    {
        var serverObject = DiagnosticsNodeManager?.FindPredefinedNode(ObjectIds.Server);
        serverObject?.ReportEvent(context, e);
    }
}

/// <summary>The context of one operation of a request: its session, channel and identity.</summary>
public class OperationContext : IOperationContext
{
    public OperationContext(RequestHeader requestHeader, SecureChannelContext secureChannelContext, RequestType requestType, ISession session)
    {
        ChannelContext = secureChannelContext;
        Session = session;
        RequestType = requestType;
        RequestId = requestHeader?.RequestHandle ?? 0;
        ClientHandle = requestHeader?.RequestHandle ?? 0;
        AuditEntryId = requestHeader?.AuditEntryId;
        DiagnosticsMask = (DiagnosticsMasks)(requestHeader?.ReturnDiagnostics ?? 0);
        StringTable = new StringTable();
        var timeout = requestHeader?.TimeoutHint ?? 0;
        OperationDeadline = timeout > 0 ? DateTime.UtcNow.AddMilliseconds(timeout) : DateTime.MaxValue;
    }
    public OperationContext(RequestHeader requestHeader, SecureChannelContext secureChannelContext, RequestType requestType, IUserIdentity identity)
        : this(requestHeader, secureChannelContext, requestType, (ISession)null) { m_identity = identity; }
    public OperationContext(ISession session, DiagnosticsMasks diagnosticsMasks)
    {
        Session = session; DiagnosticsMask = diagnosticsMasks; StringTable = new StringTable(); OperationDeadline = DateTime.MaxValue;
        ChannelContext = session?.ChannelContext;
    }
    public OperationContext(IMonitoredItem monitoredItem)
    {
        Session = monitoredItem?.Session;
        DiagnosticsMask = monitoredItem == null ? DiagnosticsMasks.None : (DiagnosticsMasks)monitoredItem.DiagnosticsMasks;
        StringTable = new StringTable();
        OperationDeadline = DateTime.MaxValue;
        if (Session != null) ChannelContext = Session.ChannelContext;
    }

    private readonly IUserIdentity m_identity;
    public SecureChannelContext ChannelContext { get; }
    public ISession Session { get; }
    public NodeId SessionId => Session?.Id;
    public IUserIdentity UserIdentity => Session?.EffectiveIdentity ?? m_identity;
    public IList<string> PreferredLocales => Session?.PreferredLocales;
    public DiagnosticsMasks DiagnosticsMask { get; }
    public StringTable StringTable { get; }
    public DateTime OperationDeadline { get; }
    public StatusCode OperationStatus { get; set; }
    public uint ClientHandle { get; }
    public uint RequestId { get; }
    public RequestType RequestType { get; }
    public string AuditEntryId { get; }
    public EndpointDescription EndpointDescription => ChannelContext?.EndpointDescription;
    public CancellationToken CancellationToken { get; set; }
}

/// <summary>The system context a server's nodes see: the default one, or a copy bound to an operation.</summary>
public class ServerSystemContext : SessionSystemContext
{
    public ServerSystemContext(IServerInternal server)
    {
        Server = server;
        NamespaceUris = server.NamespaceUris;
        ServerUris = server.ServerUris;
        TypeTable = server.TypeTree;
        EncodeableFactory = server.Factory;
        Telemetry = server.Telemetry;
    }
    public ServerSystemContext(IServerInternal server, OperationContext context) : this(server) { OperationContext = context; }
    public ServerSystemContext(IServerInternal server, ISession session) : this(server) { OperationContext = new OperationContext(session, DiagnosticsMasks.None); }

    public IServerInternal Server { get; }

    public new OperationContext OperationContext
    {
        get => base.OperationContext as OperationContext;
        set => base.OperationContext = value;
    }

    public ServerSystemContext Copy() => (ServerSystemContext)MemberwiseClone();
    public ServerSystemContext Copy(OperationContext context)
    {
        var copy = (ServerSystemContext)MemberwiseClone();
        copy.OperationContext = context;
        copy.SessionId = null; copy.UserIdentity = null; copy.PreferredLocales = null;
        return copy;
    }
    public ServerSystemContext Copy(ISession session) => Copy(new OperationContext(session, DiagnosticsMasks.None));
    public ServerSystemContext Copy(ServerSystemContext context) => Copy(context?.OperationContext);
}
}

namespace Opc.Ua
{
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum ServerState { [EnumMember(Value = "Running_0")] Running = 0, [EnumMember(Value = "Failed_1")] Failed = 1, [EnumMember(Value = "NoConfiguration_2")] NoConfiguration = 2, [EnumMember(Value = "Suspended_3")] Suspended = 3, [EnumMember(Value = "Shutdown_4")] Shutdown = 4, [EnumMember(Value = "Test_5")] Test = 5, [EnumMember(Value = "CommunicationFault_6")] CommunicationFault = 6, [EnumMember(Value = "Unknown_7")] Unknown = 7 }
/// <summary>The description of the server product shown in its BuildInfo.</summary>
public class ServerProperties
{
    public string ProductUri { get; set; }
    public string ManufacturerName { get; set; }
    public string ProductName { get; set; }
    public string SoftwareVersion { get; set; }
    public string BuildNumber { get; set; }
    public DateTime BuildDate { get; set; }
    public string DatatypeAssemblies { get; set; }
    public StringCollection SoftwareCertificates { get; set; } = new StringCollection();
}
}
