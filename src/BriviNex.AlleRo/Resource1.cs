using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// Texts used by the classes of the OPC UA client core whose namespaces have no text class of their own
/// (generic attribute data, type converters, index range parsing, information model, live mapping).
/// </summary>
internal static class Resource1
{
	[NotNull] public static string EasyUADataChangeNotificationEventArgs_CheckAttributeData_IncompatibleType =>
		"The type of the attribute data is not compatible with the value type of the event arguments.";

	[NotNull] public static string UAAttributeData_CheckValue_IncompatibleType =>
		"The type of the value is not compatible with the value type of the attribute data.";

	[NotNull] public static string UAAttributeDataResult_CheckAttributeData_IncompatibleType =>
		"The type of the attribute data is not compatible with the value type of the result.";

	/// <remarks>{0} = the type of the object.</remarks>
	[NotNull] public static string UANodeIdConverter_ConvertTo_NotAUANodeId =>
		"Object of type '{0}' is not a UANodeId.";

	/// <remarks>{0} = the type of the object.</remarks>
	[NotNull] public static string UAQualifiedNameConverter_ConvertTo_NotAUAQualifiedName =>
		"Object of type '{0}' is not a UAQualifiedName.";

	[NotNull] public static string UAModelClient_AddNode_Duplicate =>
		"The node has already been added.";

	[NotNull] public static string UAModelClient_AssertMappingContext_Failure =>
		"The client's mapping context is not among the providers.";

	[NotNull] public static string UAModelClient_GetNode_NullModel =>
		"The node could not be obtained because the model is empty.";

	/// <remarks>{0} = the semantic type.</remarks>
	[NotNull] public static string UAModel_DefineNodeType_UATypeDefinitionIdAttributeMissing =>
		"The model has not provided UA type definition ID for semantic type '{0}'.";

	/// <remarks>{0} = the text of the begin index.</remarks>
	[NotNull] public static string UAIndexRangeListParser_ValidateBeginIndex_BeginIndexFormat_Format =>
		"The begin index \"{0}\" is not in a correct format.";

	/// <remarks>{0} = the text of the begin index.</remarks>
	[NotNull] public static string UAIndexRangeListParser_ValidateBeginIndex_BeginIndexOverflow_Format =>
		"The begin index \"{0}\" is too large.";

	/// <remarks>{0} = the begin index.</remarks>
	[NotNull] public static string UAIndexRangeListParser_ValidateBeginIndex_InvalidStartIndex_Format =>
		"The begin index {0} is invalid; it must not be negative.";

	/// <remarks>{0} = the text of the end index.</remarks>
	[NotNull] public static string UAIndexRangeListParser_ValidateEndIndex_EndIndexFormat_Format =>
		"The end index \"{0}\" is not in a correct format.";

	/// <remarks>{0} = the text of the end index.</remarks>
	[NotNull] public static string UAIndexRangeListParser_ValidateEndIndex_EndIndexOverflow_Format =>
		"The end index \"{0}\" is too large.";

	/// <remarks>{0} = the end index.</remarks>
	[NotNull] public static string UAIndexRangeListParser_ValidateEndIndex_InvalidEndIndex_Format =>
		"The end index {0} is invalid; it must not be negative.";

	/// <remarks>{0} = the begin index, {1} = the end index.</remarks>
	[NotNull] public static string UAIndexRangeListParser_ValidateNumericRange_StartIndexNotLess_Format =>
		"The begin index {0} is not less than the end index {1}.";

	[NotNull] public static string UAIndexRangeListParser_ValidateNumericRange_TwoEntriesMinimum =>
		"A list of index ranges must have at least two entries.";

	[NotNull] public static string UADataMapping_MappingSource_CurrentlySubscribed =>
		"The mapping source cannot be changed while the data mapping is subscribed.";

	[NotNull] public static string UAMapper_DataMissingMonitoringParameters =>
		"Monitoring parameters have not been provided for a data mapping.";

	[NotNull] public static string UAMapper_DataMissingReadParameters =>
		"Read parameters have not been provided for a data mapping.";

	[NotNull] public static string UAMapper_DataMissingSubscriptionParameters =>
		"Subscription parameters have not been provided for a data mapping.";

	[NotNull] public static string UAMapper_DeferredMapNode_NotConfigured =>
		"Node descriptor has not been provided or has been configured incorrectly.";

	[NotNull] public static string UAMapper_StatusCodeIsNull =>
		"Status code provided for a writeable is null.";

	[NotNull] public static string UAMapper_Write_AttributeDataIsNull =>
		"Attribute data provided for a writeable is null.";

	[NotNull] public static string UAMapper_Write_ImproperCombinationOfMappings =>
		"Improper combination of mappings for a write.";

	[NotNull] public static string UAMapper_Write_MoreThanOneAttributeDataMapping =>
		"More than one attribute data mapping for a write.";

	[NotNull] public static string UAMapper_Write_MoreThanOneServerTimestampMapping =>
		"More than one server timestamp mapping for a write.";

	[NotNull] public static string UAMapper_Write_MoreThanOneSourceTimestampMapping =>
		"More than one source timestamp mapping for a write.";

	[NotNull] public static string UAMapper_Write_MoreThanOneStatusCodeMapping =>
		"More than one status code mapping for a write.";

	[NotNull] public static string UAMapper_Write_MoreThanOneValueMapping =>
		"More than one value mapping for a write.";

	[NotNull] public static string UAMapper_Write_ServerTimestampIsNull =>
		"Server timestamp provided for a writeable is null.";

	[NotNull] public static string UAMapper_Write_ServerTimestampLocalIsNull =>
		"Local server timestamp provided for a writeable is null.";

	[NotNull] public static string UAMapper_Write_SourceTimestampIsNull =>
		"Source timestamp provided for a writeable is null.";

	[NotNull] public static string UAMapper_Write_SourceTimestampLocalIsNull =>
		"Local source timestamp provided for a writeable is null.";

	[NotNull] public static string UAMappingContext_ApplyMemberMappingDefinition_UADataChangeFilterAttributeMissingMonitoringParameters =>
		"A data change filter attribute on a member requires monitoring parameters.";

	[NotNull] public static string UAMappingContext_ApplyMemberMappingDefinition_UAEndpointAttributeMissingUrlString =>
		"The endpoint attribute on a member does not specify the URL string.";

	[NotNull] public static string UAMappingContext_ApplyTypeMappingDefinition_UADataChangeFilterAttributeMissingMonitoringParameters =>
		"A data change filter attribute on a type requires monitoring parameters.";

	/// <remarks>{0} = number of unresolved parameters, {1} = the node ID template, {2} = the quoted parameter names.</remarks>
	[NotNull] public static string UAMappingContext_ExpandNodeIdTemplate_Errors =>
		"Errors expanding the node ID template: {0} parameter(s) could not be resolved in \"{1}\": {2}.";

	[NotNull] public static string UAMappingProvider_DataMissingEndpointDescriptor =>
		"An endpoint descriptor has not been provided for a data mapping.";

	[NotNull] public static string UAMappingProvider_DataMissingNodeDescriptor =>
		"A node descriptor has not been provided for a data mapping.";

	[NotNull] public static string UAMappingProvider_MapAsData_BothAttributeTypeAndValueTypeProvidedBy =>
		"The data attribute specifies both the data type and the member that provides the value type.";

	[NotNull] public static string UAMappingProvider_MapAsData_NeitherAttributeTypeNorValueTypeProvidedBy =>
		"The data attribute specifies neither the data type nor the member that provides the value type.";

	[NotNull] public static string UAMappingProvider_UADataAttribute_Precludes_MetaMemberAttribute =>
		"UADataAttribute precludes use of MetaMemberAttribute.";

	[NotNull] public static string UAMappingProvider_UADataAttribute_Precludes_UAMemberAttribute =>
		"UADataAttribute precludes use of UAMemberAttribute.";

	[NotNull] public static string UAMappingProvider_UAMemberAttribute_Precludes_MetaMemberAttribute =>
		"UAMemberAttribute precludes use of MetaMemberAttribute.";

	[NotNull] public static string UAMappingProvider_UANodeAttribute_Precludes_MetaMemberAttribute =>
		"UANodeAttribute precludes use of MetaMemberAttribute.";

	[NotNull] public static string UAMappingProvider_UANodeAttribute_Precludes_UAMemberAttribute =>
		"UANodeAttribute precludes use of UAMemberAttribute.";

	/// <remarks>{0} = the member name.</remarks>
	[NotNull] public static string UAMappingProvider_ValueTypeProvidedBy_MemberNotFound =>
		"The member '{0}' that should provide the value type has not been found.";

	/// <remarks>{0} = the member name, {1} = the type of the value it returned.</remarks>
	[NotNull] public static string UAMappingProvider_ValueTypeProvidedBy_NotAType =>
		"The member '{0}' that should provide the value type has returned a value of type '{1}', which is not a type.";

	[NotNull] public static string UAMappingProvider_ValueTypeProvidedBy_NullReturned =>
		"The member that should provide the value type has returned a null reference.";
}
