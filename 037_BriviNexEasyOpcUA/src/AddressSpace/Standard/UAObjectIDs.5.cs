namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Object IDs.
/// </summary>
public static partial class UAObjectIds
{
	/// <summary>
	/// Gets node ID of the object of 'ReadRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadRequest_Encoding_DefaultBinary => LazyReadRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ReadResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadResponse_Encoding_DefaultBinary => LazyReadResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryReadValueId_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryReadValueId_Encoding_DefaultBinary => LazyHistoryReadValueId_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryReadResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryReadResult_Encoding_DefaultBinary => LazyHistoryReadResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryReadDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryReadDetails_Encoding_DefaultBinary => LazyHistoryReadDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ReadEventDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadEventDetails_Encoding_DefaultBinary => LazyReadEventDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ReadEventDetails2_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadEventDetails2_Encoding_DefaultBinary => LazyReadEventDetails2_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ReadRawModifiedDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadRawModifiedDetails_Encoding_DefaultBinary => LazyReadRawModifiedDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ReadProcessedDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadProcessedDetails_Encoding_DefaultBinary => LazyReadProcessedDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ReadAtTimeDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadAtTimeDetails_Encoding_DefaultBinary => LazyReadAtTimeDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ReadAnnotationDataDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ReadAnnotationDataDetails_Encoding_DefaultBinary => LazyReadAnnotationDataDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryData_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryData_Encoding_DefaultBinary => LazyHistoryData_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ModificationInfo_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ModificationInfo_Encoding_DefaultBinary => LazyModificationInfo_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryModifiedData_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryModifiedData_Encoding_DefaultBinary => LazyHistoryModifiedData_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryEvent_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryEvent_Encoding_DefaultBinary => LazyHistoryEvent_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryModifiedEvent_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryModifiedEvent_Encoding_DefaultBinary => LazyHistoryModifiedEvent_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryReadRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryReadRequest_Encoding_DefaultBinary => LazyHistoryReadRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryReadResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryReadResponse_Encoding_DefaultBinary => LazyHistoryReadResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'WriteValue_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId WriteValue_Encoding_DefaultBinary => LazyWriteValue_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'WriteRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId WriteRequest_Encoding_DefaultBinary => LazyWriteRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'WriteResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId WriteResponse_Encoding_DefaultBinary => LazyWriteResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryUpdateDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryUpdateDetails_Encoding_DefaultBinary => LazyHistoryUpdateDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'UpdateDataDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId UpdateDataDetails_Encoding_DefaultBinary => LazyUpdateDataDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'UpdateStructureDataDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId UpdateStructureDataDetails_Encoding_DefaultBinary => LazyUpdateStructureDataDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'UpdateEventDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId UpdateEventDetails_Encoding_DefaultBinary => LazyUpdateEventDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DeleteRawModifiedDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DeleteRawModifiedDetails_Encoding_DefaultBinary => LazyDeleteRawModifiedDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DeleteAtTimeDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DeleteAtTimeDetails_Encoding_DefaultBinary => LazyDeleteAtTimeDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DeleteEventDetails_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DeleteEventDetails_Encoding_DefaultBinary => LazyDeleteEventDetails_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryUpdateResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryUpdateResult_Encoding_DefaultBinary => LazyHistoryUpdateResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryUpdateRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryUpdateRequest_Encoding_DefaultBinary => LazyHistoryUpdateRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryUpdateResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryUpdateResponse_Encoding_DefaultBinary => LazyHistoryUpdateResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CallMethodRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CallMethodRequest_Encoding_DefaultBinary => LazyCallMethodRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CallMethodResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CallMethodResult_Encoding_DefaultBinary => LazyCallMethodResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CallRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CallRequest_Encoding_DefaultBinary => LazyCallRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CallResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CallResponse_Encoding_DefaultBinary => LazyCallResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoringFilter_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoringFilter_Encoding_DefaultBinary => LazyMonitoringFilter_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DataChangeFilter_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DataChangeFilter_Encoding_DefaultBinary => LazyDataChangeFilter_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'EventFilter_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EventFilter_Encoding_DefaultBinary => LazyEventFilter_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'AggregateConfiguration_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId AggregateConfiguration_Encoding_DefaultBinary => LazyAggregateConfiguration_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'AggregateFilter_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId AggregateFilter_Encoding_DefaultBinary => LazyAggregateFilter_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoringFilterResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoringFilterResult_Encoding_DefaultBinary => LazyMonitoringFilterResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'EventFilterResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EventFilterResult_Encoding_DefaultBinary => LazyEventFilterResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'AggregateFilterResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId AggregateFilterResult_Encoding_DefaultBinary => LazyAggregateFilterResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoringParameters_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoringParameters_Encoding_DefaultBinary => LazyMonitoringParameters_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoredItemCreateRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoredItemCreateRequest_Encoding_DefaultBinary => LazyMonitoredItemCreateRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoredItemCreateResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoredItemCreateResult_Encoding_DefaultBinary => LazyMonitoredItemCreateResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CreateMonitoredItemsRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CreateMonitoredItemsRequest_Encoding_DefaultBinary => LazyCreateMonitoredItemsRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CreateMonitoredItemsResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CreateMonitoredItemsResponse_Encoding_DefaultBinary => LazyCreateMonitoredItemsResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoredItemModifyRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoredItemModifyRequest_Encoding_DefaultBinary => LazyMonitoredItemModifyRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoredItemModifyResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoredItemModifyResult_Encoding_DefaultBinary => LazyMonitoredItemModifyResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ModifyMonitoredItemsRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ModifyMonitoredItemsRequest_Encoding_DefaultBinary => LazyModifyMonitoredItemsRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ModifyMonitoredItemsResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ModifyMonitoredItemsResponse_Encoding_DefaultBinary => LazyModifyMonitoredItemsResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SetMonitoringModeRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SetMonitoringModeRequest_Encoding_DefaultBinary => LazySetMonitoringModeRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SetMonitoringModeResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SetMonitoringModeResponse_Encoding_DefaultBinary => LazySetMonitoringModeResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SetTriggeringRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SetTriggeringRequest_Encoding_DefaultBinary => LazySetTriggeringRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SetTriggeringResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SetTriggeringResponse_Encoding_DefaultBinary => LazySetTriggeringResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DeleteMonitoredItemsRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DeleteMonitoredItemsRequest_Encoding_DefaultBinary => LazyDeleteMonitoredItemsRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DeleteMonitoredItemsResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DeleteMonitoredItemsResponse_Encoding_DefaultBinary => LazyDeleteMonitoredItemsResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CreateSubscriptionRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CreateSubscriptionRequest_Encoding_DefaultBinary => LazyCreateSubscriptionRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'CreateSubscriptionResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CreateSubscriptionResponse_Encoding_DefaultBinary => LazyCreateSubscriptionResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ModifySubscriptionRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ModifySubscriptionRequest_Encoding_DefaultBinary => LazyModifySubscriptionRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ModifySubscriptionResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ModifySubscriptionResponse_Encoding_DefaultBinary => LazyModifySubscriptionResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SetPublishingModeRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SetPublishingModeRequest_Encoding_DefaultBinary => LazySetPublishingModeRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SetPublishingModeResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SetPublishingModeResponse_Encoding_DefaultBinary => LazySetPublishingModeResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'NotificationMessage_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId NotificationMessage_Encoding_DefaultBinary => LazyNotificationMessage_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'NotificationData_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId NotificationData_Encoding_DefaultBinary => LazyNotificationData_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DataChangeNotification_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DataChangeNotification_Encoding_DefaultBinary => LazyDataChangeNotification_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'MonitoredItemNotification_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId MonitoredItemNotification_Encoding_DefaultBinary => LazyMonitoredItemNotification_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'EventNotificationList_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EventNotificationList_Encoding_DefaultBinary => LazyEventNotificationList_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'EventFieldList_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EventFieldList_Encoding_DefaultBinary => LazyEventFieldList_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'HistoryEventFieldList_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId HistoryEventFieldList_Encoding_DefaultBinary => LazyHistoryEventFieldList_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'StatusChangeNotification_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId StatusChangeNotification_Encoding_DefaultBinary => LazyStatusChangeNotification_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SubscriptionAcknowledgement_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SubscriptionAcknowledgement_Encoding_DefaultBinary => LazySubscriptionAcknowledgement_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'PublishRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId PublishRequest_Encoding_DefaultBinary => LazyPublishRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'PublishResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId PublishResponse_Encoding_DefaultBinary => LazyPublishResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'RepublishRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId RepublishRequest_Encoding_DefaultBinary => LazyRepublishRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'RepublishResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId RepublishResponse_Encoding_DefaultBinary => LazyRepublishResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'TransferResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId TransferResult_Encoding_DefaultBinary => LazyTransferResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'TransferSubscriptionsRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId TransferSubscriptionsRequest_Encoding_DefaultBinary => LazyTransferSubscriptionsRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'TransferSubscriptionsResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId TransferSubscriptionsResponse_Encoding_DefaultBinary => LazyTransferSubscriptionsResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DeleteSubscriptionsRequest_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DeleteSubscriptionsRequest_Encoding_DefaultBinary => LazyDeleteSubscriptionsRequest_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DeleteSubscriptionsResponse_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DeleteSubscriptionsResponse_Encoding_DefaultBinary => LazyDeleteSubscriptionsResponse_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'BuildInfo_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId BuildInfo_Encoding_DefaultBinary => LazyBuildInfo_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'RedundantServerDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId RedundantServerDataType_Encoding_DefaultBinary => LazyRedundantServerDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'EndpointUrlListDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EndpointUrlListDataType_Encoding_DefaultBinary => LazyEndpointUrlListDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'NetworkGroupDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId NetworkGroupDataType_Encoding_DefaultBinary => LazyNetworkGroupDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SamplingIntervalDiagnosticsDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SamplingIntervalDiagnosticsDataType_Encoding_DefaultBinary => LazySamplingIntervalDiagnosticsDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ServerDiagnosticsSummaryDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ServerDiagnosticsSummaryDataType_Encoding_DefaultBinary => LazyServerDiagnosticsSummaryDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ServerStatusDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ServerStatusDataType_Encoding_DefaultBinary => LazyServerStatusDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SessionDiagnosticsDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SessionDiagnosticsDataType_Encoding_DefaultBinary => LazySessionDiagnosticsDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SessionSecurityDiagnosticsDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SessionSecurityDiagnosticsDataType_Encoding_DefaultBinary => LazySessionSecurityDiagnosticsDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ServiceCounterDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ServiceCounterDataType_Encoding_DefaultBinary => LazyServiceCounterDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'StatusResult_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId StatusResult_Encoding_DefaultBinary => LazyStatusResult_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SubscriptionDiagnosticsDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SubscriptionDiagnosticsDataType_Encoding_DefaultBinary => LazySubscriptionDiagnosticsDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ModelChangeStructureDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ModelChangeStructureDataType_Encoding_DefaultBinary => LazyModelChangeStructureDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'SemanticChangeStructureDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SemanticChangeStructureDataType_Encoding_DefaultBinary => LazySemanticChangeStructureDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'Range_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId Range_Encoding_DefaultBinary => LazyRange_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'EUInformation_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EUInformation_Encoding_DefaultBinary => LazyEUInformation_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ComplexNumberType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ComplexNumberType_Encoding_DefaultBinary => LazyComplexNumberType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'DoubleComplexNumberType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DoubleComplexNumberType_Encoding_DefaultBinary => LazyDoubleComplexNumberType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'AxisInformation_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId AxisInformation_Encoding_DefaultBinary => LazyAxisInformation_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'XVType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId XVType_Encoding_DefaultBinary => LazyXVType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ProgramDiagnosticDataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ProgramDiagnosticDataType_Encoding_DefaultBinary => LazyProgramDiagnosticDataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'ProgramDiagnostic2DataType_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ProgramDiagnostic2DataType_Encoding_DefaultBinary => LazyProgramDiagnostic2DataType_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'Annotation_Encoding_DefaultBinary' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId Annotation_Encoding_DefaultBinary => LazyAnnotation_Encoding_DefaultBinary.Value;

	/// <summary>
	/// Gets node ID of the object of 'Union_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId Union_Encoding_DefaultXml => LazyUnion_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'KeyValuePair_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId KeyValuePair_Encoding_DefaultXml => LazyKeyValuePair_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'AdditionalParametersType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId AdditionalParametersType_Encoding_DefaultXml => LazyAdditionalParametersType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'EphemeralKeyType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EphemeralKeyType_Encoding_DefaultXml => LazyEphemeralKeyType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'EndpointType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EndpointType_Encoding_DefaultXml => LazyEndpointType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'BitFieldDefinition_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId BitFieldDefinition_Encoding_DefaultXml => LazyBitFieldDefinition_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'RationalNumber_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId RationalNumber_Encoding_DefaultXml => LazyRationalNumber_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'Vector_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId Vector_Encoding_DefaultXml => LazyVector_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'ThreeDVector_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ThreeDVector_Encoding_DefaultXml => LazyThreeDVector_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'CartesianCoordinates_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CartesianCoordinates_Encoding_DefaultXml => LazyCartesianCoordinates_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'ThreeDCartesianCoordinates_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ThreeDCartesianCoordinates_Encoding_DefaultXml => LazyThreeDCartesianCoordinates_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'Orientation_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId Orientation_Encoding_DefaultXml => LazyOrientation_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'ThreeDOrientation_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ThreeDOrientation_Encoding_DefaultXml => LazyThreeDOrientation_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'Frame_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId Frame_Encoding_DefaultXml => LazyFrame_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'ThreeDFrame_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId ThreeDFrame_Encoding_DefaultXml => LazyThreeDFrame_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'IdentityMappingRuleType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId IdentityMappingRuleType_Encoding_DefaultXml => LazyIdentityMappingRuleType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'CurrencyUnitType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId CurrencyUnitType_Encoding_DefaultXml => LazyCurrencyUnitType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'AnnotationDataType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId AnnotationDataType_Encoding_DefaultXml => LazyAnnotationDataType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'LinearConversionDataType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId LinearConversionDataType_Encoding_DefaultXml => LazyLinearConversionDataType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'QuantityDimension_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId QuantityDimension_Encoding_DefaultXml => LazyQuantityDimension_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'TrustListDataType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId TrustListDataType_Encoding_DefaultXml => LazyTrustListDataType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'TransactionErrorType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId TransactionErrorType_Encoding_DefaultXml => LazyTransactionErrorType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'DecimalDataType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DecimalDataType_Encoding_DefaultXml => LazyDecimalDataType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'DataTypeSchemaHeader_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DataTypeSchemaHeader_Encoding_DefaultXml => LazyDataTypeSchemaHeader_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'DataTypeDescription_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId DataTypeDescription_Encoding_DefaultXml => LazyDataTypeDescription_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'StructureDescription_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId StructureDescription_Encoding_DefaultXml => LazyStructureDescription_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'EnumDescription_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId EnumDescription_Encoding_DefaultXml => LazyEnumDescription_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'SimpleTypeDescription_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId SimpleTypeDescription_Encoding_DefaultXml => LazySimpleTypeDescription_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'UABinaryFileDataType_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId UABinaryFileDataType_Encoding_DefaultXml => LazyUABinaryFileDataType_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'PortableQualifiedName_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId PortableQualifiedName_Encoding_DefaultXml => LazyPortableQualifiedName_Encoding_DefaultXml.Value;

	/// <summary>
	/// Gets node ID of the object of 'PortableNodeId_Encoding_DefaultXml' object.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static UANodeId PortableNodeId_Encoding_DefaultXml => LazyPortableNodeId_Encoding_DefaultXml.Value;
}
