using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Namespace-qualified method IDs from OPC UA standard namespace.
    /// </summary>
    [ComVisible(false)]
    public static partial class UAMethodIds
    {
        /// <summary>
        /// Gets method 'OPCUANamespaceMetadata_NamespaceFile_Open' id.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Open => LazyOPCUANamespaceMetadata_NamespaceFile_Open.Value;

        /// <summary>
        /// Gets method 'OPCUANamespaceMetadata_NamespaceFile_Close' id.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Close => LazyOPCUANamespaceMetadata_NamespaceFile_Close.Value;

        /// <summary>
        /// Gets method 'OPCUANamespaceMetadata_NamespaceFile_Read' id.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Read => LazyOPCUANamespaceMetadata_NamespaceFile_Read.Value;

        /// <summary>
        /// Gets method 'OPCUANamespaceMetadata_NamespaceFile_Write' id.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Write => LazyOPCUANamespaceMetadata_NamespaceFile_Write.Value;

        /// <summary>
        /// Gets method 'OPCUANamespaceMetadata_NamespaceFile_GetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_GetPosition => LazyOPCUANamespaceMetadata_NamespaceFile_GetPosition.Value;

        /// <summary>
        /// Gets method 'OPCUANamespaceMetadata_NamespaceFile_SetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_SetPosition => LazyOPCUANamespaceMetadata_NamespaceFile_SetPosition.Value;

        /// <summary>
        /// Gets method 'ServerType_ServerCapabilities_RoleSet_AddRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerType_ServerCapabilities_RoleSet_AddRole => LazyServerType_ServerCapabilities_RoleSet_AddRole.Value;

        /// <summary>
        /// Gets method 'ServerType_ServerCapabilities_RoleSet_RemoveRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerType_ServerCapabilities_RoleSet_RemoveRole => LazyServerType_ServerCapabilities_RoleSet_RemoveRole.Value;

        /// <summary>
        /// Gets method 'ServerType_GetMonitoredItems' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerType_GetMonitoredItems => LazyServerType_GetMonitoredItems.Value;

        /// <summary>
        /// Gets method 'ServerType_ResendData' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerType_ResendData => LazyServerType_ResendData.Value;

        /// <summary>
        /// Gets method 'ServerType_SetSubscriptionDurable' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerType_SetSubscriptionDurable => LazyServerType_SetSubscriptionDurable.Value;

        /// <summary>
        /// Gets method 'ServerType_RequestServerStateChange' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerType_RequestServerStateChange => LazyServerType_RequestServerStateChange.Value;

        /// <summary>
        /// Gets method 'ServerCapabilitiesType_RoleSet_AddRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerCapabilitiesType_RoleSet_AddRole => LazyServerCapabilitiesType_RoleSet_AddRole.Value;

        /// <summary>
        /// Gets method 'ServerCapabilitiesType_RoleSet_RemoveRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerCapabilitiesType_RoleSet_RemoveRole => LazyServerCapabilitiesType_RoleSet_RemoveRole.Value;

        /// <summary>
        /// Gets method 'NonTransparentBackupRedundancyType_Failover' id.
        /// </summary>
        [NotNull]
        public static UANodeId NonTransparentBackupRedundancyType_Failover => LazyNonTransparentBackupRedundancyType_Failover.Value;

        /// <summary>
        /// Gets method 'FileType_Open' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileType_Open => LazyFileType_Open.Value;

        /// <summary>
        /// Gets method 'FileType_Close' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileType_Close => LazyFileType_Close.Value;

        /// <summary>
        /// Gets method 'FileType_Read' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileType_Read => LazyFileType_Read.Value;

        /// <summary>
        /// Gets method 'FileType_Write' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileType_Write => LazyFileType_Write.Value;

        /// <summary>
        /// Gets method 'FileType_GetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileType_GetPosition => LazyFileType_GetPosition.Value;

        /// <summary>
        /// Gets method 'FileType_SetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileType_SetPosition => LazyFileType_SetPosition.Value;

        /// <summary>
        /// Gets method 'AddressSpaceFileType_ExportNamespace' id.
        /// </summary>
        [NotNull]
        public static UANodeId AddressSpaceFileType_ExportNamespace => LazyAddressSpaceFileType_ExportNamespace.Value;

        /// <summary>
        /// Gets method 'NamespaceMetadataType_NamespaceFile_Open' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Open => LazyNamespaceMetadataType_NamespaceFile_Open.Value;

        /// <summary>
        /// Gets method 'NamespaceMetadataType_NamespaceFile_Close' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Close => LazyNamespaceMetadataType_NamespaceFile_Close.Value;

        /// <summary>
        /// Gets method 'NamespaceMetadataType_NamespaceFile_Read' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Read => LazyNamespaceMetadataType_NamespaceFile_Read.Value;

        /// <summary>
        /// Gets method 'NamespaceMetadataType_NamespaceFile_Write' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Write => LazyNamespaceMetadataType_NamespaceFile_Write.Value;

        /// <summary>
        /// Gets method 'NamespaceMetadataType_NamespaceFile_GetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_GetPosition => LazyNamespaceMetadataType_NamespaceFile_GetPosition.Value;

        /// <summary>
        /// Gets method 'NamespaceMetadataType_NamespaceFile_SetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_SetPosition => LazyNamespaceMetadataType_NamespaceFile_SetPosition.Value;

        /// <summary>
        /// Gets method 'NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Open' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Open => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Open.Value;

        /// <summary>
        /// Gets method 'NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Close' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Close => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Close.Value;

        /// <summary>
        /// Gets method 'NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Read' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Read => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Read.Value;

        /// <summary>
        /// Gets method 'NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Write' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Write => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Write.Value;

        /// <summary>
        /// Gets method 'NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_GetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_GetPosition => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_GetPosition.Value;

        /// <summary>
        /// Gets method 'NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_SetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_SetPosition => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_SetPosition.Value;

        /// <summary>
        /// Gets method 'Server_ServerCapabilities_RoleSet_AddRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities_RoleSet_AddRole => LazyServer_ServerCapabilities_RoleSet_AddRole.Value;

        /// <summary>
        /// Gets method 'Server_ServerCapabilities_RoleSet_RemoveRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities_RoleSet_RemoveRole => LazyServer_ServerCapabilities_RoleSet_RemoveRole.Value;

        /// <summary>
        /// Gets method 'Server_GetMonitoredItems' id.
        /// </summary>
        [NotNull]
        public static UANodeId Server_GetMonitoredItems => LazyServer_GetMonitoredItems.Value;

        /// <summary>
        /// Gets method 'Server_ResendData' id.
        /// </summary>
        [NotNull]
        public static UANodeId Server_ResendData => LazyServer_ResendData.Value;

        /// <summary>
        /// Gets method 'Server_SetSubscriptionDurable' id.
        /// </summary>
        [NotNull]
        public static UANodeId Server_SetSubscriptionDurable => LazyServer_SetSubscriptionDurable.Value;

        /// <summary>
        /// Gets method 'Server_RequestServerStateChange' id.
        /// </summary>
        [NotNull]
        public static UANodeId Server_RequestServerStateChange => LazyServer_RequestServerStateChange.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileDirectoryName&gt;_Placeholder_CreateDirectory' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileDirectoryName&gt;_Placeholder_CreateFile' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateFile => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateFile.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileDirectoryName&gt;_Placeholder_DeleteFileSystemObject' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_DeleteFileSystemObject => LazyFileDirectoryType_FileDirectoryName_Placeholder_DeleteFileSystemObject.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileDirectoryName&gt;_Placeholder_MoveOrCopy' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy => LazyFileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileName&gt;_Placeholder_Open' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Open => LazyFileDirectoryType_FileName_Placeholder_Open.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileName&gt;_Placeholder_Close' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Close => LazyFileDirectoryType_FileName_Placeholder_Close.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileName&gt;_Placeholder_Read' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Read => LazyFileDirectoryType_FileName_Placeholder_Read.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileName&gt;_Placeholder_Write' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Write => LazyFileDirectoryType_FileName_Placeholder_Write.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileName&gt;_Placeholder_GetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_GetPosition => LazyFileDirectoryType_FileName_Placeholder_GetPosition.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_&lt;FileName&gt;_Placeholder_SetPosition' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_SetPosition => LazyFileDirectoryType_FileName_Placeholder_SetPosition.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_CreateDirectory' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_CreateDirectory => LazyFileDirectoryType_CreateDirectory.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_CreateFile' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_CreateFile => LazyFileDirectoryType_CreateFile.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_DeleteFileSystemObject' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_DeleteFileSystemObject => LazyFileDirectoryType_DeleteFileSystemObject.Value;

        /// <summary>
        /// Gets method 'FileDirectoryType_MoveOrCopy' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_MoveOrCopy => LazyFileDirectoryType_MoveOrCopy.Value;

        /// <summary>
        /// Gets method 'FileSystem_CreateDirectory' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileSystem_CreateDirectory => LazyFileSystem_CreateDirectory.Value;

        /// <summary>
        /// Gets method 'FileSystem_CreateFile' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileSystem_CreateFile => LazyFileSystem_CreateFile.Value;

        /// <summary>
        /// Gets method 'FileSystem_DeleteFileSystemObject' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileSystem_DeleteFileSystemObject => LazyFileSystem_DeleteFileSystemObject.Value;

        /// <summary>
        /// Gets method 'FileSystem_MoveOrCopy' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileSystem_MoveOrCopy => LazyFileSystem_MoveOrCopy.Value;

        /// <summary>
        /// Gets method 'TemporaryFileTransferType_GenerateFileForRead' id.
        /// </summary>
        [NotNull]
        public static UANodeId TemporaryFileTransferType_GenerateFileForRead => LazyTemporaryFileTransferType_GenerateFileForRead.Value;

        /// <summary>
        /// Gets method 'TemporaryFileTransferType_GenerateFileForWrite' id.
        /// </summary>
        [NotNull]
        public static UANodeId TemporaryFileTransferType_GenerateFileForWrite => LazyTemporaryFileTransferType_GenerateFileForWrite.Value;

        /// <summary>
        /// Gets method 'TemporaryFileTransferType_CloseAndCommit' id.
        /// </summary>
        [NotNull]
        public static UANodeId TemporaryFileTransferType_CloseAndCommit => LazyTemporaryFileTransferType_CloseAndCommit.Value;

        /// <summary>
        /// Gets method 'TemporaryFileTransferType_TransferState_Placeholder_Reset' id.
        /// </summary>
        [NotNull]
        public static UANodeId TemporaryFileTransferType_TransferState_Placeholder_Reset => LazyTemporaryFileTransferType_TransferState_Placeholder_Reset.Value;

        /// <summary>
        /// Gets method 'FileTransferStateMachineType_Reset' id.
        /// </summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_Reset => LazyFileTransferStateMachineType_Reset.Value;

        /// <summary>
        /// Gets method 'RoleSetType_AddRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleSetType_AddRole => LazyRoleSetType_AddRole.Value;

        /// <summary>
        /// Gets method 'RoleSetType_RemoveRole' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleSetType_RemoveRole => LazyRoleSetType_RemoveRole.Value;

        /// <summary>
        /// Gets method 'RoleType_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleType_AddIdentity => LazyRoleType_AddIdentity.Value;

        /// <summary>
        /// Gets method 'RoleType_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleType_RemoveIdentity => LazyRoleType_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'RoleType_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleType_AddApplication => LazyRoleType_AddApplication.Value;

        /// <summary>
        /// Gets method 'RoleType_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleType_RemoveApplication => LazyRoleType_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'RoleType_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleType_AddEndpoint => LazyRoleType_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'RoleType_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId RoleType_RemoveEndpoint => LazyRoleType_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Observer_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Observer_AddIdentity => LazyWellKnownRole_Observer_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Observer_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Observer_RemoveIdentity => LazyWellKnownRole_Observer_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Observer_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Observer_AddApplication => LazyWellKnownRole_Observer_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Observer_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Observer_RemoveApplication => LazyWellKnownRole_Observer_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Observer_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Observer_AddEndpoint => LazyWellKnownRole_Observer_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Observer_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Observer_RemoveEndpoint => LazyWellKnownRole_Observer_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Operator_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator_AddIdentity => LazyWellKnownRole_Operator_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Operator_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator_RemoveIdentity => LazyWellKnownRole_Operator_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Operator_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator_AddApplication => LazyWellKnownRole_Operator_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Operator_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator_RemoveApplication => LazyWellKnownRole_Operator_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Operator_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator_AddEndpoint => LazyWellKnownRole_Operator_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Operator_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator_RemoveEndpoint => LazyWellKnownRole_Operator_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Engineer_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Engineer_AddIdentity => LazyWellKnownRole_Engineer_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Engineer_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Engineer_RemoveIdentity => LazyWellKnownRole_Engineer_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Engineer_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Engineer_AddApplication => LazyWellKnownRole_Engineer_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Engineer_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Engineer_RemoveApplication => LazyWellKnownRole_Engineer_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Engineer_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Engineer_AddEndpoint => LazyWellKnownRole_Engineer_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Engineer_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Engineer_RemoveEndpoint => LazyWellKnownRole_Engineer_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Supervisor_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_AddIdentity => LazyWellKnownRole_Supervisor_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Supervisor_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_RemoveIdentity => LazyWellKnownRole_Supervisor_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Supervisor_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_AddApplication => LazyWellKnownRole_Supervisor_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Supervisor_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_RemoveApplication => LazyWellKnownRole_Supervisor_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Supervisor_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_AddEndpoint => LazyWellKnownRole_Supervisor_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_Supervisor_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_RemoveEndpoint => LazyWellKnownRole_Supervisor_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_ConfigureAdmin_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_AddIdentity => LazyWellKnownRole_ConfigureAdmin_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_ConfigureAdmin_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_RemoveIdentity => LazyWellKnownRole_ConfigureAdmin_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_ConfigureAdmin_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_AddApplication => LazyWellKnownRole_ConfigureAdmin_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_ConfigureAdmin_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_RemoveApplication => LazyWellKnownRole_ConfigureAdmin_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_ConfigureAdmin_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_AddEndpoint => LazyWellKnownRole_ConfigureAdmin_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_ConfigureAdmin_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_RemoveEndpoint => LazyWellKnownRole_ConfigureAdmin_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityAdmin_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_AddIdentity => LazyWellKnownRole_SecurityAdmin_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityAdmin_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_RemoveIdentity => LazyWellKnownRole_SecurityAdmin_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityAdmin_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_AddApplication => LazyWellKnownRole_SecurityAdmin_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityAdmin_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_RemoveApplication => LazyWellKnownRole_SecurityAdmin_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityAdmin_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_AddEndpoint => LazyWellKnownRole_SecurityAdmin_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityAdmin_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_RemoveEndpoint => LazyWellKnownRole_SecurityAdmin_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAdmin_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_AddIdentity => LazyWellKnownRole_SecurityKeyServerAdmin_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAdmin_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_RemoveIdentity => LazyWellKnownRole_SecurityKeyServerAdmin_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAdmin_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_AddApplication => LazyWellKnownRole_SecurityKeyServerAdmin_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAdmin_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_RemoveApplication => LazyWellKnownRole_SecurityKeyServerAdmin_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAdmin_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_AddEndpoint => LazyWellKnownRole_SecurityKeyServerAdmin_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAdmin_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_RemoveEndpoint => LazyWellKnownRole_SecurityKeyServerAdmin_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAccess_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_AddIdentity => LazyWellKnownRole_SecurityKeyServerAccess_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAccess_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_RemoveIdentity => LazyWellKnownRole_SecurityKeyServerAccess_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAccess_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_AddApplication => LazyWellKnownRole_SecurityKeyServerAccess_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAccess_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_RemoveApplication => LazyWellKnownRole_SecurityKeyServerAccess_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAccess_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_AddEndpoint => LazyWellKnownRole_SecurityKeyServerAccess_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerAccess_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_RemoveEndpoint => LazyWellKnownRole_SecurityKeyServerAccess_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerPush_AddIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_AddIdentity => LazyWellKnownRole_SecurityKeyServerPush_AddIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerPush_RemoveIdentity' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_RemoveIdentity => LazyWellKnownRole_SecurityKeyServerPush_RemoveIdentity.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerPush_AddApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_AddApplication => LazyWellKnownRole_SecurityKeyServerPush_AddApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerPush_RemoveApplication' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_RemoveApplication => LazyWellKnownRole_SecurityKeyServerPush_RemoveApplication.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerPush_AddEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_AddEndpoint => LazyWellKnownRole_SecurityKeyServerPush_AddEndpoint.Value;

        /// <summary>
        /// Gets method 'WellKnownRole_SecurityKeyServerPush_RemoveEndpoint' id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_RemoveEndpoint => LazyWellKnownRole_SecurityKeyServerPush_RemoveEndpoint.Value;

        /// <summary>
        /// Gets method 'ConditionType_Disable' id.
        /// </summary>
        [NotNull]
        public static UANodeId ConditionType_Disable => LazyConditionType_Disable.Value;

        /// <summary>
        /// Gets method 'ConditionType_Enable' id.
        /// </summary>
        [NotNull]
        public static UANodeId ConditionType_Enable => LazyConditionType_Enable.Value;

        /// <summary>
        /// Gets method 'ConditionType_AddComment' id.
        /// </summary>
        [NotNull]
        public static UANodeId ConditionType_AddComment => LazyConditionType_AddComment.Value;

        /// <summary>
        /// Gets method 'ConditionType_ConditionRefresh' id.
        /// </summary>
        [NotNull]
        public static UANodeId ConditionType_ConditionRefresh => LazyConditionType_ConditionRefresh.Value;

        /// <summary>
        /// Gets method 'ConditionType_ConditionRefresh2' id.
        /// </summary>
        [NotNull]
        public static UANodeId ConditionType_ConditionRefresh2 => LazyConditionType_ConditionRefresh2.Value;

        /// <summary>
        /// Gets method 'DialogConditionType_Respond' id.
        /// </summary>
        [NotNull]
        public static UANodeId DialogConditionType_Respond => LazyDialogConditionType_Respond.Value;

        /// <summary>
        /// Gets method 'DialogConditionType_Respond2' id.
        /// </summary>
        [NotNull]
        public static UANodeId DialogConditionType_Respond2 => LazyDialogConditionType_Respond2.Value;

        /// <summary>
        /// Gets method 'AcknowledgeableConditionType_Acknowledge' id.
        /// </summary>
        [NotNull]
        public static UANodeId AcknowledgeableConditionType_Acknowledge => LazyAcknowledgeableConditionType_Acknowledge.Value;

        /// <summary>
        /// Gets method 'AcknowledgeableConditionType_Confirm' id.
        /// </summary>
        [NotNull]
        public static UANodeId AcknowledgeableConditionType_Confirm => LazyAcknowledgeableConditionType_Confirm.Value;

        /// <summary>
        /// Gets method 'AlarmConditionType_ShelvingState_TimedShelve' id.
        /// </summary>
        [NotNull]
        public static UANodeId AlarmConditionType_ShelvingState_TimedShelve => LazyAlarmConditionType_ShelvingState_TimedShelve.Value;

        /// <summary>
        /// Gets method 'AlarmConditionType_ShelvingState_Unshelve' id.
        /// </summary>
        [NotNull]
        public static UANodeId AlarmConditionType_ShelvingState_Unshelve => LazyAlarmConditionType_ShelvingState_Unshelve.Value;

        /// <summary>
        /// Gets method 'AlarmConditionType_ShelvingState_OneShotShelve' id.
        /// </summary>
        [NotNull]
        public static UANodeId AlarmConditionType_ShelvingState_OneShotShelve => LazyAlarmConditionType_ShelvingState_OneShotShelve.Value;

        /// <summary>
        /// Gets method 'AlarmConditionType_Silence' id.
        /// </summary>
        [NotNull]
        public static UANodeId AlarmConditionType_Silence => LazyAlarmConditionType_Silence.Value;

        /// <summary>
        /// Gets method 'AlarmConditionType_Suppress' id.
        /// </summary>
        [NotNull]
        public static UANodeId AlarmConditionType_Suppress => LazyAlarmConditionType_Suppress.Value;

        /// <summary>
        /// Gets method 'AlarmConditionType_Suppress2' id.
        /// </summary>
        [NotNull]
        public static UANodeId AlarmConditionType_Suppress2 => LazyAlarmConditionType_Suppress2.Value;
    }
}
