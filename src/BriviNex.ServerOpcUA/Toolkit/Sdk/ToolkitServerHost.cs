/*
 * Forms the shared base for server hosts that sit on top of the OPC UA .NET SDK server. Static
 * helpers build a call's security ranking and security principal from an SDK system context, and
 * GetServerOperationContext wraps both into a UAServerOperationContext. Protected factory helpers
 * build folder and data-variable nodes and wire parent references for a derived host's
 * DefineAddressSpace. Session, secure-channel and subscription callbacks forward to the engine's
 * event source when one exists, or do nothing by default. Endpoint lifecycle calls pass through a
 * lock on the list of open endpoint URLs, so ToolkitServerStopping can raise closing and closed
 * callbacks for every endpoint still recorded as open.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Security.User;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Security.Internal;
using BriviNex.EasyOpc.UA.Toolkit.Server;
using BriviNex.EasyOpc.UA.Toolkit.Server.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

#region Class ToolkitServerHost

/// <summary>
/// An internal base class for host classes.
/// </summary>
internal class ToolkitServerHost
{

#region Internal Static Fields

/// <summary>
/// Holds one SDK operation context per thread, because ThreadStatic gives each thread its own copy.
/// GetServerOperationContext reads it on the calling thread to borrow a channel context when the
/// system context's operation context has none.
/// </summary>
[CanBeNull, ThreadStatic]
internal static Opc.Ua.Server.OperationContext SdkOperationContextThreadStatic;

#endregion

#region Public Constructors

/// <summary>
/// Constructor.
/// </summary>
public ToolkitServerHost(
    [NotNull] UAServerEngineBase serverEngine,
    [ItemNotNull, NotNull] IReadOnlyList<string> endpointUrlStringList,
    [ItemNotNull, NotNull] IReadOnlyList<string> alternateEndpointUrlStringList,
    [ItemNotNull, NotNull] IReadOnlyList<string> hostNameList,
    UAMessageSecurityModes messageSecurityModes,
    UserIdentityTokenTypes userIdentityTokenTypes,
    bool registerWithLds,
    bool secureLdsRegistration,
    bool parallelSampling)
{
    // The constructor only stores its arguments and checks none of them; the lists are kept as the
    // caller's references and are not copied.
    AlternateEndpointUrlStringList = alternateEndpointUrlStringList;
    EndpointUrlStringList = endpointUrlStringList;
    HostNameList = hostNameList;
    MessageSecurityModes = messageSecurityModes;
    ParallelSampling = parallelSampling;
    RegisterWithLds = registerWithLds;
    SecureLdsRegistration = secureLdsRegistration;
    ServerEngine = serverEngine;
    UserIdentityTokenTypes = userIdentityTokenTypes;
}

#endregion

#region Public Static Methods

/// <summary>
/// Gets the call-associated communication security ranking.
/// </summary>
[ThrowsNothing]
public static CommunicationSecurityRanking GetCommunicationSecurityRanking(
    [NotNull] Opc.Ua.ISystemContext sdkSystemContext)
{
    // ReSharper disable once SuspiciousTypeConversion.Global
    var sdkServerSystemContext = sdkSystemContext as Opc.Ua.Server.ServerSystemContext;
    // Any context that is not a server system context, including null, has no channel to rank and
    // yields Null.
    if (sdkServerSystemContext == null)
        return CommunicationSecurityRanking.Null;

    // Without an operation context or channel context, the ranking is Null.
    // GetServerOperationContext fills in a missing channel context before calling this.
    Opc.Ua.EndpointDescription sdkEndpointDescription = sdkServerSystemContext.OperationContext?.ChannelContext?.EndpointDescription;
    if (sdkEndpointDescription is null)
        return CommunicationSecurityRanking.Null;
    // Only the endpoint's transport profile, security mode and policy decide the ranking, so two
    // sessions on the same endpoint rank the same.
    return GetCommunicationSecurityRanking(sdkEndpointDescription);
}

/// <summary>
/// Gets the call-associated communication security ranking.
/// </summary>
[ThrowsNothing]
public static CommunicationSecurityRanking GetCommunicationSecurityRanking(
    [NotNull] Opc.Ua.EndpointDescription sdkEndpointDescription)
{
    // The protocol name is always passed as an empty string, and a missing transport profile or
    // policy URI becomes an empty string too. For example, an endpoint with SecurityMode None and
    // a null SecurityPolicyUri is ranked from its profile, the converted None mode and "".
    return UASecurityUtilities.CalculateOrganicSecurityRanking(
        protocolName: "",
        transportProfileUriString: sdkEndpointDescription.TransportProfileUri ?? "",
        messageSecurityModes: UAMessageSecurityModesUtilities.FromSdkMessageSecurityMode(sdkEndpointDescription.SecurityMode),
        securityPolicyUriString: sdkEndpointDescription.SecurityPolicyUri ?? "");
}

/// <summary>
/// Gets the call-associated communication security ranking.
/// </summary>
[ThrowsNothing]
public static CommunicationSecurityRanking GetCommunicationSecurityRanking(
    [NotNull] Opc.Ua.Server.ISession sdkSession)
{
    // Ranks a session by the endpoint it was opened on, with the same rules as the endpoint
    // overload.
    return GetCommunicationSecurityRanking(sdkSession.EndpointDescription);
}

/// <summary>
/// Gets the call-associated security principal.
/// </summary>
#pragma warning disable RCS1145
[NotNull, ThrowsNothing]
#pragma warning restore RCS1145
public static ISecurityPrincipal GetSecurityPrincipal([NotNull] Opc.Ua.ISystemContext sdkSystemContext)
{
    // ReSharper disable once SuspiciousTypeConversion.Global
    var sdkServerSystemContext = sdkSystemContext as Opc.Ua.Server.ServerSystemContext;
    // Every path that cannot reach a toolkit principal returns the shared NullSecurityPrincipal
    // instance instead of null, which is what the NotNull contract on the result relies on.
    if (sdkServerSystemContext is null)
    {
        return BriviNex.BaseLib.Security.Subject.Internal.NullSecurityPrincipal.Instance;
    }

    // ReSharper disable once SuspiciousTypeConversion.Global
    var sdkSessionSystemContext = sdkSystemContext as Opc.Ua.SessionSystemContext;

    // ReSharper disable once SuspiciousTypeConversion.Global
    var sdkRoleBasedIdentity = sdkSessionSystemContext.UserIdentity as ToolkitRoleBasedIdentity;
    // A user identity that is not a ToolkitRoleBasedIdentity, or no identity at all, maps to the
    // null principal.
    if (sdkRoleBasedIdentity is null)
    {
        return BriviNex.BaseLib.Security.Subject.Internal.NullSecurityPrincipal.Instance;
    }

    ISecurityPrincipal toolkitSecurityPrincipal = sdkRoleBasedIdentity.ToolkitSecurityPrincipal;
    if (toolkitSecurityPrincipal is null)
    {
        return BriviNex.BaseLib.Security.Subject.Internal.NullSecurityPrincipal.Instance;
    }
    return toolkitSecurityPrincipal;
}

#endregion

#region Protected Static Methods

/// <summary>
/// Links a child node to a parent that lives outside this node manager. The child gets an inverse
/// reference to the parent, and the matching forward reference is stored in the dictionary under
/// the parent's NodeId for the caller to apply later. Both references use the child's own
/// ReferenceTypeId, so that must be set before this is called.
/// </summary>
protected static void AddBaseInstanceState(
    [NotNull] ToolkitNodeManager toolkitNodeManager,
    [ElementsNotNull, NotNull] IDictionary<Opc.Ua.NodeId, IList<Opc.Ua.IReference>> referenceListDictionary,
    [NotNull] Opc.Ua.NodeId parentNodeId,
    [NotNull] Opc.Ua.BaseInstanceState baseInstanceState)
{
    // The list is fetched or created before any reference is added, so the first child under a
    // given parent also creates that parent's entry.
    IList<Opc.Ua.IReference> referenceList = FindOrCreateReferenceList(parentNodeId, referenceListDictionary);
    baseInstanceState.AddReference(baseInstanceState.ReferenceTypeId, isInverse: true, parentNodeId);
    referenceList.Add(new Opc.Ua.NodeStateReference(baseInstanceState.ReferenceTypeId, isInverse: false, baseInstanceState));
    // Registering the node comes last, after both reference directions are in place.
    toolkitNodeManager.AddNodeState(baseInstanceState);
}

/// <summary>
/// Builds a non-historizing base data variable in the given namespace. The name feeds the browse
/// name, the display name (locale "en") and the symbolic name, and the identifier with the
/// namespace index forms the NodeId.
/// </summary>
[NotNull]
protected static ToolkitDataVariableState CreateToolkitDataVariableState(
    [CanBeNull] Opc.Ua.NodeState sdkParentNodeState,
    ushort namespaceIndex,
    [CanBeNull] object identifier,
    [CanBeNull] string name,
    [CanBeNull] Opc.Ua.NodeId dataTypeId,
    int valueRank,
    [CanBeNull] Opc.Ua.ReadOnlyList<uint> arrayDimensions,
    double minimumSamplingInterval,
    byte accessLevel,
    [CanBeNull, ElementsNotNull] Opc.Ua.RolePermissionTypeCollection rolePermissions,
    bool useItemPolling,
    [CanBeNull] object state = null)
{
    // UserAccessLevel is set equal to AccessLevel, and WriteMask and UserWriteMask of 0 leave
    // every attribute read-only through the attribute-write mask. The timestamp is the UTC time of
    // creation and the status starts as Good.
    var toolkitDataVariableState = new ToolkitDataVariableState(sdkParentNodeState)
    {
        AccessLevel = accessLevel,
        ArrayDimensions = arrayDimensions,
        BrowseName = new Opc.Ua.QualifiedName(name, namespaceIndex),
        DataType = dataTypeId,
        DisplayName = new Opc.Ua.LocalizedText("en", name),
        Historizing = false,
        MinimumSamplingInterval = minimumSamplingInterval,
        NodeId = new Opc.Ua.NodeId(identifier, namespaceIndex),
        ReferenceTypeId = Opc.Ua.ReferenceTypeIds.HasComponent,
        RolePermissions = rolePermissions,
        State = state,
        StatusCode = Opc.Ua.StatusCodes.Good,
        SymbolicName = name,
        Timestamp = DateTime.UtcNow,
        TypeDefinitionId = Opc.Ua.VariableTypeIds.BaseDataVariableType,
        UseItemPolling = useItemPolling,
        UserAccessLevel = accessLevel,
        UserWriteMask = 0,
        ValueRank = valueRank,
        WriteMask = 0
    };

    // With a null parent the node is returned without being attached anywhere, and the caller must
    // link it, for example through AddBaseInstanceState.
    sdkParentNodeState?.AddChild(toolkitDataVariableState);

    return toolkitDataVariableState;
}

/// <summary>
/// Builds a FolderType object that references its parent through Organizes and has no event
/// notifier, naming it the same way as CreateToolkitDataVariableState.
/// </summary>
[NotNull]
protected static ToolkitFolderState CreateToolkitFolderState(
    [CanBeNull] Opc.Ua.NodeState sdkParentNodeState,
    ushort namespaceIndex,
    [CanBeNull] object identifier,
    [CanBeNull] string name,
    [CanBeNull, ElementsNotNull] Opc.Ua.RolePermissionTypeCollection rolePermissions)
{
    var toolkitFolderState = new ToolkitFolderState(sdkParentNodeState)
    {
        BrowseName = new Opc.Ua.QualifiedName(name, namespaceIndex),
        DisplayName = new Opc.Ua.LocalizedText("en", name),
        EventNotifier = Opc.Ua.EventNotifiers.None,
        NodeId = new Opc.Ua.NodeId(identifier, namespaceIndex),
        ReferenceTypeId = Opc.Ua.ReferenceTypeIds.Organizes,
        RolePermissions = rolePermissions,
        SymbolicName = name,
        TypeDefinitionId = Opc.Ua.ObjectTypeIds.FolderType,
        UserWriteMask = 0,
        WriteMask = 0
    };

    sdkParentNodeState?.AddChild(toolkitFolderState);

    return toolkitFolderState;
}

/// <summary>
/// Returns the list stored for nodeId, creating and storing an empty one on first use. For example,
/// two calls for the same parent NodeId return the same list instance, so references added through
/// either call end up together.
/// </summary>
[ItemNotNull, NotNull]
protected static IList<Opc.Ua.IReference> FindOrCreateReferenceList(
    [NotNull] Opc.Ua.NodeId nodeId,
    [ElementsNotNull, NotNull] IDictionary<Opc.Ua.NodeId, IList<Opc.Ua.IReference>> referenceListDictionary)
{
    if (!referenceListDictionary.TryGetValue(nodeId, out IList<Opc.Ua.IReference> referenceList))
    {
        referenceList = new List<Opc.Ua.IReference>();
        referenceListDictionary[nodeId] = referenceList;
    }
    return referenceList;
}

#endregion

#region Public Instance Properties

/// <summary>
/// A list of alternate endpoint URLs.
/// </summary>
[NotNull, ItemNotNull]
public IReadOnlyList<string> AlternateEndpointUrlStringList { get; }

/// <summary>
/// A list of endpoint URLs.
/// </summary>
[NotNull, ItemNotNull]
public IReadOnlyList<string> EndpointUrlStringList { get; }

/// <summary>
/// A list of host names.
/// </summary>
[NotNull, ItemNotNull]
public IReadOnlyList<string> HostNameList { get; }

/// <summary>
/// The message security modes configured for the server.
/// </summary>
public UAMessageSecurityModes MessageSecurityModes { get; }

/// <summary>
/// One statistics object is created with the host and kept for its whole lifetime.
/// </summary>
[NotNull]
public NodeManagerStatistics NodeManagerStatistics { get; } =
    new NodeManagerStatistics();

/// <summary>
/// Indicates whether parallel sampling is used.
/// </summary>
public bool ParallelSampling { get; }

/// <summary>
/// Indicates whether the server registers with the LDS.
/// </summary>
public bool RegisterWithLds { get; }

/// <summary>
/// Indicates whether the LDS registration is secure.
/// </summary>
public bool SecureLdsRegistration { get; }

/// <summary>
/// Indicates what user identity tokens were configured for the server.
/// </summary>
public UserIdentityTokenTypes UserIdentityTokenTypes { get; }

#endregion

#region Public Instance Methods

/// <summary>
/// The default adds no nodes; derived hosts override it to populate the node manager and put
/// references to parents outside it into the dictionary.
/// </summary>
public virtual void DefineAddressSpace(
    [NotNull] ToolkitNodeManager toolkitNodeManager,
    [ElementsNotNull, NotNull] IDictionary<Opc.Ua.NodeId, IList<Opc.Ua.IReference>> externalReferenceListDictionary)
{
}

/// <summary>
/// Never returns null: an unsupported context still produces a result, carrying the Null ranking
/// and the null principal.
/// </summary>
[NotNull, ThrowsNothing]
public UAServerOperationContext GetServerOperationContext([NotNull] Opc.Ua.ISystemContext sdkSystemContext)
{
    // ReSharper disable once SuspiciousTypeConversion.Global
    if (sdkSystemContext is Opc.Ua.Server.ServerSystemContext sdkServerSystemContext)
    {
        // Work around lacking ChannelContext.
        Opc.Ua.Server.OperationContext operationContext = sdkServerSystemContext.OperationContext;
        // A channel context is filled in only when an operation context exists and lacks one, and
        // an existing channel context is never replaced.
        if (operationContext is not null && operationContext.ChannelContext is null)
        {
            Opc.Ua.SecureChannelContext channelContext = SdkOperationContextThreadStatic?.ChannelContext;
            if (channelContext is not null)
            {
                // This mutates the SDK's operation context before the ranking is computed below,
                // so GetCommunicationSecurityRanking can then see an endpoint description.
                operationContext.SetChannelContext(channelContext);
            }
        }
    }
    // The ranking is computed first, then the principal, both from the same system context.
    return new UAServerOperationContext(
        GetCommunicationSecurityRanking(sdkSystemContext),
        GetSecurityPrincipal(sdkSystemContext));
}

public void NamespaceUrisChange([NotNull] Opc.Ua.NamespaceTable namespaceTable)
{
    // Replaces the converter with one built from a snapshot array of the namespace table, so later
    // changes to the table are not seen until this runs again.
    MemoryConverter = new UAMemoryConverter(namespaceTable.ToArray());
}

/// <summary>
/// SDK data converter, for data conversions specific to the SDK (such as string to NodeId).
/// </summary>
[NotNull]
private UAMemoryConverter _memoryConverter = new UAMemoryConverter();

/// <summary>
/// Null when the engine has no event source, which is why every forwarding callback below uses a
/// null-conditional call and raises nothing in that case.
/// </summary>
[CanBeNull]
protected internal UAServerEngineEventSource EngineEventSource => ServerEngine.EventSource;

/// <summary>
/// A mutable list created once per host; no code here adds to it or reads it.
/// </summary>
[ItemNotNull, NotNull]
internal IList<ITimerAbstraction> EndpointReopenTimerList { get; } = new List<ITimerAbstraction>();

/// <summary>
/// SDK data converter, for data conversions specific to the SDK (such as string to NodeId).
/// </summary>
[NotNull]
protected UAMemoryConverter MemoryConverter
{
    get { return _memoryConverter; }
    // Goes through Check.PassThroughNonNull so a null converter is refused and the field keeps its
    // NotNull contract.
    private set { _memoryConverter = Check.PassThroughNonNull(value, nameof(value)); }
}

[NotNull]
protected UAServerEngineBase ServerEngine { get; }

#endregion

#region Protected Virtual Methods

/// <summary>
/// A retrial delay of -1 is passed when the server is stopping, while an endpoint failure passes
/// the engine's EndpointRetrialDelay.
/// </summary>
protected virtual void OnEndpointClosed(
    [NotNull] string endpointUrlString,
    [CanBeNull] Exception exception,
    int retrialDelay)
{
}

protected virtual void OnEndpointClosing(
    [NotNull] string endpointUrlString)
{
}

protected virtual void OnEndpointOpen(
    [NotNull] string endpointUrlString)
{
}

protected virtual void OnEndpointOpening(
    [NotNull] string endpointUrlString)
{
}

/// <summary>
/// Each session callback reports missing values such as a null endpoint, session id or message as
/// empty strings, so the event source never receives null.
/// </summary>
protected internal virtual void OnSdkSessionActivated(
    [NotNull] Opc.Ua.Server.ISession sdkSession,
    bool contextChanged)
{
    EngineEventSource?.ServerSessionActivateSuccess(
        endpoint: sdkSession.EndpointDescription?.EndpointUrl ?? "",
        sessionId: sdkSession.Id?.ToString() ?? "",
        contextChanged: contextChanged);
}

protected internal virtual void OnSdkSessionActivateFailure(
    [NotNull] Opc.Ua.ActivateSessionRequest sdkActivateSessionRequest,
    [NotNull] Exception exception)
{
    EngineEventSource?.ServerSessionActivateFailure(
        error: exception.Message ?? "");
}

protected internal virtual void OnSdkSessionActivating(
    [NotNull] Opc.Ua.ActivateSessionRequest sdkActivateSessionRequest)
{
    // Logs only the full type name of the decoded identity token body, not its content, and an
    // empty string when there is no token.
    EngineEventSource?.ServerSessionActivating(
        tokenType: sdkActivateSessionRequest.UserIdentityToken?.Body?.GetType().FullName ?? "");
}

protected internal virtual void OnSdkSessionClosed(
    [CanBeNull] Opc.Ua.NodeId sdkSessionId)
{
    EngineEventSource?.ServerSessionClosed(
        sessionId: sdkSessionId?.ToString() ?? "");
}

protected internal virtual void OnSdkSessionClosing(
    [NotNull] Opc.Ua.Server.ISession sdkSession)
{
    EngineEventSource?.ServerSessionClosing(
        endpoint: sdkSession.EndpointDescription?.EndpointUrl ?? "",
        sessionId: sdkSession.Id?.ToString() ?? "");
}

protected internal virtual void OnSdkSessionCreated(
    [NotNull] Opc.Ua.Server.ISession sdkSession)
{
    EngineEventSource?.ServerSessionCreateSuccess(
        endpoint: sdkSession.EndpointDescription?.EndpointUrl ?? "",
        sessionId: sdkSession.Id?.ToString() ?? "");
}

protected internal virtual void OnSdkSessionCreateFailure(
    [NotNull] Opc.Ua.CreateSessionRequest sdkCreateSessionRequest,
    [NotNull] Exception exception)
{
    EngineEventSource?.ServerSessionCreateFailure(
        endpoint: sdkCreateSessionRequest.EndpointUrl ?? "",
        applicationUri: sdkCreateSessionRequest.ClientDescription?.ApplicationUri ?? "",
        error: exception.Message ?? "");
}

protected internal virtual void OnSdkSessionCreating(
    [NotNull] Opc.Ua.CreateSessionRequest sdkCreateSessionRequest)
{
    EngineEventSource?.ServerSessionCreating(
        endpoint: sdkCreateSessionRequest.EndpointUrl ?? "",
        applicationUri: sdkCreateSessionRequest.ClientDescription?.ApplicationUri ?? "");
}

protected internal virtual void OnSdkSubscriptionChanged(
    [NotNull] ToolkitSubscription sdkSubscription)
{
}

protected internal virtual void OnSdkSubscriptionCreated(
    [NotNull] ToolkitSubscription sdkSubscription)
{
}

protected internal virtual void OnSdkSubscriptionDeleted(
    [NotNull] ToolkitSubscription sdkSubscription)
{
}

/// <summary>
/// Returns false by default; derived hosts override it to return a different result for a
/// subscribed item.
/// </summary>
protected internal virtual bool OnSubscribedItemAdded(
    [NotNull] Opc.Ua.Server.ServerSystemContext sdkServerSystemContext,
    [NotNull] UAServerSubscribedItem serverSubscribedItem)
{
    return false;
}

protected internal virtual void OnSubscribedItemModified(
    [NotNull] Opc.Ua.Server.ServerSystemContext sdkServerSystemContext,
    [NotNull] UAServerSubscribedItem serverSubscribedItem)
{
}

protected internal virtual void OnSubscribedItemRemoved(
    [NotNull] Opc.Ua.Server.ServerSystemContext sdkServerSystemContext,
    [NotNull] UAServerSubscribedItem serverSubscribedItem)
{
}

/// <summary>
/// A null client certificate is reported with an empty subject.
/// </summary>
protected internal virtual void ServerSecureChannelCertificateFailure(
    [CanBeNull] X509Certificate2 clientCertificate,
    [NotNull] Exception exception)
{
    EngineEventSource?.ServerSecureChannelCertificateFailure(
        subject: clientCertificate?.Subject ?? "",
        error: exception.Message ?? "");
}

protected internal virtual void ServerSecureChannelCloseFailure(
    [CanBeNull] string globalChannelId,
    [NotNull] Exception exception)
{
    EngineEventSource?.ServerSecureChannelCloseFailure(
        id: globalChannelId ?? "",
        error: exception.Message ?? "");
}

protected internal virtual void ServerSecureChannelCloseSuccess([CanBeNull] string globalChannelId)
{
    EngineEventSource?.ServerSecureChannelCloseSuccess(
        id: globalChannelId ?? "");
}

/// <summary>
/// The request and client certificate are accepted but not forwarded, so only the channel id,
/// endpoint URL and error message reach the event source.
/// </summary>
protected internal virtual void ServerSecureChannelOpenFailure(
    [CanBeNull] string globalChannelId,
    [CanBeNull] Opc.Ua.EndpointDescription endpointDescription,
    [CanBeNull] Opc.Ua.OpenSecureChannelRequest request,
    [CanBeNull] X509Certificate2 clientCertificate,
    [NotNull] Exception exception)
{
    EngineEventSource?.ServerSecureChannelOpenFailure(
        id: globalChannelId ?? "",
        endpoint: endpointDescription?.EndpointUrl ?? "",
        error: exception.Message ?? "");
}

protected internal virtual void ServerSecureChannelOpenSuccess(
    [CanBeNull] string globalChannelId,
    [CanBeNull] Opc.Ua.EndpointDescription endpointDescription,
    [CanBeNull] Opc.Ua.OpenSecureChannelRequest request,
    [CanBeNull] X509Certificate2 clientCertificate)
{
    EngineEventSource?.ServerSecureChannelOpenSuccess(
        id: globalChannelId ?? "",
        endpoint: endpointDescription?.EndpointUrl ?? "");
}

/// <summary>
/// Only ToolkitDataVariableState carries a polling flag, the one set by
/// CreateToolkitDataVariableState, and any other variable state answers false.
/// </summary>
protected internal virtual bool UseItemPolling(
    [NotNull] Opc.Ua.BaseVariableState variableState)
{
    // ReSharper disable once SuspiciousTypeConversion.Global
    if (variableState is ToolkitDataVariableState toolkitDataVariableState)
        return toolkitDataVariableState.UseItemPolling;
    return false;
}

#endregion

#region Internal Methods

internal void ToolkitServerStopping()
{
    // The lock is held while the virtual callbacks run, so overrides execute under it and must not
    // wait on another thread that also needs this list.
    lock (_openEndpointUrlStringList)
    {
        // Raise ClosingEndpoint and ClosedEndpoint events
        foreach (string endpointUrlString in _openEndpointUrlStringList)
        {
            OnEndpointClosing(endpointUrlString);
            // Each open endpoint gets a closing callback immediately followed by a closed one with
            // no exception and a delay of -1, in the order the endpoints were opened.
            OnEndpointClosed(endpointUrlString, null, -1);
        }

        // Clearing after the loop means a second stop call raises no callbacks.
        _openEndpointUrlStringList.Clear();
    }
}

#endregion

#region ToolkitServiceHost Event Handlers

internal void ToolkitServiceHostEndpointCreated([NotNull] string endpointUrlString)
{
    lock (_openEndpointUrlStringList)
    {
        // The URL is added before OnEndpointOpen runs, so a stop that follows will report it as
        // closing.
        _openEndpointUrlStringList.Add(endpointUrlString);
        OnEndpointOpen(endpointUrlString);
    }
}

internal void ToolkitServiceHostEndpointCreating([NotNull] string endpointUrlString)
{
    lock (_openEndpointUrlStringList)
    {
        OnEndpointOpening(endpointUrlString);
    }
}

internal void ToolkitServiceHostEndpointFailure(
    [NotNull] string endpointUrlString,
    [NotNull] Exception exception)
{
    lock (_openEndpointUrlStringList)
    {
        // A failure raises only the closed callback, with the engine's retrial delay, and leaves
        // the list of open endpoint URLs as it is.
        OnEndpointClosed(endpointUrlString, exception, ServerEngine.EndpointRetrialDelay);
    }
}

#endregion

/// <summary>
/// Serves both as the record of endpoints reported open and as the lock object that serializes
/// every endpoint callback.
/// </summary>
[ItemNotNull, NotNull]
private readonly List<string> _openEndpointUrlStringList = new List<string>();

#region Protected Internal Virtual Properties

/// <summary>
/// A default minimum sampling interval that derived hosts can override.
/// </summary>
protected internal virtual int MinimumSamplingInterval => 100;

/// <summary>
/// Default namespaces
/// </summary>
[NotNull, ItemNotNull]
protected internal virtual IReadOnlyKeyedCollection<string, UANamespaceMetadata> NamespaceMetadataKeyedCollection
{
    get
    {
        // The getter builds a new collection with one default namespace on each access, so callers
        // never share or change a stored instance.
        var result = new UANamespaceMetadataKeyedCollection();
        result.Add(new UANamespaceMetadata("http://brivinex.com/OpcUA/Custom"));
        return result;
    }
}

#endregion

#region Object Invariant

[UsedImplicitly, ThrowsNothing]
private void ObjectInvariant()
{
}

#endregion

}

#endregion

}
