/*
 * Publishes a fixed set of UANodeId values as static, get-only properties of the static partial
 * class UAVariableIds, so callers can name a node by property instead of building an id
 * themselves. Each getter is an expression body that returns the Value of the member whose name is
 * the property name prefixed with Lazy, so the properties keep no state of their own. The names
 * fall into groups by prefix: ServerDiagnosticsType, SessionsDiagnosticsSummaryType with its
 * ClientName_Placeholder children, and SessionDiagnosticsObjectType. No property takes arguments
 * or reads another property, so they can be read in any order.
 */
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

public static partial class UAVariableIds
{
    /// <summary>
    /// Like every property below, this getter reads the backing member's Value on each access
    /// rather than storing it here. The JetBrains NotNull attribute is only a hint for static
    /// analysis tools, so nothing at runtime checks that Value is non-null; that promise rests
    /// entirely on the backing member.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsType_ServerDiagnosticsSummary_PublishingIntervalCount =>
        LazyServerDiagnosticsType_ServerDiagnosticsSummary_PublishingIntervalCount.Value;
    /// <summary>
    /// Each name is built as a path: the type name first, then each child name below it, joined
    /// with underscores. For example, this one reads as CurrentSubscriptionCount under
    /// ServerDiagnosticsSummary under ServerDiagnosticsType.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsType_ServerDiagnosticsSummary_CurrentSubscriptionCount =>
        LazyServerDiagnosticsType_ServerDiagnosticsSummary_CurrentSubscriptionCount.Value;
    /// <summary>
    /// If the backing member throws while producing its Value, the exception surfaces to the caller
    /// at the point where this property is read, because the getter adds no handling of its own.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsType_ServerDiagnosticsSummary_CumulatedSubscriptionCount =>
        LazyServerDiagnosticsType_ServerDiagnosticsSummary_CumulatedSubscriptionCount.Value;
    /// <summary>
    /// SecurityRejectedRequestsCount and RejectedRequestsCount are separate properties with
    /// separate backing members, and neither is derived from the other, so code that needs both ids
    /// must read both properties.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsType_ServerDiagnosticsSummary_SecurityRejectedRequestsCount =>
        LazyServerDiagnosticsType_ServerDiagnosticsSummary_SecurityRejectedRequestsCount.Value;
    /// <summary>
    /// These are get-only properties of a static class, so callers cannot reassign them. The only
    /// way to change what one returns is through its backing member.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsType_ServerDiagnosticsSummary_RejectedRequestsCount =>
        LazyServerDiagnosticsType_ServerDiagnosticsSummary_RejectedRequestsCount.Value;
    /// <summary>
    /// From here the ServerDiagnosticsType names drop the ServerDiagnosticsSummary segment: this
    /// name and the next sit directly under the type, with no intermediate segment between the type
    /// and the array name.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsType_SamplingIntervalDiagnosticsArray =>
        LazyServerDiagnosticsType_SamplingIntervalDiagnosticsArray.Value;
    [NotNull]
    public static UANodeId ServerDiagnosticsType_SubscriptionDiagnosticsArray =>
        LazyServerDiagnosticsType_SubscriptionDiagnosticsArray.Value;
    /// <summary>
    /// These two ids carry the SessionsDiagnosticsSummary segment under ServerDiagnosticsType. The
    /// SessionsDiagnosticsSummaryType_ properties further down end in the same names but read their
    /// own backing members, so one cannot be assumed to equal the other.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsType_SessionsDiagnosticsSummary_SessionDiagnosticsArray =>
        LazyServerDiagnosticsType_SessionsDiagnosticsSummary_SessionDiagnosticsArray.Value;
    [NotNull]
    public static UANodeId ServerDiagnosticsType_SessionsDiagnosticsSummary_SessionSecurityDiagnosticsArray =>
        LazyServerDiagnosticsType_SessionsDiagnosticsSummary_SessionSecurityDiagnosticsArray.Value;
    [NotNull]
    public static UANodeId ServerDiagnosticsType_EnabledFlag =>
        LazyServerDiagnosticsType_EnabledFlag.Value;
    /// <summary>
    /// The SessionsDiagnosticsSummaryType group starts here. Replacing one of its first two
    /// properties with its ServerDiagnosticsType_SessionsDiagnosticsSummary_ counterpart may change
    /// which id a caller gets, because each reads a different backing member.
    /// </summary>
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_SessionDiagnosticsArray =>
        LazySessionsDiagnosticsSummaryType_SessionDiagnosticsArray.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_SessionSecurityDiagnosticsArray =>
        LazySessionsDiagnosticsSummaryType_SessionSecurityDiagnosticsArray.Value;
    /// <summary>
    /// ClientName_Placeholder is kept as a name segment as written. Every property from here
    /// through the SubscriptionDiagnosticsArray entry shares this prefix, and SessionDiagnostics is
    /// the parent whose children follow directly.
    /// </summary>
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SessionId =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SessionId.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SessionName =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SessionName.Value;
    /// <summary>
    /// Where a name is too long for one line, the declaration wraps either between the type and the
    /// name or before the arrow and Value. The wrapping is layout only, and the property behaves
    /// exactly like the one-line forms.
    /// </summary>
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ClientDescription =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ClientDescription.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ServerUri =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ServerUri.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_EndpointUrl =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_EndpointUrl.Value;
    /// <summary>
    /// Each property yields only a UANodeId. The data that the identified node holds is neither
    /// fetched nor cached by anything in this class.
    /// </summary>
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_LocaleIds =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_LocaleIds.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ActualSessionTimeout =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ActualSessionTimeout.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_MaxResponseMessageSize =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_MaxResponseMessageSize.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ClientConnectionTime =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ClientConnectionTime.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ClientLastContactTime =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ClientLastContactTime.Value;
    /// <summary>
    /// Most names from here on end in Count, and each still maps to its own Lazy-prefixed backing
    /// member. Adding a counter id therefore means adding both a property and a matching member
    /// whose Value is never null, so that the NotNull attribute stays true.
    /// </summary>
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CurrentSubscriptionsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CurrentSubscriptionsCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CurrentMonitoredItemsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CurrentMonitoredItemsCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CurrentPublishRequestsInQueue
        =>
            LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CurrentPublishRequestsInQueue
                .Value;
    /// <summary>
    /// TotalRequestCount and UnauthorizedRequestCount are read independently. Neither getter
    /// combines, compares or checks the other.
    /// </summary>
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_TotalRequestCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_TotalRequestCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_UnauthorizedRequestCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_UnauthorizedRequestCount.Value;
    /// <summary>
    /// The Read, HistoryRead, Write, HistoryUpdate and Call counters each return just the id for
    /// their own counter. No two of them share a backing member.
    /// </summary>
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ReadCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ReadCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_HistoryReadCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_HistoryReadCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_WriteCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_WriteCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_HistoryUpdateCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_HistoryUpdateCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CallCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CallCount.Value;
    /// <summary>
    /// The monitored-item counters appear here in the order Create, Modify, SetMonitoringMode,
    /// SetTriggering, Delete. The SessionDiagnosticsObjectType group below uses the same order, so
    /// the two lists can be compared line by line when one of them is changed.
    /// </summary>
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CreateMonitoredItemsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CreateMonitoredItemsCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ModifyMonitoredItemsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ModifyMonitoredItemsCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SetMonitoringModeCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SetMonitoringModeCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SetTriggeringCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SetTriggeringCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteMonitoredItemsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteMonitoredItemsCount.Value;
    /// <summary>
    /// The subscription counters follow in the order CreateSubscription, ModifySubscription,
    /// SetPublishingMode, Publish, Republish, which matches the order of the same names in the
    /// SessionDiagnosticsObjectType group.
    /// </summary>
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CreateSubscriptionCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_CreateSubscriptionCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ModifySubscriptionCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_ModifySubscriptionCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SetPublishingModeCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_SetPublishingModeCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_PublishCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_PublishCount.Value;
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_RepublishCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_RepublishCount.Value;
    /// <summary>
    /// TransferSubscriptionsCount and DeleteSubscriptionsCount use the plural Subscriptions, while
    /// CreateSubscriptionCount and ModifySubscriptionCount use the singular. References must use
    /// each name exactly as declared.
    /// </summary>
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_TransferSubscriptionsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_TransferSubscriptionsCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteSubscriptionsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteSubscriptionsCount.Value;
    /// <summary>
    /// The AddNodes, AddReferences, DeleteNodes and DeleteReferences counters each return their own
    /// id. No getter here sums them, so any total across them has to be built by the caller from
    /// the values it reads with these ids.
    /// </summary>
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_AddNodesCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_AddNodesCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_AddReferencesCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_AddReferencesCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteNodesCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteNodesCount.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteReferencesCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_DeleteReferencesCount.Value;
    /// <summary>
    /// The Browse, BrowseNext, TranslateBrowsePathsToNodeIds, QueryFirst, QueryNext, RegisterNodes
    /// and UnregisterNodes counters complete the SessionDiagnostics children listed under the
    /// placeholder.
    /// </summary>
    [NotNull]
    public static
        UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_BrowseCount => 
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_BrowseCount.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_BrowseNextCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_BrowseNextCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_TranslateBrowsePathsToNodeIdsCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_TranslateBrowsePathsToNodeIdsCount
            .Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_QueryFirstCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_QueryFirstCount.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_QueryNextCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_QueryNextCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_RegisterNodesCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_RegisterNodesCount.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_UnregisterNodesCount =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionDiagnostics_UnregisterNodesCount.Value;
    /// <summary>
    /// SessionSecurityDiagnostics starts a second child of the placeholder. The SessionId below it
    /// is a different property from SessionDiagnostics_SessionId above and has its own backing
    /// member, even though both names end in SessionId.
    /// </summary>
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_SessionId =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_SessionId.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_ClientUserIdOfSession =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_ClientUserIdOfSession
            .Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_ClientUserIdHistory =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_ClientUserIdHistory.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_AuthenticationMechanism =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_AuthenticationMechanism
            .Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_Encoding =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_Encoding.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_TransportProtocol =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_TransportProtocol.Value;
    [NotNull]
    public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_SecurityMode =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_SecurityMode.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_SecurityPolicyUri =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_SecurityPolicyUri.Value;
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_ClientCertificate =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SessionSecurityDiagnostics_ClientCertificate.Value;
    /// <summary>
    /// SubscriptionDiagnosticsArray sits directly under the placeholder, not under
    /// SessionDiagnostics or SessionSecurityDiagnostics. It is the last property of the
    /// ClientName_Placeholder group.
    /// </summary>
    [NotNull]
    public static UANodeId
        SessionsDiagnosticsSummaryType_ClientName_Placeholder_SubscriptionDiagnosticsArray =>
        LazySessionsDiagnosticsSummaryType_ClientName_Placeholder_SubscriptionDiagnosticsArray.Value;
    /// <summary>
    /// The SessionDiagnosticsObjectType group reuses the child names of the placeholder's
    /// SessionDiagnostics above, but each property is backed by its own member. An id from one
    /// group is therefore not a drop-in replacement for the same-named id in the other.
    /// </summary>
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_SessionId =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_SessionId.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_SessionName =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_SessionName.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ClientDescription =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ClientDescription.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ServerUri =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ServerUri.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_EndpointUrl =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_EndpointUrl.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_LocaleIds =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_LocaleIds.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ActualSessionTimeout =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ActualSessionTimeout.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_MaxResponseMessageSize =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_MaxResponseMessageSize.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ClientConnectionTime =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ClientConnectionTime.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ClientLastContactTime =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ClientLastContactTime.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_CurrentSubscriptionsCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_CurrentSubscriptionsCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_CurrentMonitoredItemsCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_CurrentMonitoredItemsCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_CurrentPublishRequestsInQueue =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_CurrentPublishRequestsInQueue.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_TotalRequestCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_TotalRequestCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_UnauthorizedRequestCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_UnauthorizedRequestCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ReadCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ReadCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_HistoryReadCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_HistoryReadCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_WriteCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_WriteCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_HistoryUpdateCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_HistoryUpdateCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_CallCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_CallCount.Value;
    /// <summary>
    /// This group's monitored-item counters keep the same order as the placeholder group's, so a
    /// change to one list can be mirrored in the other by position.
    /// </summary>
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_CreateMonitoredItemsCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_CreateMonitoredItemsCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ModifyMonitoredItemsCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ModifyMonitoredItemsCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_SetMonitoringModeCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_SetMonitoringModeCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_SetTriggeringCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_SetTriggeringCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_DeleteMonitoredItemsCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_DeleteMonitoredItemsCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_CreateSubscriptionCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_CreateSubscriptionCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_ModifySubscriptionCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_ModifySubscriptionCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_SetPublishingModeCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_SetPublishingModeCount.Value;
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_PublishCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_PublishCount.Value;
    /// <summary>
    /// RepublishCount is the last property listed. A new SessionDiagnosticsObjectType child would
    /// follow the same shape: the NotNull attribute, a get-only expression body, and the Value of
    /// its own Lazy-prefixed member.
    /// </summary>
    [NotNull]
    public static UANodeId SessionDiagnosticsObjectType_SessionDiagnostics_RepublishCount =>
        LazySessionDiagnosticsObjectType_SessionDiagnostics_RepublishCount.Value;
}
