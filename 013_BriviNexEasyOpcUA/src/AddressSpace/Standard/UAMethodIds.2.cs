/*
 * Exposes, as read-only static properties of UAMethodIds, node identifiers for methods on
 * publish-subscribe configuration types, alias lookup, user management, and device provisioning
 * with its certificate groups, trust lists and alarm shelving. Each property is a one-line
 * expression body that reads Value from the member whose name is the property name prefixed with
 * Lazy. The properties therefore hold no state of their own and share nothing with one another. A
 * caller reads an identifier and passes it where a UANodeId naming a method is expected; in an OPC
 * UA method call it goes alongside the identifier of the object the method is invoked on. No call
 * order is needed, and any property can be read independently at any time.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

using JetBrains.Annotations;

/// <summary>
/// Identifiers of standard methods.
/// </summary>
public static partial class UAMethodIds
{
    /// <summary>
    /// Because the body is an expression, Value is read again on every access of this property, so
    /// any caching or one-time construction happens in
    /// LazyDataSetFolderType_AddPublishedEventsTemplate, not here. The NotNull annotation is a
    /// contract for JetBrains analyzers only and adds no runtime check. It holds only as long as
    /// that member's Value is never null.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_AddPublishedEventsTemplate => LazyDataSetFolderType_AddPublishedEventsTemplate.Value;

    /// <summary>
    /// Each property is bound to its backing member purely by the name written in its body. If a
    /// backing member is renamed, this line fails to compile rather than quietly picking up another
    /// identifier.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_RemovePublishedDataSet => LazyDataSetFolderType_RemovePublishedDataSet.Value;

    /// <summary>
    /// Folder add and remove come as a pair. A caller that creates a folder and later deletes it
    /// needs both, and reading one never touches the other's backing member.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_AddDataSetFolder => LazyDataSetFolderType_AddDataSetFolder.Value;

    [NotNull]
    public static UANodeId DataSetFolderType_RemoveDataSetFolder => LazyDataSetFolderType_RemoveDataSetFolder.Value;

    /// <summary>
    /// Underscores separate the segments of the path from the type, through its child components,
    /// down to the method, and the Placeholder segment is kept as it stands. This Reset sits below
    /// the WriterGroupName placeholder inside the connection type. It is a different identifier
    /// from the Diagnostics_Reset defined directly on the connection type a few properties further
    /// down.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Reset => LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Reset.Value;

    /// <summary>
    /// Mirrors the writer-group entry above for the reader side. The two are read from separate
    /// backing members, and one cannot stand in for the other.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Reset => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Reset.Value;

    /// <summary>
    /// Reset on the connection's own Diagnostics, one level shallower than the two
    /// placeholder-nested Reset identifiers above. It is also distinct from
    /// PubSubDiagnosticsType_Reset further down, even though the final method name is the same.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Reset => LazyPubSubConnectionType_Diagnostics_Reset.Value;

    /// <summary>
    /// Adding uses separate writer-group and reader-group identifiers, whereas the connection type
    /// has a single RemoveGroup entry here.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_AddWriterGroup => LazyPubSubConnectionType_AddWriterGroup.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_AddReaderGroup => LazyPubSubConnectionType_AddReaderGroup.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_RemoveGroup => LazyPubSubConnectionType_RemoveGroup.Value;

    /// <summary>
    /// Within WriterGroupType the same nesting appears one level down. This Reset is under a
    /// DataSetWriterName placeholder, while the next property addresses the group's own
    /// diagnostics.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Reset => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Reset.Value;

    [NotNull]
    public static UANodeId WriterGroupType_Diagnostics_Reset => LazyWriterGroupType_Diagnostics_Reset.Value;

    /// <summary>
    /// AddDataSetWriter and RemoveDataSetWriter form the create-and-delete pair for writers inside
    /// a writer group; the reader group has the matching pair a few properties below.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_AddDataSetWriter => LazyWriterGroupType_AddDataSetWriter.Value;

    [NotNull]
    public static UANodeId WriterGroupType_RemoveDataSetWriter => LazyWriterGroupType_RemoveDataSetWriter.Value;

    /// <summary>
    /// Reader-group identifiers repeat the writer-group layout one for one: a placeholder-nested
    /// Reset, the group's own Reset, then add and remove for data set readers.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Reset => LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Reset.Value;

    [NotNull]
    public static UANodeId ReaderGroupType_Diagnostics_Reset => LazyReaderGroupType_Diagnostics_Reset.Value;

    [NotNull]
    public static UANodeId ReaderGroupType_AddDataSetReader => LazyReaderGroupType_AddDataSetReader.Value;

    [NotNull]
    public static UANodeId ReaderGroupType_RemoveDataSetReader => LazyReaderGroupType_RemoveDataSetReader.Value;

    /// <summary>
    /// Writer and reader types each carry their own Diagnostics_Reset. Every Reset identifier in
    /// this class comes from a separate backing member, so matching the full path in the name is
    /// the only way to pick the right one.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetWriterType_Diagnostics_Reset => LazyDataSetWriterType_Diagnostics_Reset.Value;

    [NotNull]
    public static UANodeId DataSetReaderType_Diagnostics_Reset => LazyDataSetReaderType_Diagnostics_Reset.Value;

    /// <summary>
    /// CreateTargetVariables and CreateDataSetMirror are separate methods on the reader type, each
    /// with its own identifier. A caller chooses between them by picking the property, not by
    /// passing a parameter.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetReaderType_CreateTargetVariables => LazyDataSetReaderType_CreateTargetVariables.Value;

    [NotNull]
    public static UANodeId DataSetReaderType_CreateDataSetMirror => LazyDataSetReaderType_CreateDataSetMirror.Value;

    /// <summary>
    /// The type segment here differs from the reader-type entries above, so these add and remove
    /// identifiers are not interchangeable with CreateTargetVariables.
    /// </summary>
    [NotNull]
    public static UANodeId TargetVariablesType_AddTargetVariables => LazyTargetVariablesType_AddTargetVariables.Value;

    [NotNull]
    public static UANodeId TargetVariablesType_RemoveTargetVariables => LazyTargetVariablesType_RemoveTargetVariables.Value;

    /// <summary>
    /// These four folder methods are nested under a SubscribedDataSetFolderName placeholder inside
    /// the folder type. The four that follow carry the same method names defined directly on
    /// SubscribedDataSetFolderType, and the two sets have distinct backing members.
    /// </summary>
    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet => LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddSubscribedDataSet.Value;

    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveSubscribedDataSet => LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveSubscribedDataSet.Value;

    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder => LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_AddDataSetFolder.Value;

    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveDataSetFolder => LazySubscribedDataSetFolderType_SubscribedDataSetFolderName_Placeholder_RemoveDataSetFolder.Value;

    /// <summary>
    /// Direct counterpart of the placeholder-nested AddSubscribedDataSet above. Choose by the path
    /// in the name, because both are UANodeId and the compiler cannot tell them apart.
    /// </summary>
    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_AddSubscribedDataSet => LazySubscribedDataSetFolderType_AddSubscribedDataSet.Value;

    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_RemoveSubscribedDataSet => LazySubscribedDataSetFolderType_RemoveSubscribedDataSet.Value;

    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_AddDataSetFolder => LazySubscribedDataSetFolderType_AddDataSetFolder.Value;

    [NotNull]
    public static UANodeId SubscribedDataSetFolderType_RemoveDataSetFolder => LazySubscribedDataSetFolderType_RemoveDataSetFolder.Value;

    /// <summary>
    /// Enable and Disable come as a pair. Neither property performs the action; each only yields
    /// the identifier a caller would invoke.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubStatusType_Enable => LazyPubSubStatusType_Enable.Value;

    [NotNull]
    public static UANodeId PubSubStatusType_Disable => LazyPubSubStatusType_Disable.Value;

    /// <summary>
    /// Reset on the diagnostics type itself, as opposed to the Reset identifiers reached earlier
    /// through a connection, group, writer or reader path.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Reset => LazyPubSubDiagnosticsType_Reset.Value;

    /// <summary>
    /// FindAlias appears under five different paths here: a sub-category placeholder, the category
    /// type, and the Aliases, TagVariables and Topics entries. Each is read from its own backing
    /// member, so alias lookups must use the entry whose path matches the node being called on.
    /// </summary>
    [NotNull]
    public static UANodeId AliasNameCategoryType_SubAliasNameCategories_Placeholder_FindAlias => LazyAliasNameCategoryType_SubAliasNameCategories_Placeholder_FindAlias.Value;

    [NotNull]
    public static UANodeId AliasNameCategoryType_FindAlias => LazyAliasNameCategoryType_FindAlias.Value;

    [NotNull]
    public static UANodeId Aliases_FindAlias => LazyAliases_FindAlias.Value;

    [NotNull]
    public static UANodeId TagVariables_FindAlias => LazyTagVariables_FindAlias.Value;

    [NotNull]
    public static UANodeId Topics_FindAlias => LazyTopics_FindAlias.Value;

    /// <summary>
    /// These are type-level user-management identifiers. The four properties starting at
    /// UserManagement_AddUser repeat the same method names without the Type suffix and are backed
    /// separately, so in this code the two groups are not aliases of each other.
    /// </summary>
    [NotNull]
    public static UANodeId UserManagementType_AddUser => LazyUserManagementType_AddUser.Value;

    [NotNull]
    public static UANodeId UserManagementType_ModifyUser => LazyUserManagementType_ModifyUser.Value;

    [NotNull]
    public static UANodeId UserManagementType_RemoveUser => LazyUserManagementType_RemoveUser.Value;

    [NotNull]
    public static UANodeId UserManagementType_ChangePassword => LazyUserManagementType_ChangePassword.Value;

    [NotNull]
    public static UANodeId UserManagement_AddUser => LazyUserManagement_AddUser.Value;

    [NotNull]
    public static UANodeId UserManagement_ModifyUser => LazyUserManagement_ModifyUser.Value;

    [NotNull]
    public static UANodeId UserManagement_RemoveUser => LazyUserManagement_RemoveUser.Value;

    [NotNull]
    public static UANodeId UserManagement_ChangePassword => LazyUserManagement_ChangePassword.Value;

    /// <summary>
    /// RequestTickets and SetRegistrarEndpoints are defined directly on the provisionable device
    /// type. Every entry after them in this class goes through the ApplicationName placeholder.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_RequestTickets => LazyProvisionableDeviceType_RequestTickets.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_SetRegistrarEndpoints => LazyProvisionableDeviceType_SetRegistrarEndpoints.Value;

    /// <summary>
    /// UpdateCertificate, ApplyChanges, CreateSigningRequest and GetRejectedList sit directly under
    /// the ApplicationName placeholder. The remaining entries go deeper, into the CertificateGroups
    /// of that application.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate => LazyProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_ApplyChanges => LazyProvisionableDeviceType_ApplicationName_Placeholder_ApplyChanges.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest => LazyProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList => LazyProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList.Value;

    /// <summary>
    /// Trust-list file operations for DefaultApplicationGroup begin here. Open, Close, Read, Write,
    /// GetPosition and SetPosition each get their own identifier, so a caller working through a
    /// trust-list file needs several of these, all read from separate backing members.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Open => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Open.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Close => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Close.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Read => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Read.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Write => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Write.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition.Value;

    /// <summary>
    /// OpenWithMasks and CloseAndUpdate are separate identifiers from Open and Close above. Using
    /// one pair in place of the other sends a different method identifier.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate.Value;

    /// <summary>
    /// Certificate add and remove share the DefaultApplicationGroup trust-list path with the file
    /// operations above but are listed as methods of their own.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate.Value;

    /// <summary>
    /// Methods for the CertificateExpired condition of DefaultApplicationGroup come first: Disable,
    /// Enable, AddComment and Acknowledge. They are followed by three shelving methods.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Disable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Disable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Enable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Enable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge.Value;

    /// <summary>
    /// TimedShelve, Unshelve and OneShotShelve add a ShelvingState segment before the method name,
    /// one level deeper than Acknowledge and AddComment.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve.Value;

    /// <summary>
    /// TrustListOutOfDate repeats the CertificateExpired set member for member, with only the
    /// condition segment swapped; the two conditions never share a backing member.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Disable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Disable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Enable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Enable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve.Value;

    /// <summary>
    /// From here on the entries repeat the DefaultApplicationGroup layout with DefaultHttpsGroup in
    /// its place. The group segment is the only difference in the name, so a line copied from the
    /// block above without changing it yields the application group's identifier instead.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Close => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Close.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Write => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Write.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate.Value;

    /// <summary>
    /// Https-group certificate add and remove, distinct from the application-group pair above.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate.Value;

    /// <summary>
    /// CertificateExpired under DefaultHttpsGroup has the same method names as under
    /// DefaultApplicationGroup but separate backing members.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Disable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Disable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Enable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Enable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve.Value;

    /// <summary>
    /// TrustListOutOfDate under DefaultHttpsGroup follows the same order as the other groups:
    /// Disable, Enable, AddComment and Acknowledge first, then the ShelvingState entries.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Disable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Disable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Enable => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Enable.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge.Value;

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve.Value;

    /// <summary>
    /// Like every property here, this one returns its backing member's Value on each read. It
    /// relies on that Value being non-null to keep the promise made by the NotNull annotation.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve.Value;
}
