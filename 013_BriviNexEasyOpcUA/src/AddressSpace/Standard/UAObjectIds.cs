using System;
using System.Drawing.Design;
using System.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

public static partial class UAObjectIds
{
	// ' The following lazy objects are needed for delayed evaluation, to avoid locks that
	// ' could be hit without actually accessing the particular @UANodeId. The timing of
	// ' class initialization is not guaranteed.

#if BRIVINEX_UATYPES
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyModifySubscriptionRequest_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ModifySubscriptionRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyModifySubscriptionResponse_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ModifySubscriptionResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySetPublishingModeRequest_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SetPublishingModeRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySetPublishingModeResponse_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SetPublishingModeResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyNotificationMessage_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.NotificationMessage_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyNotificationData_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.NotificationData_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDataChangeNotification_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.DataChangeNotification_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyMonitoredItemNotification_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.MonitoredItemNotification_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEventNotificationList_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.EventNotificationList_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEventFieldList_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.EventFieldList_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyHistoryEventFieldList_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.HistoryEventFieldList_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyStatusChangeNotification_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.StatusChangeNotification_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySubscriptionAcknowledgement_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SubscriptionAcknowledgement_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishRequest_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.PublishRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishResponse_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.PublishResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRepublishRequest_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.RepublishRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRepublishResponse_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.RepublishResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyTransferResult_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.TransferResult_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyTransferSubscriptionsRequest_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.TransferSubscriptionsRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyTransferSubscriptionsResponse_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.TransferSubscriptionsResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDeleteSubscriptionsRequest_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.DeleteSubscriptionsRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDeleteSubscriptionsResponse_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.DeleteSubscriptionsResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyBuildInfo_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.BuildInfo_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRedundantServerDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.RedundantServerDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEndpointUrlListDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.EndpointUrlListDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyNetworkGroupDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.NetworkGroupDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySamplingIntervalDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SamplingIntervalDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServerDiagnosticsSummaryDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ServerDiagnosticsSummaryDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServerStatusDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ServerStatusDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySessionDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SessionDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySessionSecurityDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SessionSecurityDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServiceCounterDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ServiceCounterDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyStatusResult_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.StatusResult_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySubscriptionDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SubscriptionDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyModelChangeStructureDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ModelChangeStructureDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySemanticChangeStructureDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.SemanticChangeStructureDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRange_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.Range_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEUInformation_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.EUInformation_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyComplexNumberType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ComplexNumberType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDoubleComplexNumberType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.DoubleComplexNumberType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAxisInformation_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.AxisInformation_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyXVType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.XVType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyProgramDiagnosticDataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ProgramDiagnosticDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyProgramDiagnostic2DataType_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.ProgramDiagnostic2DataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAnnotation_Encoding_DefaultJson =
		new(() => new ExpandedNodeId(OpcUAConstants.Annotation_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA).BaseInstance);
#else // BRIVINEX_UATYPES
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyModifySubscriptionRequest_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ModifySubscriptionRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyModifySubscriptionResponse_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ModifySubscriptionResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySetPublishingModeRequest_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SetPublishingModeRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySetPublishingModeResponse_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SetPublishingModeResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyNotificationMessage_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.NotificationMessage_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyNotificationData_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.NotificationData_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDataChangeNotification_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.DataChangeNotification_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyMonitoredItemNotification_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.MonitoredItemNotification_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEventNotificationList_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.EventNotificationList_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEventFieldList_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.EventFieldList_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyHistoryEventFieldList_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.HistoryEventFieldList_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyStatusChangeNotification_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.StatusChangeNotification_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySubscriptionAcknowledgement_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SubscriptionAcknowledgement_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishRequest_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.PublishRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishResponse_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.PublishResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRepublishRequest_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.RepublishRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRepublishResponse_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.RepublishResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyTransferResult_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.TransferResult_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyTransferSubscriptionsRequest_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.TransferSubscriptionsRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyTransferSubscriptionsResponse_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.TransferSubscriptionsResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDeleteSubscriptionsRequest_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.DeleteSubscriptionsRequest_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDeleteSubscriptionsResponse_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.DeleteSubscriptionsResponse_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyBuildInfo_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.BuildInfo_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRedundantServerDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.RedundantServerDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEndpointUrlListDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.EndpointUrlListDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyNetworkGroupDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.NetworkGroupDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySamplingIntervalDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SamplingIntervalDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServerDiagnosticsSummaryDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ServerDiagnosticsSummaryDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServerStatusDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ServerStatusDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySessionDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SessionDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySessionSecurityDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SessionSecurityDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServiceCounterDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ServiceCounterDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyStatusResult_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.StatusResult_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySubscriptionDiagnosticsDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SubscriptionDiagnosticsDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyModelChangeStructureDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ModelChangeStructureDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazySemanticChangeStructureDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.SemanticChangeStructureDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRange_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.Range_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyEUInformation_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.EUInformation_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyComplexNumberType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ComplexNumberType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDoubleComplexNumberType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.DoubleComplexNumberType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAxisInformation_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.AxisInformation_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyXVType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.XVType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyProgramDiagnosticDataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ProgramDiagnosticDataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyProgramDiagnostic2DataType_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.ProgramDiagnostic2DataType_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAnnotation_Encoding_DefaultJson =
		new(() => new UANodeId(OpcUAConstants.Annotation_Encoding_DefaultJson, OpcUAConstants.NamespaceIndex_OPCUA));
#endif // BRIVINEX_UATYPES

	[NotNull]
	public static UANodeId ModifySubscriptionRequest_Encoding_DefaultJson
		=> LazyModifySubscriptionRequest_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ModifySubscriptionResponse_Encoding_DefaultJson
		=> LazyModifySubscriptionResponse_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SetPublishingModeRequest_Encoding_DefaultJson
		=> LazySetPublishingModeRequest_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SetPublishingModeResponse_Encoding_DefaultJson
		=> LazySetPublishingModeResponse_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId NotificationMessage_Encoding_DefaultJson
		=> LazyNotificationMessage_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId NotificationData_Encoding_DefaultJson
		=> LazyNotificationData_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId DataChangeNotification_Encoding_DefaultJson
		=> LazyDataChangeNotification_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId MonitoredItemNotification_Encoding_DefaultJson
		=> LazyMonitoredItemNotification_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId EventNotificationList_Encoding_DefaultJson
		=> LazyEventNotificationList_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId EventFieldList_Encoding_DefaultJson
		=> LazyEventFieldList_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId HistoryEventFieldList_Encoding_DefaultJson
		=> LazyHistoryEventFieldList_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId StatusChangeNotification_Encoding_DefaultJson
		=> LazyStatusChangeNotification_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SubscriptionAcknowledgement_Encoding_DefaultJson
		=> LazySubscriptionAcknowledgement_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId PublishRequest_Encoding_DefaultJson
		=> LazyPublishRequest_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId PublishResponse_Encoding_DefaultJson
		=> LazyPublishResponse_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId RepublishRequest_Encoding_DefaultJson
		=> LazyRepublishRequest_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId RepublishResponse_Encoding_DefaultJson
		=> LazyRepublishResponse_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId TransferResult_Encoding_DefaultJson
		=> LazyTransferResult_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId TransferSubscriptionsRequest_Encoding_DefaultJson
		=> LazyTransferSubscriptionsRequest_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId TransferSubscriptionsResponse_Encoding_DefaultJson
		=> LazyTransferSubscriptionsResponse_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId DeleteSubscriptionsRequest_Encoding_DefaultJson
		=> LazyDeleteSubscriptionsRequest_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId DeleteSubscriptionsResponse_Encoding_DefaultJson
		=> LazyDeleteSubscriptionsResponse_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId BuildInfo_Encoding_DefaultJson
		=> LazyBuildInfo_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId RedundantServerDataType_Encoding_DefaultJson
		=> LazyRedundantServerDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId EndpointUrlListDataType_Encoding_DefaultJson
		=> LazyEndpointUrlListDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId NetworkGroupDataType_Encoding_DefaultJson
		=> LazyNetworkGroupDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SamplingIntervalDiagnosticsDataType_Encoding_DefaultJson
		=> LazySamplingIntervalDiagnosticsDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ServerDiagnosticsSummaryDataType_Encoding_DefaultJson
		=> LazyServerDiagnosticsSummaryDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ServerStatusDataType_Encoding_DefaultJson
		=> LazyServerStatusDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SessionDiagnosticsDataType_Encoding_DefaultJson
		=> LazySessionDiagnosticsDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SessionSecurityDiagnosticsDataType_Encoding_DefaultJson
		=> LazySessionSecurityDiagnosticsDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ServiceCounterDataType_Encoding_DefaultJson
		=> LazyServiceCounterDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId StatusResult_Encoding_DefaultJson
		=> LazyStatusResult_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SubscriptionDiagnosticsDataType_Encoding_DefaultJson
		=> LazySubscriptionDiagnosticsDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ModelChangeStructureDataType_Encoding_DefaultJson
		=> LazyModelChangeStructureDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId SemanticChangeStructureDataType_Encoding_DefaultJson
		=> LazySemanticChangeStructureDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId Range_Encoding_DefaultJson
		=> LazyRange_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId EUInformation_Encoding_DefaultJson
		=> LazyEUInformation_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ComplexNumberType_Encoding_DefaultJson
		=> LazyComplexNumberType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId DoubleComplexNumberType_Encoding_DefaultJson
		=> LazyDoubleComplexNumberType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId AxisInformation_Encoding_DefaultJson
		=> LazyAxisInformation_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId XVType_Encoding_DefaultJson
		=> LazyXVType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ProgramDiagnosticDataType_Encoding_DefaultJson
		=> LazyProgramDiagnosticDataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId ProgramDiagnostic2DataType_Encoding_DefaultJson
		=> LazyProgramDiagnostic2DataType_Encoding_DefaultJson.Value;

	[NotNull]
	public static UANodeId Annotation_Encoding_DefaultJson
		=> LazyAnnotation_Encoding_DefaultJson.Value;

	[UsedImplicitly]
	private static void ClassInvariant()
	{
	}
}
