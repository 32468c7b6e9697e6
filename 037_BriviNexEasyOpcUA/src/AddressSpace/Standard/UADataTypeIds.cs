namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
///<summary>
/// UA nodes with <see cref="BrowseName"/> <c>DataTypes</c>.
///</summary>
public static partial class UADataTypeIds
{
    /// <summary>
    /// UA node <c>EventFilterResult</c> (1/Data Types/BaseDataType/Structure/EventFilterResult).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId EventFilterResult
    {
        // The getter only forwards to the lazy holder, so the identifier is built on the first
        // read of any thread and not when the class is loaded. Every getter below follows the same
        // pattern, and each one must keep its own holder so that reading one identifier never
        // builds another.
        get { return LazyEventFilterResult.Value; }
    }

    /// <summary>
    /// UA node <c>AggregateFilterResult</c> (1/Data Types/BaseDataType/Structure/AggregateFilterResult).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId AggregateFilterResult
    {
        // Filter results come in several shapes. This one is kept apart from EventFilterResult so
        // that callers can tell the shapes apart by identifier alone.
        get { return LazyAggregateFilterResult.Value; }
    }

    /// <summary>
    /// UA node <c>MonitoringParameters</c> (1/Data Types/BaseDataType/Structure/MonitoringParameters).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId MonitoringParameters
    {
        get { return LazyMonitoringParameters.Value; }
    }

    /// <summary>
    /// UA node <c>MonitoredItemCreateRequest</c> (1/Data Types/BaseDataType/Structure/MonitoredItemCreateRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId MonitoredItemCreateRequest
    {
        // The create, modify, delete and set-mode entries are grouped in request and response or
        // result pairs. When one side of a pair is added or renamed, the other needs the same
        // change so that lookups stay symmetric.
        get { return LazyMonitoredItemCreateRequest.Value; }
    }

    /// <summary>
    /// UA node <c>MonitoredItemCreateResult</c> (1/Data Types/BaseDataType/Structure/MonitoredItemCreateResult).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId MonitoredItemCreateResult
    {
        get { return LazyMonitoredItemCreateResult.Value; }
    }

    /// <summary>
    /// UA node <c>CreateMonitoredItemsRequest</c> (1/Data Types/BaseDataType/Structure/CreateMonitoredItemsRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId CreateMonitoredItemsRequest
    {
        get { return LazyCreateMonitoredItemsRequest.Value; }
    }

    /// <summary>
    /// UA node <c>CreateMonitoredItemsResponse</c> (1/Data Types/BaseDataType/Structure/CreateMonitoredItemsResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId CreateMonitoredItemsResponse
    {
        get { return LazyCreateMonitoredItemsResponse.Value; }
    }

    /// <summary>
    /// UA node <c>MonitoredItemModifyRequest</c> (1/Data Types/BaseDataType/Structure/MonitoredItemModifyRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId MonitoredItemModifyRequest
    {
        get { return LazyMonitoredItemModifyRequest.Value; }
    }

    /// <summary>
    /// UA node <c>MonitoredItemModifyResult</c> (1/Data Types/BaseDataType/Structure/MonitoredItemModifyResult).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId MonitoredItemModifyResult
    {
        get { return LazyMonitoredItemModifyResult.Value; }
    }

    /// <summary>
    /// UA node <c>ModifyMonitoredItemsRequest</c> (1/Data Types/BaseDataType/Structure/ModifyMonitoredItemsRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ModifyMonitoredItemsRequest
    {
        get { return LazyModifyMonitoredItemsRequest.Value; }
    }

    /// <summary>
    /// UA node <c>ModifyMonitoredItemsResponse</c> (1/Data Types/BaseDataType/Structure/ModifyMonitoredItemsResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ModifyMonitoredItemsResponse
    {
        get { return LazyModifyMonitoredItemsResponse.Value; }
    }

    /// <summary>
    /// UA node <c>SetMonitoringModeRequest</c> (1/Data Types/BaseDataType/Structure/SetMonitoringModeRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SetMonitoringModeRequest
    {
        get { return LazySetMonitoringModeRequest.Value; }
    }

    /// <summary>
    /// UA node <c>SetMonitoringModeResponse</c> (1/Data Types/BaseDataType/Structure/SetMonitoringModeResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SetMonitoringModeResponse
    {
        get { return LazySetMonitoringModeResponse.Value; }
    }

    /// <summary>
    /// UA node <c>SetTriggeringRequest</c> (1/Data Types/BaseDataType/Structure/SetTriggeringRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SetTriggeringRequest
    {
        get { return LazySetTriggeringRequest.Value; }
    }

    /// <summary>
    /// UA node <c>SetTriggeringResponse</c> (1/Data Types/BaseDataType/Structure/SetTriggeringResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SetTriggeringResponse
    {
        get { return LazySetTriggeringResponse.Value; }
    }

    /// <summary>
    /// UA node <c>DeleteMonitoredItemsRequest</c> (1/Data Types/BaseDataType/Structure/DeleteMonitoredItemsRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId DeleteMonitoredItemsRequest
    {
        get { return LazyDeleteMonitoredItemsRequest.Value; }
    }

    /// <summary>
    /// UA node <c>DeleteMonitoredItemsResponse</c> (1/Data Types/BaseDataType/Structure/DeleteMonitoredItemsResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId DeleteMonitoredItemsResponse
    {
        get { return LazyDeleteMonitoredItemsResponse.Value; }
    }

    /// <summary>
    /// UA node <c>CreateSubscriptionRequest</c> (1/Data Types/BaseDataType/Structure/CreateSubscriptionRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId CreateSubscriptionRequest
    {
        get { return LazyCreateSubscriptionRequest.Value; }
    }

    /// <summary>
    /// UA node <c>CreateSubscriptionResponse</c> (1/Data Types/BaseDataType/Structure/CreateSubscriptionResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId CreateSubscriptionResponse
    {
        get { return LazyCreateSubscriptionResponse.Value; }
    }

    /// <summary>
    /// UA node <c>ModifySubscriptionRequest</c> (1/Data Types/BaseDataType/Structure/ModifySubscriptionRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ModifySubscriptionRequest
    {
        get { return LazyModifySubscriptionRequest.Value; }
    }

    /// <summary>
    /// UA node <c>ModifySubscriptionResponse</c> (1/Data Types/BaseDataType/Structure/ModifySubscriptionResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ModifySubscriptionResponse
    {
        get { return LazyModifySubscriptionResponse.Value; }
    }

    /// <summary>
    /// UA node <c>SetPublishingModeRequest</c> (1/Data Types/BaseDataType/Structure/SetPublishingModeRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SetPublishingModeRequest
    {
        get { return LazySetPublishingModeRequest.Value; }
    }

    /// <summary>
    /// UA node <c>SetPublishingModeResponse</c> (1/Data Types/BaseDataType/Structure/SetPublishingModeResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SetPublishingModeResponse
    {
        get { return LazySetPublishingModeResponse.Value; }
    }

    /// <summary>
    /// UA node <c>NotificationMessage</c> (1/Data Types/BaseDataType/Structure/NotificationMessage).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId NotificationMessage
    {
        // NotificationMessage is the envelope, and the notification data entries that follow are
        // the payload kinds it carries. They are separate identifiers, so one cannot stand in for
        // another.
        get { return LazyNotificationMessage.Value; }
    }

    /// <summary>
    /// UA node <c>NotificationData</c> (1/Data Types/BaseDataType/Structure/NotificationData).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId NotificationData
    {
        get { return LazyNotificationData.Value; }
    }

    /// <summary>
    /// UA node <c>DataChangeNotification</c> (1/Data Types/BaseDataType/Structure/DataChangeNotification).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId DataChangeNotification
    {
        get { return LazyDataChangeNotification.Value; }
    }

    /// <summary>
    /// UA node <c>MonitoredItemNotification</c> (1/Data Types/BaseDataType/Structure/MonitoredItemNotification).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId MonitoredItemNotification
    {
        get { return LazyMonitoredItemNotification.Value; }
    }

    /// <summary>
    /// UA node <c>EventNotificationList</c> (1/Data Types/BaseDataType/Structure/EventNotificationList).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId EventNotificationList
    {
        get { return LazyEventNotificationList.Value; }
    }

    /// <summary>
    /// UA node <c>EventFieldList</c> (1/Data Types/BaseDataType/Structure/EventFieldList).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId EventFieldList
    {
        get { return LazyEventFieldList.Value; }
    }

    /// <summary>
    /// UA node <c>HistoryEventFieldList</c> (1/Data Types/BaseDataType/Structure/HistoryEventFieldList).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId HistoryEventFieldList
    {
        get { return LazyHistoryEventFieldList.Value; }
    }

    /// <summary>
    /// UA node <c>StatusChangeNotification</c> (1/Data Types/BaseDataType/Structure/StatusChangeNotification).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId StatusChangeNotification
    {
        get { return LazyStatusChangeNotification.Value; }
    }

    /// <summary>
    /// UA node <c>SubscriptionAcknowledgement</c> (1/Data Types/BaseDataType/Structure/SubscriptionAcknowledgement).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SubscriptionAcknowledgement
    {
        get { return LazySubscriptionAcknowledgement.Value; }
    }

    /// <summary>
    /// UA node <c>PublishRequest</c> (1/Data Types/BaseDataType/Structure/PublishRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishRequest
    {
        get { return LazyPublishRequest.Value; }
    }

    /// <summary>
    /// UA node <c>PublishResponse</c> (1/Data Types/BaseDataType/Structure/PublishResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishResponse
    {
        get { return LazyPublishResponse.Value; }
    }

    /// <summary>
    /// UA node <c>RepublishRequest</c> (1/Data Types/BaseDataType/Structure/RepublishRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId RepublishRequest
    {
        get { return LazyRepublishRequest.Value; }
    }

    /// <summary>
    /// UA node <c>RepublishResponse</c> (1/Data Types/BaseDataType/Structure/RepublishResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId RepublishResponse
    {
        get { return LazyRepublishResponse.Value; }
    }

    /// <summary>
    /// UA node <c>TransferResult</c> (1/Data Types/BaseDataType/Structure/TransferResult).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId TransferResult
    {
        get { return LazyTransferResult.Value; }
    }

    /// <summary>
    /// UA node <c>TransferSubscriptionsRequest</c> (1/Data Types/BaseDataType/Structure/TransferSubscriptionsRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId TransferSubscriptionsRequest
    {
        get { return LazyTransferSubscriptionsRequest.Value; }
    }

    /// <summary>
    /// UA node <c>TransferSubscriptionsResponse</c> (1/Data Types/BaseDataType/Structure/TransferSubscriptionsResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId TransferSubscriptionsResponse
    {
        get { return LazyTransferSubscriptionsResponse.Value; }
    }

    /// <summary>
    /// UA node <c>DeleteSubscriptionsRequest</c> (1/Data Types/BaseDataType/Structure/DeleteSubscriptionsRequest).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId DeleteSubscriptionsRequest
    {
        get { return LazyDeleteSubscriptionsRequest.Value; }
    }

    /// <summary>
    /// UA node <c>DeleteSubscriptionsResponse</c> (1/Data Types/BaseDataType/Structure/DeleteSubscriptionsResponse).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId DeleteSubscriptionsResponse
    {
        get { return LazyDeleteSubscriptionsResponse.Value; }
    }

    /// <summary>
    /// UA node <c>BuildInfo</c> (1/Data Types/BaseDataType/Structure/BuildInfo).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId BuildInfo
    {
        // BuildInfo is the first entry outside the subscription and monitoring group. The comment
        // paths show that the entries from here on mix structures and enumerations.
        get { return LazyBuildInfo.Value; }
    }

    /// <summary>
    /// UA node <c>RedundancySupport</c> (1/Data Types/BaseDataType/Enumeration/RedundancySupport).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId RedundancySupport
    {
        // This is an enumeration, not a structure, as its path shows. Code that branches on the
        // kind of data type must not assume every identifier in this class names a structure.
        get { return LazyRedundancySupport.Value; }
    }

    /// <summary>
    /// UA node <c>ServerState</c> (1/Data Types/BaseDataType/Enumeration/ServerState).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ServerState
    {
        // ServerState is an enumeration like RedundancySupport, so the same caution about
        // structure-only handling applies.
        get { return LazyServerState.Value; }
    }

    /// <summary>
    /// UA node <c>RedundantServerDataType</c> (1/Data Types/BaseDataType/Structure/RedundantServerDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId RedundantServerDataType
    {
        get { return LazyRedundantServerDataType.Value; }
    }

    /// <summary>
    /// UA node <c>EndpointUrlListDataType</c> (1/Data Types/BaseDataType/Structure/EndpointUrlListDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId EndpointUrlListDataType
    {
        get { return LazyEndpointUrlListDataType.Value; }
    }

    /// <summary>
    /// UA node <c>NetworkGroupDataType</c> (1/Data Types/BaseDataType/Structure/NetworkGroupDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId NetworkGroupDataType
    {
        get { return LazyNetworkGroupDataType.Value; }
    }

    /// <summary>
    /// UA node <c>SamplingIntervalDiagnosticsDataType</c> (1/Data Types/BaseDataType/Structure/SamplingIntervalDiagnosticsDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SamplingIntervalDiagnosticsDataType
    {
        get { return LazySamplingIntervalDiagnosticsDataType.Value; }
    }

    /// <summary>
    /// UA node <c>ServerDiagnosticsSummaryDataType</c> (1/Data Types/BaseDataType/Structure/ServerDiagnosticsSummaryDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ServerDiagnosticsSummaryDataType
    {
        get { return LazyServerDiagnosticsSummaryDataType.Value; }
    }

    /// <summary>
    /// UA node <c>ServerStatusDataType</c> (1/Data Types/BaseDataType/Structure/ServerStatusDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ServerStatusDataType
    {
        get { return LazyServerStatusDataType.Value; }
    }

    /// <summary>
    /// UA node <c>SessionDiagnosticsDataType</c> (1/Data Types/BaseDataType/Structure/SessionDiagnosticsDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SessionDiagnosticsDataType
    {
        get { return LazySessionDiagnosticsDataType.Value; }
    }

    /// <summary>
    /// UA node <c>SessionSecurityDiagnosticsDataType</c> (1/Data Types/BaseDataType/Structure/SessionSecurityDiagnosticsDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SessionSecurityDiagnosticsDataType
    {
        get { return LazySessionSecurityDiagnosticsDataType.Value; }
    }

    /// <summary>
    /// UA node <c>ServiceCounterDataType</c> (1/Data Types/BaseDataType/Structure/ServiceCounterDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ServiceCounterDataType
    {
        get { return LazyServiceCounterDataType.Value; }
    }

    /// <summary>
    /// UA node <c>StatusResult</c> (1/Data Types/BaseDataType/Structure/StatusResult).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId StatusResult
    {
        get { return LazyStatusResult.Value; }
    }

    /// <summary>
    /// UA node <c>SubscriptionDiagnosticsDataType</c> (1/Data Types/BaseDataType/Structure/SubscriptionDiagnosticsDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SubscriptionDiagnosticsDataType
    {
        get { return LazySubscriptionDiagnosticsDataType.Value; }
    }

    /// <summary>
    /// UA node <c>ModelChangeStructureVerbMask</c> (1/Data Types/BaseDataType/enumeration/ModelChangeStructureVerbMask).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ModelChangeStructureVerbMask
    {
        get { return LazyModelChangeStructureVerbMask.Value; }
    }

    /// <summary>
    /// UA node <c>ModelChangeStructureDataType</c> (1/Data Types/BaseDataType/Structure/ModelChangeStructureDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ModelChangeStructureDataType
    {
        get { return LazyModelChangeStructureDataType.Value; }
    }

    /// <summary>
    /// UA node <c>SemanticChangeStructureDataType</c> (1/Data Types/BaseDataType/Structure/SemanticChangeStructureDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId SemanticChangeStructureDataType
    {
        get { return LazySemanticChangeStructureDataType.Value; }
    }

    /// <summary>
    /// UA node <c>Range</c> (1/Data Types/BaseDataType/Structure/Range).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId Range
    {
        // Range and EUInformation are the engineering-unit structures. They are exposed separately
        // because callers usually need both together to interpret a scaled value.
        get { return LazyRange.Value; }
    }

    /// <summary>
    /// UA node <c>EUInformation</c> (1/Data Types/BaseDataType/Structure/EUInformation).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId EUInformation
    {
        get { return LazyEUInformation.Value; }
    }

    /// <summary>
    /// UA node <c>AxisScaleEnumeration</c> (1/Data Types/BaseDataType/Enumeration/AxisScaleEnumeration).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId AxisScaleEnumeration
    {
        // AxisScaleEnumeration is an enumeration placed between structures. The order of members
        // in this class carries no meaning, so a lookup must go by name and not by position.
        get { return LazyAxisScaleEnumeration.Value; }
    }

    /// <summary>
    /// UA node <c>ComplexNumberType</c> (1/Data Types/BaseDataType/Structure/ComplexNumberType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ComplexNumberType
    {
        get { return LazyComplexNumberType.Value; }
    }

    /// <summary>
    /// UA node <c>DoubleComplexNumberType</c> (1/Data Types/BaseDataType/Structure/DoubleComplexNumberType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId DoubleComplexNumberType
    {
        get { return LazyDoubleComplexNumberType.Value; }
    }

    /// <summary>
    /// UA node <c>AxisInformation</c> (1/Data Types/BaseDataType/Structure/AxisInformation).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId AxisInformation
    {
        get { return LazyAxisInformation.Value; }
    }

    /// <summary>
    /// UA node <c>XVType</c> (1/Data Types/BaseDataType/Structure/XVType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId XVType
    {
        get { return LazyXVType.Value; }
    }

    /// <summary>
    /// UA node <c>ProgramDiagnosticDataType</c> (1/Data Types/BaseDataType/Structure/ProgramDiagnosticDataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ProgramDiagnosticDataType
    {
        get { return LazyProgramDiagnosticDataType.Value; }
    }

    /// <summary>
    /// UA node <c>ProgramDiagnostic2DataType</c> (1/Data Types/BaseDataType/Structure/ProgramDiagnostic2DataType).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ProgramDiagnostic2DataType
    {
        // ProgramDiagnostic2DataType is a distinct node from ProgramDiagnosticDataType. The two
        // must not be merged, because each getter returns the identifier for its own node.
        get { return LazyProgramDiagnostic2DataType.Value; }
    }

    /// <summary>
    /// UA node <c>Annotation</c> (1/Data Types/BaseDataType/Structure/Annotation).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId Annotation
    {
        get { return LazyAnnotation.Value; }
    }

    /// <summary>
    /// UA node <c>ExceptionDeviationFormat</c> (1/Data Types/BaseDataType/Enumeration/ExceptionDeviationFormat).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static UANodeId ExceptionDeviationFormat
    {
        // ExceptionDeviationFormat is the last identifier. A new entry needs both a public getter
        // and a matching lazy holder, or it will not compile.
        get { return LazyExceptionDeviationFormat.Value; }
    }

    /// <summary>
    /// The UsedImplicitly attribute tells JetBrains analyzers that this member is reached without a
    /// visible call, so it is not reported as unused. The empty body means it enforces no rule at
    /// present.
    /// </summary>
    [JetBrains.Annotations.UsedImplicitly]
    private static void ClassInvariant()
    {
    }
}

}
