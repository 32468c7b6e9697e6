/*
 * Exposes a fixed set of data type identifiers as read-only static UANodeId properties. Each
 * getter only returns the Value of its own backing member, named Lazy followed by the property
 * name. No getter reads another property or any shared field, so the properties can be read in any
 * order and any number of times with no setup call first. The class is static and partial and
 * marked ComVisible(false), so COM clients do not see it. Warning 1591 is switched off around the
 * class, so these public members compile without XML doc comments.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
[ComVisible(false)]
public static partial class UADataTypeIds
{
    /// <summary>
    /// Every property below has this same one-line shape: a getter that forwards to the Value of
    /// its matching Lazy-prefixed member, and no setter, so callers can read an identifier but
    /// never replace it. Whatever work produces the value sits behind that member; this getter adds
    /// no caching, locking, copying or validation of its own. If Value throws, the exception passes
    /// straight out of this getter, because nothing here catches it.
    /// </summary>
    [NotNull] public static UANodeId BaseDataType
    {
        // [NotNull] is a JetBrains annotation that only informs analysis tools. If Value ever
        // produced null, this line would return it unchanged, with no runtime check between the
        // member and the caller.
        get { return LazyBaseDataType.Value; }
    }

    /// <summary>
    /// Number, Integer and UInteger each have their own backing member, separate from sized
    /// identifiers such as Int32 further down. Nothing in this class links one identifier to
    /// another, so a more general identifier is never computed from, or compared with, the specific
    /// ones here.
    /// </summary>
    [NotNull] public static UANodeId Number
    {
        get { return LazyNumber.Value; }
    }

    [NotNull] public static UANodeId Integer
    {
        get { return LazyInteger.Value; }
    }

    /// <summary>
    /// UInteger differs from Integer only in which backing member it reads. Writing LazyInteger
    /// here by mistake would still compile, because both have the same property type, and callers
    /// would quietly get the wrong identifier.
    /// </summary>
    [NotNull] public static UANodeId UInteger
    {
        get { return LazyUInteger.Value; }
    }

    [NotNull] public static UANodeId Enumeration
    {
        get { return LazyEnumeration.Value; }
    }

    /// <summary>
    /// Because this property is named Boolean, the simple name Boolean in an expression inside this
    /// class binds to this UANodeId and not to System.Boolean. For example, Boolean.Parse("true")
    /// written here would look for Parse on UANodeId and fail to compile. Write bool.Parse or
    /// System.Boolean.Parse instead. Declarations that use the name only as a type, such as Boolean
    /// flag, still resolve to System.Boolean.
    /// </summary>
    [NotNull] public static UANodeId Boolean
    {
        get { return LazyBoolean.Value; }
    }

    /// <summary>
    /// SByte, Byte, Int16, UInt16, Int32, UInt32, Int64, UInt64 and Double shadow the System types
    /// of the same name in the same way. For example, Int32.MaxValue inside this class means a
    /// member of this property, so use int.MaxValue there.
    /// </summary>
    [NotNull] public static UANodeId SByte
    {
        get { return LazySByte.Value; }
    }

    /// <summary>
    /// Byte and ByteString (further down) are distinct properties with distinct backing members.
    /// Reading one never touches the other.
    /// </summary>
    [NotNull] public static UANodeId Byte
    {
        get { return LazyByte.Value; }
    }

    [NotNull] public static UANodeId Int16
    {
        get { return LazyInt16.Value; }
    }

    [NotNull] public static UANodeId UInt16
    {
        get { return LazyUInt16.Value; }
    }

    [NotNull] public static UANodeId Int32
    {
        get { return LazyInt32.Value; }
    }

    [NotNull] public static UANodeId UInt32
    {
        get { return LazyUInt32.Value; }
    }

    [NotNull] public static UANodeId Int64
    {
        get { return LazyInt64.Value; }
    }

    [NotNull] public static UANodeId UInt64
    {
        get { return LazyUInt64.Value; }
    }

    /// <summary>
    /// Float matches no type in the System namespace, so unlike its neighbours Double and Int64, it
    /// shadows nothing when used in an expression inside this class.
    /// </summary>
    [NotNull] public static UANodeId Float
    {
        get { return LazyFloat.Value; }
    }

    [NotNull] public static UANodeId Double
    {
        get { return LazyDouble.Value; }
    }

    /// <summary>
    /// String shadows System.String in expressions here. For example, String.Empty or String.Join
    /// inside this class binds to this property and will not compile, so use string.Empty.
    /// UriString, TrimmedString and SemanticVersionString further down are separate properties that
    /// do not read this one.
    /// </summary>
    [NotNull] public static UANodeId String
    {
        get { return LazyString.Value; }
    }

    /// <summary>
    /// DateTime shadows System.DateTime in expressions inside this class. For example,
    /// DateTime.UtcNow written here resolves to this UANodeId and fails to compile, so use
    /// System.DateTime.UtcNow.
    /// </summary>
    [NotNull] public static UANodeId DateTime
    {
        get { return LazyDateTime.Value; }
    }

    /// <summary>
    /// Guid shadows System.Guid in the same way. Guid.NewGuid() inside this class needs the System
    /// prefix to reach the CLR type.
    /// </summary>
    [NotNull] public static UANodeId Guid
    {
        get { return LazyGuid.Value; }
    }

    [NotNull] public static UANodeId ByteString
    {
        get { return LazyByteString.Value; }
    }

    [NotNull] public static UANodeId XmlElement
    {
        get { return LazyXmlElement.Value; }
    }

    /// <summary>
    /// NodeId and ExpandedNodeId are values of type UANodeId like every other property here. They
    /// are not the UANodeId type itself, so code that needs the type must name UANodeId rather than
    /// either property.
    /// </summary>
    [NotNull] public static UANodeId NodeId
    {
        get { return LazyNodeId.Value; }
    }

    [NotNull] public static UANodeId ExpandedNodeId
    {
        get { return LazyExpandedNodeId.Value; }
    }

    [NotNull] public static UANodeId StatusCode
    {
        get { return LazyStatusCode.Value; }
    }

    [NotNull] public static UANodeId QualifiedName
    {
        get { return LazyQualifiedName.Value; }
    }

    [NotNull] public static UANodeId LocalizedText
    {
        get { return LazyLocalizedText.Value; }
    }

    /// <summary>
    /// Structure and Union (further down) read only their own backing members. No property here is
    /// derived from another one, so changing one member's value leaves every other getter's result
    /// as it was.
    /// </summary>
    [NotNull] public static UANodeId Structure
    {
        get { return LazyStructure.Value; }
    }

    [NotNull] public static UANodeId DataValue
    {
        get { return LazyDataValue.Value; }
    }

    [NotNull] public static UANodeId DiagnosticInfo
    {
        get { return LazyDiagnosticInfo.Value; }
    }

    /// <summary>
    /// Image and the ImageBMP, ImageGIF, ImageJPG and ImagePNG properties below are independent.
    /// Nothing in this class groups them or derives one from another.
    /// </summary>
    [NotNull] public static UANodeId Image
    {
        get { return LazyImage.Value; }
    }

    /// <summary>
    /// Decimal is a different property from DecimalDataType further down, and each reads its own
    /// member (LazyDecimal and LazyDecimalDataType). Picking the wrong one still compiles, since
    /// both return UANodeId. Decimal also shadows System.Decimal in expressions here, so
    /// Decimal.Parse inside this class needs decimal.Parse.
    /// </summary>
    [NotNull] public static UANodeId Decimal
    {
        get { return LazyDecimal.Value; }
    }

    [NotNull] public static UANodeId NamingRuleType
    {
        get { return LazyNamingRuleType.Value; }
    }

    [NotNull] public static UANodeId ImageBMP
    {
        get { return LazyImageBMP.Value; }
    }

    [NotNull] public static UANodeId ImageGIF
    {
        get { return LazyImageGIF.Value; }
    }

    [NotNull] public static UANodeId ImageJPG
    {
        get { return LazyImageJPG.Value; }
    }

    [NotNull] public static UANodeId ImagePNG
    {
        get { return LazyImagePNG.Value; }
    }

    [NotNull] public static UANodeId AudioDataType
    {
        get { return LazyAudioDataType.Value; }
    }

    [NotNull] public static UANodeId Union
    {
        get { return LazyUnion.Value; }
    }

    [NotNull] public static UANodeId UriString
    {
        get { return LazyUriString.Value; }
    }

    [NotNull] public static UANodeId RedundantServerMode
    {
        get { return LazyRedundantServerMode.Value; }
    }

    [NotNull] public static UANodeId BitFieldMaskDataType
    {
        get { return LazyBitFieldMaskDataType.Value; }
    }

    [NotNull] public static UANodeId SemanticVersionString
    {
        get { return LazySemanticVersionString.Value; }
    }

    /// <summary>
    /// Each property name is part of the public API of this static class. Renaming one breaks every
    /// caller that reads it, even though the backing member could be renamed along with it inside
    /// the class.
    /// </summary>
    [NotNull] public static UANodeId KeyValuePair
    {
        get { return LazyKeyValuePair.Value; }
    }

    [NotNull] public static UANodeId AdditionalParametersType
    {
        get { return LazyAdditionalParametersType.Value; }
    }

    [NotNull] public static UANodeId EphemeralKeyType
    {
        get { return LazyEphemeralKeyType.Value; }
    }

    [NotNull] public static UANodeId EndpointType
    {
        get { return LazyEndpointType.Value; }
    }

    /// <summary>
    /// The getter body must name its own Lazy-prefixed member exactly. A copy-paste that leaves the
    /// previous name, for example LazyEndpointType under Handle, compiles and silently returns the
    /// wrong identifier.
    /// </summary>
    [NotNull] public static UANodeId Handle
    {
        get { return LazyHandle.Value; }
    }

    [NotNull] public static UANodeId TrimmedString
    {
        get { return LazyTrimmedString.Value; }
    }

    [NotNull] public static UANodeId BitFieldDefinition
    {
        get { return LazyBitFieldDefinition.Value; }
    }

    [NotNull] public static UANodeId RationalNumber
    {
        get { return LazyRationalNumber.Value; }
    }

    [NotNull] public static UANodeId Vector
    {
        get { return LazyVector.Value; }
    }

    /// <summary>
    /// ThreeDVector, ThreeDCartesianCoordinates, ThreeDOrientation and ThreeDFrame each read their
    /// own member. They are not built from Vector, CartesianCoordinates, Orientation or Frame.
    /// </summary>
    [NotNull] public static UANodeId ThreeDVector
    {
        get { return LazyThreeDVector.Value; }
    }

    [NotNull] public static UANodeId CartesianCoordinates
    {
        get { return LazyCartesianCoordinates.Value; }
    }

    [NotNull] public static UANodeId ThreeDCartesianCoordinates
    {
        get { return LazyThreeDCartesianCoordinates.Value; }
    }

    [NotNull] public static UANodeId Orientation
    {
        get { return LazyOrientation.Value; }
    }

    [NotNull] public static UANodeId ThreeDOrientation
    {
        get { return LazyThreeDOrientation.Value; }
    }

    [NotNull] public static UANodeId Frame
    {
        get { return LazyFrame.Value; }
    }

    [NotNull] public static UANodeId ThreeDFrame
    {
        get { return LazyThreeDFrame.Value; }
    }

    [NotNull] public static UANodeId OpenFileMode
    {
        get { return LazyOpenFileMode.Value; }
    }

    [NotNull] public static UANodeId IdentityCriteriaType
    {
        get { return LazyIdentityCriteriaType.Value; }
    }

    [NotNull] public static UANodeId IdentityMappingRuleType
    {
        get { return LazyIdentityMappingRuleType.Value; }
    }

    [NotNull] public static UANodeId CurrencyUnitType
    {
        get { return LazyCurrencyUnitType.Value; }
    }

    [NotNull] public static UANodeId AnnotationDataType
    {
        get { return LazyAnnotationDataType.Value; }
    }

    [NotNull] public static UANodeId LinearConversionDataType
    {
        get { return LazyLinearConversionDataType.Value; }
    }

    [NotNull] public static UANodeId ConversionLimitEnum
    {
        get { return LazyConversionLimitEnum.Value; }
    }

    [NotNull] public static UANodeId QuantityDimension
    {
        get { return LazyQuantityDimension.Value; }
    }

    [NotNull] public static UANodeId AlarmMask
    {
        get { return LazyAlarmMask.Value; }
    }

    [NotNull] public static UANodeId TrustListValidationOptions
    {
        get { return LazyTrustListValidationOptions.Value; }
    }

    [NotNull] public static UANodeId TrustListMasks
    {
        get { return LazyTrustListMasks.Value; }
    }

    /// <summary>
    /// TrustListDataType, TrustListMasks and TrustListValidationOptions share a name prefix but
    /// nothing else here. Each getter stands alone, so they can be read in any order.
    /// </summary>
    [NotNull] public static UANodeId TrustListDataType
    {
        get { return LazyTrustListDataType.Value; }
    }

    [NotNull] public static UANodeId BaseConfigurationDataType
    {
        get { return LazyBaseConfigurationDataType.Value; }
    }

    [NotNull] public static UANodeId BaseConfigurationRecordDataType
    {
        get { return LazyBaseConfigurationRecordDataType.Value; }
    }

    [NotNull] public static UANodeId CertificateGroupDataType
    {
        get { return LazyCertificateGroupDataType.Value; }
    }

    [NotNull] public static UANodeId ConfigurationUpdateTargetType
    {
        get { return LazyConfigurationUpdateTargetType.Value; }
    }

    [NotNull] public static UANodeId ConfigurationUpdateType
    {
        get { return LazyConfigurationUpdateType.Value; }
    }

    [NotNull] public static UANodeId TransactionErrorType
    {
        get { return LazyTransactionErrorType.Value; }
    }

    [NotNull] public static UANodeId ApplicationConfigurationDataType
    {
        get { return LazyApplicationConfigurationDataType.Value; }
    }

    [NotNull] public static UANodeId ApplicationIdentityDataType
    {
        get { return LazyApplicationIdentityDataType.Value; }
    }

    [NotNull] public static UANodeId EndpointDataType
    {
        get { return LazyEndpointDataType.Value; }
    }

    [NotNull] public static UANodeId ServerEndpointDataType
    {
        get { return LazyServerEndpointDataType.Value; }
    }

    [NotNull] public static UANodeId SecuritySettingsDataType
    {
        get { return LazySecuritySettingsDataType.Value; }
    }

    [NotNull] public static UANodeId UserTokenSettingsDataType
    {
        get { return LazyUserTokenSettingsDataType.Value; }
    }

    [NotNull] public static UANodeId ServiceCertificateDataType
    {
        get { return LazyServiceCertificateDataType.Value; }
    }

    [NotNull] public static UANodeId AuthorizationServiceConfigurationDataType
    {
        get { return LazyAuthorizationServiceConfigurationDataType.Value; }
    }

    [NotNull] public static UANodeId DecimalDataType
    {
        get { return LazyDecimalDataType.Value; }
    }

    [NotNull] public static UANodeId DataTypeSchemaHeader
    {
        get { return LazyDataTypeSchemaHeader.Value; }
    }

    [NotNull] public static UANodeId DataTypeDescription
    {
        get { return LazyDataTypeDescription.Value; }
    }

    [NotNull] public static UANodeId StructureDescription
    {
        get { return LazyStructureDescription.Value; }
    }

    [NotNull] public static UANodeId EnumDescription
    {
        get { return LazyEnumDescription.Value; }
    }

    [NotNull] public static UANodeId SimpleTypeDescription
    {
        get { return LazySimpleTypeDescription.Value; }
    }

    [NotNull] public static UANodeId UABinaryFileDataType
    {
        get { return LazyUABinaryFileDataType.Value; }
    }

    [NotNull] public static UANodeId PortableQualifiedName
    {
        get { return LazyPortableQualifiedName.Value; }
    }

    [NotNull] public static UANodeId PortableNodeId
    {
        get { return LazyPortableNodeId.Value; }
    }

    [NotNull] public static UANodeId UnsignedRationalNumber
    {
        get { return LazyUnsignedRationalNumber.Value; }
    }

    /// <summary>
    /// From here to the end, names beginning with PubSub, DataSet, WriterGroup, ReaderGroup, Uadp,
    /// Json, Datagram and Broker make up one long run. Their order in the file has no effect on
    /// what any getter returns, so new entries can go anywhere in the class.
    /// </summary>
    [NotNull] public static UANodeId PubSubState
    {
        get { return LazyPubSubState.Value; }
    }

    [NotNull] public static UANodeId DataSetMetaDataType
    {
        get { return LazyDataSetMetaDataType.Value; }
    }

    [NotNull] public static UANodeId FieldMetaData
    {
        get { return LazyFieldMetaData.Value; }
    }

    [NotNull] public static UANodeId DataSetFieldFlags
    {
        get { return LazyDataSetFieldFlags.Value; }
    }

    [NotNull] public static UANodeId ConfigurationVersionDataType
    {
        get { return LazyConfigurationVersionDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedDataSetDataType
    {
        get { return LazyPublishedDataSetDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedDataSetSourceDataType
    {
        get { return LazyPublishedDataSetSourceDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedVariableDataType
    {
        get { return LazyPublishedVariableDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedDataItemsDataType
    {
        get { return LazyPublishedDataItemsDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedEventsDataType
    {
        get { return LazyPublishedEventsDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedDataSetCustomSourceDataType
    {
        get { return LazyPublishedDataSetCustomSourceDataType.Value; }
    }

    [NotNull] public static UANodeId ActionTargetDataType
    {
        get { return LazyActionTargetDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedActionDataType
    {
        get { return LazyPublishedActionDataType.Value; }
    }

    [NotNull] public static UANodeId ActionState
    {
        get { return LazyActionState.Value; }
    }

    [NotNull] public static UANodeId ActionMethodDataType
    {
        get { return LazyActionMethodDataType.Value; }
    }

    [NotNull] public static UANodeId PublishedActionMethodDataType
    {
        get { return LazyPublishedActionMethodDataType.Value; }
    }

    [NotNull] public static UANodeId DataSetFieldContentMask
    {
        get { return LazyDataSetFieldContentMask.Value; }
    }

    [NotNull] public static UANodeId DataSetWriterDataType
    {
        get { return LazyDataSetWriterDataType.Value; }
    }

    [NotNull] public static UANodeId DataSetWriterTransportDataType
    {
        get { return LazyDataSetWriterTransportDataType.Value; }
    }

    [NotNull] public static UANodeId DataSetWriterMessageDataType
    {
        get { return LazyDataSetWriterMessageDataType.Value; }
    }

    [NotNull] public static UANodeId PubSubGroupDataType
    {
        get { return LazyPubSubGroupDataType.Value; }
    }

    [NotNull] public static UANodeId WriterGroupDataType
    {
        get { return LazyWriterGroupDataType.Value; }
    }

    [NotNull] public static UANodeId WriterGroupTransportDataType
    {
        get { return LazyWriterGroupTransportDataType.Value; }
    }

    [NotNull] public static UANodeId WriterGroupMessageDataType
    {
        get { return LazyWriterGroupMessageDataType.Value; }
    }

    [NotNull] public static UANodeId PubSubConnectionDataType
    {
        get { return LazyPubSubConnectionDataType.Value; }
    }

    [NotNull] public static UANodeId ConnectionTransportDataType
    {
        get { return LazyConnectionTransportDataType.Value; }
    }

    [NotNull] public static UANodeId NetworkAddressDataType
    {
        get { return LazyNetworkAddressDataType.Value; }
    }

    [NotNull] public static UANodeId NetworkAddressUrlDataType
    {
        get { return LazyNetworkAddressUrlDataType.Value; }
    }

    [NotNull] public static UANodeId ReaderGroupDataType
    {
        get { return LazyReaderGroupDataType.Value; }
    }

    [NotNull] public static UANodeId ReaderGroupTransportDataType
    {
        get { return LazyReaderGroupTransportDataType.Value; }
    }

    [NotNull] public static UANodeId ReaderGroupMessageDataType
    {
        get { return LazyReaderGroupMessageDataType.Value; }
    }

    [NotNull] public static UANodeId DataSetReaderDataType
    {
        get { return LazyDataSetReaderDataType.Value; }
    }

    [NotNull] public static UANodeId DataSetReaderTransportDataType
    {
        get { return LazyDataSetReaderTransportDataType.Value; }
    }

    [NotNull] public static UANodeId DataSetReaderMessageDataType
    {
        get { return LazyDataSetReaderMessageDataType.Value; }
    }

    [NotNull] public static UANodeId SubscribedDataSetDataType
    {
        get { return LazySubscribedDataSetDataType.Value; }
    }

    [NotNull] public static UANodeId TargetVariablesDataType
    {
        get { return LazyTargetVariablesDataType.Value; }
    }

    [NotNull] public static UANodeId FieldTargetDataType
    {
        get { return LazyFieldTargetDataType.Value; }
    }

    [NotNull] public static UANodeId OverrideValueHandling
    {
        get { return LazyOverrideValueHandling.Value; }
    }

    [NotNull] public static UANodeId SubscribedDataSetMirrorDataType
    {
        get { return LazySubscribedDataSetMirrorDataType.Value; }
    }

    /// <summary>
    /// PubSubConfigurationDataType and PubSubConfiguration2DataType (further down) read different
    /// members. The 2 is part of the name, and reading one never yields the other's value.
    /// </summary>
    [NotNull] public static UANodeId PubSubConfigurationDataType
    {
        get { return LazyPubSubConfigurationDataType.Value; }
    }

    [NotNull] public static UANodeId StandaloneSubscribedDataSetRefDataType
    {
        get { return LazyStandaloneSubscribedDataSetRefDataType.Value; }
    }

    [NotNull] public static UANodeId StandaloneSubscribedDataSetDataType
    {
        get { return LazyStandaloneSubscribedDataSetDataType.Value; }
    }

    [NotNull] public static UANodeId SecurityGroupDataType
    {
        get { return LazySecurityGroupDataType.Value; }
    }

    [NotNull] public static UANodeId PubSubKeyPushTargetDataType
    {
        get { return LazyPubSubKeyPushTargetDataType.Value; }
    }

    [NotNull] public static UANodeId PubSubConfiguration2DataType
    {
        get { return LazyPubSubConfiguration2DataType.Value; }
    }

    [NotNull] public static UANodeId DataSetOrderingType
    {
        get { return LazyDataSetOrderingType.Value; }
    }

    /// <summary>
    /// UadpNetworkMessageContentMask and JsonNetworkMessageContentMask further down follow the same
    /// naming pattern but remain separate identifiers with separate backing members.
    /// </summary>
    [NotNull] public static UANodeId UadpNetworkMessageContentMask
    {
        get { return LazyUadpNetworkMessageContentMask.Value; }
    }

    [NotNull] public static UANodeId UadpWriterGroupMessageDataType
    {
        get { return LazyUadpWriterGroupMessageDataType.Value; }
    }

    [NotNull] public static UANodeId UadpDataSetMessageContentMask
    {
        get { return LazyUadpDataSetMessageContentMask.Value; }
    }

    [NotNull] public static UANodeId UadpDataSetWriterMessageDataType
    {
        get { return LazyUadpDataSetWriterMessageDataType.Value; }
    }

    [NotNull] public static UANodeId UadpDataSetReaderMessageDataType
    {
        get { return LazyUadpDataSetReaderMessageDataType.Value; }
    }

    [NotNull] public static UANodeId JsonNetworkMessageContentMask
    {
        get { return LazyJsonNetworkMessageContentMask.Value; }
    }

    [NotNull] public static UANodeId JsonWriterGroupMessageDataType
    {
        get { return LazyJsonWriterGroupMessageDataType.Value; }
    }

    [NotNull] public static UANodeId JsonDataSetMessageContentMask
    {
        get { return LazyJsonDataSetMessageContentMask.Value; }
    }

    [NotNull] public static UANodeId JsonDataSetWriterMessageDataType
    {
        get { return LazyJsonDataSetWriterMessageDataType.Value; }
    }

    [NotNull] public static UANodeId JsonDataSetReaderMessageDataType
    {
        get { return LazyJsonDataSetReaderMessageDataType.Value; }
    }

    [NotNull] public static UANodeId QosDataType
    {
        get { return LazyQosDataType.Value; }
    }

    [NotNull] public static UANodeId TransmitQosDataType
    {
        get { return LazyTransmitQosDataType.Value; }
    }

    [NotNull] public static UANodeId TransmitQosPriorityDataType
    {
        get { return LazyTransmitQosPriorityDataType.Value; }
    }

    [NotNull] public static UANodeId ReceiveQosDataType
    {
        get { return LazyReceiveQosDataType.Value; }
    }

    [NotNull] public static UANodeId ReceiveQosPriorityDataType
    {
        get { return LazyReceiveQosPriorityDataType.Value; }
    }

    [NotNull] public static UANodeId DatagramConnectionTransportDataType
    {
        get { return LazyDatagramConnectionTransportDataType.Value; }
    }

    /// <summary>
    /// DatagramConnectionTransport2DataType, like DatagramWriterGroupTransport2DataType below, is
    /// independent of the property without the 2. Code meant to accept either one has to compare
    /// against both.
    /// </summary>
    [NotNull] public static UANodeId DatagramConnectionTransport2DataType
    {
        get { return LazyDatagramConnectionTransport2DataType.Value; }
    }

    [NotNull] public static UANodeId DatagramWriterGroupTransportDataType
    {
        get { return LazyDatagramWriterGroupTransportDataType.Value; }
    }

    [NotNull] public static UANodeId DatagramWriterGroupTransport2DataType
    {
        get { return LazyDatagramWriterGroupTransport2DataType.Value; }
    }

    [NotNull] public static UANodeId DatagramDataSetReaderTransportDataType
    {
        get { return LazyDatagramDataSetReaderTransportDataType.Value; }
    }

    [NotNull] public static UANodeId DtlsPubSubConnectionDataType
    {
        get { return LazyDtlsPubSubConnectionDataType.Value; }
    }

    [NotNull] public static UANodeId BrokerConnectionTransportDataType
    {
        get { return LazyBrokerConnectionTransportDataType.Value; }
    }

    [NotNull] public static UANodeId BrokerTransportQualityOfService
    {
        get { return LazyBrokerTransportQualityOfService.Value; }
    }

    [NotNull] public static UANodeId BrokerWriterGroupTransportDataType
    {
        get { return LazyBrokerWriterGroupTransportDataType.Value; }
    }

    [NotNull] public static UANodeId BrokerDataSetWriterTransportDataType
    {
        get { return LazyBrokerDataSetWriterTransportDataType.Value; }
    }

    [NotNull] public static UANodeId BrokerDataSetReaderTransportDataType
    {
        get { return LazyBrokerDataSetReaderTransportDataType.Value; }
    }

    /// <summary>
    /// PubSubConfigurationRefMask, PubSubConfigurationRefDataType and
    /// PubSubConfigurationValueDataType each forward to their own member. None of them checks or
    /// combines the others.
    /// </summary>
    [NotNull] public static UANodeId PubSubConfigurationRefMask
    {
        get { return LazyPubSubConfigurationRefMask.Value; }
    }

    [NotNull] public static UANodeId PubSubConfigurationRefDataType
    {
        get { return LazyPubSubConfigurationRefDataType.Value; }
    }

    [NotNull] public static UANodeId PubSubConfigurationValueDataType
    {
        get { return LazyPubSubConfigurationValueDataType.Value; }
    }

    [NotNull] public static UANodeId DiagnosticsLevel
    {
        get { return LazyDiagnosticsLevel.Value; }
    }

    [NotNull] public static UANodeId PubSubDiagnosticsCounterClassification
    {
        get { return LazyPubSubDiagnosticsCounterClassification.Value; }
    }

    /// <summary>
    /// The Json...Message properties end in Message rather than DataType, but they return UANodeId
    /// through the same one-line getter as every other property, so callers handle them no
    /// differently.
    /// </summary>
    [NotNull] public static UANodeId JsonNetworkMessage
    {
        get { return LazyJsonNetworkMessage.Value; }
    }

    [NotNull] public static UANodeId JsonDataSetMessage
    {
        get { return LazyJsonDataSetMessage.Value; }
    }

    [NotNull] public static UANodeId JsonDataSetMetaDataMessage
    {
        get { return LazyJsonDataSetMetaDataMessage.Value; }
    }

    [NotNull] public static UANodeId JsonApplicationDescriptionMessage
    {
        get { return LazyJsonApplicationDescriptionMessage.Value; }
    }

    [NotNull] public static UANodeId JsonServerEndpointsMessage
    {
        get { return LazyJsonServerEndpointsMessage.Value; }
    }

    [NotNull] public static UANodeId JsonStatusMessage
    {
        get { return LazyJsonStatusMessage.Value; }
    }

    [NotNull] public static UANodeId JsonPubSubConnectionMessage
    {
        get { return LazyJsonPubSubConnectionMessage.Value; }
    }

    [NotNull] public static UANodeId JsonActionMetaDataMessage
    {
        get { return LazyJsonActionMetaDataMessage.Value; }
    }

    [NotNull] public static UANodeId JsonActionResponderMessage
    {
        get { return LazyJsonActionResponderMessage.Value; }
    }

    [NotNull] public static UANodeId JsonActionNetworkMessage
    {
        get { return LazyJsonActionNetworkMessage.Value; }
    }

    [NotNull] public static UANodeId JsonActionRequestMessage
    {
        get { return LazyJsonActionRequestMessage.Value; }
    }

    /// <summary>
    /// A new identifier needs a getter in this same shape plus a static member named Lazy followed
    /// by the new property name. That member must expose a Value whose type converts to UANodeId,
    /// or the class will not compile.
    /// </summary>
    [NotNull] public static UANodeId JsonActionResponseMessage
    {
        get { return LazyJsonActionResponseMessage.Value; }
    }

}

}

#pragma warning restore 1591
