namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Constant UAVariable ids.
/// </summary>
// Auto-generated.
public static partial class UAVariableIds
{
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateOperationalByParent/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Variable is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConnections instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateOperationalFromError'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConnections instance was in state Operational because of a recovery from Error.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateOperationalFromError/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateOperationalFromError/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateOperationalFromError/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConnections instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StatePausedByParent'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConnections instance was in state Paused from its parent.
    /// Can only occur if the parent is a PubSub instance.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StatePausedByParent/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StatePausedByParent/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StatePausedByParent/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConnections instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateDisabledByMethod'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConnections instance was in state Disabled because of the Disable Method.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateDisabledByMethod/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateDisabledByMethod/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/Counters/StateDisabledByMethod/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConnections instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/LiveValues/ResolvedAddress'.
    /// </summary>
    /// <description>
    /// This Variable provides the resolved address used for the PubSubConnectionsType instance.
    /// It represents the concatenation of the publishAddress and networkInterface properties. 
    /// 
    /// The InformationModel used to provide this can either be the 'UA IPv4 Network Interface' or 
    ///  'UA IPv6 Network Interface'
    /// depending on the address type used in the 'PubSubConnectionsType' instance.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/Diagnostics/LiveValues/ResolvedAddress/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Variable is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for the ResolvedAddress Variable.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress_DiagnosticsLevel { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/AddWriterGroup/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_InputArguments { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/AddWriterGroup/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_OutputArguments { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/AddReaderGroup/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_InputArguments { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/AddReaderGroup/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_OutputArguments { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConnectionsType/Placeholder/RemoveGroup/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_ConnectionName_Placeholder_RemoveGroup_InputArguments { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_RemoveGroup_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/SetSecurityKeys/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_SetSecurityKeys_InputArguments { get { return LazyPublishSubscribeType_SetSecurityKeys_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/AddConnection/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_AddConnection_InputArguments { get { return LazyPublishSubscribeType_AddConnection_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/AddConnection/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_AddConnection_OutputArguments { get { return LazyPublishSubscribeType_AddConnection_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/RemoveConnection/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_RemoveConnection_InputArguments { get { return LazyPublishSubscribeType_RemoveConnection_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedDataItems/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItems_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItems_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedDataItems/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItems_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItems_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedEvents/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEvents_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEvents_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedEvents/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEvents_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEvents_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedDataItemsTemplate/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedDataItemsTemplate/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedEventsTemplate/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddPublishedEventsTemplate/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/RemovePublishedDataSet/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_RemovePublishedDataSet_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_RemovePublishedDataSet_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddDataSetFolder/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddDataSetFolder_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/AddDataSetFolder/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_AddDataSetFolder_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddDataSetFolder_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PublishedDataSets/RemoveDataSetFolder/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PublishedDataSets_RemoveDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_RemoveDataSetFolder_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/SubscribedDataSets/AddSubscribedDataSet/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/SubscribedDataSets/AddSubscribedDataSet/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_OutputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/SubscribedDataSets/RemoveSubscribedDataSet/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/SubscribedDataSets/AddDataSetFolder/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_SubscribedDataSets_AddDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddDataSetFolder_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/SubscribedDataSets/AddDataSetFolder/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_SubscribedDataSets_AddDataSetFolder_OutputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddDataSetFolder_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/SubscribedDataSets/RemoveDataSetFolder/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_SubscribedDataSets_RemoveDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_RemoveDataSetFolder_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Size'.
    /// </summary>
    /// <description>
    /// The length of the file expressed in Bytes.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Size { get { return LazyPublishSubscribeType_PubSubConfiguration_Size.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Writable'.
    /// </summary>
    /// <description>
    /// Whether the file may be written by the Client. Always FALSE for this object.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Writable { get { return LazyPublishSubscribeType_PubSubConfiguration_Writable.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/UserWritable'.
    /// </summary>
    /// <description>
    /// Whether the file may be written by the Client, taking account of the user’s access rights. Always FALSE for this object.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_UserWritable { get { return LazyPublishSubscribeType_PubSubConfiguration_UserWritable.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/OpenCount'.
    /// </summary>
    /// <description>
    /// A count of the current number of Open handles on the instance.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_OpenCount { get { return LazyPublishSubscribeType_PubSubConfiguration_OpenCount.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Open/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Open_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Open_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Open/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Open_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Open_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Close/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Close_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Close_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Read/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Read_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Read_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Read/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Read_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Read_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/Write/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_Write_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Write_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/GetPosition/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_GetPosition_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_GetPosition_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/GetPosition/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_GetPosition_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_GetPosition_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/SetPosition/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_SetPosition_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_SetPosition_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/ReserveIds/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_ReserveIds_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_ReserveIds_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/ReserveIds/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_ReserveIds_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_ReserveIds_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/CloseAndUpdate/InputArguments'.
    /// </summary>
    /// <description>
    /// Input arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_CloseAndUpdate_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_CloseAndUpdate_InputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationTypePlaceholder/CloseAndUpdate/OutputArguments'.
    /// </summary>
    /// <description>
    /// Output arguments.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubConfiguration_CloseAndUpdate_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_CloseAndUpdate_OutputArguments.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Status/State'.
    /// </summary>
    /// <description>
    /// Current state of PublishSubscribe. 
    /// 
    /// The information model used to provide this can either be of the type 'StateMathineType' or 'TwoStateDiscreteType'
    /// depending on the requirements on the state machine provided by the vendor and to change 'OpcUaId_PubSubState_Operational' to one of 'OpcUaId_StateMachineState_Active' and 'OpcUaId_TwoStateDiscreteType_TrueState'.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Status_State { get { return LazyPublishSubscribeType_Status_State.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Variable is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalInformation'.
    /// </summary>
    /// <description>
    /// Counter for counting the total amount of events of the Type 'InformationalEvents'.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalInformation { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalInformation/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalInformation_Active { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalInformation/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalInformation_Classification { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalInformation/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalInformation_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalError'.
    /// </summary>
    /// <description>
    /// Counter for counting the total amount of events of the Type 'ErrorEvents'.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalError { get { return LazyPublishSubscribeType_Diagnostics_TotalError.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalError/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalError_Active { get { return LazyPublishSubscribeType_Diagnostics_TotalError_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalError/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalError_Classification { get { return LazyPublishSubscribeType_Diagnostics_TotalError_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/TotalError/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_TotalError_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_TotalError_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/SubError'.
    /// </summary>
    /// <description>
    /// Folder containing sub error sate counters.
    /// For more detail on error types see the 'ErrorEventType' by nodeId i=13'
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_SubError { get { return LazyPublishSubscribeType_Diagnostics_SubError.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateError'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConfiguration instance was in state Error.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateError { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateError/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateError_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateError/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateError_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateError/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateError_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByMethod'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConfiguration instance was in state Operational by a Method.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByMethod/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByMethod/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByMethod/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByParent'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConfiguration instance was in state Operational by its parent.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByParent/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByParent/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalByParent/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalFromError'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConfiguration instance was in state Operational because of a recovery from Error.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalFromError/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalFromError/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateOperationalFromError/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StatePausedByParent'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConfiguration instance was in state Paused from its parent.
    /// Can only occur if the parent is a PubSub instance.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StatePausedByParent/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StatePausedByParent/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StatePausedByParent/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateDisabledByMethod'.
    /// </summary>
    /// <description>
    /// Counter for the number of times a PubSubConfiguration instance was in state Disabled because of the Disable Method.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateDisabledByMethod/Active'.
    /// </summary>
    /// <description>
    /// If TRUE the Counter is Active.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Active.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateDisabledByMethod/Classification'.
    /// </summary>
    /// <description>
    /// Classification is used to decide which error level is used for the Counter.
    /// The possible values are: "Ignore", "Suggestion", "Warning", "Error" and "Critical". The default value is "Ignore"
    /// and is e.g. used for diagnostic counters.
    /// 
    /// "Suggestion" is interpreted as a suggestion to change the configuration or state of the application.
    /// "Warning" is used for situations that should normally be avoided for maintaining a healthy operational state.
    /// "Error" refers to incorrect behaviour that should be fixed quickly during the commissioning of the installation
    /// but does not prevent operation (e.g. missing commands or attributes or data connection).
    /// "Critical" error will prevent successful operation of the application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/Counters/StateDisabledByMethod/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Counter is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for this PubSubConfiguration instance.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/ConfiguredDataSetWriters'.
    /// </summary>
    /// <description>
    /// It indicates the number of DataSetWriters configured in this PubSub application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/ConfiguredDataSetWriters/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Variable is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for the ConfiguredDataSetWriters Variable.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/ConfiguredDataSetReaders'.
    /// </summary>
    /// <description>
    /// It indicates the number of DataSetReaders configured in this PubSub application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/ConfiguredDataSetReaders/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Variable is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for the ConfiguredDataSetReaders Variable.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/OperationalDataSetWriters'.
    /// </summary>
    /// <description>
    /// It indicates the number of DataSetWriters operational in this PubSub application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/OperationalDataSetWriters/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Variable is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for the OperationalDataSetWriters Variable.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/OperationalDataSetReaders'.
    /// </summary>
    /// <description>
    /// It indicates the number of DataSetReaders operational in this PubSub application.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/Diagnostics/LiveValues/OperationalDataSetReaders/DiagnosticsLevel'.
    /// </summary>
    /// <description>
    /// This Variable is used to turn diagnostics on or off.
    /// If the value is more than '0' the diagnostics are turned on for the OperationalDataSetReaders Variable.
    /// If the value is '0' or negative the diagnostics are turned off.
    /// 
    /// The definition of the values is currently vendor specific.
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PubSubCapablities/MaxPubSubConnections'.
    /// </summary>
    /// <description>
    /// MaxPubSubConnections indicates the maximum number of PubSubConnections that can be created within this PubSub application. 
    /// Value 0 indicates undefined, the maximum is limited by available resources.  
    /// The initial value is hardware dependent. 
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubCapablities_MaxPubSubConnections { get { return LazyPublishSubscribeType_PubSubCapablities_MaxPubSubConnections.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PubSubCapablities/MaxWriterGroups'.
    /// </summary>
    /// <description>
    /// MaxWriterGroups indicates the maximum number of WriterGroups that can be created within a PubSubConnection in this PubSub application. 
    /// Value 0 indicates undefined, the maximum is limited by available resources.  
    /// The initial value is hardware dependent. 
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubCapablities_MaxWriterGroups { get { return LazyPublishSubscribeType_PubSubCapablities_MaxWriterGroups.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PubSubCapablities/MaxReaderGroups'.
    /// </summary>
    /// <description>
    /// MaxReaderGroups indicates the maximum number of ReaderGroups that can be created within a PubSubConnection in this PubSub application. 
    /// Value 0 indicates undefined, the maximum is limited by available resources.  
    /// The initial value is hardware dependent. 
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubCapablities_MaxReaderGroups { get { return LazyPublishSubscribeType_PubSubCapablities_MaxReaderGroups.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PubSubCapablities/MaxDataSetWriters'.
    /// </summary>
    /// <description>
    /// MaxDataSetWriters indicates the maximum number of DataSetWriters that can be created for a PublishedDataSet in this PubSub application. 
    /// Value 0 indicates undefined, the maximum is limited by available resources.  
    /// The initial value is hardware dependent. 
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubCapablities_MaxDataSetWriters { get { return LazyPublishSubscribeType_PubSubCapablities_MaxDataSetWriters.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PubSubCapablities/MaxDataSetReaders'.
    /// </summary>
    /// <description>
    /// MaxDataSetReaders indicates the maximum number of DataSetReaders  that can be created for a DataReader in this PubSub application. 
    /// Value 0 indicates undefined, the maximum is limited by available resources.  
    /// The initial value is hardware dependent. 
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubCapablities_MaxDataSetReaders { get { return LazyPublishSubscribeType_PubSubCapablities_MaxDataSetReaders.Value; } }
    /// <summary>
    /// UAVariable Id for 'PubSubConfigurationType/PubSubCapablities/MaxFieldsPerDataSet'.
    /// </summary>
    /// <description>
    /// MaxFieldsPerDataSet indicates the maximum number of fields supported in the DataSet descriptions. 
    /// Value 0 indicates undefined, the maximum is limited by available resources.  
    /// The initial value is hardware dependent. 
    /// </description>
    [JetBrains.Annotations.NotNullAttribute]
    public static BriviNex.EasyOpc.UA.UANodeId PublishSubscribeType_PubSubCapablities_MaxFieldsPerDataSet { get { return LazyPublishSubscribeType_PubSubCapablities_MaxFieldsPerDataSet.Value; } }
}
