using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Non-instantiable class containing a standard collection of UA variable identifiers.
/// </summary>
public static partial class UAVariableIds
{
	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_EnableCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_EnableCount => LazySubscriptionDiagnosticsType_EnableCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_DisableCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_DisableCount => LazySubscriptionDiagnosticsType_DisableCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_RepublishRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_RepublishRequestCount => LazySubscriptionDiagnosticsType_RepublishRequestCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_RepublishMessageRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_RepublishMessageRequestCount => LazySubscriptionDiagnosticsType_RepublishMessageRequestCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_RepublishMessageCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_RepublishMessageCount => LazySubscriptionDiagnosticsType_RepublishMessageCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_TransferRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_TransferRequestCount => LazySubscriptionDiagnosticsType_TransferRequestCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_TransferredToAltClientCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_TransferredToAltClientCount => LazySubscriptionDiagnosticsType_TransferredToAltClientCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_TransferredToSameClientCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_TransferredToSameClientCount => LazySubscriptionDiagnosticsType_TransferredToSameClientCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_PublishRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_PublishRequestCount => LazySubscriptionDiagnosticsType_PublishRequestCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_DataChangeNotificationsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_DataChangeNotificationsCount => LazySubscriptionDiagnosticsType_DataChangeNotificationsCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_EventNotificationsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_EventNotificationsCount => LazySubscriptionDiagnosticsType_EventNotificationsCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_NotificationsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_NotificationsCount => LazySubscriptionDiagnosticsType_NotificationsCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_LatePublishRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_LatePublishRequestCount => LazySubscriptionDiagnosticsType_LatePublishRequestCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_CurrentKeepAliveCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_CurrentKeepAliveCount => LazySubscriptionDiagnosticsType_CurrentKeepAliveCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_CurrentLifetimeCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_CurrentLifetimeCount => LazySubscriptionDiagnosticsType_CurrentLifetimeCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_UnacknowledgedMessageCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_UnacknowledgedMessageCount => LazySubscriptionDiagnosticsType_UnacknowledgedMessageCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_DiscardedMessageCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_DiscardedMessageCount => LazySubscriptionDiagnosticsType_DiscardedMessageCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_MonitoredItemCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_MonitoredItemCount => LazySubscriptionDiagnosticsType_MonitoredItemCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_DisabledMonitoredItemCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_DisabledMonitoredItemCount => LazySubscriptionDiagnosticsType_DisabledMonitoredItemCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_MonitoringQueueOverflowCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_MonitoringQueueOverflowCount => LazySubscriptionDiagnosticsType_MonitoringQueueOverflowCount.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_NextSequenceNumber'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_NextSequenceNumber => LazySubscriptionDiagnosticsType_NextSequenceNumber.Value;

	/// <summary>
	/// Variable 'SubscriptionDiagnosticsType_EventQueueOverflowCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SubscriptionDiagnosticsType_EventQueueOverflowCount => LazySubscriptionDiagnosticsType_EventQueueOverflowCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics => LazySessionDiagnosticsArrayType_SessionDiagnostics.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_SessionId'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_SessionId => LazySessionDiagnosticsArrayType_SessionDiagnostics_SessionId.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_SessionName'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_SessionName => LazySessionDiagnosticsArrayType_SessionDiagnostics_SessionName.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ClientDescription'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ClientDescription => LazySessionDiagnosticsArrayType_SessionDiagnostics_ClientDescription.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ServerUri'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ServerUri => LazySessionDiagnosticsArrayType_SessionDiagnostics_ServerUri.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_EndpointUrl'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_EndpointUrl => LazySessionDiagnosticsArrayType_SessionDiagnostics_EndpointUrl.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_LocaleIds'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_LocaleIds => LazySessionDiagnosticsArrayType_SessionDiagnostics_LocaleIds.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ActualSessionTimeout'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ActualSessionTimeout => LazySessionDiagnosticsArrayType_SessionDiagnostics_ActualSessionTimeout.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_MaxResponseMessageSize'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_MaxResponseMessageSize => LazySessionDiagnosticsArrayType_SessionDiagnostics_MaxResponseMessageSize.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ClientConnectionTime'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ClientConnectionTime => LazySessionDiagnosticsArrayType_SessionDiagnostics_ClientConnectionTime.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ClientLastContactTime'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ClientLastContactTime => LazySessionDiagnosticsArrayType_SessionDiagnostics_ClientLastContactTime.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_CurrentSubscriptionsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_CurrentSubscriptionsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_CurrentSubscriptionsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_CurrentMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_CurrentMonitoredItemsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_CurrentMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_CurrentPublishRequestsInQueue'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_CurrentPublishRequestsInQueue => LazySessionDiagnosticsArrayType_SessionDiagnostics_CurrentPublishRequestsInQueue.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_TotalRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_TotalRequestCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_TotalRequestCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_UnauthorizedRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_UnauthorizedRequestCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_UnauthorizedRequestCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ReadCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ReadCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_ReadCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_HistoryReadCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_HistoryReadCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_HistoryReadCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_WriteCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_WriteCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_WriteCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_HistoryUpdateCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_HistoryUpdateCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_HistoryUpdateCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_CallCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_CallCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_CallCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_CreateMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_CreateMonitoredItemsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_CreateMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ModifyMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ModifyMonitoredItemsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_ModifyMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_SetMonitoringModeCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_SetMonitoringModeCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_SetMonitoringModeCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_SetTriggeringCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_SetTriggeringCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_SetTriggeringCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_DeleteMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_DeleteMonitoredItemsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_DeleteMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_CreateSubscriptionCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_CreateSubscriptionCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_CreateSubscriptionCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_ModifySubscriptionCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_ModifySubscriptionCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_ModifySubscriptionCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_SetPublishingModeCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_SetPublishingModeCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_SetPublishingModeCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_PublishCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_PublishCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_PublishCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_RepublishCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_RepublishCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_RepublishCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_TransferSubscriptionsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_TransferSubscriptionsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_TransferSubscriptionsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_DeleteSubscriptionsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_DeleteSubscriptionsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_DeleteSubscriptionsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_AddNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_AddNodesCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_AddNodesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_AddReferencesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_AddReferencesCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_AddReferencesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_DeleteNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_DeleteNodesCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_DeleteNodesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_DeleteReferencesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_DeleteReferencesCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_DeleteReferencesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_BrowseCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_BrowseCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_BrowseCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_BrowseNextCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_BrowseNextCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_BrowseNextCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_TranslateBrowsePathsToNodeIdsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_TranslateBrowsePathsToNodeIdsCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_TranslateBrowsePathsToNodeIdsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_QueryFirstCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_QueryFirstCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_QueryFirstCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_QueryNextCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_QueryNextCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_QueryNextCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_RegisterNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_RegisterNodesCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_RegisterNodesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsArrayType_SessionDiagnostics_UnregisterNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsArrayType_SessionDiagnostics_UnregisterNodesCount => LazySessionDiagnosticsArrayType_SessionDiagnostics_UnregisterNodesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_SessionId'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_SessionId => LazySessionDiagnosticsVariableType_SessionId.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_SessionName'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_SessionName => LazySessionDiagnosticsVariableType_SessionName.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ClientDescription'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ClientDescription => LazySessionDiagnosticsVariableType_ClientDescription.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ServerUri'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ServerUri => LazySessionDiagnosticsVariableType_ServerUri.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_EndpointUrl'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_EndpointUrl => LazySessionDiagnosticsVariableType_EndpointUrl.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_LocaleIds'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_LocaleIds => LazySessionDiagnosticsVariableType_LocaleIds.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ActualSessionTimeout'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ActualSessionTimeout => LazySessionDiagnosticsVariableType_ActualSessionTimeout.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_MaxResponseMessageSize'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_MaxResponseMessageSize => LazySessionDiagnosticsVariableType_MaxResponseMessageSize.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ClientConnectionTime'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ClientConnectionTime => LazySessionDiagnosticsVariableType_ClientConnectionTime.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ClientLastContactTime'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ClientLastContactTime => LazySessionDiagnosticsVariableType_ClientLastContactTime.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_CurrentSubscriptionsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_CurrentSubscriptionsCount => LazySessionDiagnosticsVariableType_CurrentSubscriptionsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_CurrentMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_CurrentMonitoredItemsCount => LazySessionDiagnosticsVariableType_CurrentMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_CurrentPublishRequestsInQueue'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_CurrentPublishRequestsInQueue => LazySessionDiagnosticsVariableType_CurrentPublishRequestsInQueue.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_TotalRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_TotalRequestCount => LazySessionDiagnosticsVariableType_TotalRequestCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_UnauthorizedRequestCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_UnauthorizedRequestCount => LazySessionDiagnosticsVariableType_UnauthorizedRequestCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ReadCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ReadCount => LazySessionDiagnosticsVariableType_ReadCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_HistoryReadCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_HistoryReadCount => LazySessionDiagnosticsVariableType_HistoryReadCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_WriteCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_WriteCount => LazySessionDiagnosticsVariableType_WriteCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_HistoryUpdateCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_HistoryUpdateCount => LazySessionDiagnosticsVariableType_HistoryUpdateCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_CallCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_CallCount => LazySessionDiagnosticsVariableType_CallCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_CreateMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_CreateMonitoredItemsCount => LazySessionDiagnosticsVariableType_CreateMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ModifyMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ModifyMonitoredItemsCount => LazySessionDiagnosticsVariableType_ModifyMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_SetMonitoringModeCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_SetMonitoringModeCount => LazySessionDiagnosticsVariableType_SetMonitoringModeCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_SetTriggeringCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_SetTriggeringCount => LazySessionDiagnosticsVariableType_SetTriggeringCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_DeleteMonitoredItemsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_DeleteMonitoredItemsCount => LazySessionDiagnosticsVariableType_DeleteMonitoredItemsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_CreateSubscriptionCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_CreateSubscriptionCount => LazySessionDiagnosticsVariableType_CreateSubscriptionCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_ModifySubscriptionCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_ModifySubscriptionCount => LazySessionDiagnosticsVariableType_ModifySubscriptionCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_SetPublishingModeCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_SetPublishingModeCount => LazySessionDiagnosticsVariableType_SetPublishingModeCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_PublishCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_PublishCount => LazySessionDiagnosticsVariableType_PublishCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_RepublishCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_RepublishCount => LazySessionDiagnosticsVariableType_RepublishCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_TransferSubscriptionsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_TransferSubscriptionsCount => LazySessionDiagnosticsVariableType_TransferSubscriptionsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_DeleteSubscriptionsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_DeleteSubscriptionsCount => LazySessionDiagnosticsVariableType_DeleteSubscriptionsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_AddNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_AddNodesCount => LazySessionDiagnosticsVariableType_AddNodesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_AddReferencesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_AddReferencesCount => LazySessionDiagnosticsVariableType_AddReferencesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_DeleteNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_DeleteNodesCount => LazySessionDiagnosticsVariableType_DeleteNodesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_DeleteReferencesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_DeleteReferencesCount => LazySessionDiagnosticsVariableType_DeleteReferencesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_BrowseCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_BrowseCount => LazySessionDiagnosticsVariableType_BrowseCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_BrowseNextCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_BrowseNextCount => LazySessionDiagnosticsVariableType_BrowseNextCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_TranslateBrowsePathsToNodeIdsCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_TranslateBrowsePathsToNodeIdsCount => LazySessionDiagnosticsVariableType_TranslateBrowsePathsToNodeIdsCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_QueryFirstCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_QueryFirstCount => LazySessionDiagnosticsVariableType_QueryFirstCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_QueryNextCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_QueryNextCount => LazySessionDiagnosticsVariableType_QueryNextCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_RegisterNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_RegisterNodesCount => LazySessionDiagnosticsVariableType_RegisterNodesCount.Value;

	/// <summary>
	/// Variable 'SessionDiagnosticsVariableType_UnregisterNodesCount'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionDiagnosticsVariableType_UnregisterNodesCount => LazySessionDiagnosticsVariableType_UnregisterNodesCount.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SessionId'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SessionId => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SessionId.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientUserIdOfSession'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientUserIdOfSession => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientUserIdOfSession.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientUserIdHistory'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientUserIdHistory => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientUserIdHistory.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_AuthenticationMechanism'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_AuthenticationMechanism => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_AuthenticationMechanism.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_Encoding'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_Encoding => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_Encoding.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_TransportProtocol'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_TransportProtocol => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_TransportProtocol.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SecurityMode'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SecurityMode => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SecurityMode.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SecurityPolicyUri'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SecurityPolicyUri => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_SecurityPolicyUri.Value;

	/// <summary>
	/// Variable 'SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientCertificate'.
	/// </summary>
	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientCertificate => LazySessionSecurityDiagnosticsArrayType_SessionSecurityDiagnostics_ClientCertificate.Value;
}
