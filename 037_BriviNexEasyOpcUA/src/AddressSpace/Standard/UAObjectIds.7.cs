#region Using directives

using System;
using JetBrains.Annotations;
// ReSharper disable InconsistentNaming
// ReSharper disable ArrangeThisQualifier
// ReSharper disable SuggestUseVarKeywordEvident

#endregion

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Defines unique integer nodeId values.
    /// </summary>
    public static partial class UAObjectIds
    {
        /// <summary>
        /// Defines the XML-encoded for the RedundantServerDataType.
        /// </summary>
        [NotNull]
        public static UANodeId RedundantServerDataType_Encoding_DefaultXml => LazyRedundantServerDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the EndpointUrlListDataType.
        /// </summary>
        [NotNull]
        public static UANodeId EndpointUrlListDataType_Encoding_DefaultXml => LazyEndpointUrlListDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the NetworkGroupDataType.
        /// </summary>
        [NotNull]
        public static UANodeId NetworkGroupDataType_Encoding_DefaultXml => LazyNetworkGroupDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the SamplingIntervalDiagnosticsDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SamplingIntervalDiagnosticsDataType_Encoding_DefaultXml => LazySamplingIntervalDiagnosticsDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the ServerDiagnosticsSummaryDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ServerDiagnosticsSummaryDataType_Encoding_DefaultXml => LazyServerDiagnosticsSummaryDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the ServerStatusDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ServerStatusDataType_Encoding_DefaultXml => LazyServerStatusDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the SessionDiagnosticsDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SessionDiagnosticsDataType_Encoding_DefaultXml => LazySessionDiagnosticsDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the SessionSecurityDiagnosticsDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SessionSecurityDiagnosticsDataType_Encoding_DefaultXml => LazySessionSecurityDiagnosticsDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the ServiceCounterDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ServiceCounterDataType_Encoding_DefaultXml => LazyServiceCounterDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the StatusResult.
        /// </summary>
        [NotNull]
        public static UANodeId StatusResult_Encoding_DefaultXml => LazyStatusResult_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the SubscriptionDiagnosticsDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SubscriptionDiagnosticsDataType_Encoding_DefaultXml => LazySubscriptionDiagnosticsDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the ModelChangeStructureDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ModelChangeStructureDataType_Encoding_DefaultXml => LazyModelChangeStructureDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the SemanticChangeStructureDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SemanticChangeStructureDataType_Encoding_DefaultXml => LazySemanticChangeStructureDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the Range.
        /// </summary>
        [NotNull]
        public static UANodeId Range_Encoding_DefaultXml => LazyRange_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the EUInformation.
        /// </summary>
        [NotNull]
        public static UANodeId EUInformation_Encoding_DefaultXml => LazyEUInformation_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the ComplexNumberType.
        /// </summary>
        [NotNull]
        public static UANodeId ComplexNumberType_Encoding_DefaultXml => LazyComplexNumberType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the DoubleComplexNumberType.
        /// </summary>
        [NotNull]
        public static UANodeId DoubleComplexNumberType_Encoding_DefaultXml => LazyDoubleComplexNumberType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the AxisInformation.
        /// </summary>
        [NotNull]
        public static UANodeId AxisInformation_Encoding_DefaultXml => LazyAxisInformation_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the XVType.
        /// </summary>
        [NotNull]
        public static UANodeId XVType_Encoding_DefaultXml => LazyXVType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the ProgramDiagnosticDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ProgramDiagnosticDataType_Encoding_DefaultXml => LazyProgramDiagnosticDataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the ProgramDiagnostic2DataType.
        /// </summary>
        [NotNull]
        public static UANodeId ProgramDiagnostic2DataType_Encoding_DefaultXml => LazyProgramDiagnostic2DataType_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the XML-encoded for the Annotation.
        /// </summary>
        [NotNull]
        public static UANodeId Annotation_Encoding_DefaultXml => LazyAnnotation_Encoding_DefaultXml.Value;

        /// <summary>
        /// Defines the JSON-encoded for the Union.
        /// </summary>
        [NotNull]
        public static UANodeId Union_Encoding_DefaultJson => LazyUnion_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the KeyValuePair.
        /// </summary>
        [NotNull]
        public static UANodeId KeyValuePair_Encoding_DefaultJson => LazyKeyValuePair_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the AdditionalParametersType.
        /// </summary>
        [NotNull]
        public static UANodeId AdditionalParametersType_Encoding_DefaultJson => LazyAdditionalParametersType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the EphemeralKeyType.
        /// </summary>
        [NotNull]
        public static UANodeId EphemeralKeyType_Encoding_DefaultJson => LazyEphemeralKeyType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the EndpointType.
        /// </summary>
        [NotNull]
        public static UANodeId EndpointType_Encoding_DefaultJson => LazyEndpointType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the BitFieldDefinition.
        /// </summary>
        [NotNull]
        public static UANodeId BitFieldDefinition_Encoding_DefaultJson => LazyBitFieldDefinition_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the RationalNumber.
        /// </summary>
        [NotNull]
        public static UANodeId RationalNumber_Encoding_DefaultJson => LazyRationalNumber_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the Vector.
        /// </summary>
        [NotNull]
        public static UANodeId Vector_Encoding_DefaultJson => LazyVector_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ThreeDVector.
        /// </summary>
        [NotNull]
        public static UANodeId ThreeDVector_Encoding_DefaultJson => LazyThreeDVector_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the CartesianCoordinates.
        /// </summary>
        [NotNull]
        public static UANodeId CartesianCoordinates_Encoding_DefaultJson => LazyCartesianCoordinates_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ThreeDCartesianCoordinates.
        /// </summary>
        [NotNull]
        public static UANodeId ThreeDCartesianCoordinates_Encoding_DefaultJson => LazyThreeDCartesianCoordinates_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the Orientation.
        /// </summary>
        [NotNull]
        public static UANodeId Orientation_Encoding_DefaultJson => LazyOrientation_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ThreeDOrientation.
        /// </summary>
        [NotNull]
        public static UANodeId ThreeDOrientation_Encoding_DefaultJson => LazyThreeDOrientation_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the Frame.
        /// </summary>
        [NotNull]
        public static UANodeId Frame_Encoding_DefaultJson => LazyFrame_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ThreeDFrame.
        /// </summary>
        [NotNull]
        public static UANodeId ThreeDFrame_Encoding_DefaultJson => LazyThreeDFrame_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the IdentityMappingRuleType.
        /// </summary>
        [NotNull]
        public static UANodeId IdentityMappingRuleType_Encoding_DefaultJson => LazyIdentityMappingRuleType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the CurrencyUnitType.
        /// </summary>
        [NotNull]
        public static UANodeId CurrencyUnitType_Encoding_DefaultJson => LazyCurrencyUnitType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the AnnotationDataType.
        /// </summary>
        [NotNull]
        public static UANodeId AnnotationDataType_Encoding_DefaultJson => LazyAnnotationDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the LinearConversionDataType.
        /// </summary>
        [NotNull]
        public static UANodeId LinearConversionDataType_Encoding_DefaultJson => LazyLinearConversionDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the QuantityDimension.
        /// </summary>
        [NotNull]
        public static UANodeId QuantityDimension_Encoding_DefaultJson => LazyQuantityDimension_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the TrustListDataType.
        /// </summary>
        [NotNull]
        public static UANodeId TrustListDataType_Encoding_DefaultJson => LazyTrustListDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the TransactionErrorType.
        /// </summary>
        [NotNull]
        public static UANodeId TransactionErrorType_Encoding_DefaultJson => LazyTransactionErrorType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DecimalDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DecimalDataType_Encoding_DefaultJson => LazyDecimalDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataTypeSchemaHeader.
        /// </summary>
        [NotNull]
        public static UANodeId DataTypeSchemaHeader_Encoding_DefaultJson => LazyDataTypeSchemaHeader_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataTypeDescription.
        /// </summary>
        [NotNull]
        public static UANodeId DataTypeDescription_Encoding_DefaultJson => LazyDataTypeDescription_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the StructureDescription.
        /// </summary>
        [NotNull]
        public static UANodeId StructureDescription_Encoding_DefaultJson => LazyStructureDescription_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the EnumDescription.
        /// </summary>
        [NotNull]
        public static UANodeId EnumDescription_Encoding_DefaultJson => LazyEnumDescription_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the SimpleTypeDescription.
        /// </summary>
        [NotNull]
        public static UANodeId SimpleTypeDescription_Encoding_DefaultJson => LazySimpleTypeDescription_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the UABinaryFileDataType.
        /// </summary>
        [NotNull]
        public static UANodeId UABinaryFileDataType_Encoding_DefaultJson => LazyUABinaryFileDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PortableQualifiedName.
        /// </summary>
        [NotNull]
        public static UANodeId PortableQualifiedName_Encoding_DefaultJson => LazyPortableQualifiedName_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PortableNodeId.
        /// </summary>
        [NotNull]
        public static UANodeId PortableNodeId_Encoding_DefaultJson => LazyPortableNodeId_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the UnsignedRationalNumber.
        /// </summary>
        [NotNull]
        public static UANodeId UnsignedRationalNumber_Encoding_DefaultJson => LazyUnsignedRationalNumber_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataSetMetaDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DataSetMetaDataType_Encoding_DefaultJson => LazyDataSetMetaDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the FieldMetaData.
        /// </summary>
        [NotNull]
        public static UANodeId FieldMetaData_Encoding_DefaultJson => LazyFieldMetaData_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ConfigurationVersionDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ConfigurationVersionDataType_Encoding_DefaultJson => LazyConfigurationVersionDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PublishedDataSetDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetDataType_Encoding_DefaultJson => LazyPublishedDataSetDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PublishedDataSetSourceDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetSourceDataType_Encoding_DefaultJson => LazyPublishedDataSetSourceDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PublishedVariableDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedVariableDataType_Encoding_DefaultJson => LazyPublishedVariableDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PublishedDataItemsDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataItemsDataType_Encoding_DefaultJson => LazyPublishedDataItemsDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PublishedEventsDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedEventsDataType_Encoding_DefaultJson => LazyPublishedEventsDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PublishedDataSetCustomSourceDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetCustomSourceDataType_Encoding_DefaultJson => LazyPublishedDataSetCustomSourceDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataSetWriterDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DataSetWriterDataType_Encoding_DefaultJson => LazyDataSetWriterDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataSetWriterTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DataSetWriterTransportDataType_Encoding_DefaultJson => LazyDataSetWriterTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataSetWriterMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DataSetWriterMessageDataType_Encoding_DefaultJson => LazyDataSetWriterMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PubSubGroupDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubGroupDataType_Encoding_DefaultJson => LazyPubSubGroupDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the WriterGroupDataType.
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupDataType_Encoding_DefaultJson => LazyWriterGroupDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the WriterGroupTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupTransportDataType_Encoding_DefaultJson => LazyWriterGroupTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the WriterGroupMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId WriterGroupMessageDataType_Encoding_DefaultJson => LazyWriterGroupMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PubSubConnectionDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConnectionDataType_Encoding_DefaultJson => LazyPubSubConnectionDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ConnectionTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ConnectionTransportDataType_Encoding_DefaultJson => LazyConnectionTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the NetworkAddressDataType.
        /// </summary>
        [NotNull]
        public static UANodeId NetworkAddressDataType_Encoding_DefaultJson => LazyNetworkAddressDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the NetworkAddressUrlDataType.
        /// </summary>
        [NotNull]
        public static UANodeId NetworkAddressUrlDataType_Encoding_DefaultJson => LazyNetworkAddressUrlDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReaderGroupDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupDataType_Encoding_DefaultJson => LazyReaderGroupDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReaderGroupTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupTransportDataType_Encoding_DefaultJson => LazyReaderGroupTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReaderGroupMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ReaderGroupMessageDataType_Encoding_DefaultJson => LazyReaderGroupMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataSetReaderDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DataSetReaderDataType_Encoding_DefaultJson => LazyDataSetReaderDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataSetReaderTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DataSetReaderTransportDataType_Encoding_DefaultJson => LazyDataSetReaderTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataSetReaderMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DataSetReaderMessageDataType_Encoding_DefaultJson => LazyDataSetReaderMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the SubscribedDataSetDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SubscribedDataSetDataType_Encoding_DefaultJson => LazySubscribedDataSetDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the TargetVariablesDataType.
        /// </summary>
        [NotNull]
        public static UANodeId TargetVariablesDataType_Encoding_DefaultJson => LazyTargetVariablesDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the FieldTargetDataType.
        /// </summary>
        [NotNull]
        public static UANodeId FieldTargetDataType_Encoding_DefaultJson => LazyFieldTargetDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the SubscribedDataSetMirrorDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SubscribedDataSetMirrorDataType_Encoding_DefaultJson => LazySubscribedDataSetMirrorDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PubSubConfigurationDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationDataType_Encoding_DefaultJson => LazyPubSubConfigurationDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the StandaloneSubscribedDataSetRefDataType.
        /// </summary>
        [NotNull]
        public static UANodeId StandaloneSubscribedDataSetRefDataType_Encoding_DefaultJson => LazyStandaloneSubscribedDataSetRefDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the StandaloneSubscribedDataSetDataType.
        /// </summary>
        [NotNull]
        public static UANodeId StandaloneSubscribedDataSetDataType_Encoding_DefaultJson => LazyStandaloneSubscribedDataSetDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the SecurityGroupDataType.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupDataType_Encoding_DefaultJson => LazySecurityGroupDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PubSubKeyPushTargetDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetDataType_Encoding_DefaultJson => LazyPubSubKeyPushTargetDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PubSubConfiguration2DataType.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfiguration2DataType_Encoding_DefaultJson => LazyPubSubConfiguration2DataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the UadpWriterGroupMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId UadpWriterGroupMessageDataType_Encoding_DefaultJson => LazyUadpWriterGroupMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the UadpDataSetWriterMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId UadpDataSetWriterMessageDataType_Encoding_DefaultJson => LazyUadpDataSetWriterMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the UadpDataSetReaderMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId UadpDataSetReaderMessageDataType_Encoding_DefaultJson => LazyUadpDataSetReaderMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the JsonWriterGroupMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId JsonWriterGroupMessageDataType_Encoding_DefaultJson => LazyJsonWriterGroupMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the JsonDataSetWriterMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId JsonDataSetWriterMessageDataType_Encoding_DefaultJson => LazyJsonDataSetWriterMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the JsonDataSetReaderMessageDataType.
        /// </summary>
        [NotNull]
        public static UANodeId JsonDataSetReaderMessageDataType_Encoding_DefaultJson => LazyJsonDataSetReaderMessageDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the QosDataType.
        /// </summary>
        [NotNull]
        public static UANodeId QosDataType_Encoding_DefaultJson => LazyQosDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the TransmitQosDataType.
        /// </summary>
        [NotNull]
        public static UANodeId TransmitQosDataType_Encoding_DefaultJson => LazyTransmitQosDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the TransmitQosPriorityDataType.
        /// </summary>
        [NotNull]
        public static UANodeId TransmitQosPriorityDataType_Encoding_DefaultJson => LazyTransmitQosPriorityDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReceiveQosDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ReceiveQosDataType_Encoding_DefaultJson => LazyReceiveQosDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReceiveQosPriorityDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ReceiveQosPriorityDataType_Encoding_DefaultJson => LazyReceiveQosPriorityDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DatagramConnectionTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DatagramConnectionTransportDataType_Encoding_DefaultJson => LazyDatagramConnectionTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DatagramConnectionTransport2DataType.
        /// </summary>
        [NotNull]
        public static UANodeId DatagramConnectionTransport2DataType_Encoding_DefaultJson => LazyDatagramConnectionTransport2DataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DatagramWriterGroupTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DatagramWriterGroupTransportDataType_Encoding_DefaultJson => LazyDatagramWriterGroupTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DatagramWriterGroupTransport2DataType.
        /// </summary>
        [NotNull]
        public static UANodeId DatagramWriterGroupTransport2DataType_Encoding_DefaultJson => LazyDatagramWriterGroupTransport2DataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DatagramDataSetReaderTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId DatagramDataSetReaderTransportDataType_Encoding_DefaultJson => LazyDatagramDataSetReaderTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the BrokerConnectionTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId BrokerConnectionTransportDataType_Encoding_DefaultJson => LazyBrokerConnectionTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the BrokerWriterGroupTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId BrokerWriterGroupTransportDataType_Encoding_DefaultJson => LazyBrokerWriterGroupTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the BrokerDataSetWriterTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId BrokerDataSetWriterTransportDataType_Encoding_DefaultJson => LazyBrokerDataSetWriterTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the BrokerDataSetReaderTransportDataType.
        /// </summary>
        [NotNull]
        public static UANodeId BrokerDataSetReaderTransportDataType_Encoding_DefaultJson => LazyBrokerDataSetReaderTransportDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PubSubConfigurationRefDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationRefDataType_Encoding_DefaultJson => LazyPubSubConfigurationRefDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PubSubConfigurationValueDataType.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationValueDataType_Encoding_DefaultJson => LazyPubSubConfigurationValueDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the AliasNameDataType.
        /// </summary>
        [NotNull]
        public static UANodeId AliasNameDataType_Encoding_DefaultJson => LazyAliasNameDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the UserManagementDataType.
        /// </summary>
        [NotNull]
        public static UANodeId UserManagementDataType_Encoding_DefaultJson => LazyUserManagementDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the PriorityMappingEntryType.
        /// </summary>
        [NotNull]
        public static UANodeId PriorityMappingEntryType_Encoding_DefaultJson => LazyPriorityMappingEntryType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReferenceDescriptionDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ReferenceDescriptionDataType_Encoding_DefaultJson => LazyReferenceDescriptionDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReferenceListEntryDataType.
        /// </summary>
        [NotNull]
        public static UANodeId ReferenceListEntryDataType_Encoding_DefaultJson => LazyReferenceListEntryDataType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the RolePermissionType.
        /// </summary>
        [NotNull]
        public static UANodeId RolePermissionType_Encoding_DefaultJson => LazyRolePermissionType_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataTypeDefinition.
        /// </summary>
        [NotNull]
        public static UANodeId DataTypeDefinition_Encoding_DefaultJson => LazyDataTypeDefinition_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the StructureField.
        /// </summary>
        [NotNull]
        public static UANodeId StructureField_Encoding_DefaultJson => LazyStructureField_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the StructureDefinition.
        /// </summary>
        [NotNull]
        public static UANodeId StructureDefinition_Encoding_DefaultJson => LazyStructureDefinition_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the EnumDefinition.
        /// </summary>
        [NotNull]
        public static UANodeId EnumDefinition_Encoding_DefaultJson => LazyEnumDefinition_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the Node.
        /// </summary>
        [NotNull]
        public static UANodeId Node_Encoding_DefaultJson => LazyNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the InstanceNode.
        /// </summary>
        [NotNull]
        public static UANodeId InstanceNode_Encoding_DefaultJson => LazyInstanceNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the TypeNode.
        /// </summary>
        [NotNull]
        public static UANodeId TypeNode_Encoding_DefaultJson => LazyTypeNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ObjectNode.
        /// </summary>
        [NotNull]
        public static UANodeId ObjectNode_Encoding_DefaultJson => LazyObjectNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ObjectTypeNode.
        /// </summary>
        [NotNull]
        public static UANodeId ObjectTypeNode_Encoding_DefaultJson => LazyObjectTypeNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the VariableNode.
        /// </summary>
        [NotNull]
        public static UANodeId VariableNode_Encoding_DefaultJson => LazyVariableNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the VariableTypeNode.
        /// </summary>
        [NotNull]
        public static UANodeId VariableTypeNode_Encoding_DefaultJson => LazyVariableTypeNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReferenceTypeNode.
        /// </summary>
        [NotNull]
        public static UANodeId ReferenceTypeNode_Encoding_DefaultJson => LazyReferenceTypeNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the MethodNode.
        /// </summary>
        [NotNull]
        public static UANodeId MethodNode_Encoding_DefaultJson => LazyMethodNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ViewNode.
        /// </summary>
        [NotNull]
        public static UANodeId ViewNode_Encoding_DefaultJson => LazyViewNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the DataTypeNode.
        /// </summary>
        [NotNull]
        public static UANodeId DataTypeNode_Encoding_DefaultJson => LazyDataTypeNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the ReferenceNode.
        /// </summary>
        [NotNull]
        public static UANodeId ReferenceNode_Encoding_DefaultJson => LazyReferenceNode_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the Argument.
        /// </summary>
        [NotNull]
        public static UANodeId Argument_Encoding_DefaultJson => LazyArgument_Encoding_DefaultJson.Value;

        /// <summary>
        /// Defines the JSON-encoded for the EnumValueType.
        /// </summary>
        [NotNull]
        public static UANodeId EnumValueType_Encoding_DefaultJson => LazyEnumValueType_Encoding_DefaultJson.Value;
    }
}
