/*
 * Gives callers a fixed catalogue of static, read-only UANodeId properties, one per region, and
 * each returns the Value of a same-named static member prefixed with Lazy. The properties form two
 * name families: the OpcUa_BinarySchema_ ones come first, then OpcUa_XmlSchema and the
 * OpcUa_XmlSchema_ ones run to the end. No property keeps state of its own, so its backing member
 * alone decides which identifier is returned and when it is built. Reads need no set-up call and
 * no particular order, because each getter touches only its own backing member.
 * JetBrains.Annotations is imported for the NotNull attribute that every property carries.
 */
using JetBrains.Annotations;

using BriviNex.EasyCore;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Provides standard <see cref="UANodeId"/> for UA Variables.
/// </summary>
public static partial class UAVariableIds
{
    // ReSharper disable InconsistentNaming
    #region StructureDefinition
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_StructureDefinition => LazyOpcUa_BinarySchema_StructureDefinition.Value;
    #endregion

    #region EnumDefinition
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EnumDefinition => LazyOpcUa_BinarySchema_EnumDefinition.Value;
    #endregion

    #region Argument
    /// <summary>
    /// The =&gt; form makes a get-only property whose body runs on every read. Nothing is cached
    /// here, so each access evaluates LazyOpcUa_BinarySchema_Argument.Value afresh and returns
    /// whatever that yields. There is no setter, so callers cannot replace the identifier through
    /// this property.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_Argument => LazyOpcUa_BinarySchema_Argument.Value;
    #endregion

    #region EnumValueType
    /// <summary>
    /// The getter names its backing member directly, so each property needs a matching
    /// Lazy-prefixed member whose Value is a UANodeId or implicitly converts to one. Adding a
    /// property without that member, or renaming only one side of the pair, stops the build rather
    /// than failing at run time.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EnumValueType => LazyOpcUa_BinarySchema_EnumValueType.Value;
    #endregion

    #region EnumField
    /// <summary>
    /// The property is static and has no instance to read from, so its backing member must be
    /// static as well. Every caller therefore reads the same source, and a property cannot hand out
    /// per-caller or per-session identifiers without changing that member.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EnumField => LazyOpcUa_BinarySchema_EnumField.Value;
    #endregion

    #region OptionSet
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_OptionSet => LazyOpcUa_BinarySchema_OptionSet.Value;
    #endregion

    #region TimeZoneDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_TimeZoneDataType => LazyOpcUa_BinarySchema_TimeZoneDataType.Value;
    #endregion

    #region ApplicationDescription
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ApplicationDescription => LazyOpcUa_BinarySchema_ApplicationDescription.Value;
    #endregion

    #region ServerOnNetwork
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ServerOnNetwork => LazyOpcUa_BinarySchema_ServerOnNetwork.Value;
    #endregion

    #region UserTokenPolicy
    /// <summary>
    /// Any exception raised while evaluating the backing Value passes straight to whoever reads
    /// this property, because the getter has no try block or fallback of its own.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_UserTokenPolicy => LazyOpcUa_BinarySchema_UserTokenPolicy.Value;
    #endregion

    #region EndpointDescription
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EndpointDescription => LazyOpcUa_BinarySchema_EndpointDescription.Value;
    #endregion

    #region RegisteredServer
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_RegisteredServer => LazyOpcUa_BinarySchema_RegisteredServer.Value;
    #endregion

    #region DiscoveryConfiguration
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_DiscoveryConfiguration => LazyOpcUa_BinarySchema_DiscoveryConfiguration.Value;
    #endregion

    #region MdnsDiscoveryConfiguration
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_MdnsDiscoveryConfiguration => LazyOpcUa_BinarySchema_MdnsDiscoveryConfiguration.Value;
    #endregion

    #region SignedSoftwareCertificate
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_SignedSoftwareCertificate => LazyOpcUa_BinarySchema_SignedSoftwareCertificate.Value;
    #endregion

    #region UserIdentityToken
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_UserIdentityToken => LazyOpcUa_BinarySchema_UserIdentityToken.Value;
    #endregion

    #region AnonymousIdentityToken
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_AnonymousIdentityToken => LazyOpcUa_BinarySchema_AnonymousIdentityToken.Value;
    #endregion

    #region UserNameIdentityToken
    /// <summary>
    /// Only the backing member decides whether two reads of this property return the same UANodeId
    /// reference. Code that compares results by reference rather than by value relies on behaviour
    /// this getter does not itself guarantee.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_UserNameIdentityToken => LazyOpcUa_BinarySchema_UserNameIdentityToken.Value;
    #endregion

    #region X509IdentityToken
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_X509IdentityToken => LazyOpcUa_BinarySchema_X509IdentityToken.Value;
    #endregion

    #region IssuedIdentityToken
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_IssuedIdentityToken => LazyOpcUa_BinarySchema_IssuedIdentityToken.Value;
    #endregion

    #region AddNodesItem
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_AddNodesItem => LazyOpcUa_BinarySchema_AddNodesItem.Value;
    #endregion

    #region AddReferencesItem
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_AddReferencesItem => LazyOpcUa_BinarySchema_AddReferencesItem.Value;
    #endregion

    #region DeleteNodesItem
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_DeleteNodesItem => LazyOpcUa_BinarySchema_DeleteNodesItem.Value;
    #endregion

    #region DeleteReferencesItem
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_DeleteReferencesItem => LazyOpcUa_BinarySchema_DeleteReferencesItem.Value;
    #endregion

    #region RelativePathElement
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_RelativePathElement => LazyOpcUa_BinarySchema_RelativePathElement.Value;
    #endregion

    #region RelativePath
    /// <summary>
    /// In this family each region is named by the suffix after OpcUa_BinarySchema_ and holds
    /// exactly one property. Region names mean nothing to the compiler and can be edited freely.
    /// Property names are public, and every caller binds to them, so renaming or removing one
    /// breaks those callers.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_RelativePath => LazyOpcUa_BinarySchema_RelativePath.Value;
    #endregion

    #region EndpointConfiguration
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EndpointConfiguration => LazyOpcUa_BinarySchema_EndpointConfiguration.Value;
    #endregion

    #region ContentFilterElement
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ContentFilterElement => LazyOpcUa_BinarySchema_ContentFilterElement.Value;
    #endregion

    #region ContentFilter
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ContentFilter => LazyOpcUa_BinarySchema_ContentFilter.Value;
    #endregion

    #region FilterOperand
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_FilterOperand => LazyOpcUa_BinarySchema_FilterOperand.Value;
    #endregion

    #region ElementOperand
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ElementOperand => LazyOpcUa_BinarySchema_ElementOperand.Value;
    #endregion

    #region LiteralOperand
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_LiteralOperand => LazyOpcUa_BinarySchema_LiteralOperand.Value;
    #endregion

    #region AttributeOperand
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_AttributeOperand => LazyOpcUa_BinarySchema_AttributeOperand.Value;
    #endregion

    #region SimpleAttributeOperand
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_SimpleAttributeOperand => LazyOpcUa_BinarySchema_SimpleAttributeOperand.Value;
    #endregion

    #region ModificationInfo
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ModificationInfo => LazyOpcUa_BinarySchema_ModificationInfo.Value;
    #endregion

    #region HistoryEvent
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_HistoryEvent => LazyOpcUa_BinarySchema_HistoryEvent.Value;
    #endregion

    #region HistoryModifiedEvent
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_HistoryModifiedEvent => LazyOpcUa_BinarySchema_HistoryModifiedEvent.Value;
    #endregion

    #region MonitoringFilter
    /// <summary>
    /// The getter itself assigns nothing and calls nothing besides the backing member's Value, so
    /// the cost and any side effect of a read come entirely from that member.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_MonitoringFilter => LazyOpcUa_BinarySchema_MonitoringFilter.Value;
    #endregion

    #region EventFilter
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EventFilter => LazyOpcUa_BinarySchema_EventFilter.Value;
    #endregion

    #region AggregateConfiguration
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_AggregateConfiguration => LazyOpcUa_BinarySchema_AggregateConfiguration.Value;
    #endregion

    #region HistoryEventFieldList
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_HistoryEventFieldList => LazyOpcUa_BinarySchema_HistoryEventFieldList.Value;
    #endregion

    #region BuildInfo
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_BuildInfo => LazyOpcUa_BinarySchema_BuildInfo.Value;
    #endregion

    #region RedundantServerDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_RedundantServerDataType => LazyOpcUa_BinarySchema_RedundantServerDataType.Value;
    #endregion

    #region EndpointUrlListDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EndpointUrlListDataType => LazyOpcUa_BinarySchema_EndpointUrlListDataType.Value;
    #endregion

    #region NetworkGroupDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_NetworkGroupDataType => LazyOpcUa_BinarySchema_NetworkGroupDataType.Value;
    #endregion

    #region SamplingIntervalDiagnosticsDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_SamplingIntervalDiagnosticsDataType => LazyOpcUa_BinarySchema_SamplingIntervalDiagnosticsDataType.Value;
    #endregion

    #region ServerDiagnosticsSummaryDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ServerDiagnosticsSummaryDataType => LazyOpcUa_BinarySchema_ServerDiagnosticsSummaryDataType.Value;
    #endregion

    #region ServerStatusDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ServerStatusDataType => LazyOpcUa_BinarySchema_ServerStatusDataType.Value;
    #endregion

    #region SessionDiagnosticsDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_SessionDiagnosticsDataType => LazyOpcUa_BinarySchema_SessionDiagnosticsDataType.Value;
    #endregion

    #region SessionSecurityDiagnosticsDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_SessionSecurityDiagnosticsDataType => LazyOpcUa_BinarySchema_SessionSecurityDiagnosticsDataType.Value;
    #endregion

    #region ServiceCounterDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ServiceCounterDataType => LazyOpcUa_BinarySchema_ServiceCounterDataType.Value;
    #endregion

    #region StatusResult
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_StatusResult => LazyOpcUa_BinarySchema_StatusResult.Value;
    #endregion

    #region SubscriptionDiagnosticsDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_SubscriptionDiagnosticsDataType => LazyOpcUa_BinarySchema_SubscriptionDiagnosticsDataType.Value;
    #endregion

    #region ModelChangeStructureDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ModelChangeStructureDataType => LazyOpcUa_BinarySchema_ModelChangeStructureDataType.Value;
    #endregion

    #region SemanticChangeStructureDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_SemanticChangeStructureDataType => LazyOpcUa_BinarySchema_SemanticChangeStructureDataType.Value;
    #endregion

    #region Range
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_Range => LazyOpcUa_BinarySchema_Range.Value;
    #endregion

    #region EUInformation
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_EUInformation => LazyOpcUa_BinarySchema_EUInformation.Value;
    #endregion

    #region ComplexNumberType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ComplexNumberType => LazyOpcUa_BinarySchema_ComplexNumberType.Value;
    #endregion

    #region DoubleComplexNumberType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_DoubleComplexNumberType => LazyOpcUa_BinarySchema_DoubleComplexNumberType.Value;
    #endregion

    #region AxisInformation
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_AxisInformation => LazyOpcUa_BinarySchema_AxisInformation.Value;
    #endregion

    #region XVType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_XVType => LazyOpcUa_BinarySchema_XVType.Value;
    #endregion

    #region ProgramDiagnosticDataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ProgramDiagnosticDataType => LazyOpcUa_BinarySchema_ProgramDiagnosticDataType.Value;
    #endregion

    #region ProgramDiagnostic2DataType
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_ProgramDiagnostic2DataType => LazyOpcUa_BinarySchema_ProgramDiagnostic2DataType.Value;
    #endregion

    #region Annotation
    [NotNull]
    public static UANodeId OpcUa_BinarySchema_Annotation => LazyOpcUa_BinarySchema_Annotation.Value;
    #endregion

    #region OpcUa_XmlSchema
    /// <summary>
    /// From here the family changes. OpcUa_XmlSchema has no suffix, and every later property
    /// carries the OpcUa_XmlSchema_ prefix, with each region named by the full property name rather
    /// than by the suffix. The getter pattern is unchanged and forwards to
    /// LazyOpcUa_XmlSchema.Value.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_XmlSchema => LazyOpcUa_XmlSchema.Value;
    #endregion

    #region OpcUa_XmlSchema_NamespaceUri
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_NamespaceUri => LazyOpcUa_XmlSchema_NamespaceUri.Value;
    #endregion

    #region OpcUa_XmlSchema_Deprecated
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_Deprecated => LazyOpcUa_XmlSchema_Deprecated.Value;
    #endregion

    #region OpcUa_XmlSchema_Union
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_Union => LazyOpcUa_XmlSchema_Union.Value;
    #endregion

    #region OpcUa_XmlSchema_KeyValuePair
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_KeyValuePair => LazyOpcUa_XmlSchema_KeyValuePair.Value;
    #endregion

    #region OpcUa_XmlSchema_AdditionalParametersType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_AdditionalParametersType => LazyOpcUa_XmlSchema_AdditionalParametersType.Value;
    #endregion

    #region OpcUa_XmlSchema_EphemeralKeyType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_EphemeralKeyType => LazyOpcUa_XmlSchema_EphemeralKeyType.Value;
    #endregion

    #region OpcUa_XmlSchema_EndpointType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_EndpointType => LazyOpcUa_XmlSchema_EndpointType.Value;
    #endregion

    #region OpcUa_XmlSchema_BitFieldDefinition
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_BitFieldDefinition => LazyOpcUa_XmlSchema_BitFieldDefinition.Value;
    #endregion

    #region OpcUa_XmlSchema_RationalNumber
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_RationalNumber => LazyOpcUa_XmlSchema_RationalNumber.Value;
    #endregion

    #region OpcUa_XmlSchema_Vector
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_Vector => LazyOpcUa_XmlSchema_Vector.Value;
    #endregion

    #region OpcUa_XmlSchema_ThreeDVector
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ThreeDVector => LazyOpcUa_XmlSchema_ThreeDVector.Value;
    #endregion

    #region OpcUa_XmlSchema_CartesianCoordinates
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_CartesianCoordinates => LazyOpcUa_XmlSchema_CartesianCoordinates.Value;
    #endregion

    #region OpcUa_XmlSchema_ThreeDCartesianCoordinates
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ThreeDCartesianCoordinates => LazyOpcUa_XmlSchema_ThreeDCartesianCoordinates.Value;
    #endregion

    #region OpcUa_XmlSchema_Orientation
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_Orientation => LazyOpcUa_XmlSchema_Orientation.Value;
    #endregion

    #region OpcUa_XmlSchema_ThreeDOrientation
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ThreeDOrientation => LazyOpcUa_XmlSchema_ThreeDOrientation.Value;
    #endregion

    #region OpcUa_XmlSchema_Frame
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_Frame => LazyOpcUa_XmlSchema_Frame.Value;
    #endregion

    #region OpcUa_XmlSchema_ThreeDFrame
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ThreeDFrame => LazyOpcUa_XmlSchema_ThreeDFrame.Value;
    #endregion

    #region OpcUa_XmlSchema_IdentityMappingRuleType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_IdentityMappingRuleType => LazyOpcUa_XmlSchema_IdentityMappingRuleType.Value;
    #endregion

    #region OpcUa_XmlSchema_CurrencyUnitType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_CurrencyUnitType => LazyOpcUa_XmlSchema_CurrencyUnitType.Value;
    #endregion

    #region OpcUa_XmlSchema_AnnotationDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_AnnotationDataType => LazyOpcUa_XmlSchema_AnnotationDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_LinearConversionDataType
    /// <summary>
    /// The NotNull annotation and the getter are independent of each other. Removing NotNull
    /// changes only analyser warnings, never what this property returns at run time.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_LinearConversionDataType => LazyOpcUa_XmlSchema_LinearConversionDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_QuantityDimension
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_QuantityDimension => LazyOpcUa_XmlSchema_QuantityDimension.Value;
    #endregion

    #region OpcUa_XmlSchema_TrustListDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_TrustListDataType => LazyOpcUa_XmlSchema_TrustListDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_TransactionErrorType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_TransactionErrorType => LazyOpcUa_XmlSchema_TransactionErrorType.Value;
    #endregion

    #region OpcUa_XmlSchema_DataTypeSchemaHeader
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataTypeSchemaHeader => LazyOpcUa_XmlSchema_DataTypeSchemaHeader.Value;
    #endregion

    #region OpcUa_XmlSchema_DataTypeDescription
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataTypeDescription => LazyOpcUa_XmlSchema_DataTypeDescription.Value;
    #endregion

    #region OpcUa_XmlSchema_StructureDescription
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_StructureDescription => LazyOpcUa_XmlSchema_StructureDescription.Value;
    #endregion

    #region OpcUa_XmlSchema_EnumDescription
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_EnumDescription => LazyOpcUa_XmlSchema_EnumDescription.Value;
    #endregion

    #region OpcUa_XmlSchema_SimpleTypeDescription
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_SimpleTypeDescription => LazyOpcUa_XmlSchema_SimpleTypeDescription.Value;
    #endregion

    #region OpcUa_XmlSchema_UABinaryFileDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_UABinaryFileDataType => LazyOpcUa_XmlSchema_UABinaryFileDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PortableQualifiedName
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PortableQualifiedName => LazyOpcUa_XmlSchema_PortableQualifiedName.Value;
    #endregion

    #region OpcUa_XmlSchema_PortableNodeId
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PortableNodeId => LazyOpcUa_XmlSchema_PortableNodeId.Value;
    #endregion

    #region OpcUa_XmlSchema_UnsignedRationalNumber
    /// <summary>
    /// Each property is reached directly on the class, for example
    /// UAVariableIds.OpcUa_XmlSchema_UnsignedRationalNumber, with no nested grouping. Callers that
    /// switch between the BinarySchema and XmlSchema families therefore do so only by choosing a
    /// different member name.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_UnsignedRationalNumber => LazyOpcUa_XmlSchema_UnsignedRationalNumber.Value;
    #endregion

    #region OpcUa_XmlSchema_DataSetMetaDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataSetMetaDataType => LazyOpcUa_XmlSchema_DataSetMetaDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_FieldMetaData
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_FieldMetaData => LazyOpcUa_XmlSchema_FieldMetaData.Value;
    #endregion

    #region OpcUa_XmlSchema_ConfigurationVersionDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ConfigurationVersionDataType => LazyOpcUa_XmlSchema_ConfigurationVersionDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PublishedDataSetDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PublishedDataSetDataType => LazyOpcUa_XmlSchema_PublishedDataSetDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PublishedDataSetSourceDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PublishedDataSetSourceDataType => LazyOpcUa_XmlSchema_PublishedDataSetSourceDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PublishedVariableDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PublishedVariableDataType => LazyOpcUa_XmlSchema_PublishedVariableDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PublishedDataItemsDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PublishedDataItemsDataType => LazyOpcUa_XmlSchema_PublishedDataItemsDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PublishedEventsDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PublishedEventsDataType => LazyOpcUa_XmlSchema_PublishedEventsDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PublishedDataSetCustomSourceDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PublishedDataSetCustomSourceDataType => LazyOpcUa_XmlSchema_PublishedDataSetCustomSourceDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_DataSetWriterDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataSetWriterDataType => LazyOpcUa_XmlSchema_DataSetWriterDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_DataSetWriterTransportDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataSetWriterTransportDataType => LazyOpcUa_XmlSchema_DataSetWriterTransportDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_DataSetWriterMessageDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataSetWriterMessageDataType => LazyOpcUa_XmlSchema_DataSetWriterMessageDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PubSubGroupDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PubSubGroupDataType => LazyOpcUa_XmlSchema_PubSubGroupDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_WriterGroupDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_WriterGroupDataType => LazyOpcUa_XmlSchema_WriterGroupDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_WriterGroupTransportDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_WriterGroupTransportDataType => LazyOpcUa_XmlSchema_WriterGroupTransportDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_WriterGroupMessageDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_WriterGroupMessageDataType => LazyOpcUa_XmlSchema_WriterGroupMessageDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PubSubConnectionDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PubSubConnectionDataType => LazyOpcUa_XmlSchema_PubSubConnectionDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_ConnectionTransportDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ConnectionTransportDataType => LazyOpcUa_XmlSchema_ConnectionTransportDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_NetworkAddressDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_NetworkAddressDataType => LazyOpcUa_XmlSchema_NetworkAddressDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_NetworkAddressUrlDataType
    /// <summary>
    /// The getter neither checks nor alters the UANodeId it passes on. The identifier a caller
    /// receives is exactly the backing member's Value, so any check on namespace or identifier has
    /// to happen wherever that value is built.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_NetworkAddressUrlDataType => LazyOpcUa_XmlSchema_NetworkAddressUrlDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_ReaderGroupDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ReaderGroupDataType => LazyOpcUa_XmlSchema_ReaderGroupDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_ReaderGroupTransportDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ReaderGroupTransportDataType => LazyOpcUa_XmlSchema_ReaderGroupTransportDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_ReaderGroupMessageDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_ReaderGroupMessageDataType => LazyOpcUa_XmlSchema_ReaderGroupMessageDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_DataSetReaderDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataSetReaderDataType => LazyOpcUa_XmlSchema_DataSetReaderDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_DataSetReaderTransportDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataSetReaderTransportDataType => LazyOpcUa_XmlSchema_DataSetReaderTransportDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_DataSetReaderMessageDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_DataSetReaderMessageDataType => LazyOpcUa_XmlSchema_DataSetReaderMessageDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_SubscribedDataSetDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_SubscribedDataSetDataType => LazyOpcUa_XmlSchema_SubscribedDataSetDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_TargetVariablesDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_TargetVariablesDataType => LazyOpcUa_XmlSchema_TargetVariablesDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_FieldTargetDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_FieldTargetDataType => LazyOpcUa_XmlSchema_FieldTargetDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_SubscribedDataSetMirrorDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_SubscribedDataSetMirrorDataType => LazyOpcUa_XmlSchema_SubscribedDataSetMirrorDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PubSubConfigurationDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PubSubConfigurationDataType => LazyOpcUa_XmlSchema_PubSubConfigurationDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_StandaloneSubscribedDataSetRefDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_StandaloneSubscribedDataSetRefDataType => LazyOpcUa_XmlSchema_StandaloneSubscribedDataSetRefDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_StandaloneSubscribedDataSetDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_StandaloneSubscribedDataSetDataType => LazyOpcUa_XmlSchema_StandaloneSubscribedDataSetDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_SecurityGroupDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_SecurityGroupDataType => LazyOpcUa_XmlSchema_SecurityGroupDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PubSubKeyPushTargetDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PubSubKeyPushTargetDataType => LazyOpcUa_XmlSchema_PubSubKeyPushTargetDataType.Value;
    #endregion

    #region OpcUa_XmlSchema_PubSubConfiguration2DataType
    /// <summary>
    /// The 2 in the name makes this a property separate from
    /// OpcUa_XmlSchema_PubSubConfigurationDataType, with its own backing member
    /// LazyOpcUa_XmlSchema_PubSubConfiguration2DataType. The two getters share nothing, and reading
    /// one never evaluates the other.
    /// </summary>
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_PubSubConfiguration2DataType => LazyOpcUa_XmlSchema_PubSubConfiguration2DataType.Value;
    #endregion

    #region OpcUa_XmlSchema_UadpWriterGroupMessageDataType
    [NotNull]
    public static UANodeId OpcUa_XmlSchema_UadpWriterGroupMessageDataType => LazyOpcUa_XmlSchema_UadpWriterGroupMessageDataType.Value;
    #endregion
    // ReSharper restore InconsistentNaming
}
