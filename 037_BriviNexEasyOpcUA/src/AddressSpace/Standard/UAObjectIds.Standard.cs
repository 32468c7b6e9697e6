using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Contains static properties representing all standard OPC UA object/variable node ids (and their browse names).
    /// </summary>
    public static partial class UAObjectIds
    {
        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CallMethodRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CallMethodRequest_Encoding_DefaultJson
        {
            // Every property in this class follows the same pattern as this one. The getter does
            // no work of its own: it returns the Value of the field whose name is "Lazy" plus the
            // property name. So when an identifier is created, whether it is cached, and how
            // concurrent first reads behave all depend on that field, not on this getter. The
            // [NotNull] annotation is a JetBrains code-analysis contract and is not checked at run
            // time. Nothing here tests the result for null, so the non-null promise holds only as
            // long as the field's Value never yields null. When adding an entry, declare the
            // property and its matching Lazy field together under the same name, since these
            // getters are the only link between the public name and the stored identifier.
            // Renaming a public property changes the API that callers use to refer to the node.
            get { return LazyCallMethodRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CallMethodResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CallMethodResult_Encoding_DefaultJson
        {
            get { return LazyCallMethodResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CallRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CallRequest_Encoding_DefaultJson
        {
            get { return LazyCallRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CallResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CallResponse_Encoding_DefaultJson
        {
            get { return LazyCallResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoringFilter_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoringFilter_Encoding_DefaultJson
        {
            get { return LazyMonitoringFilter_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/DataChangeFilter_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId DataChangeFilter_Encoding_DefaultJson
        {
            get { return LazyDataChangeFilter_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/EventFilter_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId EventFilter_Encoding_DefaultJson
        {
            get { return LazyEventFilter_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/AggregateConfiguration_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId AggregateConfiguration_Encoding_DefaultJson
        {
            get { return LazyAggregateConfiguration_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/AggregateFilter_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId AggregateFilter_Encoding_DefaultJson
        {
            get { return LazyAggregateFilter_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoringFilterResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoringFilterResult_Encoding_DefaultJson
        {
            get { return LazyMonitoringFilterResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/EventFilterResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId EventFilterResult_Encoding_DefaultJson
        {
            get { return LazyEventFilterResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/AggregateFilterResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId AggregateFilterResult_Encoding_DefaultJson
        {
            get { return LazyAggregateFilterResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoringParameters_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoringParameters_Encoding_DefaultJson
        {
            get { return LazyMonitoringParameters_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoredItemCreateRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoredItemCreateRequest_Encoding_DefaultJson
        {
            get { return LazyMonitoredItemCreateRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoredItemCreateResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoredItemCreateResult_Encoding_DefaultJson
        {
            get { return LazyMonitoredItemCreateResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CreateMonitoredItemsRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CreateMonitoredItemsRequest_Encoding_DefaultJson
        {
            get { return LazyCreateMonitoredItemsRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CreateMonitoredItemsResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CreateMonitoredItemsResponse_Encoding_DefaultJson
        {
            get { return LazyCreateMonitoredItemsResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoredItemModifyRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoredItemModifyRequest_Encoding_DefaultJson
        {
            get { return LazyMonitoredItemModifyRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoredItemModifyResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoredItemModifyResult_Encoding_DefaultJson
        {
            get { return LazyMonitoredItemModifyResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ModifyMonitoredItemsRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ModifyMonitoredItemsRequest_Encoding_DefaultJson
        {
            get { return LazyModifyMonitoredItemsRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ModifyMonitoredItemsResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ModifyMonitoredItemsResponse_Encoding_DefaultJson
        {
            get { return LazyModifyMonitoredItemsResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SetMonitoringModeRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SetMonitoringModeRequest_Encoding_DefaultJson
        {
            get { return LazySetMonitoringModeRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SetMonitoringModeResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SetMonitoringModeResponse_Encoding_DefaultJson
        {
            get { return LazySetMonitoringModeResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SetTriggeringRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SetTriggeringRequest_Encoding_DefaultJson
        {
            get { return LazySetTriggeringRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SetTriggeringResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SetTriggeringResponse_Encoding_DefaultJson
        {
            get { return LazySetTriggeringResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/DeleteMonitoredItemsRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId DeleteMonitoredItemsRequest_Encoding_DefaultJson
        {
            get { return LazyDeleteMonitoredItemsRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/DeleteMonitoredItemsResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId DeleteMonitoredItemsResponse_Encoding_DefaultJson
        {
            get { return LazyDeleteMonitoredItemsResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CreateSubscriptionRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CreateSubscriptionRequest_Encoding_DefaultJson
        {
            get { return LazyCreateSubscriptionRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/CreateSubscriptionResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId CreateSubscriptionResponse_Encoding_DefaultJson
        {
            get { return LazyCreateSubscriptionResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ModifySubscriptionRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ModifySubscriptionRequest_Encoding_DefaultJson
        {
            get { return LazyModifySubscriptionRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ModifySubscriptionResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ModifySubscriptionResponse_Encoding_DefaultJson
        {
            get { return LazyModifySubscriptionResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SetPublishingModeRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SetPublishingModeRequest_Encoding_DefaultJson
        {
            get { return LazySetPublishingModeRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SetPublishingModeResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SetPublishingModeResponse_Encoding_DefaultJson
        {
            get { return LazySetPublishingModeResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/NotificationMessage_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId NotificationMessage_Encoding_DefaultJson
        {
            get { return LazyNotificationMessage_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/NotificationData_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId NotificationData_Encoding_DefaultJson
        {
            get { return LazyNotificationData_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/DataChangeNotification_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId DataChangeNotification_Encoding_DefaultJson
        {
            get { return LazyDataChangeNotification_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/MonitoredItemNotification_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId MonitoredItemNotification_Encoding_DefaultJson
        {
            get { return LazyMonitoredItemNotification_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/EventNotificationList_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId EventNotificationList_Encoding_DefaultJson
        {
            get { return LazyEventNotificationList_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/EventFieldList_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId EventFieldList_Encoding_DefaultJson
        {
            get { return LazyEventFieldList_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/HistoryEventFieldList_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId HistoryEventFieldList_Encoding_DefaultJson
        {
            get { return LazyHistoryEventFieldList_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/StatusChangeNotification_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId StatusChangeNotification_Encoding_DefaultJson
        {
            get { return LazyStatusChangeNotification_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SubscriptionAcknowledgement_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SubscriptionAcknowledgement_Encoding_DefaultJson
        {
            get { return LazySubscriptionAcknowledgement_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/PublishRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId PublishRequest_Encoding_DefaultJson
        {
            get { return LazyPublishRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/PublishResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId PublishResponse_Encoding_DefaultJson
        {
            get { return LazyPublishResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/RepublishRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId RepublishRequest_Encoding_DefaultJson
        {
            get { return LazyRepublishRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/RepublishResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId RepublishResponse_Encoding_DefaultJson
        {
            get { return LazyRepublishResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/TransferResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId TransferResult_Encoding_DefaultJson
        {
            get { return LazyTransferResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/TransferSubscriptionsRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId TransferSubscriptionsRequest_Encoding_DefaultJson
        {
            get { return LazyTransferSubscriptionsRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/TransferSubscriptionsResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId TransferSubscriptionsResponse_Encoding_DefaultJson
        {
            get { return LazyTransferSubscriptionsResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/DeleteSubscriptionsRequest_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId DeleteSubscriptionsRequest_Encoding_DefaultJson
        {
            get { return LazyDeleteSubscriptionsRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/DeleteSubscriptionsResponse_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId DeleteSubscriptionsResponse_Encoding_DefaultJson
        {
            get { return LazyDeleteSubscriptionsResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/BuildInfo_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId BuildInfo_Encoding_DefaultJson
        {
            get { return LazyBuildInfo_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/RedundantServerDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId RedundantServerDataType_Encoding_DefaultJson
        {
            get { return LazyRedundantServerDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/EndpointUrlListDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId EndpointUrlListDataType_Encoding_DefaultJson
        {
            get { return LazyEndpointUrlListDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/NetworkGroupDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId NetworkGroupDataType_Encoding_DefaultJson
        {
            get { return LazyNetworkGroupDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SamplingIntervalDiagnosticsDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SamplingIntervalDiagnosticsDataType_Encoding_DefaultJson
        {
            get { return LazySamplingIntervalDiagnosticsDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ServerDiagnosticsSummaryDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ServerDiagnosticsSummaryDataType_Encoding_DefaultJson
        {
            get { return LazyServerDiagnosticsSummaryDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ServerStatusDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ServerStatusDataType_Encoding_DefaultJson
        {
            get { return LazyServerStatusDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SessionDiagnosticsDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SessionDiagnosticsDataType_Encoding_DefaultJson
        {
            get { return LazySessionDiagnosticsDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SessionSecurityDiagnosticsDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SessionSecurityDiagnosticsDataType_Encoding_DefaultJson
        {
            get { return LazySessionSecurityDiagnosticsDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ServiceCounterDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ServiceCounterDataType_Encoding_DefaultJson
        {
            get { return LazyServiceCounterDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/StatusResult_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId StatusResult_Encoding_DefaultJson
        {
            get { return LazyStatusResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SubscriptionDiagnosticsDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SubscriptionDiagnosticsDataType_Encoding_DefaultJson
        {
            get { return LazySubscriptionDiagnosticsDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ModelChangeStructureDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ModelChangeStructureDataType_Encoding_DefaultJson
        {
            get { return LazyModelChangeStructureDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/SemanticChangeStructureDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId SemanticChangeStructureDataType_Encoding_DefaultJson
        {
            get { return LazySemanticChangeStructureDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/Range_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId Range_Encoding_DefaultJson
        {
            get { return LazyRange_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/EUInformation_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId EUInformation_Encoding_DefaultJson
        {
            get { return LazyEUInformation_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ComplexNumberType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ComplexNumberType_Encoding_DefaultJson
        {
            get { return LazyComplexNumberType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/DoubleComplexNumberType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId DoubleComplexNumberType_Encoding_DefaultJson
        {
            get { return LazyDoubleComplexNumberType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/AxisInformation_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId AxisInformation_Encoding_DefaultJson
        {
            get { return LazyAxisInformation_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/XVType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId XVType_Encoding_DefaultJson
        {
            get { return LazyXVType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ProgramDiagnosticDataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ProgramDiagnosticDataType_Encoding_DefaultJson
        {
            get { return LazyProgramDiagnosticDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/ProgramDiagnostic2DataType_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId ProgramDiagnostic2DataType_Encoding_DefaultJson
        {
            get { return LazyProgramDiagnostic2DataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// Gets the <see cref="UANodeId"/> for the T:Opc.Ua/Annotation_Encoding_DefaultJson object type.
        /// (BrowseName: <c>DefaultJson</c>.)
        /// </summary>
        /// <value>A <see cref="UANodeId"/> instance.</value>
        [NotNull]
        public static UANodeId Annotation_Encoding_DefaultJson
        {
            get { return LazyAnnotation_Encoding_DefaultJson.Value; }
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
