using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    ///     Numeric node IDs of standard variables.
    /// </summary>
    public static partial class UAVariableIds
    {
        /// <summary>
        ///     OpcUa_XmlSchema_UadpDataSetWriterMessageDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_UadpDataSetWriterMessageDataType
        {
            // Reading this property creates the identifier on first use only; every later read
            // returns the same cached UANodeId, so callers may compare by reference within one
            // process.
            get => LazyOpcUa_XmlSchema_UadpDataSetWriterMessageDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_UadpDataSetReaderMessageDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_UadpDataSetReaderMessageDataType
        {
            // The NotNull promise above depends on the lazy factory never yielding null; if that
            // factory changes, the annotation must still hold.
            get => LazyOpcUa_XmlSchema_UadpDataSetReaderMessageDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_JsonWriterGroupMessageDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_JsonWriterGroupMessageDataType
        {
            // Startup pays no cost for identifiers that are never read, because nothing is built
            // until the Value of the lazy holder is touched.
            get => LazyOpcUa_XmlSchema_JsonWriterGroupMessageDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_JsonDataSetWriterMessageDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_JsonDataSetWriterMessageDataType
        {
            // If building the identifier throws, the exception surfaces here, at the first read,
            // rather than when the class is loaded.
            get => LazyOpcUa_XmlSchema_JsonDataSetWriterMessageDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_JsonDataSetReaderMessageDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_JsonDataSetReaderMessageDataType
        {
            get => LazyOpcUa_XmlSchema_JsonDataSetReaderMessageDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_QosDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_QosDataType
        {
            // Renaming this property changes the public name clients use to address the node; the
            // value it returns stays the same.
            get => LazyOpcUa_XmlSchema_QosDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_TransmitQosDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_TransmitQosDataType
        {
            // Each property reads its own lazy holder; pairing a property with another holder's
            // field would silently return the wrong node.
            get => LazyOpcUa_XmlSchema_TransmitQosDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_TransmitQosPriorityDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_TransmitQosPriorityDataType
        {
            // Repeated reads in a loop are cheap: after the first access the value is stored and
            // no new identifier is allocated.
            get => LazyOpcUa_XmlSchema_TransmitQosPriorityDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ReceiveQosDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ReceiveQosDataType
        {
            // The summary text repeats the property name because the identifier itself is only
            // meaningful as a key into the standard address space.
            get => LazyOpcUa_XmlSchema_ReceiveQosDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ReceiveQosPriorityDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ReceiveQosPriorityDataType
        {
            // This follows the same one-time creation rule as the other entries, so the first read
            // from any thread decides when allocation happens.
            get => LazyOpcUa_XmlSchema_ReceiveQosPriorityDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DatagramConnectionTransportDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DatagramConnectionTransportDataType
        {
            // The Transport2 variant further down is a distinct node with its own holder; the two
            // must not share a field.
            get => LazyOpcUa_XmlSchema_DatagramConnectionTransportDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DatagramConnectionTransport2DataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DatagramConnectionTransport2DataType
        {
            // This is kept separate from the plain DatagramConnectionTransport entry, and each
            // resolves to its own identifier.
            get => LazyOpcUa_XmlSchema_DatagramConnectionTransport2DataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DatagramWriterGroupTransportDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DatagramWriterGroupTransportDataType
        {
            // Same lazy pattern; the cached value lives for the lifetime of the static class.
            get => LazyOpcUa_XmlSchema_DatagramWriterGroupTransportDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DatagramWriterGroupTransport2DataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DatagramWriterGroupTransport2DataType
        {
            // The "2" suffix is part of the standard name and is kept exactly, so lookups by name
            // match the node.
            get => LazyOpcUa_XmlSchema_DatagramWriterGroupTransport2DataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DatagramDataSetReaderTransportDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DatagramDataSetReaderTransportDataType
        {
            // The returned instance is shared by all callers, so code that receives it should
            // treat it as read-only.
            get => LazyOpcUa_XmlSchema_DatagramDataSetReaderTransportDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_BrokerConnectionTransportDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_BrokerConnectionTransportDataType
        {
            get => LazyOpcUa_XmlSchema_BrokerConnectionTransportDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_BrokerWriterGroupTransportDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_BrokerWriterGroupTransportDataType
        {
            get => LazyOpcUa_XmlSchema_BrokerWriterGroupTransportDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_BrokerDataSetWriterTransportDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_BrokerDataSetWriterTransportDataType
        {
            get => LazyOpcUa_XmlSchema_BrokerDataSetWriterTransportDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_BrokerDataSetReaderTransportDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_BrokerDataSetReaderTransportDataType
        {
            // The Broker entries from here follow the same per-property lazy holder rule as the
            // Datagram ones above.
            get => LazyOpcUa_XmlSchema_BrokerDataSetReaderTransportDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_PubSubConfigurationRefDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_PubSubConfigurationRefDataType
        {
            get => LazyOpcUa_XmlSchema_PubSubConfigurationRefDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_PubSubConfigurationValueDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_PubSubConfigurationValueDataType
        {
            get => LazyOpcUa_XmlSchema_PubSubConfigurationValueDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_AliasNameDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_AliasNameDataType
        {
            get => LazyOpcUa_XmlSchema_AliasNameDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_UserManagementDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_UserManagementDataType
        {
            get => LazyOpcUa_XmlSchema_UserManagementDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_PriorityMappingEntryType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_PriorityMappingEntryType
        {
            get => LazyOpcUa_XmlSchema_PriorityMappingEntryType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ReferenceDescriptionDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ReferenceDescriptionDataType
        {
            get => LazyOpcUa_XmlSchema_ReferenceDescriptionDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ReferenceListEntryDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ReferenceListEntryDataType
        {
            get => LazyOpcUa_XmlSchema_ReferenceListEntryDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_RolePermissionType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_RolePermissionType
        {
            get => LazyOpcUa_XmlSchema_RolePermissionType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DataTypeDefinition.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DataTypeDefinition
        {
            // DataTypeDefinition and the structure and enum entries that follow are independent
            // identifiers, each created on first read.
            get => LazyOpcUa_XmlSchema_DataTypeDefinition.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_StructureField.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_StructureField
        {
            get => LazyOpcUa_XmlSchema_StructureField.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_StructureDefinition.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_StructureDefinition
        {
            get => LazyOpcUa_XmlSchema_StructureDefinition.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EnumDefinition.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EnumDefinition
        {
            get => LazyOpcUa_XmlSchema_EnumDefinition.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_Argument.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_Argument
        {
            get => LazyOpcUa_XmlSchema_Argument.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EnumValueType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EnumValueType
        {
            get => LazyOpcUa_XmlSchema_EnumValueType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EnumField.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EnumField
        {
            get => LazyOpcUa_XmlSchema_EnumField.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_OptionSet.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_OptionSet
        {
            // Reading one property never forces creation of any other entry in this catalogue.
            get => LazyOpcUa_XmlSchema_OptionSet.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_TimeZoneDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_TimeZoneDataType
        {
            get => LazyOpcUa_XmlSchema_TimeZoneDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ApplicationDescription.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ApplicationDescription
        {
            get => LazyOpcUa_XmlSchema_ApplicationDescription.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ServerOnNetwork.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ServerOnNetwork
        {
            get => LazyOpcUa_XmlSchema_ServerOnNetwork.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_UserTokenPolicy.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_UserTokenPolicy
        {
            get => LazyOpcUa_XmlSchema_UserTokenPolicy.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EndpointDescription.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EndpointDescription
        {
            get => LazyOpcUa_XmlSchema_EndpointDescription.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_RegisteredServer.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_RegisteredServer
        {
            get => LazyOpcUa_XmlSchema_RegisteredServer.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DiscoveryConfiguration.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DiscoveryConfiguration
        {
            get => LazyOpcUa_XmlSchema_DiscoveryConfiguration.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_MdnsDiscoveryConfiguration.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_MdnsDiscoveryConfiguration
        {
            get => LazyOpcUa_XmlSchema_MdnsDiscoveryConfiguration.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_SignedSoftwareCertificate.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_SignedSoftwareCertificate
        {
            get => LazyOpcUa_XmlSchema_SignedSoftwareCertificate.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_UserIdentityToken.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_UserIdentityToken
        {
            // The identity token entries below each have their own holder; reading
            // UserIdentityToken does not create the derived token identifiers.
            get => LazyOpcUa_XmlSchema_UserIdentityToken.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_AnonymousIdentityToken.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_AnonymousIdentityToken
        {
            get => LazyOpcUa_XmlSchema_AnonymousIdentityToken.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_UserNameIdentityToken.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_UserNameIdentityToken
        {
            get => LazyOpcUa_XmlSchema_UserNameIdentityToken.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_X509IdentityToken.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_X509IdentityToken
        {
            get => LazyOpcUa_XmlSchema_X509IdentityToken.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_IssuedIdentityToken.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_IssuedIdentityToken
        {
            get => LazyOpcUa_XmlSchema_IssuedIdentityToken.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_AddNodesItem.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_AddNodesItem
        {
            get => LazyOpcUa_XmlSchema_AddNodesItem.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_AddReferencesItem.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_AddReferencesItem
        {
            get => LazyOpcUa_XmlSchema_AddReferencesItem.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DeleteNodesItem.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DeleteNodesItem
        {
            get => LazyOpcUa_XmlSchema_DeleteNodesItem.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DeleteReferencesItem.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DeleteReferencesItem
        {
            get => LazyOpcUa_XmlSchema_DeleteReferencesItem.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_RelativePathElement.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_RelativePathElement
        {
            get => LazyOpcUa_XmlSchema_RelativePathElement.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_RelativePath.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_RelativePath
        {
            // RelativePath and RelativePathElement are separate nodes, and each is returned from
            // its own lazy holder.
            get => LazyOpcUa_XmlSchema_RelativePath.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EndpointConfiguration.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EndpointConfiguration
        {
            get => LazyOpcUa_XmlSchema_EndpointConfiguration.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ContentFilterElement.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ContentFilterElement
        {
            get => LazyOpcUa_XmlSchema_ContentFilterElement.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ContentFilter.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ContentFilter
        {
            get => LazyOpcUa_XmlSchema_ContentFilter.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_FilterOperand.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_FilterOperand
        {
            get => LazyOpcUa_XmlSchema_FilterOperand.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ElementOperand.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ElementOperand
        {
            get => LazyOpcUa_XmlSchema_ElementOperand.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_LiteralOperand.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_LiteralOperand
        {
            get => LazyOpcUa_XmlSchema_LiteralOperand.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_AttributeOperand.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_AttributeOperand
        {
            get => LazyOpcUa_XmlSchema_AttributeOperand.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_SimpleAttributeOperand.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_SimpleAttributeOperand
        {
            // SimpleAttributeOperand and AttributeOperand are distinct entries; swapping their
            // holders would return the other node without any error.
            get => LazyOpcUa_XmlSchema_SimpleAttributeOperand.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ModificationInfo.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ModificationInfo
        {
            get => LazyOpcUa_XmlSchema_ModificationInfo.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_HistoryEvent.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_HistoryEvent
        {
            get => LazyOpcUa_XmlSchema_HistoryEvent.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_HistoryModifiedEvent.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_HistoryModifiedEvent
        {
            get => LazyOpcUa_XmlSchema_HistoryModifiedEvent.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_MonitoringFilter.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_MonitoringFilter
        {
            get => LazyOpcUa_XmlSchema_MonitoringFilter.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EventFilter.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EventFilter
        {
            get => LazyOpcUa_XmlSchema_EventFilter.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_AggregateConfiguration.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_AggregateConfiguration
        {
            get => LazyOpcUa_XmlSchema_AggregateConfiguration.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_HistoryEventFieldList.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_HistoryEventFieldList
        {
            get => LazyOpcUa_XmlSchema_HistoryEventFieldList.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_BuildInfo.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_BuildInfo
        {
            get => LazyOpcUa_XmlSchema_BuildInfo.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_RedundantServerDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_RedundantServerDataType
        {
            get => LazyOpcUa_XmlSchema_RedundantServerDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EndpointUrlListDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EndpointUrlListDataType
        {
            get => LazyOpcUa_XmlSchema_EndpointUrlListDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_NetworkGroupDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_NetworkGroupDataType
        {
            get => LazyOpcUa_XmlSchema_NetworkGroupDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_SamplingIntervalDiagnosticsDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_SamplingIntervalDiagnosticsDataType
        {
            get => LazyOpcUa_XmlSchema_SamplingIntervalDiagnosticsDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ServerDiagnosticsSummaryDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ServerDiagnosticsSummaryDataType
        {
            get => LazyOpcUa_XmlSchema_ServerDiagnosticsSummaryDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ServerStatusDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ServerStatusDataType
        {
            // Diagnostics entries follow the same rule: built on first read, then reused.
            get => LazyOpcUa_XmlSchema_ServerStatusDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_SessionDiagnosticsDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_SessionDiagnosticsDataType
        {
            get => LazyOpcUa_XmlSchema_SessionDiagnosticsDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_SessionSecurityDiagnosticsDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_SessionSecurityDiagnosticsDataType
        {
            get => LazyOpcUa_XmlSchema_SessionSecurityDiagnosticsDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ServiceCounterDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ServiceCounterDataType
        {
            get => LazyOpcUa_XmlSchema_ServiceCounterDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_StatusResult.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_StatusResult
        {
            get => LazyOpcUa_XmlSchema_StatusResult.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_SubscriptionDiagnosticsDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_SubscriptionDiagnosticsDataType
        {
            get => LazyOpcUa_XmlSchema_SubscriptionDiagnosticsDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ModelChangeStructureDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ModelChangeStructureDataType
        {
            get => LazyOpcUa_XmlSchema_ModelChangeStructureDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_SemanticChangeStructureDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_SemanticChangeStructureDataType
        {
            get => LazyOpcUa_XmlSchema_SemanticChangeStructureDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_Range.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_Range
        {
            get => LazyOpcUa_XmlSchema_Range.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_EUInformation.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_EUInformation
        {
            get => LazyOpcUa_XmlSchema_EUInformation.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ComplexNumberType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ComplexNumberType
        {
            get => LazyOpcUa_XmlSchema_ComplexNumberType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_DoubleComplexNumberType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_DoubleComplexNumberType
        {
            get => LazyOpcUa_XmlSchema_DoubleComplexNumberType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_AxisInformation.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_AxisInformation
        {
            get => LazyOpcUa_XmlSchema_AxisInformation.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_XVType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_XVType
        {
            get => LazyOpcUa_XmlSchema_XVType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ProgramDiagnosticDataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ProgramDiagnosticDataType
        {
            get => LazyOpcUa_XmlSchema_ProgramDiagnosticDataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_ProgramDiagnostic2DataType.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_ProgramDiagnostic2DataType
        {
            // ProgramDiagnostic2DataType is a separate node from ProgramDiagnosticDataType above,
            // with its own holder.
            get => LazyOpcUa_XmlSchema_ProgramDiagnostic2DataType.Value;
        }

        /// <summary>
        ///     OpcUa_XmlSchema_Annotation.
        /// </summary>
        [NotNull]
        // ReSharper disable once ConvertToConstant.Global
        public static UANodeId OpcUa_XmlSchema_Annotation
        {
            // This is the last entry in this part of the partial class; further identifiers may be
            // declared in other parts using the same pattern.
            get => LazyOpcUa_XmlSchema_Annotation.Value;
        }

        /// <summary>
        /// The method has an empty body, so it checks nothing at run time; the UsedImplicitly
        /// attribute tells JetBrains analysers that it is reached without a direct call, which
        /// keeps it from being reported or removed.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private static void ClassInvariant()
        {
        }

    }
}
