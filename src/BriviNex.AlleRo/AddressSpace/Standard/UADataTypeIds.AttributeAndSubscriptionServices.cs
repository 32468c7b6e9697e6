using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// UA DataType Ids defined in the standard.
/// </summary>
/// <remarks>
/// This class has no public constructors. All class members are static.
/// </remarks>
public static partial class UADataTypeIds
{
    // ReSharper disable InconsistentNaming
    /// <summary>
    /// DataType of the ReadValueId in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadValueId => LazyReadValueId.Value;

    /// <summary>
    /// DataType of the ReadRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadRequest => LazyReadRequest.Value;

    /// <summary>
    /// DataType of the ReadResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadResponse => LazyReadResponse.Value;

    /// <summary>
    /// DataType of the HistoryReadValueId in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryReadValueId => LazyHistoryReadValueId.Value;

    /// <summary>
    /// DataType of the HistoryReadResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryReadResult => LazyHistoryReadResult.Value;

    /// <summary>
    /// DataType of the HistoryReadDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryReadDetails => LazyHistoryReadDetails.Value;

    /// <summary>
    /// DataType of the ReadEventDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadEventDetails => LazyReadEventDetails.Value;

    /// <summary>
    /// DataType of the ReadEventDetails2 in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadEventDetails2 => LazyReadEventDetails2.Value;

    /// <summary>
    /// DataType of the SortOrderType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SortOrderType => LazySortOrderType.Value;

    /// <summary>
    /// DataType of the SortRuleElement in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SortRuleElement => LazySortRuleElement.Value;

    /// <summary>
    /// DataType of the ReadEventDetailsSorted in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadEventDetailsSorted => LazyReadEventDetailsSorted.Value;

    /// <summary>
    /// DataType of the ReadRawModifiedDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadRawModifiedDetails => LazyReadRawModifiedDetails.Value;

    /// <summary>
    /// DataType of the ReadProcessedDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadProcessedDetails => LazyReadProcessedDetails.Value;

    /// <summary>
    /// DataType of the ReadAtTimeDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadAtTimeDetails => LazyReadAtTimeDetails.Value;

    /// <summary>
    /// DataType of the ReadAnnotationDataDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ReadAnnotationDataDetails => LazyReadAnnotationDataDetails.Value;

    /// <summary>
    /// DataType of the HistoryData in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryData => LazyHistoryData.Value;

    /// <summary>
    /// DataType of the ModificationInfo in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ModificationInfo => LazyModificationInfo.Value;

    /// <summary>
    /// DataType of the HistoryModifiedData in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryModifiedData => LazyHistoryModifiedData.Value;

    /// <summary>
    /// DataType of the HistoryEvent in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryEvent => LazyHistoryEvent.Value;

    /// <summary>
    /// DataType of the HistoryModifiedEvent in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryModifiedEvent => LazyHistoryModifiedEvent.Value;

    /// <summary>
    /// DataType of the HistoryReadRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryReadRequest => LazyHistoryReadRequest.Value;

    /// <summary>
    /// DataType of the HistoryReadResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryReadResponse => LazyHistoryReadResponse.Value;

    /// <summary>
    /// DataType of the WriteValue in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId WriteValue => LazyWriteValue.Value;

    /// <summary>
    /// DataType of the WriteRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId WriteRequest => LazyWriteRequest.Value;

    /// <summary>
    /// DataType of the WriteResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId WriteResponse => LazyWriteResponse.Value;

    /// <summary>
    /// DataType of the HistoryUpdateDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryUpdateDetails => LazyHistoryUpdateDetails.Value;

    /// <summary>
    /// DataType of the HistoryUpdateType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryUpdateType => LazyHistoryUpdateType.Value;

    /// <summary>
    /// DataType of the PerformUpdateType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId PerformUpdateType => LazyPerformUpdateType.Value;

    /// <summary>
    /// DataType of the UpdateDataDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId UpdateDataDetails => LazyUpdateDataDetails.Value;

    /// <summary>
    /// DataType of the UpdateStructureDataDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId UpdateStructureDataDetails => LazyUpdateStructureDataDetails.Value;

    /// <summary>
    /// DataType of the UpdateEventDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId UpdateEventDetails => LazyUpdateEventDetails.Value;

    /// <summary>
    /// DataType of the DeleteRawModifiedDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeleteRawModifiedDetails => LazyDeleteRawModifiedDetails.Value;

    /// <summary>
    /// DataType of the DeleteAtTimeDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeleteAtTimeDetails => LazyDeleteAtTimeDetails.Value;

    /// <summary>
    /// DataType of the DeleteEventDetails in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeleteEventDetails => LazyDeleteEventDetails.Value;

    /// <summary>
    /// DataType of the HistoryUpdateResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryUpdateResult => LazyHistoryUpdateResult.Value;

    /// <summary>
    /// DataType of the HistoryUpdateRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryUpdateRequest => LazyHistoryUpdateRequest.Value;

    /// <summary>
    /// DataType of the HistoryUpdateResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryUpdateResponse => LazyHistoryUpdateResponse.Value;

    /// <summary>
    /// DataType of the CallMethodRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CallMethodRequest => LazyCallMethodRequest.Value;

    /// <summary>
    /// DataType of the CallMethodResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CallMethodResult => LazyCallMethodResult.Value;

    /// <summary>
    /// DataType of the CallRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CallRequest => LazyCallRequest.Value;

    /// <summary>
    /// DataType of the CallResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CallResponse => LazyCallResponse.Value;

    /// <summary>
    /// DataType of the MonitoringMode in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoringMode => LazyMonitoringMode.Value;

    /// <summary>
    /// DataType of the DataChangeTrigger in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DataChangeTrigger => LazyDataChangeTrigger.Value;

    /// <summary>
    /// DataType of the DeadbandType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeadbandType => LazyDeadbandType.Value;

    /// <summary>
    /// DataType of the MonitoringFilter in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoringFilter => LazyMonitoringFilter.Value;

    /// <summary>
    /// DataType of the DataChangeFilter in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DataChangeFilter => LazyDataChangeFilter.Value;

    /// <summary>
    /// DataType of the EventFilter in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId EventFilter => LazyEventFilter.Value;

    /// <summary>
    /// DataType of the AggregateConfiguration in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateConfiguration => LazyAggregateConfiguration.Value;

    /// <summary>
    /// DataType of the AggregateFilter in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFilter => LazyAggregateFilter.Value;

    /// <summary>
    /// DataType of the MonitoringFilterResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoringFilterResult => LazyMonitoringFilterResult.Value;

    /// <summary>
    /// DataType of the EventFilterResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId EventFilterResult => LazyEventFilterResult.Value;

    /// <summary>
    /// DataType of the AggregateFilterResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFilterResult => LazyAggregateFilterResult.Value;

    /// <summary>
    /// DataType of the MonitoringParameters in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoringParameters => LazyMonitoringParameters.Value;

    /// <summary>
    /// DataType of the MonitoredItemCreateRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoredItemCreateRequest => LazyMonitoredItemCreateRequest.Value;

    /// <summary>
    /// DataType of the MonitoredItemCreateResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoredItemCreateResult => LazyMonitoredItemCreateResult.Value;

    /// <summary>
    /// DataType of the CreateMonitoredItemsRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CreateMonitoredItemsRequest => LazyCreateMonitoredItemsRequest.Value;

    /// <summary>
    /// DataType of the CreateMonitoredItemsResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CreateMonitoredItemsResponse => LazyCreateMonitoredItemsResponse.Value;

    /// <summary>
    /// DataType of the MonitoredItemModifyRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoredItemModifyRequest => LazyMonitoredItemModifyRequest.Value;

    /// <summary>
    /// DataType of the MonitoredItemModifyResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoredItemModifyResult => LazyMonitoredItemModifyResult.Value;

    /// <summary>
    /// DataType of the ModifyMonitoredItemsRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ModifyMonitoredItemsRequest => LazyModifyMonitoredItemsRequest.Value;

    /// <summary>
    /// DataType of the ModifyMonitoredItemsResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ModifyMonitoredItemsResponse => LazyModifyMonitoredItemsResponse.Value;

    /// <summary>
    /// DataType of the SetMonitoringModeRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SetMonitoringModeRequest => LazySetMonitoringModeRequest.Value;

    /// <summary>
    /// DataType of the SetMonitoringModeResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SetMonitoringModeResponse => LazySetMonitoringModeResponse.Value;

    /// <summary>
    /// DataType of the SetTriggeringRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SetTriggeringRequest => LazySetTriggeringRequest.Value;

    /// <summary>
    /// DataType of the SetTriggeringResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SetTriggeringResponse => LazySetTriggeringResponse.Value;

    /// <summary>
    /// DataType of the DeleteMonitoredItemsRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeleteMonitoredItemsRequest => LazyDeleteMonitoredItemsRequest.Value;

    /// <summary>
    /// DataType of the DeleteMonitoredItemsResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeleteMonitoredItemsResponse => LazyDeleteMonitoredItemsResponse.Value;

    /// <summary>
    /// DataType of the CreateSubscriptionRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CreateSubscriptionRequest => LazyCreateSubscriptionRequest.Value;

    /// <summary>
    /// DataType of the CreateSubscriptionResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId CreateSubscriptionResponse => LazyCreateSubscriptionResponse.Value;

    /// <summary>
    /// DataType of the ModifySubscriptionRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ModifySubscriptionRequest => LazyModifySubscriptionRequest.Value;

    /// <summary>
    /// DataType of the ModifySubscriptionResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ModifySubscriptionResponse => LazyModifySubscriptionResponse.Value;

    /// <summary>
    /// DataType of the SetPublishingModeRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SetPublishingModeRequest => LazySetPublishingModeRequest.Value;

    /// <summary>
    /// DataType of the SetPublishingModeResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SetPublishingModeResponse => LazySetPublishingModeResponse.Value;

    /// <summary>
    /// DataType of the NotificationMessage in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId NotificationMessage => LazyNotificationMessage.Value;

    /// <summary>
    /// DataType of the NotificationData in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId NotificationData => LazyNotificationData.Value;

    /// <summary>
    /// DataType of the DataChangeNotification in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DataChangeNotification => LazyDataChangeNotification.Value;

    /// <summary>
    /// DataType of the MonitoredItemNotification in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId MonitoredItemNotification => LazyMonitoredItemNotification.Value;

    /// <summary>
    /// DataType of the EventNotificationList in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId EventNotificationList => LazyEventNotificationList.Value;

    /// <summary>
    /// DataType of the EventFieldList in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId EventFieldList => LazyEventFieldList.Value;

    /// <summary>
    /// DataType of the HistoryEventFieldList in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId HistoryEventFieldList => LazyHistoryEventFieldList.Value;

    /// <summary>
    /// DataType of the StatusChangeNotification in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId StatusChangeNotification => LazyStatusChangeNotification.Value;

    /// <summary>
    /// DataType of the SubscriptionAcknowledgement in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SubscriptionAcknowledgement => LazySubscriptionAcknowledgement.Value;

    /// <summary>
    /// DataType of the PublishRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId PublishRequest => LazyPublishRequest.Value;

    /// <summary>
    /// DataType of the PublishResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId PublishResponse => LazyPublishResponse.Value;

    /// <summary>
    /// DataType of the RepublishRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId RepublishRequest => LazyRepublishRequest.Value;

    /// <summary>
    /// DataType of the RepublishResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId RepublishResponse => LazyRepublishResponse.Value;

    /// <summary>
    /// DataType of the TransferResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId TransferResult => LazyTransferResult.Value;

    /// <summary>
    /// DataType of the TransferSubscriptionsRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId TransferSubscriptionsRequest => LazyTransferSubscriptionsRequest.Value;

    /// <summary>
    /// DataType of the TransferSubscriptionsResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId TransferSubscriptionsResponse => LazyTransferSubscriptionsResponse.Value;

    /// <summary>
    /// DataType of the DeleteSubscriptionsRequest in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeleteSubscriptionsRequest => LazyDeleteSubscriptionsRequest.Value;

    /// <summary>
    /// DataType of the DeleteSubscriptionsResponse in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DeleteSubscriptionsResponse => LazyDeleteSubscriptionsResponse.Value;

    /// <summary>
    /// DataType of the BuildInfo in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId BuildInfo => LazyBuildInfo.Value;

    /// <summary>
    /// DataType of the RedundancySupport in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId RedundancySupport => LazyRedundancySupport.Value;

    /// <summary>
    /// DataType of the ServerState in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ServerState => LazyServerState.Value;

    /// <summary>
    /// DataType of the RedundantServerDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId RedundantServerDataType => LazyRedundantServerDataType.Value;

    /// <summary>
    /// DataType of the EndpointUrlListDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId EndpointUrlListDataType => LazyEndpointUrlListDataType.Value;

    /// <summary>
    /// DataType of the NetworkGroupDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId NetworkGroupDataType => LazyNetworkGroupDataType.Value;

    /// <summary>
    /// DataType of the SamplingIntervalDiagnosticsDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SamplingIntervalDiagnosticsDataType => LazySamplingIntervalDiagnosticsDataType.Value;

    /// <summary>
    /// DataType of the ServerDiagnosticsSummaryDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ServerDiagnosticsSummaryDataType => LazyServerDiagnosticsSummaryDataType.Value;

    /// <summary>
    /// DataType of the ServerStatusDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ServerStatusDataType => LazyServerStatusDataType.Value;

    /// <summary>
    /// DataType of the SessionDiagnosticsDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SessionDiagnosticsDataType => LazySessionDiagnosticsDataType.Value;

    /// <summary>
    /// DataType of the SessionSecurityDiagnosticsDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SessionSecurityDiagnosticsDataType => LazySessionSecurityDiagnosticsDataType.Value;

    /// <summary>
    /// DataType of the ServiceCounterDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ServiceCounterDataType => LazyServiceCounterDataType.Value;

    /// <summary>
    /// DataType of the StatusResult in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId StatusResult => LazyStatusResult.Value;

    /// <summary>
    /// DataType of the SubscriptionDiagnosticsDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SubscriptionDiagnosticsDataType => LazySubscriptionDiagnosticsDataType.Value;

    /// <summary>
    /// DataType of the ModelChangeStructureVerbMask in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ModelChangeStructureVerbMask => LazyModelChangeStructureVerbMask.Value;

    /// <summary>
    /// DataType of the ModelChangeStructureDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ModelChangeStructureDataType => LazyModelChangeStructureDataType.Value;

    /// <summary>
    /// DataType of the SemanticChangeStructureDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId SemanticChangeStructureDataType => LazySemanticChangeStructureDataType.Value;

    /// <summary>
    /// DataType of the Range in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId Range => LazyRange.Value;

    /// <summary>
    /// DataType of the EUInformation in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId EUInformation => LazyEUInformation.Value;

    /// <summary>
    /// DataType of the AxisScaleEnumeration in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId AxisScaleEnumeration => LazyAxisScaleEnumeration.Value;

    /// <summary>
    /// DataType of the ComplexNumberType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ComplexNumberType => LazyComplexNumberType.Value;

    /// <summary>
    /// DataType of the DoubleComplexNumberType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId DoubleComplexNumberType => LazyDoubleComplexNumberType.Value;

    /// <summary>
    /// DataType of the AxisInformation in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId AxisInformation => LazyAxisInformation.Value;

    /// <summary>
    /// DataType of the XVType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId XVType => LazyXVType.Value;

    /// <summary>
    /// DataType of the ProgramDiagnosticDataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ProgramDiagnosticDataType => LazyProgramDiagnosticDataType.Value;

    /// <summary>
    /// DataType of the ProgramDiagnostic2DataType in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ProgramDiagnostic2DataType => LazyProgramDiagnostic2DataType.Value;

    /// <summary>
    /// DataType of the Annotation in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId Annotation => LazyAnnotation.Value;

    /// <summary>
    /// DataType of the ExceptionDeviationFormat in the Standard.
    /// </summary>
    [NotNull]
    public static UANodeId ExceptionDeviationFormat => LazyExceptionDeviationFormat.Value;
    // ReSharper restore InconsistentNaming

    // ReSharper disable once UnusedMember.Local
    [UsedImplicitly]
    private static void ClassInvariant() { }
} // Class UADataTypeIds
