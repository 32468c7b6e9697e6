namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

public static partial class UAVariableIds
{
    /// <summary>
    /// Gets NodeId for: PublishSubscribeType_DataSetClasses_DataSetName_Placeholder.
    /// </summary>
    /// <remarks>
    ///     The Id settings with generic placeholders that are set to a value when the DataSetMetaData is defined from a type, or from the configuration.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribeType_DataSetClasses_DataSetName_Placeholder
    {
        // The property only forwards to the matching Lazy field, so the identifier is built the
        // first time any caller reads it rather than when the class loads. Reading it again
        // returns the value already held by that field. The NotNull annotation tells callers they
        // need no null check before using the result.
        get { return LazyPublishSubscribeType_DataSetClasses_DataSetName_Placeholder.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribeType_SupportedTransportProfiles.
    /// </summary>
    /// <remarks>
    ///     Set of values containing configuration information for field encoding, using JSON and XML in a restricted number of languages with specific use cases (XML/WSDL, JSON, OpenAPI, etc.)
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribeType_SupportedTransportProfiles
    {
        // Read this node for the profiles list, not a local constant. The set a client may use is
        // whatever the server reports through this node.
        get { return LazyPublishSubscribeType_SupportedTransportProfiles.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribeType_DefaultDatagramPublisherId.
    /// </summary>
    /// <remarks>
    ///     The connection publisherId used if none is configured at the connection.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribeType_DefaultDatagramPublisherId
    {
        // A value read here only matters for connections that set no publisherId of their own.
        // Code that resolves a connection's publisher should try the connection's own setting
        // before reading this default.
        get { return LazyPublishSubscribeType_DefaultDatagramPublisherId.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribeType_ConfigurationVersion.
    /// </summary>
    /// <remarks>
    ///     The major and minor version according to SemVer 2.0.0 of the PubSub configuration encoded as a string.
    ///     - Changes not affecting the business logic of the design will change the PATCH version which is the third number (for example 2.1.17 → 2.1.18 or 2.1.17 → 2.1.19).
    ///     - Changes which do not break backward compatibility will change the MINOR version which is second number (for example 2.1.19 → 2.2.0).
    ///     - Changes which break backward compatibility will change the MAJOR version which is the first number (for example 2.2.19 → 3.0.0).
    ///     The properties to evaluate are listed in the table below:
    ///     Change type | PATCH | MINOR | MAJOR
    ///     --------------------|-------|-------|------
    ///     Changes in business logic. | X | | 
    ///     Bugfix that allows what should not have been allowed. | | | X
    ///     Bugfix that disallows what should not have been disallowed. | | X | 
    ///     Adding new objects for new features in an existing configuration. | | X | 
    ///     New features not allowing compatibility. | | | X
    ///     It can happen, that a PATCH version needs to be increased due to a new author or the documentation was fixed. The semantic does not change in this case.
    ///     Note: Parsing may require preprocessing if pre-release or build metadata is used by other implementations.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribeType_ConfigurationVersion
    {
        // The node holds the version as a string, so callers parse it themselves. If another
        // implementation adds pre-release or build suffixes, those must be removed before the
        // parts are compared as numbers. For example, "2.1.17" against "2.2.0" is a MINOR step,
        // and "2.2.19" against "3.0.0" is a MAJOR step that breaks compatibility.
        get { return LazyPublishSubscribeType_ConfigurationVersion.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribeType_DefaultSecurityKeyServices.
    /// </summary>
    /// <remarks>
    ///     The list of security key services to get the security keys for SecurityGroups defined at the parent element.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribeType_DefaultSecurityKeyServices
    {
        // The services read from this node apply to the SecurityGroups of the parent element. They
        // are not a global list.
        get { return LazyPublishSubscribeType_DefaultSecurityKeyServices.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribeType_ConfigurationProperties.
    /// </summary>
    /// <remarks>
    ///     Collection containing a property bag made of key-value pairs with the configuration information.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribeType_ConfigurationProperties
    {
        // The node carries key-value pairs. Callers should expect any number of entries, including
        // none.
        get { return LazyPublishSubscribeType_ConfigurationProperties.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_GetSecurityKeys_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for GetSecurityKeys method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_GetSecurityKeys_InputArguments
    {
        // This and the following argument identifiers point at the Argument nodes of each method.
        // They do not point at the methods themselves, so use them to read argument definitions,
        // not to call anything.
        get { return LazyPublishSubscribe_GetSecurityKeys_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_GetSecurityKeys_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for GetSecurityKeys method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_GetSecurityKeys_OutputArguments
    {
        // This is the output side of the method above. Input and output are separate nodes, so a
        // caller that needs both reads two identifiers.
        get { return LazyPublishSubscribe_GetSecurityKeys_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_GetSecurityGroup_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for GetSecurityGroup method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_GetSecurityGroup_InputArguments
    {
        // Input arguments of GetSecurityGroup. It is paired with the output identifier that
        // follows.
        get { return LazyPublishSubscribe_GetSecurityGroup_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_GetSecurityGroup_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for GetSecurityGroup method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_GetSecurityGroup_OutputArguments
    {
        // Output arguments of GetSecurityGroup.
        get { return LazyPublishSubscribe_GetSecurityGroup_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SecurityGroups_AddSecurityGroup_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddSecurityGroup method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroup_InputArguments
    {
        // Folder-level methods under SecurityGroups each have their own input and output
        // identifiers. They share no identifier with the top-level security methods.
        get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroup_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SecurityGroups_AddSecurityGroup_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddSecurityGroup method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroup_OutputArguments
    {
        // Output arguments of AddSecurityGroup under the SecurityGroups folder.
        get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroup_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SecurityGroups_RemoveSecurityGroup_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemoveSecurityGroup method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SecurityGroups_RemoveSecurityGroup_InputArguments
    {
        // RemoveSecurityGroup exposes only an input identifier in this class. Nothing here
        // addresses its output.
        get { return LazyPublishSubscribe_SecurityGroups_RemoveSecurityGroup_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SecurityGroups_AddSecurityGroupFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddSecurityGroupFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroupFolder_InputArguments
    {
        // Input arguments of AddSecurityGroupFolder.
        get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroupFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SecurityGroups_AddSecurityGroupFolder_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddSecurityGroupFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroupFolder_OutputArguments
    {
        // Output arguments of AddSecurityGroupFolder.
        get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroupFolder_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SecurityGroups_RemoveSecurityGroupFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemoveSecurityGroupFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SecurityGroups_RemoveSecurityGroupFolder_InputArguments
    {
        // RemoveSecurityGroupFolder has only an input identifier here.
        get { return LazyPublishSubscribe_SecurityGroups_RemoveSecurityGroupFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_KeyPushTargets_AddPushTarget_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddPushTarget method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTarget_InputArguments
    {
        // The push-target methods mirror the security-group methods: Add has input and output
        // identifiers, while Remove has input only.
        get { return LazyPublishSubscribe_KeyPushTargets_AddPushTarget_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_KeyPushTargets_AddPushTarget_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddPushTarget method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTarget_OutputArguments
    {
        // Output arguments of AddPushTarget.
        get { return LazyPublishSubscribe_KeyPushTargets_AddPushTarget_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_KeyPushTargets_RemovePushTarget_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemovePushTarget method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_KeyPushTargets_RemovePushTarget_InputArguments
    {
        // Input-only identifier for RemovePushTarget.
        get { return LazyPublishSubscribe_KeyPushTargets_RemovePushTarget_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_KeyPushTargets_AddPushTargetFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddPushTargetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTargetFolder_InputArguments
    {
        // Input arguments of AddPushTargetFolder.
        get { return LazyPublishSubscribe_KeyPushTargets_AddPushTargetFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_KeyPushTargets_AddPushTargetFolder_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddPushTargetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTargetFolder_OutputArguments
    {
        // Output arguments of AddPushTargetFolder.
        get { return LazyPublishSubscribe_KeyPushTargets_AddPushTargetFolder_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_KeyPushTargets_RemovePushTargetFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemovePushTargetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_KeyPushTargets_RemovePushTargetFolder_InputArguments
    {
        // Input-only identifier for RemovePushTargetFolder.
        get { return LazyPublishSubscribe_KeyPushTargets_RemovePushTargetFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SetSecurityKeys_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for SetSecurityKeys method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SetSecurityKeys_InputArguments
    {
        // SetSecurityKeys has only an input identifier in this class.
        get { return LazyPublishSubscribe_SetSecurityKeys_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_AddConnection_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddConnection method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_AddConnection_InputArguments
    {
        // Input arguments of AddConnection.
        get { return LazyPublishSubscribe_AddConnection_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_AddConnection_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddConnection method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_AddConnection_OutputArguments
    {
        // Output arguments of AddConnection.
        get { return LazyPublishSubscribe_AddConnection_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_RemoveConnection_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemoveConnection method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_RemoveConnection_InputArguments
    {
        // RemoveConnection has only an input identifier here.
        get { return LazyPublishSubscribe_RemoveConnection_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedDataItems_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddPublishedDataItems method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItems_InputArguments
    {
        // The names under PublishedDataSets and SubscribedDataSets repeat the same method names,
        // for example AddDataSetFolder. Pick the property with the right folder prefix, because
        // the two are different nodes.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItems_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedDataItems_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddPublishedDataItems method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItems_OutputArguments
    {
        // Output arguments of AddPublishedDataItems.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItems_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedEvents_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddPublishedEvents method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEvents_InputArguments
    {
        // Input arguments of AddPublishedEvents.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedEvents_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedEvents_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddPublishedEvents method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEvents_OutputArguments
    {
        // Output arguments of AddPublishedEvents.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedEvents_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddPublishedDataItemsTemplate method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments
    {
        // The template variants have identifiers of their own. They are not interchangeable with
        // the plain AddPublishedDataItems arguments.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddPublishedDataItemsTemplate method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments
    {
        // Output arguments of AddPublishedDataItemsTemplate.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddPublishedEventsTemplate method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_InputArguments
    {
        // Input arguments of AddPublishedEventsTemplate.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddPublishedEventsTemplate method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments
    {
        // Output arguments of AddPublishedEventsTemplate.
        get { return LazyPublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_RemovePublishedDataSet_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemovePublishedDataSet method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_RemovePublishedDataSet_InputArguments
    {
        // RemovePublishedDataSet has only an input identifier here.
        get { return LazyPublishSubscribe_PublishedDataSets_RemovePublishedDataSet_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddDataSetFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddDataSetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddDataSetFolder_InputArguments
    {
        // This is AddDataSetFolder under PublishedDataSets. The SubscribedDataSets one further
        // down is a separate node.
        get { return LazyPublishSubscribe_PublishedDataSets_AddDataSetFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_AddDataSetFolder_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddDataSetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_AddDataSetFolder_OutputArguments
    {
        // Output arguments of AddDataSetFolder under PublishedDataSets.
        get { return LazyPublishSubscribe_PublishedDataSets_AddDataSetFolder_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PublishedDataSets_RemoveDataSetFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemoveDataSetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets_RemoveDataSetFolder_InputArguments
    {
        // This is RemoveDataSetFolder under PublishedDataSets and has input only.
        get { return LazyPublishSubscribe_PublishedDataSets_RemoveDataSetFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddSubscribedDataSet method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_InputArguments
    {
        // Input arguments of AddSubscribedDataSet.
        get { return LazyPublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddSubscribedDataSet method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_OutputArguments
    {
        // Output arguments of AddSubscribedDataSet.
        get { return LazyPublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemoveSubscribedDataSet method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments
    {
        // RemoveSubscribedDataSet has only an input identifier here.
        get { return LazyPublishSubscribe_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SubscribedDataSets_AddDataSetFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for AddDataSetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SubscribedDataSets_AddDataSetFolder_InputArguments
    {
        // This is AddDataSetFolder under SubscribedDataSets, distinct from the PublishedDataSets
        // node of the same method name.
        get { return LazyPublishSubscribe_SubscribedDataSets_AddDataSetFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SubscribedDataSets_AddDataSetFolder_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for AddDataSetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SubscribedDataSets_AddDataSetFolder_OutputArguments
    {
        // Output arguments of AddDataSetFolder under SubscribedDataSets.
        get { return LazyPublishSubscribe_SubscribedDataSets_AddDataSetFolder_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_SubscribedDataSets_RemoveDataSetFolder_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for RemoveDataSetFolder method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_SubscribedDataSets_RemoveDataSetFolder_InputArguments
    {
        // This is RemoveDataSetFolder under SubscribedDataSets and has input only.
        get { return LazyPublishSubscribe_SubscribedDataSets_RemoveDataSetFolder_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Size.
    /// </summary>
    /// <remarks>
    ///     The length in bytes of the PubSub configuration.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Size
    {
        // Size is a byte count. A reader can use it to bound the number of bytes to request
        // through Read.
        get { return LazyPublishSubscribe_PubSubConfiguration_Size.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Writable.
    /// </summary>
    /// <remarks>
    ///     Never writeable via this file access.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Writable
    {
        // The remarks state this is never writeable through this file access. An Open that asks
        // for write mode cannot be a subset of it and is rejected.
        get { return LazyPublishSubscribe_PubSubConfiguration_Writable.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_UserWritable.
    /// </summary>
    /// <remarks>
    ///     Never writeable via this file access.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_UserWritable
    {
        // As with Writable, the per-user flag is described as never writeable. Open checks the
        // requested mode against both flags.
        get { return LazyPublishSubscribe_PubSubConfiguration_UserWritable.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_OpenCount.
    /// </summary>
    /// <remarks>
    ///     The number of times this object has been opened without a corresponding close.
    ///     Open:
    ///     Description: Opens a PubSubConfigurationFile for reading or writing. Use this to start reading or writing a file.
    ///     Invocation Pre-condition: It is required that the file be closed before invoking the Open method.
    ///     Invocation Acceptance: If the file is closed and if ‘mode’ is a compatible (must be a subset) of the Writable and User Writable for this variable, then the Open method returns the file handle and OperationResult set to GOOD.
    ///     Invocation Completion: None.
    ///     Invocation Post-condition: If the method was successful, the file handle was returned and the file will be in its opened state.
    ///     Invocation Rejection:  If the file was already open at the time the invocation was called or if the ‘mode’ is not valid (for example, the client attempts to open the file in a way that is not allowed given its current attributes) then the Open method shall return a ‘Bad’ OperationResult.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_OpenCount
    {
        // Open requires the file to be closed first. A count above zero therefore means a second
        // Open will get a Bad result until a Close or CloseAndUpdate runs.
        get { return LazyPublishSubscribe_PubSubConfiguration_OpenCount.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Open_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile Open method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Open_InputArguments
    {
        // Input arguments of the configuration file's Open, including the mode checked against
        // Writable and UserWritable.
        get { return LazyPublishSubscribe_PubSubConfiguration_Open_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Open_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for publishSubscribeConfigurationFile Open method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Open_OutputArguments
    {
        // Output arguments of Open. The file handle returned here is what the later Read, Write,
        // position and close calls take.
        get { return LazyPublishSubscribe_PubSubConfiguration_Open_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Close_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile Close method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Close_InputArguments
    {
        // Close has only an input identifier here.
        get { return LazyPublishSubscribe_PubSubConfiguration_Close_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Read_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile Read method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Read_InputArguments
    {
        // Input arguments of Read.
        get { return LazyPublishSubscribe_PubSubConfiguration_Read_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Read_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for publishSubscribeConfigurationFile Read method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Read_OutputArguments
    {
        // Output arguments of Read.
        get { return LazyPublishSubscribe_PubSubConfiguration_Read_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_Write_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile Write method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_Write_InputArguments
    {
        // Write has only an input identifier here.
        get { return LazyPublishSubscribe_PubSubConfiguration_Write_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_GetPosition_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile GetPosition method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_GetPosition_InputArguments
    {
        // Input arguments of GetPosition.
        get { return LazyPublishSubscribe_PubSubConfiguration_GetPosition_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_GetPosition_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for publishSubscribeConfigurationFile GetPosition method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_GetPosition_OutputArguments
    {
        // Output arguments of GetPosition.
        get { return LazyPublishSubscribe_PubSubConfiguration_GetPosition_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_SetPosition_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile SetPosition method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_SetPosition_InputArguments
    {
        // SetPosition has only an input identifier here.
        get { return LazyPublishSubscribe_PubSubConfiguration_SetPosition_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_ReserveIds_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile ReserveIds method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_ReserveIds_InputArguments
    {
        // Input arguments of ReserveIds.
        get { return LazyPublishSubscribe_PubSubConfiguration_ReserveIds_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_ReserveIds_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for publishSubscribeConfigurationFile ReserveIds method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_ReserveIds_OutputArguments
    {
        // Output arguments of ReserveIds.
        get { return LazyPublishSubscribe_PubSubConfiguration_ReserveIds_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_CloseAndUpdate_InputArguments.
    /// </summary>
    /// <remarks>
    ///     Input arguments for publishSubscribeConfigurationFile CloseAndUpdate method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_CloseAndUpdate_InputArguments
    {
        // CloseAndUpdate has both input and output identifiers, unlike plain Close.
        get { return LazyPublishSubscribe_PubSubConfiguration_CloseAndUpdate_InputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubConfiguration_CloseAndUpdate_OutputArguments.
    /// </summary>
    /// <remarks>
    ///     Output arguments for publishSubscribeConfigurationFile CloseAndUpdate method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration_CloseAndUpdate_OutputArguments
    {
        // Output arguments of CloseAndUpdate.
        get { return LazyPublishSubscribe_PubSubConfiguration_CloseAndUpdate_OutputArguments.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Status_State.
    /// </summary>
    /// <remarks>
    ///     Indicates the current running state of the PubSub engine. This value is a bit field as a PubSub engine may be in different states at a time. A PubSub engine that is in an error state due to one or more of its configured connections, may still be operational for some of the connections.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Status_State
    {
        // The state is described as a bit field. Test individual bits instead of comparing the
        // whole value, since an error on one connection can coexist with others still operational.
        get { return LazyPublishSubscribe_Status_State.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     The maximum diagnostics level supported by the PubSub engine. This value is expected to be static and reflect the level with which it was configured. It must be at least BasicDiagnostics.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_DiagnosticsLevel
    {
        // The remarks describe this value as static and at least BasicDiagnostics. It is the
        // ceiling for the per-counter DiagnosticsLevel values below.
        get { return LazyPublishSubscribe_Diagnostics_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalInformation.
    /// </summary>
    /// <remarks>
    ///     The number of informational messages created by the participant when predefined error conditions occur (for example, detected a subscribed DataSet is not sending, or a publish DataSet is not being populated, and more).
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalInformation
    {
        // Each counter is followed by its own Active, Classification and DiagnosticsLevel
        // identifiers. These are child nodes, so reading the counter alone says nothing about
        // whether it is enabled.
        get { return LazyPublishSubscribe_Diagnostics_TotalInformation.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalInformation_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalInformation_Active
    {
        // Producers and consumers are expected to read this flag before raising or consuming the
        // event. While it is false, the counter cannot be expected to move.
        get { return LazyPublishSubscribe_Diagnostics_TotalInformation_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalInformation_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalInformation_Classification
    {
        // Severity of the TotalInformation counter.
        get { return LazyPublishSubscribe_Diagnostics_TotalInformation_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalInformation_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalInformation_DiagnosticsLevel
    {
        // The level runs from 0, which logs nothing, to 5, which gives debug counters with current
        // values. An event listed above the engine's configured level is not expected to appear.
        get { return LazyPublishSubscribe_Diagnostics_TotalInformation_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalError.
    /// </summary>
    /// <remarks>
    ///     The number of errors and warnings created by the participant when predefined error conditions occur. For example, an event is detected for a subscribed DataSet but no subscriber is configured, a publish timeout occured and similar warning level errors that do not break the PubSub mechanism. In addition, critcial faults that stop the OPC UA PubSub mechanism from distributing data are warnings with higher diagnostic level (may report more frequently).
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalError
    {
        // Per its remarks, this total includes warnings as well as critical faults. A non-zero
        // value does not by itself mean distribution has stopped.
        get { return LazyPublishSubscribe_Diagnostics_TotalError.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalError_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalError_Active
    {
        // Same Active rule as for TotalInformation, applied to TotalError.
        get { return LazyPublishSubscribe_Diagnostics_TotalError_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalError_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalError_Classification
    {
        // Severity of the TotalError counter.
        get { return LazyPublishSubscribe_Diagnostics_TotalError_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_TotalError_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_TotalError_DiagnosticsLevel
    {
        // Level 0 to 5 at which TotalError is listed.
        get { return LazyPublishSubscribe_Diagnostics_TotalError_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_SubError.
    /// </summary>
    /// <remarks>
    ///     A folder, containing specific warnings or critical error counters.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_SubError
    {
        // SubError is a folder, not a counter. It holds the specific warning and error counters,
        // so do not read it as a number.
        get { return LazyPublishSubscribe_Diagnostics_SubError.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateError.
    /// </summary>
    /// <remarks>
    ///     This event is generated in case there are problems with the state of the PubSub.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError
    {
        // The StateError counter group begins here. It uses the same Active, Classification and
        // DiagnosticsLevel pattern as the totals.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateError.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateError_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError_Active
    {
        // Active flag for StateError.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateError_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateError_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError_Classification
    {
        // Severity of StateError.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateError_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateError_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError_DiagnosticsLevel
    {
        // Level 0 to 5 at which StateError is listed.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateError_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod.
    /// </summary>
    /// <remarks>
    ///     This event is generated in case the PubSub state changes to operational by method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod
    {
        // This counts changes to operational triggered by a method call. It is kept apart from the
        // by-parent and from-error transitions below.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Active
    {
        // Active flag for StateOperationalByMethod.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Classification
    {
        // Severity of StateOperationalByMethod.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
    {
        // Level 0 to 5 at which StateOperationalByMethod is listed.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByParent.
    /// </summary>
    /// <remarks>
    ///     This event is generated in case the PubSub state changes to operational due to parent resumed.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent
    {
        // This counts changes to operational caused by the parent resuming, not by a method call.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Active
    {
        // Active flag for StateOperationalByParent.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Classification
    {
        // Severity of StateOperationalByParent.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
    {
        // Level 0 to 5 at which StateOperationalByParent is listed.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalFromError.
    /// </summary>
    /// <remarks>
    ///     This event is generated in case the PubSub state changes to operational.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError
    {
        // This counts changes to operational from an error state.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Active
    {
        // Active flag for StateOperationalFromError.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Classification
    {
        // Severity of StateOperationalFromError.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
    {
        // Level 0 to 5 at which StateOperationalFromError is listed.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StatePausedByParent.
    /// </summary>
    /// <remarks>
    ///     This event is generated in case PubSub state paused by parent.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent
    {
        // This counts pauses caused by the parent.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Active
    {
        // Active flag for StatePausedByParent.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Classification
    {
        // Severity of StatePausedByParent.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
    {
        // Level 0 to 5 at which StatePausedByParent is listed.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod.
    /// </summary>
    /// <remarks>
    ///     This event is generated in case PubSub state disabled by the method.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod
    {
        // This counts disables caused by a method call.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Active.
    /// </summary>
    /// <remarks>
    ///     True if the event is enabled. Events producers are required to check this field prior to raising the event. Event consumers are required to check this field before consuming the event. If the event is not active, then the consumer cannot expect the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Active
    {
        // Active flag for StateDisabledByMethod.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Active.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Classification.
    /// </summary>
    /// <remarks>
    ///     The severity of the event.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Classification
    {
        // Severity of StateDisabledByMethod.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
    {
        // Level 0 to 5 at which StateDisabledByMethod is listed.
        get { return LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters.
    /// </summary>
    /// <remarks>
    ///     If DiagnosticsLevel &gt; 4, the number of the configured DataSetWriters.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters
    {
        // Live values carry no Active or Classification nodes here, only a DiagnosticsLevel. Per
        // the remarks they are reported only when the level exceeds 4.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel
    {
        // Level at which ConfiguredDataSetWriters is listed.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders.
    /// </summary>
    /// <remarks>
    ///     If DiagnosticsLevel &gt; 4, the number of the configured DataSetReaders.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders
    {
        // This counts configured readers. Compare it with OperationalDataSetReaders to see how
        // many are not running.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel
    {
        // Level at which ConfiguredDataSetReaders is listed.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters.
    /// </summary>
    /// <remarks>
    ///     If DiagnosticsLevel &gt; 4, the number of the operational DataSetWriters.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters
    {
        // Operational writers can be at most the configured count. For example, 5 configured and 3
        // operational means 2 are not running.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel
    {
        // Level at which OperationalDataSetWriters is listed.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders.
    /// </summary>
    /// <remarks>
    ///     If DiagnosticsLevel &gt; 4, the number of the operational DataSetReaders.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders
    {
        // Number of operational readers, reported only above level 4.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.
    /// </summary>
    /// <remarks>
    ///     Defines how this event is listed at the configured diagnostics level (if at all), where:
    ///     0 = Diagnostics disabled: No log
    ///     1 = Error only
    ///     2 = Basic level: Error with basic infromation, e.g a subscribed DataSet is not arriving
    ///     3 = Advanced level: Error and information messagess with basic information, e.g a publish DataSet is not being populated
    ///     4 = Information messages with debug information, e.g. a message is not sent, because the status of a connection is not operational
    ///     5 = Diagnostics debug: Debug counters with current values
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel
    {
        // Level at which OperationalDataSetReaders is listed.
        get { return LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxPubSubConnections.
    /// </summary>
    /// <remarks>
    ///     Maximum number of connections which can be supported concurrently by the publish/subscribe implementation. If no such limit exists, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxPubSubConnections
    {
        // For every capability limit below, zero means no limit. Code that checks a count against
        // this value must treat 0 as unbounded, not as "none allowed".
        get { return LazyPublishSubscribe_PubSubCapablities_MaxPubSubConnections.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxWriterGroups.
    /// </summary>
    /// <remarks>
    ///     Maximum number of WriterGroups which can be supported concurrently. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxWriterGroups
    {
        // Zero means there is no limit on WriterGroups.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxWriterGroups.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxReaderGroups.
    /// </summary>
    /// <remarks>
    ///     Maximum number of ReaderGroups which can be supported concurrently. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxReaderGroups
    {
        // Zero means there is no limit on ReaderGroups.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxReaderGroups.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxDataSetWriters.
    /// </summary>
    /// <remarks>
    ///     Maximum number of DataSetWriters which can be supported concurrently. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxDataSetWriters
    {
        // Zero means there is no limit on DataSetWriters.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxDataSetWriters.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxDataSetReaders.
    /// </summary>
    /// <remarks>
    ///     Maximum number of DataSetReaders which can be supported concurrently. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxDataSetReaders
    {
        // Zero means there is no limit on DataSetReaders.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxDataSetReaders.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxFieldsPerDataSet.
    /// </summary>
    /// <remarks>
    ///     Maximum number of Fields per DataSet (Reader and Writer) which can be supported. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxFieldsPerDataSet
    {
        // The limit applies to both readers and writers. Zero means there is no limit.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxFieldsPerDataSet.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxDataSetWritersPerGroup.
    /// </summary>
    /// <remarks>
    ///     Maximum number of DataSetWriters per WriterGroup supported. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxDataSetWritersPerGroup
    {
        // This is a per-group limit, checked inside one WriterGroup, separate from the overall
        // MaxDataSetWriters. Zero means there is no limit.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxDataSetWritersPerGroup.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxSecurityGroups.
    /// </summary>
    /// <remarks>
    ///     Maximum number of SecurityGroups which can be supported concurrently. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxSecurityGroups
    {
        // Zero means there is no limit on SecurityGroups.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxSecurityGroups.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxPushTargets.
    /// </summary>
    /// <remarks>
    ///     Maximum number of Push Targets, which the Subscriber can update with keys. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxPushTargets
    {
        // Zero means there is no limit on push targets.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxPushTargets.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxPublishedDataSets.
    /// </summary>
    /// <remarks>
    ///     Maximum number of PublishedDataSets, for the Publisher to structure and describe published fields. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxPublishedDataSets
    {
        // Zero means there is no limit on PublishedDataSets.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxPublishedDataSets.Value; }
    }

    /// <summary>
    /// Gets NodeId for: PublishSubscribe_PubSubCapablities_MaxStandaloneSubscribedDataSets.
    /// </summary>
    /// <remarks>
    ///     Maximum number of StandaloneSubscribedDataSets, which the Subscriber can parse. If there is no limit, this property shall be zero.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities_MaxStandaloneSubscribedDataSets
    {
        // Zero means there is no limit on StandaloneSubscribedDataSets.
        get { return LazyPublishSubscribe_PubSubCapablities_MaxStandaloneSubscribedDataSets.Value; }
    }
}
