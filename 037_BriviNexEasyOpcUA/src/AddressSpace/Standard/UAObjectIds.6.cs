using JetBrains.Annotations;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    public static partial class UAObjectIds
    {
        /// <summary />
        [NotNull]
        public static UANodeId DataTypeAttributes_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDataTypeAttributes_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ViewAttributes_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyViewAttributes_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId GenericAttributeValue_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyGenericAttributeValue_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId GenericAttributes_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyGenericAttributes_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AddNodesItem_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAddNodesItem_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AddNodesResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAddNodesResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AddNodesRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAddNodesRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AddNodesResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAddNodesResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AddReferencesItem_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAddReferencesItem_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AddReferencesRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAddReferencesRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AddReferencesResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAddReferencesResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteNodesItem_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteNodesItem_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteNodesRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteNodesRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteNodesResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteNodesResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteReferencesItem_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteReferencesItem_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteReferencesRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteReferencesRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteReferencesResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteReferencesResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ViewDescription_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyViewDescription_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowseDescription_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowseDescription_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReferenceDescription_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReferenceDescription_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowseResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowseResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowseRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowseRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowseResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowseResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowseNextRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowseNextRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowseNextResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowseNextResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId RelativePathElement_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyRelativePathElement_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId RelativePath_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyRelativePath_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowsePath_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowsePath_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowsePathTarget_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowsePathTarget_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BrowsePathResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBrowsePathResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId TranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyTranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId TranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyTranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId RegisterNodesRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyRegisterNodesRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId RegisterNodesResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyRegisterNodesResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId UnregisterNodesRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyUnregisterNodesRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId UnregisterNodesResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyUnregisterNodesResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId EndpointConfiguration_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyEndpointConfiguration_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId QueryDataDescription_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyQueryDataDescription_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId NodeTypeDescription_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyNodeTypeDescription_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId QueryDataSet_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyQueryDataSet_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId NodeReference_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyNodeReference_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ContentFilterElement_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyContentFilterElement_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ContentFilter_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyContentFilter_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId FilterOperand_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyFilterOperand_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ElementOperand_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyElementOperand_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId LiteralOperand_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyLiteralOperand_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AttributeOperand_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAttributeOperand_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SimpleAttributeOperand_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySimpleAttributeOperand_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ContentFilterElementResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyContentFilterElementResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ContentFilterResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyContentFilterResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ParsingResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyParsingResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId QueryFirstRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyQueryFirstRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId QueryFirstResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyQueryFirstResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId QueryNextRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyQueryNextRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId QueryNextResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyQueryNextResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadValueId_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadValueId_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryReadValueId_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryReadValueId_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryReadResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryReadResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryReadDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryReadDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadEventDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadEventDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadEventDetails2_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadEventDetails2_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadRawModifiedDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadRawModifiedDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadProcessedDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadProcessedDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadAtTimeDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadAtTimeDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ReadAnnotationDataDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyReadAnnotationDataDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryData_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryData_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ModificationInfo_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyModificationInfo_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryModifiedData_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryModifiedData_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryEvent_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryEvent_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryModifiedEvent_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryModifiedEvent_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryReadRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryReadRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryReadResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryReadResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId WriteValue_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyWriteValue_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId WriteRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyWriteRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId WriteResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyWriteResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryUpdateDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryUpdateDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId UpdateDataDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyUpdateDataDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId UpdateStructureDataDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyUpdateStructureDataDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId UpdateEventDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyUpdateEventDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteRawModifiedDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteRawModifiedDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteAtTimeDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteAtTimeDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteEventDetails_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteEventDetails_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryUpdateResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryUpdateResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryUpdateRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryUpdateRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryUpdateResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryUpdateResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CallMethodRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCallMethodRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CallMethodResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCallMethodResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CallRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCallRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CallResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCallResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoringFilter_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoringFilter_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DataChangeFilter_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDataChangeFilter_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId EventFilter_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyEventFilter_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AggregateConfiguration_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAggregateConfiguration_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AggregateFilter_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAggregateFilter_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoringFilterResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoringFilterResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId EventFilterResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyEventFilterResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId AggregateFilterResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyAggregateFilterResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoringParameters_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoringParameters_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoredItemCreateRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoredItemCreateRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoredItemCreateResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoredItemCreateResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CreateMonitoredItemsRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCreateMonitoredItemsRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CreateMonitoredItemsResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCreateMonitoredItemsResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoredItemModifyRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoredItemModifyRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoredItemModifyResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoredItemModifyResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ModifyMonitoredItemsRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyModifyMonitoredItemsRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ModifyMonitoredItemsResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyModifyMonitoredItemsResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SetMonitoringModeRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySetMonitoringModeRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SetMonitoringModeResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySetMonitoringModeResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SetTriggeringRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySetTriggeringRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SetTriggeringResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySetTriggeringResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteMonitoredItemsRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteMonitoredItemsRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteMonitoredItemsResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteMonitoredItemsResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CreateSubscriptionRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCreateSubscriptionRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId CreateSubscriptionResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyCreateSubscriptionResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ModifySubscriptionRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyModifySubscriptionRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId ModifySubscriptionResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyModifySubscriptionResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SetPublishingModeRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySetPublishingModeRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SetPublishingModeResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySetPublishingModeResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId NotificationMessage_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyNotificationMessage_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId NotificationData_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyNotificationData_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DataChangeNotification_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDataChangeNotification_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId MonitoredItemNotification_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyMonitoredItemNotification_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId EventNotificationList_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyEventNotificationList_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId EventFieldList_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyEventFieldList_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId HistoryEventFieldList_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyHistoryEventFieldList_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId StatusChangeNotification_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyStatusChangeNotification_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId SubscriptionAcknowledgement_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazySubscriptionAcknowledgement_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId PublishRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyPublishRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId PublishResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyPublishResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId RepublishRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyRepublishRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId RepublishResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyRepublishResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId TransferResult_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyTransferResult_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId TransferSubscriptionsRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyTransferSubscriptionsRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId TransferSubscriptionsResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyTransferSubscriptionsResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteSubscriptionsRequest_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteSubscriptionsRequest_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId DeleteSubscriptionsResponse_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyDeleteSubscriptionsResponse_Encoding_DefaultXml.Value; }
        }

        /// <summary />
        [NotNull]
        public static UANodeId BuildInfo_Encoding_DefaultXml
        {
            // ReSharper disable once ConvertToAutoPropertyWhenPossible
            get { return LazyBuildInfo_Encoding_DefaultXml.Value; }
        }
    }
}
