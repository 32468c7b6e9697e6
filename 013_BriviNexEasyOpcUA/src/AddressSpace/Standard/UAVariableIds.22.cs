using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
#region Class
/// <summary>
/// Well-known UANodeIds of predefined OPC UA Variables.
/// </summary>
public static partial class UAVariableIds
{
#region Predefined UANodeIds
/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/StatePausedByParent/Active".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_StatePausedByParent_Active. UA Variable: "DataSetWriterType/Diagnostics/Counters/StatePausedByParent/Active".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_StatePausedByParent_Active
{
    // Each getter only forwards to the Value of a backing member with the same name plus a "Lazy"
    // prefix, so the identifier is produced on first read rather than at type load. Renaming a
    // property here also means renaming that backing member, or the getter will stop compiling.
    get { return LazyDataSetWriterType_Diagnostics_Counters_StatePausedByParent_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/StatePausedByParent/Classification".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_StatePausedByParent_Classification. UA Variable: "DataSetWriterType/Diagnostics/Counters/StatePausedByParent/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_StatePausedByParent_Classification
{
    // The NotNull annotation promises callers a non-null result, so the backing member's Value
    // must never yield null for any of these properties.
    get { return LazyDataSetWriterType_Diagnostics_Counters_StatePausedByParent_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/StatePausedByParent/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel. UA Variable: "DataSetWriterType/Diagnostics/Counters/StatePausedByParent/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
{
    // Reads go through Value on every call, so callers that cache the result get whatever Value
    // returned at that moment; no copy is made in this getter.
    get { return LazyDataSetWriterType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod. UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod
{
    // This property names the counter node itself, while the Active, Classification and
    // DiagnosticsLevel entries that follow name its child variables. Reading the counter
    // identifier does not give access to the children.
    get { return LazyDataSetWriterType_Diagnostics_Counters_StateDisabledByMethod.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod/Active".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_Active. UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod/Active".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_Active
{
    // Identifiers for the children of a counter are separate properties. Deriving them by editing
    // the parent's identifier is not supported by anything shown here.
    get { return LazyDataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod/Classification".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_Classification. UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_Classification
{
    get { return LazyDataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel. UA Variable: "DataSetWriterType/Diagnostics/Counters/StateDisabledByMethod/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
{
    get { return LazyDataSetWriterType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages. UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages
{
    // The writer and reader sides both have a FailedDataSetMessages counter, but each has its own
    // property and backing member. Using the writer identifier where a reader node is meant refers
    // to a different node.
    get { return LazyDataSetWriterType_Diagnostics_Counters_FailedDataSetMessages.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages/Active".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_Active. UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages/Active".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_Active
{
    get { return LazyDataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages/Classification".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_Classification. UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_Classification
{
    get { return LazyDataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel. UA Variable: "DataSetWriterType/Diagnostics/Counters/FailedDataSetMessages/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel
{
    get { return LazyDataSetWriterType_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/LiveValues/MessageSequenceNumber/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel. UA Variable: "DataSetWriterType/Diagnostics/LiveValues/MessageSequenceNumber/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel
{
    // Only the DiagnosticsLevel child of each LiveValues entry is listed for the writer. The live
    // value node itself has no property in this part of the class.
    get { return LazyDataSetWriterType_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/LiveValues/StatusCode/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel. UA Variable: "DataSetWriterType/Diagnostics/LiveValues/StatusCode/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel
{
    get { return LazyDataSetWriterType_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/LiveValues/MajorVersion/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel. UA Variable: "DataSetWriterType/Diagnostics/LiveValues/MajorVersion/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel
{
    get { return LazyDataSetWriterType_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetWriterType/Diagnostics/LiveValues/MinorVersion/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetWriterType_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel. UA Variable: "DataSetWriterType/Diagnostics/LiveValues/MinorVersion/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetWriterType_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel
{
    get { return LazyDataSetWriterType_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/PublisherId".
/// </summary>
/// <value>
/// DataSetReaderType_PublisherId. UA Variable: "DataSetReaderType/PublisherId".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_PublisherId
{
    // The DataSetReaderType entries refer to variables declared on the type. A concrete reader
    // instance in a server has its own node, and its identifier is not one of these.
    get { return LazyDataSetReaderType_PublisherId.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/WriterGroupId".
/// </summary>
/// <value>
/// DataSetReaderType_WriterGroupId. UA Variable: "DataSetReaderType/WriterGroupId".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_WriterGroupId
{
    get { return LazyDataSetReaderType_WriterGroupId.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/DataSetWriterId".
/// </summary>
/// <value>
/// DataSetReaderType_DataSetWriterId. UA Variable: "DataSetReaderType/DataSetWriterId".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_DataSetWriterId
{
    get { return LazyDataSetReaderType_DataSetWriterId.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/DataSetMetaData".
/// </summary>
/// <value>
/// DataSetReaderType_DataSetMetaData. UA Variable: "DataSetReaderType/DataSetMetaData".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_DataSetMetaData
{
    get { return LazyDataSetReaderType_DataSetMetaData.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/DataSetFieldContentMask".
/// </summary>
/// <value>
/// DataSetReaderType_DataSetFieldContentMask. UA Variable: "DataSetReaderType/DataSetFieldContentMask".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_DataSetFieldContentMask
{
    get { return LazyDataSetReaderType_DataSetFieldContentMask.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/MessageReceiveTimeout".
/// </summary>
/// <value>
/// DataSetReaderType_MessageReceiveTimeout. UA Variable: "DataSetReaderType/MessageReceiveTimeout".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_MessageReceiveTimeout
{
    // Each property maps to exactly one backing member. Adding a new variable means adding both
    // the property and a matching backing member, or the getter cannot compile.
    get { return LazyDataSetReaderType_MessageReceiveTimeout.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/KeyFrameCount".
/// </summary>
/// <value>
/// DataSetReaderType_KeyFrameCount. UA Variable: "DataSetReaderType/KeyFrameCount".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_KeyFrameCount
{
    get { return LazyDataSetReaderType_KeyFrameCount.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/HeaderLayoutUri".
/// </summary>
/// <value>
/// DataSetReaderType_HeaderLayoutUri. UA Variable: "DataSetReaderType/HeaderLayoutUri".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_HeaderLayoutUri
{
    get { return LazyDataSetReaderType_HeaderLayoutUri.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/SecurityMode".
/// </summary>
/// <value>
/// DataSetReaderType_SecurityMode. UA Variable: "DataSetReaderType/SecurityMode".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_SecurityMode
{
    get { return LazyDataSetReaderType_SecurityMode.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/SecurityGroupId".
/// </summary>
/// <value>
/// DataSetReaderType_SecurityGroupId. UA Variable: "DataSetReaderType/SecurityGroupId".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_SecurityGroupId
{
    get { return LazyDataSetReaderType_SecurityGroupId.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/SecurityKeyServices".
/// </summary>
/// <value>
/// DataSetReaderType_SecurityKeyServices. UA Variable: "DataSetReaderType/SecurityKeyServices".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_SecurityKeyServices
{
    get { return LazyDataSetReaderType_SecurityKeyServices.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/DataSetReaderProperties".
/// </summary>
/// <value>
/// DataSetReaderType_DataSetReaderProperties. UA Variable: "DataSetReaderType/DataSetReaderProperties".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_DataSetReaderProperties
{
    get { return LazyDataSetReaderType_DataSetReaderProperties.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Status/State".
/// </summary>
/// <value>
/// DataSetReaderType_Status_State. UA Variable: "DataSetReaderType/Status/State".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Status_State
{
    // The Status/State path on the reader is a distinct identifier from PubSubStatusType_State
    // further down, even though the path ends the same way.
    get { return LazyDataSetReaderType_Status_State.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalInformation".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalInformation. UA Variable: "DataSetReaderType/Diagnostics/TotalInformation".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalInformation
{
    get { return LazyDataSetReaderType_Diagnostics_TotalInformation.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalInformation/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalInformation_Active. UA Variable: "DataSetReaderType/Diagnostics/TotalInformation/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalInformation_Active
{
    get { return LazyDataSetReaderType_Diagnostics_TotalInformation_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalInformation/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalInformation_Classification. UA Variable: "DataSetReaderType/Diagnostics/TotalInformation/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalInformation_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_TotalInformation_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalInformation/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalInformation_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/TotalInformation/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalInformation_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_TotalInformation_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalError".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalError. UA Variable: "DataSetReaderType/Diagnostics/TotalError".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalError
{
    get { return LazyDataSetReaderType_Diagnostics_TotalError.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalError/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalError_Active. UA Variable: "DataSetReaderType/Diagnostics/TotalError/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalError_Active
{
    get { return LazyDataSetReaderType_Diagnostics_TotalError_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalError/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalError_Classification. UA Variable: "DataSetReaderType/Diagnostics/TotalError/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalError_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_TotalError_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/TotalError/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_TotalError_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/TotalError/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_TotalError_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_TotalError_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/SubError".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_SubError. UA Variable: "DataSetReaderType/Diagnostics/SubError".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_SubError
{
    // SubError has no Active, Classification or DiagnosticsLevel children listed, unlike
    // TotalError just above. Code that walks these triples should not assume all four exist for
    // every entry.
    get { return LazyDataSetReaderType_Diagnostics_SubError.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateError. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateError
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateError.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateError_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateError_Active
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateError_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateError_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateError_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateError_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateError_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateError/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateError_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateError_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByMethod.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_Active
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByMethod/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByParent. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByParent
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByParent.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByParent_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByParent_Active
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByParent_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByParent_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByParent_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByParent_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalByParent/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalFromError. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalFromError
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalFromError.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalFromError_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalFromError_Active
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalFromError_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalFromError_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalFromError_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalFromError_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateOperationalFromError/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StatePausedByParent. UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StatePausedByParent
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StatePausedByParent.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StatePausedByParent_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StatePausedByParent_Active
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StatePausedByParent_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StatePausedByParent_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StatePausedByParent_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StatePausedByParent_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/StatePausedByParent/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateDisabledByMethod.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_Active
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/StateDisabledByMethod/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages. UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_FailedDataSetMessages.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_Active
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/FailedDataSetMessages/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_FailedDataSetMessages_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/DecryptionErrors/Active".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_DecryptionErrors_Active. UA Variable: "DataSetReaderType/Diagnostics/Counters/DecryptionErrors/Active".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_DecryptionErrors_Active
{
    // The DecryptionErrors counter has only its three child properties listed here and no property
    // for the counter node itself. Callers needing the parent node cannot get it from this part of
    // the class.
    get { return LazyDataSetReaderType_Diagnostics_Counters_DecryptionErrors_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/DecryptionErrors/Classification".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_DecryptionErrors_Classification. UA Variable: "DataSetReaderType/Diagnostics/Counters/DecryptionErrors/Classification".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_DecryptionErrors_Classification
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_DecryptionErrors_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/Counters/DecryptionErrors/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_Counters_DecryptionErrors_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/Counters/DecryptionErrors/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_Counters_DecryptionErrors_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_Counters_DecryptionErrors_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/LiveValues/MessageSequenceNumber/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/LiveValues/MessageSequenceNumber/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_LiveValues_MessageSequenceNumber_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/LiveValues/StatusCode/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/LiveValues/StatusCode/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_LiveValues_StatusCode_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/LiveValues/MajorVersion/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/LiveValues/MajorVersion/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_LiveValues_MajorVersion_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/LiveValues/MinorVersion/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/LiveValues/MinorVersion/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_LiveValues_MinorVersion_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/LiveValues/SecurityTokenID/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/LiveValues/SecurityTokenID/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel
{
    // SecurityTokenID and TimeToNextTokenID appear only on the reader side. The writer block above
    // has no matching LiveValues entries for them.
    get { return LazyDataSetReaderType_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/Diagnostics/LiveValues/TimeToNextTokenID/DiagnosticsLevel".
/// </summary>
/// <value>
/// DataSetReaderType_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel. UA Variable: "DataSetReaderType/Diagnostics/LiveValues/TimeToNextTokenID/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel
{
    get { return LazyDataSetReaderType_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/CreateTargetVariables/InputArguments".
/// </summary>
/// <value>
/// DataSetReaderType_CreateTargetVariables_InputArguments. UA Variable: "DataSetReaderType/CreateTargetVariables/InputArguments".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_CreateTargetVariables_InputArguments
{
    // InputArguments and OutputArguments come in pairs per method. Swapping the two properties
    // sends a caller to the wrong argument list.
    get { return LazyDataSetReaderType_CreateTargetVariables_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/CreateTargetVariables/OutputArguments".
/// </summary>
/// <value>
/// DataSetReaderType_CreateTargetVariables_OutputArguments. UA Variable: "DataSetReaderType/CreateTargetVariables/OutputArguments".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_CreateTargetVariables_OutputArguments
{
    get { return LazyDataSetReaderType_CreateTargetVariables_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/CreateDataSetMirror/InputArguments".
/// </summary>
/// <value>
/// DataSetReaderType_CreateDataSetMirror_InputArguments. UA Variable: "DataSetReaderType/CreateDataSetMirror/InputArguments".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_CreateDataSetMirror_InputArguments
{
    get { return LazyDataSetReaderType_CreateDataSetMirror_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "DataSetReaderType/CreateDataSetMirror/OutputArguments".
/// </summary>
/// <value>
/// DataSetReaderType_CreateDataSetMirror_OutputArguments. UA Variable: "DataSetReaderType/CreateDataSetMirror/OutputArguments".
/// </value>
[NotNull]
public static UANodeId DataSetReaderType_CreateDataSetMirror_OutputArguments
{
    get { return LazyDataSetReaderType_CreateDataSetMirror_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "TargetVariablesType/TargetVariables".
/// </summary>
/// <value>
/// TargetVariablesType_TargetVariables. UA Variable: "TargetVariablesType/TargetVariables".
/// </value>
[NotNull]
public static UANodeId TargetVariablesType_TargetVariables
{
    // This refers to the TargetVariables variable on the type. Adding or removing target variables
    // goes through the method arguments listed next, which have their own identifiers.
    get { return LazyTargetVariablesType_TargetVariables.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "TargetVariablesType/AddTargetVariables/InputArguments".
/// </summary>
/// <value>
/// TargetVariablesType_AddTargetVariables_InputArguments. UA Variable: "TargetVariablesType/AddTargetVariables/InputArguments".
/// </value>
[NotNull]
public static UANodeId TargetVariablesType_AddTargetVariables_InputArguments
{
    get { return LazyTargetVariablesType_AddTargetVariables_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "TargetVariablesType/AddTargetVariables/OutputArguments".
/// </summary>
/// <value>
/// TargetVariablesType_AddTargetVariables_OutputArguments. UA Variable: "TargetVariablesType/AddTargetVariables/OutputArguments".
/// </value>
[NotNull]
public static UANodeId TargetVariablesType_AddTargetVariables_OutputArguments
{
    get { return LazyTargetVariablesType_AddTargetVariables_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "TargetVariablesType/RemoveTargetVariables/InputArguments".
/// </summary>
/// <value>
/// TargetVariablesType_RemoveTargetVariables_InputArguments. UA Variable: "TargetVariablesType/RemoveTargetVariables/InputArguments".
/// </value>
[NotNull]
public static UANodeId TargetVariablesType_RemoveTargetVariables_InputArguments
{
    // RemoveTargetVariables has both input and output argument identifiers listed, just as
    // AddTargetVariables does.
    get { return LazyTargetVariablesType_RemoveTargetVariables_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "TargetVariablesType/RemoveTargetVariables/OutputArguments".
/// </summary>
/// <value>
/// TargetVariablesType_RemoveTargetVariables_OutputArguments. UA Variable: "TargetVariablesType/RemoveTargetVariables/OutputArguments".
/// </value>
[NotNull]
public static UANodeId TargetVariablesType_RemoveTargetVariables_OutputArguments
{
    get { return LazyTargetVariablesType_RemoveTargetVariables_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddSubscribedDataSet/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet_InputArguments. UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddSubscribedDataSet/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet_InputArguments
{
    // Paths containing a name in angle brackets denote a placeholder child declared on the type.
    // The identifier points at that declaration, not at any folder a server actually creates under
    // some chosen name.
    get { return LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddSubscribedDataSet/OutputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet_OutputArguments. UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddSubscribedDataSet/OutputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet_OutputArguments
{
    get { return LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/RemoveSubscribedDataSet/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveSubscribedDataSet_InputArguments. UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/RemoveSubscribedDataSet/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveSubscribedDataSet_InputArguments
{
    // RemoveSubscribedDataSet under the placeholder folder has only InputArguments listed. Nothing
    // in this part of the class defines an output-argument identifier for it.
    get { return LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveSubscribedDataSet_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddDataSetFolder/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder_InputArguments. UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddDataSetFolder/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder_InputArguments
{
    get { return LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddDataSetFolder/OutputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder_OutputArguments. UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/AddDataSetFolder/OutputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder_OutputArguments
{
    get { return LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/RemoveDataSetFolder/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveDataSetFolder_InputArguments. UA Variable: "SubscribedDataSetFolderType/&lt;SubscribedDataSetFolderName&gt;/RemoveDataSetFolder/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveDataSetFolder_InputArguments
{
    // RemoveDataSetFolder likewise has only an InputArguments identifier here.
    get { return LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveDataSetFolder_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;StandaloneSubscribedDataSetName&gt;/DataSetMetaData".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_DataSetMetaData. UA Variable: "SubscribedDataSetFolderType/&lt;StandaloneSubscribedDataSetName&gt;/DataSetMetaData".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_DataSetMetaData
{
    // The standalone data set placeholder entries parallel
    // StandaloneSubscribedDataSetType_DataSetMetaData and IsConnected below. They are still
    // separate identifiers and must not be used interchangeably.
    get { return LazySubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_DataSetMetaData.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/&lt;StandaloneSubscribedDataSetName&gt;/IsConnected".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_IsConnected. UA Variable: "SubscribedDataSetFolderType/&lt;StandaloneSubscribedDataSetName&gt;/IsConnected".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_IsConnected
{
    get { return LazySubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_IsConnected.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/AddSubscribedDataSet/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_AddSubscribedDataSet_InputArguments. UA Variable: "SubscribedDataSetFolderType/AddSubscribedDataSet/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_AddSubscribedDataSet_InputArguments
{
    // These non-placeholder entries belong to the folder type itself. The earlier placeholder
    // versions with the same method names refer to the nested placeholder folder.
    get { return LazySubscribedDataSetFolderType_AddSubscribedDataSet_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/AddSubscribedDataSet/OutputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_AddSubscribedDataSet_OutputArguments. UA Variable: "SubscribedDataSetFolderType/AddSubscribedDataSet/OutputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_AddSubscribedDataSet_OutputArguments
{
    get { return LazySubscribedDataSetFolderType_AddSubscribedDataSet_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/RemoveSubscribedDataSet/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_RemoveSubscribedDataSet_InputArguments. UA Variable: "SubscribedDataSetFolderType/RemoveSubscribedDataSet/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_RemoveSubscribedDataSet_InputArguments
{
    get { return LazySubscribedDataSetFolderType_RemoveSubscribedDataSet_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/AddDataSetFolder/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_AddDataSetFolder_InputArguments. UA Variable: "SubscribedDataSetFolderType/AddDataSetFolder/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_AddDataSetFolder_InputArguments
{
    get { return LazySubscribedDataSetFolderType_AddDataSetFolder_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/AddDataSetFolder/OutputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_AddDataSetFolder_OutputArguments. UA Variable: "SubscribedDataSetFolderType/AddDataSetFolder/OutputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_AddDataSetFolder_OutputArguments
{
    get { return LazySubscribedDataSetFolderType_AddDataSetFolder_OutputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "SubscribedDataSetFolderType/RemoveDataSetFolder/InputArguments".
/// </summary>
/// <value>
/// SubscribedDataSetFolderType_RemoveDataSetFolder_InputArguments. UA Variable: "SubscribedDataSetFolderType/RemoveDataSetFolder/InputArguments".
/// </value>
[NotNull]
public static UANodeId SubscribedDataSetFolderType_RemoveDataSetFolder_InputArguments
{
    get { return LazySubscribedDataSetFolderType_RemoveDataSetFolder_InputArguments.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "StandaloneSubscribedDataSetType/DataSetMetaData".
/// </summary>
/// <value>
/// StandaloneSubscribedDataSetType_DataSetMetaData. UA Variable: "StandaloneSubscribedDataSetType/DataSetMetaData".
/// </value>
[NotNull]
public static UANodeId StandaloneSubscribedDataSetType_DataSetMetaData
{
    // This entry is declared on the standalone data set type directly. The placeholder entry of
    // the same suffix, under the folder type, is a different node.
    get { return LazyStandaloneSubscribedDataSetType_DataSetMetaData.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "StandaloneSubscribedDataSetType/IsConnected".
/// </summary>
/// <value>
/// StandaloneSubscribedDataSetType_IsConnected. UA Variable: "StandaloneSubscribedDataSetType/IsConnected".
/// </value>
[NotNull]
public static UANodeId StandaloneSubscribedDataSetType_IsConnected
{
    get { return LazyStandaloneSubscribedDataSetType_IsConnected.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubStatusType/State".
/// </summary>
/// <value>
/// PubSubStatusType_State. UA Variable: "PubSubStatusType/State".
/// </value>
[NotNull]
public static UANodeId PubSubStatusType_State
{
    // This is the State variable of the general status type, shared by the more specific types.
    // Reader-specific code above has its own identifier for the same path suffix.
    get { return LazyPubSubStatusType_State.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/DiagnosticsLevel".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_DiagnosticsLevel. UA Variable: "PubSubDiagnosticsType/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_DiagnosticsLevel
{
    // The PubSubDiagnosticsType entries are the generic diagnostics declarations. The writer and
    // reader entries above use the same path suffixes but resolve to their own nodes.
    get { return LazyPubSubDiagnosticsType_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalInformation".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalInformation. UA Variable: "PubSubDiagnosticsType/TotalInformation".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalInformation
{
    get { return LazyPubSubDiagnosticsType_TotalInformation.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalInformation/Active".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalInformation_Active. UA Variable: "PubSubDiagnosticsType/TotalInformation/Active".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalInformation_Active
{
    get { return LazyPubSubDiagnosticsType_TotalInformation_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalInformation/Classification".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalInformation_Classification. UA Variable: "PubSubDiagnosticsType/TotalInformation/Classification".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalInformation_Classification
{
    get { return LazyPubSubDiagnosticsType_TotalInformation_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalInformation/DiagnosticsLevel".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalInformation_DiagnosticsLevel. UA Variable: "PubSubDiagnosticsType/TotalInformation/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalInformation_DiagnosticsLevel
{
    get { return LazyPubSubDiagnosticsType_TotalInformation_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalError".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalError. UA Variable: "PubSubDiagnosticsType/TotalError".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalError
{
    get { return LazyPubSubDiagnosticsType_TotalError.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalError/Active".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalError_Active. UA Variable: "PubSubDiagnosticsType/TotalError/Active".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalError_Active
{
    get { return LazyPubSubDiagnosticsType_TotalError_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalError/Classification".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalError_Classification. UA Variable: "PubSubDiagnosticsType/TotalError/Classification".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalError_Classification
{
    get { return LazyPubSubDiagnosticsType_TotalError_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/TotalError/DiagnosticsLevel".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_TotalError_DiagnosticsLevel. UA Variable: "PubSubDiagnosticsType/TotalError/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_TotalError_DiagnosticsLevel
{
    get { return LazyPubSubDiagnosticsType_TotalError_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/SubError".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_SubError. UA Variable: "PubSubDiagnosticsType/SubError".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_SubError
{
    // As on the reader side, SubError here has no child entries listed.
    get { return LazyPubSubDiagnosticsType_SubError.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/Counters/StateError".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_Counters_StateError. UA Variable: "PubSubDiagnosticsType/Counters/StateError".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_Counters_StateError
{
    get { return LazyPubSubDiagnosticsType_Counters_StateError.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/Counters/StateError/Active".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_Counters_StateError_Active. UA Variable: "PubSubDiagnosticsType/Counters/StateError/Active".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_Counters_StateError_Active
{
    get { return LazyPubSubDiagnosticsType_Counters_StateError_Active.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/Counters/StateError/Classification".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_Counters_StateError_Classification. UA Variable: "PubSubDiagnosticsType/Counters/StateError/Classification".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_Counters_StateError_Classification
{
    get { return LazyPubSubDiagnosticsType_Counters_StateError_Classification.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/Counters/StateError/DiagnosticsLevel".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_Counters_StateError_DiagnosticsLevel. UA Variable: "PubSubDiagnosticsType/Counters/StateError/DiagnosticsLevel".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_Counters_StateError_DiagnosticsLevel
{
    get { return LazyPubSubDiagnosticsType_Counters_StateError_DiagnosticsLevel.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/Counters/StateOperationalByMethod".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_Counters_StateOperationalByMethod. UA Variable: "PubSubDiagnosticsType/Counters/StateOperationalByMethod".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByMethod
{
    get { return LazyPubSubDiagnosticsType_Counters_StateOperationalByMethod.Value; }
}

/// <summary>
/// <i>Predefined UANodeId</i> of UA Variable: "PubSubDiagnosticsType/Counters/StateOperationalByMethod/Active".
/// </summary>
/// <value>
/// PubSubDiagnosticsType_Counters_StateOperationalByMethod_Active. UA Variable: "PubSubDiagnosticsType/Counters/StateOperationalByMethod/Active".
/// </value>
[NotNull]
public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByMethod_Active
{
    // This is the last entry in this part of the partial class. Other identifiers of the same
    // class may be declared in other partial declarations, so a name missing here is not
    // necessarily missing from the class.
    get { return LazyPubSubDiagnosticsType_Counters_StateOperationalByMethod_Active.Value; }
}
#endregion
}
#endregion
}
