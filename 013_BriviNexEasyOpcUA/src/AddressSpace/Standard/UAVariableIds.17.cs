/*
 * Exposes node identifiers as read-only static UANodeId properties. Their names trace paths
 * through PubSub types: published data sets, extension fields, published data items, published
 * events, data set folders and connections. Each getter keeps no state of its own and returns the
 * Value of the field named like the property with a Lazy prefix, so building and holding each id
 * is left to that field. No call order is needed, and properties can be read in any sequence. The
 * partial class merges with its other declarations into one UAVariableIds type, so every property
 * name must be unique across all of them.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

#pragma warning disable CS1591
public static partial class UAVariableIds
{
    /// <summary>
    /// Every entry has this shape. It is an expression-bodied getter with no setter, so callers can
    /// read the id but never replace it, and each read goes through the matching Lazy-prefixed
    /// field's Value. [NotNull] is a JetBrains analyzer annotation promising a non-null result, but
    /// nothing checks it at run time, so the promise holds only while that field's Value never
    /// yields null. Renaming a property means renaming its field as well, or the build fails.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel.Value;

    /// <summary>
    /// Names nest as underscore-joined segments. TotalError is a node, and the three entries after
    /// it each add one segment to name a child. For example,
    /// PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active reads
    /// PublishedDataSetType, then the DataSetWriterName placeholder, then Diagnostics, then
    /// TotalError, then Active. The TotalInformation entry just above appears only through its
    /// DiagnosticsLevel child.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel.Value;


    /// <summary>
    /// SubError stands alone, with no Active, Classification or DiagnosticsLevel entry after it,
    /// unlike TotalError above and every counter below. A caller that builds a child id for
    /// SubError by suffix will find no such property.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_SubError
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_SubError.Value;

    /// <summary>
    /// The Counters segment starts a run of seven counters, StateError through
    /// FailedDataSetMessages. Each counter takes four entries in a fixed order: the counter itself,
    /// then Active, Classification and DiagnosticsLevel, which makes twenty-eight entries in all. A
    /// new counter added in the same shape keeps a gap easy to spot.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel.Value;


    /// <summary>
    /// StateOperationalByMethod starts the second four-entry block. Its name differs from the next
    /// two blocks only in the final words ByMethod, ByParent and FromError, so when editing, check
    /// that each property reads the Lazy field with exactly its own name.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;


    /// <summary>
    /// StateOperationalByParent forms the third block, in the same order of counter, Active,
    /// Classification and DiagnosticsLevel.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value;


    /// <summary>
    /// StateOperationalFromError forms the fourth block and completes the three StateOperational
    /// counters, again as four entries in the usual order.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value;


    /// <summary>
    /// StatePausedByParent forms the fifth block. It differs from StateOperationalByParent only in
    /// its middle words, so the two are easy to swap by mistake.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value;


    /// <summary>
    /// StateDisabledByMethod forms the sixth block, the last counter whose name begins with State.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;


    /// <summary>
    /// FailedDataSetMessages forms the seventh and final counter block, the only one in the run
    /// whose name does not begin with State.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Active.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_Classification.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel.Value;


    /// <summary>
    /// The LiveValues group does not follow the Counters pattern. Its four live values,
    /// MessageSequenceNumber, StatusCode, MajorVersion and MinorVersion, are each listed only by
    /// their DiagnosticsLevel child, with no Active or Classification entry.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel
         => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel.Value;


    /// <summary>
    /// From here the entries leave the DataSetWriterName placeholder and name direct children of
    /// PublishedDataSetType: ConfigurationVersion, DataSetMetaData, DataSetClassId and
    /// CyclicDataSet. Each name is only two segments long.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_ConfigurationVersion
         => LazyPublishedDataSetType_ConfigurationVersion.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetMetaData
         => LazyPublishedDataSetType_DataSetMetaData.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetClassId
         => LazyPublishedDataSetType_DataSetClassId.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_CyclicDataSet
         => LazyPublishedDataSetType_CyclicDataSet.Value;


    /// <summary>
    /// These are method argument nodes: for a method M, M_InputArguments and M_OutputArguments name
    /// its argument lists. AddExtensionField has both, while RemoveExtensionField has only
    /// InputArguments. Code that forms an output-argument id for every method by pattern will
    /// therefore find no property for RemoveExtensionField.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_ExtensionFields_AddExtensionField_InputArguments
         => LazyPublishedDataSetType_ExtensionFields_AddExtensionField_InputArguments.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_ExtensionFields_AddExtensionField_OutputArguments
         => LazyPublishedDataSetType_ExtensionFields_AddExtensionField_OutputArguments.Value;


    [NotNull]
    public static UANodeId PublishedDataSetType_ExtensionFields_RemoveExtensionField_InputArguments
         => LazyPublishedDataSetType_ExtensionFields_RemoveExtensionField_InputArguments.Value;


    /// <summary>
    /// ExtensionFieldsType repeats the three argument entries seen under
    /// PublishedDataSetType_ExtensionFields, but from the type itself, and adds the
    /// ExtensionFieldName placeholder. The two sets are separate properties reading separately
    /// named fields, so changing one set leaves the other untouched.
    /// </summary>
    [NotNull]
    public static UANodeId ExtensionFieldsType_ExtensionFieldName_Placeholder
         => LazyExtensionFieldsType_ExtensionFieldName_Placeholder.Value;


    [NotNull]
    public static UANodeId ExtensionFieldsType_AddExtensionField_InputArguments
         => LazyExtensionFieldsType_AddExtensionField_InputArguments.Value;


    [NotNull]
    public static UANodeId ExtensionFieldsType_AddExtensionField_OutputArguments
         => LazyExtensionFieldsType_AddExtensionField_OutputArguments.Value;


    [NotNull]
    public static UANodeId ExtensionFieldsType_RemoveExtensionField_InputArguments
         => LazyExtensionFieldsType_RemoveExtensionField_InputArguments.Value;


    /// <summary>
    /// PublishedDataItemsType has PublishedData plus the argument lists of AddVariables and
    /// RemoveVariables. Unlike RemoveExtensionField, its remove method has an OutputArguments entry
    /// too.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataItemsType_PublishedData
         => LazyPublishedDataItemsType_PublishedData.Value;


    [NotNull]
    public static UANodeId PublishedDataItemsType_AddVariables_InputArguments
         => LazyPublishedDataItemsType_AddVariables_InputArguments.Value;


    [NotNull]
    public static UANodeId PublishedDataItemsType_AddVariables_OutputArguments
         => LazyPublishedDataItemsType_AddVariables_OutputArguments.Value;


    [NotNull]
    public static UANodeId PublishedDataItemsType_RemoveVariables_InputArguments
         => LazyPublishedDataItemsType_RemoveVariables_InputArguments.Value;


    [NotNull]
    public static UANodeId PublishedDataItemsType_RemoveVariables_OutputArguments
         => LazyPublishedDataItemsType_RemoveVariables_OutputArguments.Value;


    /// <summary>
    /// PublishedEventsType has three plain variables, PubSubEventNotifier, SelectedFields and
    /// Filter. The ModifyFieldSelection method adds both an input and an output argument entry.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedEventsType_PubSubEventNotifier
         => LazyPublishedEventsType_PubSubEventNotifier.Value;


    [NotNull]
    public static UANodeId PublishedEventsType_SelectedFields
         => LazyPublishedEventsType_SelectedFields.Value;



    [NotNull]
    public static UANodeId PublishedEventsType_Filter
         => LazyPublishedEventsType_Filter.Value;


    [NotNull]
    public static UANodeId PublishedEventsType_ModifyFieldSelection_InputArguments
         => LazyPublishedEventsType_ModifyFieldSelection_InputArguments.Value;


    [NotNull]
    public static UANodeId PublishedEventsType_ModifyFieldSelection_OutputArguments
         => LazyPublishedEventsType_ModifyFieldSelection_OutputArguments.Value;


    /// <summary>
    /// These entries sit under DataSetFolderType through its DataSetFolderName placeholder and
    /// cover seven methods. The five Add methods each have input and output entries, while
    /// RemovePublishedDataSet and RemoveDataSetFolder have input only, giving twelve entries: five
    /// times two plus two.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItems_InputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItems_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItems_OutputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItems_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEvents_InputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEvents_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEvents_OutputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEvents_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItemsTemplate_InputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItemsTemplate_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItemsTemplate_OutputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedDataItemsTemplate_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEventsTemplate_InputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEventsTemplate_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEventsTemplate_OutputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddPublishedEventsTemplate_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_RemovePublishedDataSet_InputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_RemovePublishedDataSet_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddDataSetFolder_InputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddDataSetFolder_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_AddDataSetFolder_OutputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_AddDataSetFolder_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder_RemoveDataSetFolder_InputArguments
         => LazyDataSetFolderType_DataSetFolderName_Placeholder_RemoveDataSetFolder_InputArguments.Value;


    /// <summary>
    /// A PublishedDataSetName placeholder inside a folder carries ConfigurationVersion,
    /// DataSetMetaData and the ExtensionFields argument entries. These mirror the
    /// PublishedDataSetType names with DataSetFolderType and the placeholder segment in front, but
    /// DataSetClassId and CyclicDataSet have no counterpart here.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_PublishedDataSetName_Placeholder_ConfigurationVersion
         => LazyDataSetFolderType_PublishedDataSetName_Placeholder_ConfigurationVersion.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_PublishedDataSetName_Placeholder_DataSetMetaData
         => LazyDataSetFolderType_PublishedDataSetName_Placeholder_DataSetMetaData.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_PublishedDataSetName_Placeholder_ExtensionFields_AddExtensionField_InputArguments
         => LazyDataSetFolderType_PublishedDataSetName_Placeholder_ExtensionFields_AddExtensionField_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_PublishedDataSetName_Placeholder_ExtensionFields_AddExtensionField_OutputArguments
         => LazyDataSetFolderType_PublishedDataSetName_Placeholder_ExtensionFields_AddExtensionField_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_PublishedDataSetName_Placeholder_ExtensionFields_RemoveExtensionField_InputArguments
         => LazyDataSetFolderType_PublishedDataSetName_Placeholder_ExtensionFields_RemoveExtensionField_InputArguments.Value;


    /// <summary>
    /// The same seven methods appear again, on DataSetFolderType directly without the placeholder
    /// segment. They keep the same order and the same input and output split, giving twelve entries
    /// from AddPublishedDataItems to RemoveDataSetFolder.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedDataItems_InputArguments
         => LazyDataSetFolderType_AddPublishedDataItems_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedDataItems_OutputArguments
         => LazyDataSetFolderType_AddPublishedDataItems_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedEvents_InputArguments
         => LazyDataSetFolderType_AddPublishedEvents_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedEvents_OutputArguments
         => LazyDataSetFolderType_AddPublishedEvents_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedDataItemsTemplate_InputArguments
         => LazyDataSetFolderType_AddPublishedDataItemsTemplate_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedDataItemsTemplate_OutputArguments
         => LazyDataSetFolderType_AddPublishedDataItemsTemplate_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedEventsTemplate_InputArguments
         => LazyDataSetFolderType_AddPublishedEventsTemplate_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedEventsTemplate_OutputArguments
         => LazyDataSetFolderType_AddPublishedEventsTemplate_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_RemovePublishedDataSet_InputArguments
         => LazyDataSetFolderType_RemovePublishedDataSet_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddDataSetFolder_InputArguments
         => LazyDataSetFolderType_AddDataSetFolder_InputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_AddDataSetFolder_OutputArguments
         => LazyDataSetFolderType_AddDataSetFolder_OutputArguments.Value;


    [NotNull]
    public static UANodeId DataSetFolderType_RemoveDataSetFolder_InputArguments
         => LazyDataSetFolderType_RemoveDataSetFolder_InputArguments.Value;


    /// <summary>
    /// PubSubConnectionType entries begin here: PublisherId, TransportProfileUri,
    /// ConnectionProperties and the NetworkInterface variable under Address.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_PublisherId
         => LazyPubSubConnectionType_PublisherId.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_TransportProfileUri
         => LazyPubSubConnectionType_TransportProfileUri.Value;


    /// <summary>
    /// A Selections entry sits one segment below its parent variable: here TransportProfileUri, and
    /// below, Address_NetworkInterface. Each is a separate node id with its own field, distinct
    /// from its parent's id.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_TransportProfileUri_Selections
         => LazyPubSubConnectionType_TransportProfileUri_Selections.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_ConnectionProperties
         => LazyPubSubConnectionType_ConnectionProperties.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_Address_NetworkInterface
         => LazyPubSubConnectionType_Address_NetworkInterface.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_Address_NetworkInterface_Selections
         => LazyPubSubConnectionType_Address_NetworkInterface_Selections.Value;


    /// <summary>
    /// Eleven entries sit under the WriterGroupName placeholder of a connection. Most are one
    /// segment deep, but Status_State and Diagnostics_DiagnosticsLevel reach two segments below the
    /// placeholder.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_SecurityMode
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_SecurityMode.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_MaxNetworkMessageSize
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_MaxNetworkMessageSize.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_GroupProperties
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_GroupProperties.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Status_State
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_Status_State.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_WriterGroupId
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_WriterGroupId.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_PublishingInterval
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_PublishingInterval.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_KeepAliveTime
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_KeepAliveTime.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Priority
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_Priority.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_LocaleIds
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_LocaleIds.Value;


    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_HeaderLayoutUri
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_HeaderLayoutUri.Value;


    /// <summary>
    /// This is the last entry. The CS1591 warning suppression ends right after it, so any public
    /// member placed after the restore line brings back the missing-documentation warning unless it
    /// is documented.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_DiagnosticsLevel
         => LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_DiagnosticsLevel.Value;

#pragma warning restore CS1591
}
