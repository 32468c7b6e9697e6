/*
 * Publishes, as static read-only properties of UAObjectIds, the node ids whose names mark them as
 * default JSON encodings of standard UA types. Every getter in this file reads the Value of a
 * field with the same name plus a Lazy prefix, so what each property returns, and when it is
 * built, depends on that field. The properties take no arguments, share no state with one another,
 * and need no call order. The JetBrains NotNull attribute on each one states a contract for static
 * analysis. It adds no check at run time.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Defines UA objects.
    /// </summary>
    public static partial class UAObjectIds
    {
        /// <summary>
        /// EnumField_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId EnumField_Encoding_DefaultJson
        {
            // Returns LazyEnumField_Encoding_DefaultJson.Value on each read. The property has no
            // setter, so callers cannot swap the id. The NotNull promise holds only if that
            // field's Value never yields null, since nothing here tests it.
            get { return LazyEnumField_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// OptionSet_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId OptionSet_Encoding_DefaultJson
        {
            // Reads only its own Lazy-prefixed field. Touching this property does not evaluate the
            // field behind EnumField_Encoding_DefaultJson or any other property.
            get { return LazyOptionSet_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// TimeZoneDataType_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId TimeZoneDataType_Encoding_DefaultJson
        {
            get { return LazyTimeZoneDataType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ApplicationDescription_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ApplicationDescription_Encoding_DefaultJson
        {
            get { return LazyApplicationDescription_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RequestHeader_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RequestHeader_Encoding_DefaultJson
        {
            // RequestHeader and ResponseHeader, just below, are separate properties with separate
            // backing fields. Code that needs both ids must read each one.
            get { return LazyRequestHeader_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ResponseHeader_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ResponseHeader_Encoding_DefaultJson
        {
            get { return LazyResponseHeader_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ServiceFault_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ServiceFault_Encoding_DefaultJson
        {
            get { return LazyServiceFault_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// SessionlessInvokeRequestType_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId SessionlessInvokeRequestType_Encoding_DefaultJson
        {
            // SessionlessInvokeRequestType keeps the "Type" suffix in its property name, unlike
            // most request entries here. Lookups must use the name as written.
            get { return LazySessionlessInvokeRequestType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// SessionlessInvokeResponseType_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId SessionlessInvokeResponseType_Encoding_DefaultJson
        {
            get { return LazySessionlessInvokeResponseType_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// FindServersRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId FindServersRequest_Encoding_DefaultJson
        {
            // FindServersRequest and FindServersResponse are distinct ids. Using the request id
            // where the response encoding is meant returns a different node without any error from
            // this class.
            get { return LazyFindServersRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// FindServersResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId FindServersResponse_Encoding_DefaultJson
        {
            get { return LazyFindServersResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ServerOnNetwork_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ServerOnNetwork_Encoding_DefaultJson
        {
            get { return LazyServerOnNetwork_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// FindServersOnNetworkRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId FindServersOnNetworkRequest_Encoding_DefaultJson
        {
            get { return LazyFindServersOnNetworkRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// FindServersOnNetworkResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId FindServersOnNetworkResponse_Encoding_DefaultJson
        {
            get { return LazyFindServersOnNetworkResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UserTokenPolicy_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UserTokenPolicy_Encoding_DefaultJson
        {
            get { return LazyUserTokenPolicy_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// EndpointDescription_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId EndpointDescription_Encoding_DefaultJson
        {
            get { return LazyEndpointDescription_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// GetEndpointsRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId GetEndpointsRequest_Encoding_DefaultJson
        {
            get { return LazyGetEndpointsRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// GetEndpointsResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId GetEndpointsResponse_Encoding_DefaultJson
        {
            get { return LazyGetEndpointsResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RegisteredServer_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RegisteredServer_Encoding_DefaultJson
        {
            get { return LazyRegisteredServer_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RegisterServerRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RegisterServerRequest_Encoding_DefaultJson
        {
            get { return LazyRegisterServerRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RegisterServerResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RegisterServerResponse_Encoding_DefaultJson
        {
            get { return LazyRegisterServerResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DiscoveryConfiguration_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DiscoveryConfiguration_Encoding_DefaultJson
        {
            get { return LazyDiscoveryConfiguration_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// MdnsDiscoveryConfiguration_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId MdnsDiscoveryConfiguration_Encoding_DefaultJson
        {
            get { return LazyMdnsDiscoveryConfiguration_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RegisterServer2Request_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RegisterServer2Request_Encoding_DefaultJson
        {
            // The "2" belongs to the property name RegisterServer2Request and its backing field.
            // It is a separate entry from RegisterServerRequest above, not an overload.
            get { return LazyRegisterServer2Request_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RegisterServer2Response_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RegisterServer2Response_Encoding_DefaultJson
        {
            get { return LazyRegisterServer2Response_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ChannelSecurityToken_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ChannelSecurityToken_Encoding_DefaultJson
        {
            get { return LazyChannelSecurityToken_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// OpenSecureChannelRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId OpenSecureChannelRequest_Encoding_DefaultJson
        {
            // OpenSecureChannelRequest follows the same pattern as every getter here. It returns
            // the cached field's Value, so repeated reads cost only a field access after the field
            // has produced its value.
            get { return LazyOpenSecureChannelRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// OpenSecureChannelResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId OpenSecureChannelResponse_Encoding_DefaultJson
        {
            get { return LazyOpenSecureChannelResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CloseSecureChannelRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CloseSecureChannelRequest_Encoding_DefaultJson
        {
            get { return LazyCloseSecureChannelRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CloseSecureChannelResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CloseSecureChannelResponse_Encoding_DefaultJson
        {
            get { return LazyCloseSecureChannelResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// SignedSoftwareCertificate_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId SignedSoftwareCertificate_Encoding_DefaultJson
        {
            get { return LazySignedSoftwareCertificate_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// SignatureData_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId SignatureData_Encoding_DefaultJson
        {
            get { return LazySignatureData_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CreateSessionRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CreateSessionRequest_Encoding_DefaultJson
        {
            get { return LazyCreateSessionRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CreateSessionResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CreateSessionResponse_Encoding_DefaultJson
        {
            get { return LazyCreateSessionResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UserIdentityToken_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UserIdentityToken_Encoding_DefaultJson
        {
            // UserIdentityToken and the Anonymous, UserName, X509 and Issued token entries below
            // are independent properties. This class does not relate them, so any grouping of them
            // lives in the callers.
            get { return LazyUserIdentityToken_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AnonymousIdentityToken_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AnonymousIdentityToken_Encoding_DefaultJson
        {
            get { return LazyAnonymousIdentityToken_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UserNameIdentityToken_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UserNameIdentityToken_Encoding_DefaultJson
        {
            get { return LazyUserNameIdentityToken_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// X509IdentityToken_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId X509IdentityToken_Encoding_DefaultJson
        {
            get { return LazyX509IdentityToken_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// IssuedIdentityToken_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId IssuedIdentityToken_Encoding_DefaultJson
        {
            get { return LazyIssuedIdentityToken_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ActivateSessionRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ActivateSessionRequest_Encoding_DefaultJson
        {
            get { return LazyActivateSessionRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ActivateSessionResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ActivateSessionResponse_Encoding_DefaultJson
        {
            get { return LazyActivateSessionResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CloseSessionRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CloseSessionRequest_Encoding_DefaultJson
        {
            get { return LazyCloseSessionRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CloseSessionResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CloseSessionResponse_Encoding_DefaultJson
        {
            get { return LazyCloseSessionResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CancelRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CancelRequest_Encoding_DefaultJson
        {
            get { return LazyCancelRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// CancelResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId CancelResponse_Encoding_DefaultJson
        {
            get { return LazyCancelResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// NodeAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId NodeAttributes_Encoding_DefaultJson
        {
            // NodeAttributes and the attribute entries that follow each have their own
            // Lazy-prefixed field. Adding a new entry means adding both a property and a field
            // that share the name.
            get { return LazyNodeAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ObjectAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ObjectAttributes_Encoding_DefaultJson
        {
            get { return LazyObjectAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// VariableAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId VariableAttributes_Encoding_DefaultJson
        {
            get { return LazyVariableAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// MethodAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId MethodAttributes_Encoding_DefaultJson
        {
            get { return LazyMethodAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ObjectTypeAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ObjectTypeAttributes_Encoding_DefaultJson
        {
            get { return LazyObjectTypeAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// VariableTypeAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId VariableTypeAttributes_Encoding_DefaultJson
        {
            get { return LazyVariableTypeAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReferenceTypeAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReferenceTypeAttributes_Encoding_DefaultJson
        {
            get { return LazyReferenceTypeAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DataTypeAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DataTypeAttributes_Encoding_DefaultJson
        {
            get { return LazyDataTypeAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ViewAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ViewAttributes_Encoding_DefaultJson
        {
            get { return LazyViewAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// GenericAttributeValue_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId GenericAttributeValue_Encoding_DefaultJson
        {
            get { return LazyGenericAttributeValue_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// GenericAttributes_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId GenericAttributes_Encoding_DefaultJson
        {
            get { return LazyGenericAttributes_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AddNodesItem_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AddNodesItem_Encoding_DefaultJson
        {
            get { return LazyAddNodesItem_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AddNodesResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AddNodesResult_Encoding_DefaultJson
        {
            get { return LazyAddNodesResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AddNodesRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AddNodesRequest_Encoding_DefaultJson
        {
            // AddNodesRequest is one of several Item/Result/Request/Response groups whose members
            // this class keeps as unrelated static properties. The class never ties a request id
            // to its response id.
            get { return LazyAddNodesRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AddNodesResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AddNodesResponse_Encoding_DefaultJson
        {
            get { return LazyAddNodesResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AddReferencesItem_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AddReferencesItem_Encoding_DefaultJson
        {
            get { return LazyAddReferencesItem_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AddReferencesRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AddReferencesRequest_Encoding_DefaultJson
        {
            get { return LazyAddReferencesRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AddReferencesResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AddReferencesResponse_Encoding_DefaultJson
        {
            get { return LazyAddReferencesResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteNodesItem_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteNodesItem_Encoding_DefaultJson
        {
            get { return LazyDeleteNodesItem_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteNodesRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteNodesRequest_Encoding_DefaultJson
        {
            get { return LazyDeleteNodesRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteNodesResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteNodesResponse_Encoding_DefaultJson
        {
            get { return LazyDeleteNodesResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteReferencesItem_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteReferencesItem_Encoding_DefaultJson
        {
            get { return LazyDeleteReferencesItem_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteReferencesRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteReferencesRequest_Encoding_DefaultJson
        {
            get { return LazyDeleteReferencesRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteReferencesResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteReferencesResponse_Encoding_DefaultJson
        {
            get { return LazyDeleteReferencesResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ViewDescription_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ViewDescription_Encoding_DefaultJson
        {
            get { return LazyViewDescription_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowseDescription_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowseDescription_Encoding_DefaultJson
        {
            get { return LazyBrowseDescription_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReferenceDescription_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReferenceDescription_Encoding_DefaultJson
        {
            get { return LazyReferenceDescription_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowseResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowseResult_Encoding_DefaultJson
        {
            get { return LazyBrowseResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowseRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowseRequest_Encoding_DefaultJson
        {
            // BrowseRequest and BrowseNextRequest, further down, are separate ids. A caller that
            // handles continuation must pick the BrowseNext entries on its own.
            get { return LazyBrowseRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowseResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowseResponse_Encoding_DefaultJson
        {
            get { return LazyBrowseResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowseNextRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowseNextRequest_Encoding_DefaultJson
        {
            get { return LazyBrowseNextRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowseNextResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowseNextResponse_Encoding_DefaultJson
        {
            get { return LazyBrowseNextResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RelativePathElement_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RelativePathElement_Encoding_DefaultJson
        {
            get { return LazyRelativePathElement_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RelativePath_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RelativePath_Encoding_DefaultJson
        {
            get { return LazyRelativePath_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowsePath_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowsePath_Encoding_DefaultJson
        {
            get { return LazyBrowsePath_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowsePathTarget_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowsePathTarget_Encoding_DefaultJson
        {
            get { return LazyBrowsePathTarget_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// BrowsePathResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId BrowsePathResult_Encoding_DefaultJson
        {
            get { return LazyBrowsePathResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// TranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId TranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultJson
        {
            // The names in this file, this long one included, must match their Lazy-prefixed
            // fields exactly, because each getter names its field directly.
            get { return LazyTranslateBrowsePathsToNodeIdsRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// TranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId TranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultJson
        {
            get { return LazyTranslateBrowsePathsToNodeIdsResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RegisterNodesRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RegisterNodesRequest_Encoding_DefaultJson
        {
            get { return LazyRegisterNodesRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// RegisterNodesResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId RegisterNodesResponse_Encoding_DefaultJson
        {
            get { return LazyRegisterNodesResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UnregisterNodesRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UnregisterNodesRequest_Encoding_DefaultJson
        {
            get { return LazyUnregisterNodesRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UnregisterNodesResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UnregisterNodesResponse_Encoding_DefaultJson
        {
            get { return LazyUnregisterNodesResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// EndpointConfiguration_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId EndpointConfiguration_Encoding_DefaultJson
        {
            get { return LazyEndpointConfiguration_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// QueryDataDescription_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId QueryDataDescription_Encoding_DefaultJson
        {
            get { return LazyQueryDataDescription_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// NodeTypeDescription_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId NodeTypeDescription_Encoding_DefaultJson
        {
            get { return LazyNodeTypeDescription_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// QueryDataSet_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId QueryDataSet_Encoding_DefaultJson
        {
            get { return LazyQueryDataSet_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// NodeReference_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId NodeReference_Encoding_DefaultJson
        {
            get { return LazyNodeReference_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ContentFilterElement_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ContentFilterElement_Encoding_DefaultJson
        {
            get { return LazyContentFilterElement_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ContentFilter_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ContentFilter_Encoding_DefaultJson
        {
            get { return LazyContentFilter_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// FilterOperand_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId FilterOperand_Encoding_DefaultJson
        {
            // FilterOperand and the Element, Literal, Attribute and SimpleAttribute operand
            // entries below are flat siblings. This class expresses no inheritance among them.
            get { return LazyFilterOperand_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ElementOperand_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ElementOperand_Encoding_DefaultJson
        {
            get { return LazyElementOperand_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// LiteralOperand_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId LiteralOperand_Encoding_DefaultJson
        {
            get { return LazyLiteralOperand_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// AttributeOperand_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId AttributeOperand_Encoding_DefaultJson
        {
            get { return LazyAttributeOperand_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// SimpleAttributeOperand_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId SimpleAttributeOperand_Encoding_DefaultJson
        {
            get { return LazySimpleAttributeOperand_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ContentFilterElementResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ContentFilterElementResult_Encoding_DefaultJson
        {
            get { return LazyContentFilterElementResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ContentFilterResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ContentFilterResult_Encoding_DefaultJson
        {
            get { return LazyContentFilterResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ParsingResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ParsingResult_Encoding_DefaultJson
        {
            get { return LazyParsingResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// QueryFirstRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId QueryFirstRequest_Encoding_DefaultJson
        {
            get { return LazyQueryFirstRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// QueryFirstResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId QueryFirstResponse_Encoding_DefaultJson
        {
            get { return LazyQueryFirstResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// QueryNextRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId QueryNextRequest_Encoding_DefaultJson
        {
            get { return LazyQueryNextRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// QueryNextResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId QueryNextResponse_Encoding_DefaultJson
        {
            get { return LazyQueryNextResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadValueId_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadValueId_Encoding_DefaultJson
        {
            get { return LazyReadValueId_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadRequest_Encoding_DefaultJson
        {
            // ReadRequest returns whatever its backing field's Value holds. If that field fails
            // while building its value, the failure surfaces to the caller of this getter, since
            // nothing here catches it.
            get { return LazyReadRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadResponse_Encoding_DefaultJson
        {
            get { return LazyReadResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryReadValueId_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryReadValueId_Encoding_DefaultJson
        {
            get { return LazyHistoryReadValueId_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryReadResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryReadResult_Encoding_DefaultJson
        {
            get { return LazyHistoryReadResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryReadDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryReadDetails_Encoding_DefaultJson
        {
            get { return LazyHistoryReadDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadEventDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadEventDetails_Encoding_DefaultJson
        {
            get { return LazyReadEventDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadEventDetails2_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadEventDetails2_Encoding_DefaultJson
        {
            // The "2" is part of the name ReadEventDetails2 and of its field. It is a separate
            // entry from ReadEventDetails just above.
            get { return LazyReadEventDetails2_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadRawModifiedDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadRawModifiedDetails_Encoding_DefaultJson
        {
            get { return LazyReadRawModifiedDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadProcessedDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadProcessedDetails_Encoding_DefaultJson
        {
            get { return LazyReadProcessedDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadAtTimeDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadAtTimeDetails_Encoding_DefaultJson
        {
            get { return LazyReadAtTimeDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ReadAnnotationDataDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ReadAnnotationDataDetails_Encoding_DefaultJson
        {
            get { return LazyReadAnnotationDataDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryData_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryData_Encoding_DefaultJson
        {
            get { return LazyHistoryData_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// ModificationInfo_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId ModificationInfo_Encoding_DefaultJson
        {
            get { return LazyModificationInfo_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryModifiedData_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryModifiedData_Encoding_DefaultJson
        {
            get { return LazyHistoryModifiedData_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryEvent_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryEvent_Encoding_DefaultJson
        {
            get { return LazyHistoryEvent_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryModifiedEvent_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryModifiedEvent_Encoding_DefaultJson
        {
            get { return LazyHistoryModifiedEvent_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryReadRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryReadRequest_Encoding_DefaultJson
        {
            // HistoryReadRequest reads its own field only. The HistoryReadDetails family above is
            // not consulted when this property is read.
            get { return LazyHistoryReadRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryReadResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryReadResponse_Encoding_DefaultJson
        {
            get { return LazyHistoryReadResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// WriteValue_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId WriteValue_Encoding_DefaultJson
        {
            get { return LazyWriteValue_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// WriteRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId WriteRequest_Encoding_DefaultJson
        {
            // WriteRequest sits between WriteValue and WriteResponse. Each of the three has its
            // own Lazy-prefixed field, and reading one never evaluates the others.
            get { return LazyWriteRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// WriteResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId WriteResponse_Encoding_DefaultJson
        {
            get { return LazyWriteResponse_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryUpdateDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryUpdateDetails_Encoding_DefaultJson
        {
            get { return LazyHistoryUpdateDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UpdateDataDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UpdateDataDetails_Encoding_DefaultJson
        {
            get { return LazyUpdateDataDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UpdateStructureDataDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UpdateStructureDataDetails_Encoding_DefaultJson
        {
            get { return LazyUpdateStructureDataDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// UpdateEventDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId UpdateEventDetails_Encoding_DefaultJson
        {
            get { return LazyUpdateEventDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteRawModifiedDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteRawModifiedDetails_Encoding_DefaultJson
        {
            get { return LazyDeleteRawModifiedDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteAtTimeDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteAtTimeDetails_Encoding_DefaultJson
        {
            get { return LazyDeleteAtTimeDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// DeleteEventDetails_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId DeleteEventDetails_Encoding_DefaultJson
        {
            get { return LazyDeleteEventDetails_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryUpdateResult_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryUpdateResult_Encoding_DefaultJson
        {
            get { return LazyHistoryUpdateResult_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryUpdateRequest_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryUpdateRequest_Encoding_DefaultJson
        {
            // HistoryUpdateRequest is paired by name with HistoryUpdateResponse below, but the two
            // are independent getters with independent fields.
            get { return LazyHistoryUpdateRequest_Encoding_DefaultJson.Value; }
        }

        /// <summary>
        /// HistoryUpdateResponse_Encoding_DefaultJson
        /// </summary>
        [NotNull]
        public static UANodeId HistoryUpdateResponse_Encoding_DefaultJson
        {
            // Last entry of this partial class in this file. Like every other getter here, it
            // returns the matching field's Value with no setter and no runtime null check.
            get { return LazyHistoryUpdateResponse_Encoding_DefaultJson.Value; }
        }
    }
}
