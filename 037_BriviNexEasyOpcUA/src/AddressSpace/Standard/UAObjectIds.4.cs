/*
 * Exposes a fixed list of node identifiers as static, read-only UANodeId properties on a partial
 * class. Each name pairs a standard OPC UA type name with the suffix _Encoding_DefaultBinary.
 * Every property is expression-bodied and does no work of its own: a get forwards to the Value of
 * the member whose name is the property name with a Lazy prefix, so whatever creation or reuse of
 * the identifier happens is decided there. Callers hold no state through this file, and no call
 * order is needed. The only thing they can do is read a property. The JetBrains.Annotations import
 * supplies the NotNull attribute that marks every getter's result.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	partial class UAObjectIds
	{
		/// <summary>
		/// NotNull here is a JetBrains static-analysis annotation, not a runtime check. It tells
		/// tools and callers not to null-check the result, so the promise holds only while the
		/// matching Lazy-prefixed member's Value is non-null.
		/// </summary>
		[NotNull]
		public static UANodeId BrokerWriterGroupTransportDataType_Encoding_DefaultBinary => LazyBrokerWriterGroupTransportDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrokerDataSetWriterTransportDataType_Encoding_DefaultBinary => LazyBrokerDataSetWriterTransportDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrokerDataSetReaderTransportDataType_Encoding_DefaultBinary => LazyBrokerDataSetReaderTransportDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId PubSubConfigurationRefDataType_Encoding_DefaultBinary => LazyPubSubConfigurationRefDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId PubSubConfigurationValueDataType_Encoding_DefaultBinary => LazyPubSubConfigurationValueDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AliasNameDataType_Encoding_DefaultBinary => LazyAliasNameDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId UserManagementDataType_Encoding_DefaultBinary => LazyUserManagementDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId PriorityMappingEntryType_Encoding_DefaultBinary => LazyPriorityMappingEntryType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ReferenceDescriptionDataType_Encoding_DefaultBinary => LazyReferenceDescriptionDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ReferenceListEntryDataType_Encoding_DefaultBinary => LazyReferenceListEntryDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RolePermissionType_Encoding_DefaultBinary => LazyRolePermissionType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DataTypeDefinition_Encoding_DefaultBinary => LazyDataTypeDefinition_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId StructureField_Encoding_DefaultBinary => LazyStructureField_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId StructureDefinition_Encoding_DefaultBinary => LazyStructureDefinition_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId EnumDefinition_Encoding_DefaultBinary => LazyEnumDefinition_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId Node_Encoding_DefaultBinary => LazyNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId InstanceNode_Encoding_DefaultBinary => LazyInstanceNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId TypeNode_Encoding_DefaultBinary => LazyTypeNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ObjectNode_Encoding_DefaultBinary => LazyObjectNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ObjectTypeNode_Encoding_DefaultBinary => LazyObjectTypeNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId VariableNode_Encoding_DefaultBinary => LazyVariableNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId VariableTypeNode_Encoding_DefaultBinary => LazyVariableTypeNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ReferenceTypeNode_Encoding_DefaultBinary => LazyReferenceTypeNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId MethodNode_Encoding_DefaultBinary => LazyMethodNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ViewNode_Encoding_DefaultBinary => LazyViewNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DataTypeNode_Encoding_DefaultBinary => LazyDataTypeNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ReferenceNode_Encoding_DefaultBinary => LazyReferenceNode_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId Argument_Encoding_DefaultBinary => LazyArgument_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId EnumValueType_Encoding_DefaultBinary => LazyEnumValueType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId EnumField_Encoding_DefaultBinary => LazyEnumField_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId OptionSet_Encoding_DefaultBinary => LazyOptionSet_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId TimeZoneDataType_Encoding_DefaultBinary => LazyTimeZoneDataType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ApplicationDescription_Encoding_DefaultBinary => LazyApplicationDescription_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RequestHeader_Encoding_DefaultBinary => LazyRequestHeader_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ResponseHeader_Encoding_DefaultBinary => LazyResponseHeader_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ServiceFault_Encoding_DefaultBinary => LazyServiceFault_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId SessionlessInvokeRequestType_Encoding_DefaultBinary => LazySessionlessInvokeRequestType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId SessionlessInvokeResponseType_Encoding_DefaultBinary => LazySessionlessInvokeResponseType_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId FindServersRequest_Encoding_DefaultBinary => LazyFindServersRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId FindServersResponse_Encoding_DefaultBinary => LazyFindServersResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ServerOnNetwork_Encoding_DefaultBinary => LazyServerOnNetwork_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId FindServersOnNetworkRequest_Encoding_DefaultBinary => LazyFindServersOnNetworkRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId FindServersOnNetworkResponse_Encoding_DefaultBinary => LazyFindServersOnNetworkResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId UserTokenPolicy_Encoding_DefaultBinary => LazyUserTokenPolicy_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId EndpointDescription_Encoding_DefaultBinary => LazyEndpointDescription_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId GetEndpointsRequest_Encoding_DefaultBinary => LazyGetEndpointsRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId GetEndpointsResponse_Encoding_DefaultBinary => LazyGetEndpointsResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RegisteredServer_Encoding_DefaultBinary => LazyRegisteredServer_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RegisterServerRequest_Encoding_DefaultBinary => LazyRegisterServerRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RegisterServerResponse_Encoding_DefaultBinary => LazyRegisterServerResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DiscoveryConfiguration_Encoding_DefaultBinary => LazyDiscoveryConfiguration_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId MdnsDiscoveryConfiguration_Encoding_DefaultBinary => LazyMdnsDiscoveryConfiguration_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RegisterServer2Request_Encoding_DefaultBinary => LazyRegisterServer2Request_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RegisterServer2Response_Encoding_DefaultBinary => LazyRegisterServer2Response_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ChannelSecurityToken_Encoding_DefaultBinary => LazyChannelSecurityToken_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId OpenSecureChannelRequest_Encoding_DefaultBinary => LazyOpenSecureChannelRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId OpenSecureChannelResponse_Encoding_DefaultBinary => LazyOpenSecureChannelResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CloseSecureChannelRequest_Encoding_DefaultBinary => LazyCloseSecureChannelRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CloseSecureChannelResponse_Encoding_DefaultBinary => LazyCloseSecureChannelResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId SignedSoftwareCertificate_Encoding_DefaultBinary => LazySignedSoftwareCertificate_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId SignatureData_Encoding_DefaultBinary => LazySignatureData_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CreateSessionRequest_Encoding_DefaultBinary => LazyCreateSessionRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CreateSessionResponse_Encoding_DefaultBinary => LazyCreateSessionResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId UserIdentityToken_Encoding_DefaultBinary => LazyUserIdentityToken_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AnonymousIdentityToken_Encoding_DefaultBinary => LazyAnonymousIdentityToken_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId UserNameIdentityToken_Encoding_DefaultBinary => LazyUserNameIdentityToken_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId X509IdentityToken_Encoding_DefaultBinary => LazyX509IdentityToken_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId IssuedIdentityToken_Encoding_DefaultBinary => LazyIssuedIdentityToken_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ActivateSessionRequest_Encoding_DefaultBinary => LazyActivateSessionRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ActivateSessionResponse_Encoding_DefaultBinary => LazyActivateSessionResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CloseSessionRequest_Encoding_DefaultBinary => LazyCloseSessionRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CloseSessionResponse_Encoding_DefaultBinary => LazyCloseSessionResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CancelRequest_Encoding_DefaultBinary => LazyCancelRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId CancelResponse_Encoding_DefaultBinary => LazyCancelResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId NodeAttributes_Encoding_DefaultBinary => LazyNodeAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ObjectAttributes_Encoding_DefaultBinary => LazyObjectAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId VariableAttributes_Encoding_DefaultBinary => LazyVariableAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId MethodAttributes_Encoding_DefaultBinary => LazyMethodAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ObjectTypeAttributes_Encoding_DefaultBinary => LazyObjectTypeAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId VariableTypeAttributes_Encoding_DefaultBinary => LazyVariableTypeAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ReferenceTypeAttributes_Encoding_DefaultBinary => LazyReferenceTypeAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DataTypeAttributes_Encoding_DefaultBinary => LazyDataTypeAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ViewAttributes_Encoding_DefaultBinary => LazyViewAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId GenericAttributeValue_Encoding_DefaultBinary => LazyGenericAttributeValue_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId GenericAttributes_Encoding_DefaultBinary => LazyGenericAttributes_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AddNodesItem_Encoding_DefaultBinary => LazyAddNodesItem_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AddNodesResult_Encoding_DefaultBinary => LazyAddNodesResult_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AddNodesRequest_Encoding_DefaultBinary => LazyAddNodesRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AddNodesResponse_Encoding_DefaultBinary => LazyAddNodesResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AddReferencesItem_Encoding_DefaultBinary => LazyAddReferencesItem_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AddReferencesRequest_Encoding_DefaultBinary => LazyAddReferencesRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AddReferencesResponse_Encoding_DefaultBinary => LazyAddReferencesResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DeleteNodesItem_Encoding_DefaultBinary => LazyDeleteNodesItem_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DeleteNodesRequest_Encoding_DefaultBinary => LazyDeleteNodesRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DeleteNodesResponse_Encoding_DefaultBinary => LazyDeleteNodesResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DeleteReferencesItem_Encoding_DefaultBinary => LazyDeleteReferencesItem_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DeleteReferencesRequest_Encoding_DefaultBinary => LazyDeleteReferencesRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId DeleteReferencesResponse_Encoding_DefaultBinary => LazyDeleteReferencesResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ViewDescription_Encoding_DefaultBinary => LazyViewDescription_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowseDescription_Encoding_DefaultBinary => LazyBrowseDescription_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ReferenceDescription_Encoding_DefaultBinary => LazyReferenceDescription_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowseResult_Encoding_DefaultBinary => LazyBrowseResult_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowseRequest_Encoding_DefaultBinary => LazyBrowseRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowseResponse_Encoding_DefaultBinary => LazyBrowseResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowseNextRequest_Encoding_DefaultBinary => LazyBrowseNextRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowseNextResponse_Encoding_DefaultBinary => LazyBrowseNextResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RelativePathElement_Encoding_DefaultBinary => LazyRelativePathElement_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RelativePath_Encoding_DefaultBinary => LazyRelativePath_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowsePath_Encoding_DefaultBinary => LazyBrowsePath_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowsePathTarget_Encoding_DefaultBinary => LazyBrowsePathTarget_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId BrowsePathResult_Encoding_DefaultBinary => LazyBrowsePathResult_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId TranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultBinary => LazyTranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId TranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultBinary => LazyTranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RegisterNodesRequest_Encoding_DefaultBinary => LazyRegisterNodesRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId RegisterNodesResponse_Encoding_DefaultBinary => LazyRegisterNodesResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId UnregisterNodesRequest_Encoding_DefaultBinary => LazyUnregisterNodesRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId UnregisterNodesResponse_Encoding_DefaultBinary => LazyUnregisterNodesResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId EndpointConfiguration_Encoding_DefaultBinary => LazyEndpointConfiguration_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId QueryDataDescription_Encoding_DefaultBinary => LazyQueryDataDescription_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId NodeTypeDescription_Encoding_DefaultBinary => LazyNodeTypeDescription_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId QueryDataSet_Encoding_DefaultBinary => LazyQueryDataSet_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId NodeReference_Encoding_DefaultBinary => LazyNodeReference_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ContentFilterElement_Encoding_DefaultBinary => LazyContentFilterElement_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ContentFilter_Encoding_DefaultBinary => LazyContentFilter_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId FilterOperand_Encoding_DefaultBinary => LazyFilterOperand_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ElementOperand_Encoding_DefaultBinary => LazyElementOperand_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId LiteralOperand_Encoding_DefaultBinary => LazyLiteralOperand_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId AttributeOperand_Encoding_DefaultBinary => LazyAttributeOperand_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId SimpleAttributeOperand_Encoding_DefaultBinary => LazySimpleAttributeOperand_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ContentFilterElementResult_Encoding_DefaultBinary => LazyContentFilterElementResult_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ContentFilterResult_Encoding_DefaultBinary => LazyContentFilterResult_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ParsingResult_Encoding_DefaultBinary => LazyParsingResult_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId QueryFirstRequest_Encoding_DefaultBinary => LazyQueryFirstRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId QueryFirstResponse_Encoding_DefaultBinary => LazyQueryFirstResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId QueryNextRequest_Encoding_DefaultBinary => LazyQueryNextRequest_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId QueryNextResponse_Encoding_DefaultBinary => LazyQueryNextResponse_Encoding_DefaultBinary.Value;
		[NotNull]
		public static UANodeId ReadValueId_Encoding_DefaultBinary => LazyReadValueId_Encoding_DefaultBinary.Value;
	}
}
