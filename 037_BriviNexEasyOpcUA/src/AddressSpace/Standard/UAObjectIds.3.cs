namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;
public static partial class UAObjectIds
{
    /// <summary>
    /// Represents the getter of the 'DataSetWriterType_Diagnostics' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetWriterType_Diagnostics' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetWriterType_Diagnostics
    {
        // Every getter in this class only reads a lazily created field. The identifier is built on
        // the first read and the stored value is returned on every later read. Because that first
        // build runs inside the getter, a failure while creating it surfaces on this access, which
        // is why the CA1065 warning is suppressed. The result is annotated as never null, so
        // callers need no null check.
        get { return LazyDataSetWriterType_Diagnostics.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetWriterType_Diagnostics_Counters' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetWriterType_Diagnostics_Counters' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetWriterType_Diagnostics_Counters
    {
        // Counters declared under the writer type's Diagnostics member. The identifier belongs to
        // the declaration in the type. A writer instance's own Counters object carries a different
        // identifier, so comparing the two will not match.
        get { return LazyDataSetWriterType_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetWriterType_Diagnostics_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetWriterType_Diagnostics_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetWriterType_Diagnostics_LiveValues
    {
        // LiveValues declared under the writer type's Diagnostics member. As with Counters above,
        // browsing a live writer yields an instance identifier that will not equal this one.
        get { return LazyDataSetWriterType_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderType_TransportSettings' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderType_TransportSettings' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderType_TransportSettings
    {
        // TransportSettings declared on the reader type. Use it to resolve the type's structure,
        // not to address the settings of a configured reader.
        get { return LazyDataSetReaderType_TransportSettings.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderType_MessageSettings' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderType_MessageSettings' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderType_MessageSettings
    {
        // MessageSettings declared on the reader type. The first read builds the identifier, and
        // later reads return the stored value without rebuilding it.
        get { return LazyDataSetReaderType_MessageSettings.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderType_Status' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderType_Status' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderType_Status
    {
        // Status declared on the reader type. It will not equal the status object of a running
        // reader, because instance members get identifiers of their own.
        get { return LazyDataSetReaderType_Status.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderType_Diagnostics' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderType_Diagnostics' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderType_Diagnostics
    {
        // Diagnostics declared on the reader type. It is the parent of the Counters and LiveValues
        // declarations returned by the next two getters.
        get { return LazyDataSetReaderType_Diagnostics.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderType_Diagnostics_Counters' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderType_Diagnostics_Counters' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderType_Diagnostics_Counters
    {
        // Counters under the reader type's Diagnostics. It mirrors the writer-side getter, but the
        // two identifiers differ even though their paths look alike.
        get { return LazyDataSetReaderType_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderType_Diagnostics_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderType_Diagnostics_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderType_Diagnostics_LiveValues
    {
        // LiveValues under the reader type's Diagnostics. Mixing it up with the writer-side getter
        // resolves to the wrong declaration.
        get { return LazyDataSetReaderType_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderType_SubscribedDataSet' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderType_SubscribedDataSet' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderType_SubscribedDataSet
    {
        // SubscribedDataSet declared on the reader type. It is kept apart from the member of the
        // same name on StandaloneSubscribedDataSetType further down.
        get { return LazyDataSetReaderType_SubscribedDataSet.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder' property.
    /// </summary>
    /// <value>
    /// The value of the 'SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder
    {
        // Placeholder member of the folder type. It stands for any number of named child folders,
        // so a concrete folder carries its own identifier, not this one.
        get { return LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder' property.
    /// </summary>
    /// <value>
    /// The value of the 'SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder
    {
        // Placeholder for the standalone data sets a folder may hold. It describes the pattern for
        // such children rather than naming any single one.
        get { return LazySubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_SubscribedDataSet' property.
    /// </summary>
    /// <value>
    /// The value of the 'SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_SubscribedDataSet' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId SubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_SubscribedDataSet
    {
        // SubscribedDataSet beneath the standalone placeholder of the folder type. It is separate
        // from the identifier declared directly on StandaloneSubscribedDataSetType.
        get { return LazySubscribedDataSetFolderType_StandaloneSubscribedDataSetName_Placeholder_SubscribedDataSet.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'StandaloneSubscribedDataSetType_SubscribedDataSet' property.
    /// </summary>
    /// <value>
    /// The value of the 'StandaloneSubscribedDataSetType_SubscribedDataSet' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId StandaloneSubscribedDataSetType_SubscribedDataSet
    {
        // SubscribedDataSet declared directly on the standalone type. This is not the copy reached
        // through the folder type's placeholder above.
        get { return LazyStandaloneSubscribedDataSetType_SubscribedDataSet.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsType_Counters' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsType_Counters' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters
    {
        // Counters declared on the base diagnostics type. The more specific diagnostics types
        // below declare their own Counters with separate identifiers, so pick the one that matches
        // the object's type.
        get { return LazyPubSubDiagnosticsType_Counters.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsType_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsType_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsType_LiveValues
    {
        // LiveValues declared on the base diagnostics type. Each diagnostics type further down
        // that declares LiveValues has its own identifier for it.
        get { return LazyPubSubDiagnosticsType_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsRootType_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsRootType_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues
    {
        // LiveValues declared on the root diagnostics type. It is separate from the base type's
        // LiveValues identifier even though the member name is the same.
        get { return LazyPubSubDiagnosticsRootType_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsConnectionType_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsConnectionType_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsConnectionType_LiveValues
    {
        // LiveValues declared on the connection diagnostics type. Like every identifier in this
        // class, it is built on its first read.
        get { return LazyPubSubDiagnosticsConnectionType_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsWriterGroupType_Counters' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsWriterGroupType_Counters' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters
    {
        // Counters declared on the writer group diagnostics type. It is distinct from the reader
        // group and data set writer counterparts.
        get { return LazyPubSubDiagnosticsWriterGroupType_Counters.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsWriterGroupType_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsWriterGroupType_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues
    {
        // LiveValues declared on the writer group diagnostics type. The base diagnostics
        // identifier names a different declaration and cannot stand in for this one.
        get { return LazyPubSubDiagnosticsWriterGroupType_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsReaderGroupType_Counters' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsReaderGroupType_Counters' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters
    {
        // Counters declared on the reader group diagnostics type. Repeated reads return the stored
        // value rather than building a new identifier.
        get { return LazyPubSubDiagnosticsReaderGroupType_Counters.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsReaderGroupType_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsReaderGroupType_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_LiveValues
    {
        // LiveValues declared on the reader group diagnostics type. Its sibling Counters
        // identifier is returned by the getter just above.
        get { return LazyPubSubDiagnosticsReaderGroupType_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsDataSetWriterType_Counters' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsDataSetWriterType_Counters' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters
    {
        // Counters on the data set writer diagnostics type. This differs from
        // DataSetWriterType_Diagnostics_Counters, which sits under the writer type itself.
        get { return LazyPubSubDiagnosticsDataSetWriterType_Counters.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsDataSetWriterType_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsDataSetWriterType_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues
    {
        // LiveValues on the data set writer diagnostics type. This is not
        // DataSetWriterType_Diagnostics_LiveValues, which is reached through the writer type.
        get { return LazyPubSubDiagnosticsDataSetWriterType_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsDataSetReaderType_Counters' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsDataSetReaderType_Counters' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters
    {
        // Counters on the data set reader diagnostics type. DataSetReaderType_Diagnostics_Counters
        // names a different declaration under the reader type.
        get { return LazyPubSubDiagnosticsDataSetReaderType_Counters.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubDiagnosticsDataSetReaderType_LiveValues' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubDiagnosticsDataSetReaderType_LiveValues' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues
    {
        // LiveValues on the data set reader diagnostics type. Keep it apart from the reader type's
        // own LiveValues identifier.
        get { return LazyPubSubDiagnosticsDataSetReaderType_LiveValues.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramConnectionTransportType_DiscoveryAddress' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramConnectionTransportType_DiscoveryAddress' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramConnectionTransportType_DiscoveryAddress
    {
        // DiscoveryAddress declared on the datagram connection transport type. It identifies the
        // declaration, not an address value.
        get { return LazyDatagramConnectionTransportType_DiscoveryAddress.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramWriterGroupTransportType_Address' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramWriterGroupTransportType_Address' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramWriterGroupTransportType_Address
    {
        // Address declared on the datagram writer group transport type. It is separate from the
        // reader-side Address identifier below.
        get { return LazyDatagramWriterGroupTransportType_Address.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramDataSetReaderTransportType_Address' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramDataSetReaderTransportType_Address' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramDataSetReaderTransportType_Address
    {
        // Address declared on the datagram data set reader transport type. It has the same member
        // name as the writer group one but a different identifier.
        get { return LazyDatagramDataSetReaderTransportType_Address.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'AliasNameCategoryType_Alias_Placeholder' property.
    /// </summary>
    /// <value>
    /// The value of the 'AliasNameCategoryType_Alias_Placeholder' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId AliasNameCategoryType_Alias_Placeholder
    {
        // Placeholder for the aliases held by an alias category. Concrete aliases get their own
        // identifiers.
        get { return LazyAliasNameCategoryType_Alias_Placeholder.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'AliasNameCategoryType_SubAliasNameCategories_Placeholder' property.
    /// </summary>
    /// <value>
    /// The value of the 'AliasNameCategoryType_SubAliasNameCategories_Placeholder' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId AliasNameCategoryType_SubAliasNameCategories_Placeholder
    {
        // Placeholder for nested alias categories. It describes where sub-categories may appear
        // rather than naming any one of them.
        get { return LazyAliasNameCategoryType_SubAliasNameCategories_Placeholder.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Aliases' property.
    /// </summary>
    /// <value>
    /// The value of the 'Aliases' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Aliases
    {
        // Aliases object identifier. It is built once and then kept, so callers may hold on to the
        // returned value.
        get { return LazyAliases.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'TagVariables' property.
    /// </summary>
    /// <value>
    /// The value of the 'TagVariables' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId TagVariables
    {
        // TagVariables object identifier. It is created lazily like the rest, and the annotation
        // promises a non-null result.
        get { return LazyTagVariables.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Topics' property.
    /// </summary>
    /// <value>
    /// The value of the 'Topics' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Topics
    {
        // Topics object identifier. The first read builds it, and any failure during that build
        // shows up on that read.
        get { return LazyTopics.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'UserManagement' property.
    /// </summary>
    /// <value>
    /// The value of the 'UserManagement' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId UserManagement
    {
        // UserManagement object identifier. It is a ready-made standard identifier, so it can be
        // compared directly with identifiers read from a server.
        get { return LazyUserManagement.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ProvisionableDeviceType_ApplicationName_Placeholder' property.
    /// </summary>
    /// <value>
    /// The value of the 'ProvisionableDeviceType_ApplicationName_Placeholder' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder
    {
        // Placeholder for the applications a provisionable device may host. Each hosted
        // application has its own identifier.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups' property.
    /// </summary>
    /// <value>
    /// The value of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups
    {
        // CertificateGroups under the application placeholder of the provisionable device type.
        // The getters that follow descend from it.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup' property.
    /// </summary>
    /// <value>
    /// The value of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup
    {
        // DefaultApplicationGroup under that placeholder's CertificateGroups. Its TrustList is
        // returned by the next getter.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList' property.
    /// </summary>
    /// <value>
    /// The value of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList
    {
        // TrustList of the default application group under the placeholder. It is distinct from
        // the HTTPS and user token trust lists that follow.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList' property.
    /// </summary>
    /// <value>
    /// The value of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList
    {
        // TrustList of the default HTTPS group under the placeholder. Swapping it with one of the
        // other two trust lists would target a different certificate group.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList' property.
    /// </summary>
    /// <value>
    /// The value of the 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList
    {
        // TrustList of the default user token group under the placeholder. It is the last of the
        // three trust list declarations in this class.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ProvisionableDevice' property.
    /// </summary>
    /// <value>
    /// The value of the 'ProvisionableDevice' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ProvisionableDevice
    {
        // ProvisionableDevice object identifier. Like the ProvisionableDeviceType members above,
        // it is built on first read and then kept.
        get { return LazyProvisionableDevice.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Resources' property.
    /// </summary>
    /// <value>
    /// The value of the 'Resources' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Resources
    {
        // Resources object identifier. Later reads return the stored value, so reading it
        // repeatedly does not create another identifier.
        get { return LazyResources.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Communication' property.
    /// </summary>
    /// <value>
    /// The value of the 'Communication' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Communication
    {
        // Communication object identifier. The getter does no work beyond returning the lazily
        // created value.
        get { return LazyCommunication.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'MappingTables' property.
    /// </summary>
    /// <value>
    /// The value of the 'MappingTables' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId MappingTables
    {
        // MappingTables object identifier. It is created on first access and annotated as non-null
        // for callers.
        get { return LazyMappingTables.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'NetworkInterfaces' property.
    /// </summary>
    /// <value>
    /// The value of the 'NetworkInterfaces' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId NetworkInterfaces
    {
        // NetworkInterfaces object identifier.
        // IetfBaseNetworkInterfaceType_InterfaceName_Placeholder below names a type member, not
        // this object.
        get { return LazyNetworkInterfaces.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Streams' property.
    /// </summary>
    /// <value>
    /// The value of the 'Streams' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Streams
    {
        // Streams object identifier. TalkerStreams and ListenerStreams follow as separate
        // identifiers.
        get { return LazyStreams.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'TalkerStreams' property.
    /// </summary>
    /// <value>
    /// The value of the 'TalkerStreams' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId TalkerStreams
    {
        // TalkerStreams object identifier. It is distinct from ListenerStreams, so the two must
        // not be swapped when addressing stream objects.
        get { return LazyTalkerStreams.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ListenerStreams' property.
    /// </summary>
    /// <value>
    /// The value of the 'ListenerStreams' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ListenerStreams
    {
        // ListenerStreams object identifier, the counterpart of TalkerStreams above.
        get { return LazyListenerStreams.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'IetfBaseNetworkInterfaceType_InterfaceName_Placeholder' property.
    /// </summary>
    /// <value>
    /// The value of the 'IetfBaseNetworkInterfaceType_InterfaceName_Placeholder' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId IetfBaseNetworkInterfaceType_InterfaceName_Placeholder
    {
        // Placeholder for the interfaces under the base network interface type. Each real
        // interface has its own identifier.
        get { return LazyIetfBaseNetworkInterfaceType_InterfaceName_Placeholder.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Union_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'Union_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Union_Encoding_DefaultBinary
    {
        // Binary encoding identifier for Union. It is not the data type's own identifier. It only
        // matches where an encoding is expected, such as the type id of an encoded structure.
        get { return LazyUnion_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'KeyValuePair_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'KeyValuePair_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId KeyValuePair_Encoding_DefaultBinary
    {
        // Binary encoding of KeyValuePair. Use the data type identifier, not this one, when
        // checking a variable's DataType attribute.
        get { return LazyKeyValuePair_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'AdditionalParametersType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'AdditionalParametersType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId AdditionalParametersType_Encoding_DefaultBinary
    {
        // Binary encoding of AdditionalParametersType. The encoding is a separate node from the
        // data type, so the two identifiers are not equal.
        get { return LazyAdditionalParametersType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'EphemeralKeyType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'EphemeralKeyType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId EphemeralKeyType_Encoding_DefaultBinary
    {
        // Binary encoding of EphemeralKeyType. A binary-encoded value tagged with this identifier
        // is read as that structure.
        get { return LazyEphemeralKeyType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'EndpointType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'EndpointType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId EndpointType_Encoding_DefaultBinary
    {
        // Binary encoding of EndpointType. It is distinct from any other encoding identifier of
        // the same type.
        get { return LazyEndpointType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'BitFieldDefinition_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'BitFieldDefinition_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId BitFieldDefinition_Encoding_DefaultBinary
    {
        // Binary encoding of BitFieldDefinition. Compare against it only when inspecting encoded
        // values, not data type declarations.
        get { return LazyBitFieldDefinition_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'RationalNumber_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'RationalNumber_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId RationalNumber_Encoding_DefaultBinary
    {
        // Binary encoding of RationalNumber. The unsigned variant has its own getter further down
        // with a different identifier.
        get { return LazyRationalNumber_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Vector_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'Vector_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Vector_Encoding_DefaultBinary
    {
        // Binary encoding of Vector. ThreeDVector below has a different encoding identifier.
        get { return LazyVector_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ThreeDVector_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ThreeDVector_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ThreeDVector_Encoding_DefaultBinary
    {
        // Binary encoding of ThreeDVector. A value encoded as the plain Vector carries the other
        // identifier, so accept both if either is allowed.
        get { return LazyThreeDVector_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'CartesianCoordinates_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'CartesianCoordinates_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId CartesianCoordinates_Encoding_DefaultBinary
    {
        // Binary encoding of CartesianCoordinates. It is separate from the ThreeD variant that
        // follows.
        get { return LazyCartesianCoordinates_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ThreeDCartesianCoordinates_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ThreeDCartesianCoordinates_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ThreeDCartesianCoordinates_Encoding_DefaultBinary
    {
        // Binary encoding of ThreeDCartesianCoordinates. It does not equal the plain
        // CartesianCoordinates encoding above.
        get { return LazyThreeDCartesianCoordinates_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Orientation_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'Orientation_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Orientation_Encoding_DefaultBinary
    {
        // Binary encoding of Orientation. ThreeDOrientation below has its own encoding identifier.
        get { return LazyOrientation_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ThreeDOrientation_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ThreeDOrientation_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ThreeDOrientation_Encoding_DefaultBinary
    {
        // Binary encoding of ThreeDOrientation. It does not equal the plain Orientation encoding.
        get { return LazyThreeDOrientation_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'Frame_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'Frame_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId Frame_Encoding_DefaultBinary
    {
        // Binary encoding of Frame. ThreeDFrame follows with a separate identifier.
        get { return LazyFrame_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ThreeDFrame_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ThreeDFrame_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ThreeDFrame_Encoding_DefaultBinary
    {
        // Binary encoding of ThreeDFrame. It does not equal the plain Frame encoding above.
        get { return LazyThreeDFrame_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'IdentityMappingRuleType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'IdentityMappingRuleType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId IdentityMappingRuleType_Encoding_DefaultBinary
    {
        // Binary encoding of IdentityMappingRuleType. It is built on first read like the others.
        get { return LazyIdentityMappingRuleType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'CurrencyUnitType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'CurrencyUnitType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId CurrencyUnitType_Encoding_DefaultBinary
    {
        // Binary encoding of CurrencyUnitType. The data type itself has a different identifier.
        get { return LazyCurrencyUnitType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'AnnotationDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'AnnotationDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId AnnotationDataType_Encoding_DefaultBinary
    {
        // Binary encoding of AnnotationDataType. It identifies encoded values, not the type
        // declaration.
        get { return LazyAnnotationDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'LinearConversionDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'LinearConversionDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId LinearConversionDataType_Encoding_DefaultBinary
    {
        // Binary encoding of LinearConversionDataType. The data type itself has a different
        // identifier.
        get { return LazyLinearConversionDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'QuantityDimension_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'QuantityDimension_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId QuantityDimension_Encoding_DefaultBinary
    {
        // Binary encoding of QuantityDimension. It identifies encoded values, not the type
        // declaration.
        get { return LazyQuantityDimension_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'TrustListDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'TrustListDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId TrustListDataType_Encoding_DefaultBinary
    {
        // Binary encoding of TrustListDataType. This is unrelated to the TrustList objects
        // returned by the provisioning getters above.
        get { return LazyTrustListDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'TransactionErrorType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'TransactionErrorType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId TransactionErrorType_Encoding_DefaultBinary
    {
        // Binary encoding of TransactionErrorType. The data type itself has a different
        // identifier.
        get { return LazyTransactionErrorType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DecimalDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DecimalDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DecimalDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DecimalDataType. It identifies encoded values, not the type
        // declaration.
        get { return LazyDecimalDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataTypeSchemaHeader_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataTypeSchemaHeader_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataTypeSchemaHeader_Encoding_DefaultBinary
    {
        // Binary encoding of DataTypeSchemaHeader. The data type itself has a different
        // identifier.
        get { return LazyDataTypeSchemaHeader_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataTypeDescription_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataTypeDescription_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataTypeDescription_Encoding_DefaultBinary
    {
        // Binary encoding of DataTypeDescription. The structure, enum and simple type descriptions
        // that follow each have their own encoding identifier.
        get { return LazyDataTypeDescription_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'StructureDescription_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'StructureDescription_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId StructureDescription_Encoding_DefaultBinary
    {
        // Binary encoding of StructureDescription. It is separate from the DataTypeDescription
        // encoding above.
        get { return LazyStructureDescription_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'EnumDescription_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'EnumDescription_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId EnumDescription_Encoding_DefaultBinary
    {
        // Binary encoding of EnumDescription. It is separate from the StructureDescription
        // encoding.
        get { return LazyEnumDescription_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'SimpleTypeDescription_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'SimpleTypeDescription_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId SimpleTypeDescription_Encoding_DefaultBinary
    {
        // Binary encoding of SimpleTypeDescription. It is the last of the description encodings in
        // this group.
        get { return LazySimpleTypeDescription_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'UABinaryFileDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'UABinaryFileDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId UABinaryFileDataType_Encoding_DefaultBinary
    {
        // Binary encoding of UABinaryFileDataType. It identifies encoded values, not the type
        // declaration.
        get { return LazyUABinaryFileDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PortableQualifiedName_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PortableQualifiedName_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PortableQualifiedName_Encoding_DefaultBinary
    {
        // Binary encoding of PortableQualifiedName. It is distinct from the PortableNodeId
        // encoding that follows.
        get { return LazyPortableQualifiedName_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PortableNodeId_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PortableNodeId_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PortableNodeId_Encoding_DefaultBinary
    {
        // Binary encoding of PortableNodeId. The data type itself has a different identifier.
        get { return LazyPortableNodeId_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'UnsignedRationalNumber_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'UnsignedRationalNumber_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId UnsignedRationalNumber_Encoding_DefaultBinary
    {
        // Binary encoding of UnsignedRationalNumber. It does not equal the signed RationalNumber
        // encoding above.
        get { return LazyUnsignedRationalNumber_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetMetaDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetMetaDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetMetaDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DataSetMetaDataType. FieldMetaData below has its own encoding
        // identifier.
        get { return LazyDataSetMetaDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'FieldMetaData_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'FieldMetaData_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId FieldMetaData_Encoding_DefaultBinary
    {
        // Binary encoding of FieldMetaData. The data type itself has a different identifier.
        get { return LazyFieldMetaData_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ConfigurationVersionDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ConfigurationVersionDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ConfigurationVersionDataType_Encoding_DefaultBinary
    {
        // Binary encoding of ConfigurationVersionDataType. It identifies encoded values, not the
        // type declaration.
        get { return LazyConfigurationVersionDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PublishedDataSetDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PublishedDataSetDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PublishedDataSetDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PublishedDataSetDataType. It is separate from the source data type
        // encoding that follows.
        get { return LazyPublishedDataSetDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PublishedDataSetSourceDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PublishedDataSetSourceDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PublishedDataSetSourceDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PublishedDataSetSourceDataType. The more specific source types below
        // each have their own encoding identifier.
        get { return LazyPublishedDataSetSourceDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PublishedVariableDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PublishedVariableDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PublishedVariableDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PublishedVariableDataType. The data type itself has a different
        // identifier.
        get { return LazyPublishedVariableDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PublishedDataItemsDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PublishedDataItemsDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PublishedDataItemsDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PublishedDataItemsDataType. It does not equal the base source
        // encoding above.
        get { return LazyPublishedDataItemsDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PublishedEventsDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PublishedEventsDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PublishedEventsDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PublishedEventsDataType. It is distinct from the data items encoding
        // above.
        get { return LazyPublishedEventsDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PublishedDataSetCustomSourceDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PublishedDataSetCustomSourceDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PublishedDataSetCustomSourceDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PublishedDataSetCustomSourceDataType. It does not equal the base
        // source encoding.
        get { return LazyPublishedDataSetCustomSourceDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetWriterDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetWriterDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetWriterDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DataSetWriterDataType. The transport and message settings encodings
        // that follow are separate.
        get { return LazyDataSetWriterDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetWriterTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetWriterTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetWriterTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DataSetWriterTransportDataType. It is distinct from the writer group
        // and reader transport encodings.
        get { return LazyDataSetWriterTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetWriterMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetWriterMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetWriterMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DataSetWriterMessageDataType. The UADP and JSON variants below have
        // their own identifiers.
        get { return LazyDataSetWriterMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubGroupDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubGroupDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubGroupDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PubSubGroupDataType. The writer and reader group encodings each
        // differ from it.
        get { return LazyPubSubGroupDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'WriterGroupDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'WriterGroupDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId WriterGroupDataType_Encoding_DefaultBinary
    {
        // Binary encoding of WriterGroupDataType. It does not equal the base group encoding above.
        get { return LazyWriterGroupDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'WriterGroupTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'WriterGroupTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId WriterGroupTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of WriterGroupTransportDataType. The datagram variants below have their
        // own identifiers.
        get { return LazyWriterGroupTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'WriterGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'WriterGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId WriterGroupMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of WriterGroupMessageDataType. The UADP and JSON variants below have
        // their own identifiers.
        get { return LazyWriterGroupMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubConnectionDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubConnectionDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubConnectionDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PubSubConnectionDataType. The data type itself has a different
        // identifier.
        get { return LazyPubSubConnectionDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ConnectionTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ConnectionTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ConnectionTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of ConnectionTransportDataType. The datagram and broker variants below
        // have their own identifiers.
        get { return LazyConnectionTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'NetworkAddressDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'NetworkAddressDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId NetworkAddressDataType_Encoding_DefaultBinary
    {
        // Binary encoding of NetworkAddressDataType. It is distinct from the URL variant that
        // follows.
        get { return LazyNetworkAddressDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'NetworkAddressUrlDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'NetworkAddressUrlDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId NetworkAddressUrlDataType_Encoding_DefaultBinary
    {
        // Binary encoding of NetworkAddressUrlDataType. It does not equal the base network address
        // encoding.
        get { return LazyNetworkAddressUrlDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ReaderGroupDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ReaderGroupDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ReaderGroupDataType_Encoding_DefaultBinary
    {
        // Binary encoding of ReaderGroupDataType. It does not equal the base group encoding.
        get { return LazyReaderGroupDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ReaderGroupTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ReaderGroupTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ReaderGroupTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of ReaderGroupTransportDataType. It is separate from the writer group
        // transport encoding.
        get { return LazyReaderGroupTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ReaderGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ReaderGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ReaderGroupMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of ReaderGroupMessageDataType. It is separate from the writer group
        // message encoding.
        get { return LazyReaderGroupMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DataSetReaderDataType. The transport and message settings encodings
        // that follow are separate.
        get { return LazyDataSetReaderDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DataSetReaderTransportDataType. The datagram variant below has its
        // own identifier.
        get { return LazyDataSetReaderTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DataSetReaderMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DataSetReaderMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DataSetReaderMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DataSetReaderMessageDataType. The UADP and JSON variants below have
        // their own identifiers.
        get { return LazyDataSetReaderMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'SubscribedDataSetDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'SubscribedDataSetDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId SubscribedDataSetDataType_Encoding_DefaultBinary
    {
        // Binary encoding of SubscribedDataSetDataType. The target variables and mirror encodings
        // that follow are separate.
        get { return LazySubscribedDataSetDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'TargetVariablesDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'TargetVariablesDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId TargetVariablesDataType_Encoding_DefaultBinary
    {
        // Binary encoding of TargetVariablesDataType. It does not equal the base subscribed data
        // set encoding.
        get { return LazyTargetVariablesDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'FieldTargetDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'FieldTargetDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId FieldTargetDataType_Encoding_DefaultBinary
    {
        // Binary encoding of FieldTargetDataType. The data type itself has a different identifier.
        get { return LazyFieldTargetDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'SubscribedDataSetMirrorDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'SubscribedDataSetMirrorDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId SubscribedDataSetMirrorDataType_Encoding_DefaultBinary
    {
        // Binary encoding of SubscribedDataSetMirrorDataType. It is distinct from the target
        // variables encoding.
        get { return LazySubscribedDataSetMirrorDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubConfigurationDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubConfigurationDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubConfigurationDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PubSubConfigurationDataType. The numbered variant further down has a
        // separate identifier.
        get { return LazyPubSubConfigurationDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'StandaloneSubscribedDataSetRefDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'StandaloneSubscribedDataSetRefDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId StandaloneSubscribedDataSetRefDataType_Encoding_DefaultBinary
    {
        // Binary encoding of StandaloneSubscribedDataSetRefDataType. It is distinct from the
        // non-reference variant that follows.
        get { return LazyStandaloneSubscribedDataSetRefDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'StandaloneSubscribedDataSetDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'StandaloneSubscribedDataSetDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId StandaloneSubscribedDataSetDataType_Encoding_DefaultBinary
    {
        // Binary encoding of StandaloneSubscribedDataSetDataType. It does not equal the reference
        // variant above.
        get { return LazyStandaloneSubscribedDataSetDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'SecurityGroupDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'SecurityGroupDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId SecurityGroupDataType_Encoding_DefaultBinary
    {
        // Binary encoding of SecurityGroupDataType. The data type itself has a different
        // identifier.
        get { return LazySecurityGroupDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubKeyPushTargetDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubKeyPushTargetDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubKeyPushTargetDataType_Encoding_DefaultBinary
    {
        // Binary encoding of PubSubKeyPushTargetDataType. It identifies encoded values, not the
        // type declaration.
        get { return LazyPubSubKeyPushTargetDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'PubSubConfiguration2DataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'PubSubConfiguration2DataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId PubSubConfiguration2DataType_Encoding_DefaultBinary
    {
        // Binary encoding of PubSubConfiguration2DataType. It does not equal the unnumbered
        // configuration encoding above.
        get { return LazyPubSubConfiguration2DataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'UadpWriterGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'UadpWriterGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId UadpWriterGroupMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of UadpWriterGroupMessageDataType. It is distinct from the JSON writer
        // group message encoding.
        get { return LazyUadpWriterGroupMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'UadpDataSetWriterMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'UadpDataSetWriterMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId UadpDataSetWriterMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of UadpDataSetWriterMessageDataType. It does not equal the base writer
        // message encoding.
        get { return LazyUadpDataSetWriterMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'UadpDataSetReaderMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'UadpDataSetReaderMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId UadpDataSetReaderMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of UadpDataSetReaderMessageDataType. It does not equal the base reader
        // message encoding.
        get { return LazyUadpDataSetReaderMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'JsonWriterGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'JsonWriterGroupMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId JsonWriterGroupMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of JsonWriterGroupMessageDataType. Note that this is the binary encoding
        // of a JSON settings type.
        get { return LazyJsonWriterGroupMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'JsonDataSetWriterMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'JsonDataSetWriterMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId JsonDataSetWriterMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of JsonDataSetWriterMessageDataType. It is distinct from the UADP writer
        // message encoding.
        get { return LazyJsonDataSetWriterMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'JsonDataSetReaderMessageDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'JsonDataSetReaderMessageDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId JsonDataSetReaderMessageDataType_Encoding_DefaultBinary
    {
        // Binary encoding of JsonDataSetReaderMessageDataType. It is distinct from the UADP reader
        // message encoding.
        get { return LazyJsonDataSetReaderMessageDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'QosDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'QosDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId QosDataType_Encoding_DefaultBinary
    {
        // Binary encoding of QosDataType. The transmit and receive variants below each have their
        // own identifier.
        get { return LazyQosDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'TransmitQosDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'TransmitQosDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId TransmitQosDataType_Encoding_DefaultBinary
    {
        // Binary encoding of TransmitQosDataType. It does not equal the base QoS encoding.
        get { return LazyTransmitQosDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'TransmitQosPriorityDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'TransmitQosPriorityDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId TransmitQosPriorityDataType_Encoding_DefaultBinary
    {
        // Binary encoding of TransmitQosPriorityDataType. It is distinct from the receive priority
        // encoding.
        get { return LazyTransmitQosPriorityDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ReceiveQosDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ReceiveQosDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ReceiveQosDataType_Encoding_DefaultBinary
    {
        // Binary encoding of ReceiveQosDataType. It does not equal the transmit variant above.
        get { return LazyReceiveQosDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'ReceiveQosPriorityDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'ReceiveQosPriorityDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId ReceiveQosPriorityDataType_Encoding_DefaultBinary
    {
        // Binary encoding of ReceiveQosPriorityDataType. It is distinct from the transmit priority
        // encoding.
        get { return LazyReceiveQosPriorityDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramConnectionTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramConnectionTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramConnectionTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DatagramConnectionTransportDataType. The numbered variant that
        // follows has its own identifier.
        get { return LazyDatagramConnectionTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramConnectionTransport2DataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramConnectionTransport2DataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramConnectionTransport2DataType_Encoding_DefaultBinary
    {
        // Binary encoding of DatagramConnectionTransport2DataType. It does not equal the
        // unnumbered encoding above.
        get { return LazyDatagramConnectionTransport2DataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramWriterGroupTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramWriterGroupTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramWriterGroupTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DatagramWriterGroupTransportDataType. The numbered variant that
        // follows has its own identifier.
        get { return LazyDatagramWriterGroupTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramWriterGroupTransport2DataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramWriterGroupTransport2DataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramWriterGroupTransport2DataType_Encoding_DefaultBinary
    {
        // Binary encoding of DatagramWriterGroupTransport2DataType. It does not equal the
        // unnumbered encoding above.
        get { return LazyDatagramWriterGroupTransport2DataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'DatagramDataSetReaderTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'DatagramDataSetReaderTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId DatagramDataSetReaderTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of DatagramDataSetReaderTransportDataType. It is separate from the
        // writer group datagram encodings.
        get { return LazyDatagramDataSetReaderTransportDataType_Encoding_DefaultBinary.Value; }
    }

    /// <summary>
    /// Represents the getter of the 'BrokerConnectionTransportDataType_Encoding_DefaultBinary' property.
    /// </summary>
    /// <value>
    /// The value of the 'BrokerConnectionTransportDataType_Encoding_DefaultBinary' property.
    /// </value>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Wrapped in a try/catch")]
    [global::JetBrains.Annotations.NotNull]
    public static UANodeId BrokerConnectionTransportDataType_Encoding_DefaultBinary
    {
        // Binary encoding of BrokerConnectionTransportDataType. It is distinct from the datagram
        // connection encodings above.
        get { return LazyBrokerConnectionTransportDataType_Encoding_DefaultBinary.Value; }
    }

}
