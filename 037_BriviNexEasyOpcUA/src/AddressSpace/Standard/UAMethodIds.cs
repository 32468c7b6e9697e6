/*
 * Exposes the OPC UA standard method node ids as read-only static properties of UAMethodIds. Each
 * name joins the owning type or object, any nested components and the method name with
 * underscores. Every property is an expression-bodied getter that reads the Value of a member with
 * the same name prefixed by Lazy. The properties keep no state of their own, and any creation or
 * caching of the UANodeId happens behind that member. The class is static, so callers read ids
 * through the class name and have nothing to construct or set up first.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Node ids for methods specified in OPC UA standard.
    /// </summary>
    [ComVisible(false)]
    public static partial class UAMethodIds
    {
        /// <summary>
        /// NotNull is a JetBrains annotation used only by static analysis. Tools treat the getter's
        /// result as never null, but nothing checks this at run time, so the promise holds only as
        /// long as LazyOPCUANamespaceMetadata_NamespaceFile_Open.Value is never null. The getter
        /// has no setter and no field, so it reads that Value again on each access, and callers
        /// cannot replace an id through this class. This property and the next five cover the
        /// NamespaceFile methods on the OPCUANamespaceMetadata object.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Open => LazyOPCUANamespaceMetadata_NamespaceFile_Open.Value;

        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Close => LazyOPCUANamespaceMetadata_NamespaceFile_Close.Value;

        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Read => LazyOPCUANamespaceMetadata_NamespaceFile_Read.Value;

        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_Write => LazyOPCUANamespaceMetadata_NamespaceFile_Write.Value;

        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_GetPosition => LazyOPCUANamespaceMetadata_NamespaceFile_GetPosition.Value;

        [NotNull]
        public static UANodeId OPCUANamespaceMetadata_NamespaceFile_SetPosition => LazyOPCUANamespaceMetadata_NamespaceFile_SetPosition.Value;

        /// <summary>
        /// The six ServerType_ properties name methods by their place under the ServerType type.
        /// The six Server_ properties further down repeat the same method names for the Server
        /// object. Each of the twelve reads its own Lazy-prefixed member, so the type ids and the
        /// object ids are independent values, and changing one of them does not change its
        /// counterpart.
        /// </summary>
        [NotNull]
        public static UANodeId ServerType_ServerCapabilities_RoleSet_AddRole => LazyServerType_ServerCapabilities_RoleSet_AddRole.Value;

        [NotNull]
        public static UANodeId ServerType_ServerCapabilities_RoleSet_RemoveRole => LazyServerType_ServerCapabilities_RoleSet_RemoveRole.Value;

        [NotNull]
        public static UANodeId ServerType_GetMonitoredItems => LazyServerType_GetMonitoredItems.Value;

        [NotNull]
        public static UANodeId ServerType_ResendData => LazyServerType_ResendData.Value;

        [NotNull]
        public static UANodeId ServerType_SetSubscriptionDurable => LazyServerType_SetSubscriptionDurable.Value;

        [NotNull]
        public static UANodeId ServerType_RequestServerStateChange => LazyServerType_RequestServerStateChange.Value;

        /// <summary>
        /// AddRole and RemoveRole appear under four different paths in this class: ServerType's
        /// capabilities, ServerCapabilitiesType here, the Server object and RoleSetType. All four
        /// pairs are separate properties with separate backing members. To choose an id, pick the
        /// path that matches the node being addressed, not just the method name.
        /// </summary>
        [NotNull]
        public static UANodeId ServerCapabilitiesType_RoleSet_AddRole => LazyServerCapabilitiesType_RoleSet_AddRole.Value;

        [NotNull]
        public static UANodeId ServerCapabilitiesType_RoleSet_RemoveRole => LazyServerCapabilitiesType_RoleSet_RemoveRole.Value;

        /// <summary>
        /// Failover is the only NonTransparentBackupRedundancyType entry. Like the other
        /// properties, it forwards to its own Lazy-prefixed member.
        /// </summary>
        [NotNull]
        public static UANodeId NonTransparentBackupRedundancyType_Failover => LazyNonTransparentBackupRedundancyType_Failover.Value;

        /// <summary>
        /// Open, Close, Read, Write, GetPosition and SetPosition form a block of six that appears
        /// in five places, 30 properties in all. The five places are the OPCUANamespaceMetadata
        /// object, FileType here, NamespaceMetadataType, the NamespacesType placeholder and the
        /// FileDirectoryType FileName placeholder. Every block keeps this same order, which lets
        /// the blocks be compared line by line when one of them is edited.
        /// </summary>
        [NotNull]
        public static UANodeId FileType_Open => LazyFileType_Open.Value;

        [NotNull]
        public static UANodeId FileType_Close => LazyFileType_Close.Value;

        [NotNull]
        public static UANodeId FileType_Read => LazyFileType_Read.Value;

        [NotNull]
        public static UANodeId FileType_Write => LazyFileType_Write.Value;

        [NotNull]
        public static UANodeId FileType_GetPosition => LazyFileType_GetPosition.Value;

        [NotNull]
        public static UANodeId FileType_SetPosition => LazyFileType_SetPosition.Value;

        /// <summary>
        /// ExportNamespace is the only AddressSpaceFileType entry. It sits between the FileType
        /// block and the NamespaceMetadataType block.
        /// </summary>
        [NotNull]
        public static UANodeId AddressSpaceFileType_ExportNamespace => LazyAddressSpaceFileType_ExportNamespace.Value;

        /// <summary>
        /// These ids place the six file methods under the NamespaceFile component of
        /// NamespaceMetadataType. The OPCUANamespaceMetadata_ ids at the top end in the same two
        /// segments, NamespaceFile and the method, but start from the object instead of the type.
        /// </summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Open => LazyNamespaceMetadataType_NamespaceFile_Open.Value;

        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Close => LazyNamespaceMetadataType_NamespaceFile_Close.Value;

        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Read => LazyNamespaceMetadataType_NamespaceFile_Read.Value;

        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_Write => LazyNamespaceMetadataType_NamespaceFile_Write.Value;

        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_GetPosition => LazyNamespaceMetadataType_NamespaceFile_GetPosition.Value;

        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile_SetPosition => LazyNamespaceMetadataType_NamespaceFile_SetPosition.Value;

        /// <summary>
        /// Placeholder marks the segment where the path runs through a placeholder component, here
        /// NamespaceIdentifier under NamespacesType. The word is part of the property name, so a
        /// caller never supplies a value for it. The path runs NamespacesType, then the
        /// placeholder, then NamespaceFile, then the method.
        /// </summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Open => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Open.Value;

        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Close => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Close.Value;

        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Read => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Read.Value;

        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Write => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_Write.Value;

        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_GetPosition => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_GetPosition.Value;

        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_SetPosition => LazyNamespacesType_NamespaceIdentifier_Placeholder_NamespaceFile_SetPosition.Value;

        /// <summary>
        /// The Server object ids use the same six method names in the same order as the ServerType_
        /// block. AddRole and RemoveRole come first through ServerCapabilities_RoleSet, followed by
        /// GetMonitoredItems, ResendData, SetSubscriptionDurable and RequestServerStateChange. For
        /// example, Server_GetMonitoredItems is the object's id, while ServerType_GetMonitoredItems
        /// is the type's id.
        /// </summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities_RoleSet_AddRole => LazyServer_ServerCapabilities_RoleSet_AddRole.Value;

        [NotNull]
        public static UANodeId Server_ServerCapabilities_RoleSet_RemoveRole => LazyServer_ServerCapabilities_RoleSet_RemoveRole.Value;

        [NotNull]
        public static UANodeId Server_GetMonitoredItems => LazyServer_GetMonitoredItems.Value;

        [NotNull]
        public static UANodeId Server_ResendData => LazyServer_ResendData.Value;

        [NotNull]
        public static UANodeId Server_SetSubscriptionDurable => LazyServer_SetSubscriptionDurable.Value;

        [NotNull]
        public static UANodeId Server_RequestServerStateChange => LazyServer_RequestServerStateChange.Value;

        /// <summary>
        /// CreateDirectory, CreateFile, DeleteFileSystemObject and MoveOrCopy form a block of four
        /// that appears three times, 12 properties in all. The three places are the
        /// FileDirectoryName placeholder here, FileDirectoryType itself and the FileSystem object.
        /// Names in this block carry both FileDirectoryType and FileDirectoryName_Placeholder,
        /// which keeps them apart from the shorter FileDirectoryType_ names.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateDirectory.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_CreateFile => LazyFileDirectoryType_FileDirectoryName_Placeholder_CreateFile.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_DeleteFileSystemObject => LazyFileDirectoryType_FileDirectoryName_Placeholder_DeleteFileSystemObject.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy => LazyFileDirectoryType_FileDirectoryName_Placeholder_MoveOrCopy.Value;

        /// <summary>
        /// This is the fifth copy of the six file methods, in the same Open to SetPosition order as
        /// FileType. The path runs FileDirectoryType, then the FileName placeholder, then the
        /// method, with no NamespaceFile segment in between.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Open => LazyFileDirectoryType_FileName_Placeholder_Open.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Close => LazyFileDirectoryType_FileName_Placeholder_Close.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Read => LazyFileDirectoryType_FileName_Placeholder_Read.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_Write => LazyFileDirectoryType_FileName_Placeholder_Write.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_GetPosition => LazyFileDirectoryType_FileName_Placeholder_GetPosition.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder_SetPosition => LazyFileDirectoryType_FileName_Placeholder_SetPosition.Value;

        /// <summary>
        /// These are the directory methods on FileDirectoryType itself, so the placeholder segments
        /// are dropped. FileDirectoryType_CreateFile and
        /// FileDirectoryType_FileDirectoryName_Placeholder_CreateFile are separate properties that
        /// read separate backing members.
        /// </summary>
        [NotNull]
        public static UANodeId FileDirectoryType_CreateDirectory => LazyFileDirectoryType_CreateDirectory.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_CreateFile => LazyFileDirectoryType_CreateFile.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_DeleteFileSystemObject => LazyFileDirectoryType_DeleteFileSystemObject.Value;

        [NotNull]
        public static UANodeId FileDirectoryType_MoveOrCopy => LazyFileDirectoryType_MoveOrCopy.Value;

        /// <summary>
        /// The FileSystem ids use the object name as their only prefix. They list the same four
        /// directory methods in the same order as the two FileDirectoryType blocks above.
        /// </summary>
        [NotNull]
        public static UANodeId FileSystem_CreateDirectory => LazyFileSystem_CreateDirectory.Value;

        [NotNull]
        public static UANodeId FileSystem_CreateFile => LazyFileSystem_CreateFile.Value;

        [NotNull]
        public static UANodeId FileSystem_DeleteFileSystemObject => LazyFileSystem_DeleteFileSystemObject.Value;

        [NotNull]
        public static UANodeId FileSystem_MoveOrCopy => LazyFileSystem_MoveOrCopy.Value;

        /// <summary>
        /// TemporaryFileTransferType has four ids in total. GenerateFileForRead,
        /// GenerateFileForWrite and CloseAndCommit sit directly on the type, and Reset is reached
        /// through the TransferState placeholder.
        /// </summary>
        [NotNull]
        public static UANodeId TemporaryFileTransferType_GenerateFileForRead => LazyTemporaryFileTransferType_GenerateFileForRead.Value;

        [NotNull]
        public static UANodeId TemporaryFileTransferType_GenerateFileForWrite => LazyTemporaryFileTransferType_GenerateFileForWrite.Value;

        [NotNull]
        public static UANodeId TemporaryFileTransferType_CloseAndCommit => LazyTemporaryFileTransferType_CloseAndCommit.Value;

        [NotNull]
        public static UANodeId TemporaryFileTransferType_TransferState_Placeholder_Reset => LazyTemporaryFileTransferType_TransferState_Placeholder_Reset.Value;

        /// <summary>
        /// FileTransferStateMachineType_Reset and
        /// TemporaryFileTransferType_TransferState_Placeholder_Reset both end in Reset but read
        /// different Lazy-prefixed members. A caller picks one by whether it names the state
        /// machine type or the transfer type's placeholder component.
        /// </summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_Reset => LazyFileTransferStateMachineType_Reset.Value;

        /// <summary>
        /// RoleSetType is the fourth path for AddRole and RemoveRole, here with no
        /// ServerCapabilities or RoleSet segment in front.
        /// </summary>
        [NotNull]
        public static UANodeId RoleSetType_AddRole => LazyRoleSetType_AddRole.Value;

        [NotNull]
        public static UANodeId RoleSetType_RemoveRole => LazyRoleSetType_RemoveRole.Value;

        /// <summary>
        /// RoleType lists six methods as three add and remove pairs: Identity, then Application,
        /// then Endpoint. Every WellKnownRole_ block below repeats these six names in this order.
        /// </summary>
        [NotNull]
        public static UANodeId RoleType_AddIdentity => LazyRoleType_AddIdentity.Value;

        [NotNull]
        public static UANodeId RoleType_RemoveIdentity => LazyRoleType_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId RoleType_AddApplication => LazyRoleType_AddApplication.Value;

        [NotNull]
        public static UANodeId RoleType_RemoveApplication => LazyRoleType_RemoveApplication.Value;

        [NotNull]
        public static UANodeId RoleType_AddEndpoint => LazyRoleType_AddEndpoint.Value;

        [NotNull]
        public static UANodeId RoleType_RemoveEndpoint => LazyRoleType_RemoveEndpoint.Value;

        /// <summary>
        /// WellKnownRole_ ids are built from WellKnownRole, then the role name, then one of the
        /// RoleType method names. Eleven roles appear, from Anonymous to SecurityKeyServerPush,
        /// each with six methods, giving 66 properties. For example, RemoveApplication on the
        /// Operator role is WellKnownRole_Operator_RemoveApplication.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Anonymous_AddIdentity => LazyWellKnownRole_Anonymous_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Anonymous_RemoveIdentity => LazyWellKnownRole_Anonymous_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Anonymous_AddApplication => LazyWellKnownRole_Anonymous_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Anonymous_RemoveApplication => LazyWellKnownRole_Anonymous_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Anonymous_AddEndpoint => LazyWellKnownRole_Anonymous_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Anonymous_RemoveEndpoint => LazyWellKnownRole_Anonymous_RemoveEndpoint.Value;

        /// <summary>
        /// The AuthenticatedUser block has the same six method names as Anonymous. Each property
        /// reads the Lazy-prefixed member that carries its own full name.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_AuthenticatedUser_AddIdentity => LazyWellKnownRole_AuthenticatedUser_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_AuthenticatedUser_RemoveIdentity => LazyWellKnownRole_AuthenticatedUser_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_AuthenticatedUser_AddApplication => LazyWellKnownRole_AuthenticatedUser_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_AuthenticatedUser_RemoveApplication => LazyWellKnownRole_AuthenticatedUser_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_AuthenticatedUser_AddEndpoint => LazyWellKnownRole_AuthenticatedUser_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_AuthenticatedUser_RemoveEndpoint => LazyWellKnownRole_AuthenticatedUser_RemoveEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Observer_AddIdentity => LazyWellKnownRole_Observer_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Observer_RemoveIdentity => LazyWellKnownRole_Observer_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Observer_AddApplication => LazyWellKnownRole_Observer_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Observer_RemoveApplication => LazyWellKnownRole_Observer_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Observer_AddEndpoint => LazyWellKnownRole_Observer_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Observer_RemoveEndpoint => LazyWellKnownRole_Observer_RemoveEndpoint.Value;

        /// <summary>
        /// Operator follows Observer with the same six-method layout. Renaming a role segment here
        /// means renaming both the property and the Lazy-prefixed member it reads, because the two
        /// names are written out separately on each line.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator_AddIdentity => LazyWellKnownRole_Operator_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Operator_RemoveIdentity => LazyWellKnownRole_Operator_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Operator_AddApplication => LazyWellKnownRole_Operator_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Operator_RemoveApplication => LazyWellKnownRole_Operator_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Operator_AddEndpoint => LazyWellKnownRole_Operator_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Operator_RemoveEndpoint => LazyWellKnownRole_Operator_RemoveEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Engineer_AddIdentity => LazyWellKnownRole_Engineer_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Engineer_RemoveIdentity => LazyWellKnownRole_Engineer_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Engineer_AddApplication => LazyWellKnownRole_Engineer_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Engineer_RemoveApplication => LazyWellKnownRole_Engineer_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Engineer_AddEndpoint => LazyWellKnownRole_Engineer_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Engineer_RemoveEndpoint => LazyWellKnownRole_Engineer_RemoveEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_AddIdentity => LazyWellKnownRole_Supervisor_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_RemoveIdentity => LazyWellKnownRole_Supervisor_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_AddApplication => LazyWellKnownRole_Supervisor_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_RemoveApplication => LazyWellKnownRole_Supervisor_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_AddEndpoint => LazyWellKnownRole_Supervisor_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_Supervisor_RemoveEndpoint => LazyWellKnownRole_Supervisor_RemoveEndpoint.Value;

        /// <summary>
        /// ConfigureAdmin and SecurityAdmin are separate blocks whose names differ only in the role
        /// segment. Choosing the wrong one still compiles, because both property sets exist.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_AddIdentity => LazyWellKnownRole_ConfigureAdmin_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_RemoveIdentity => LazyWellKnownRole_ConfigureAdmin_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_AddApplication => LazyWellKnownRole_ConfigureAdmin_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_RemoveApplication => LazyWellKnownRole_ConfigureAdmin_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_AddEndpoint => LazyWellKnownRole_ConfigureAdmin_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin_RemoveEndpoint => LazyWellKnownRole_ConfigureAdmin_RemoveEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_AddIdentity => LazyWellKnownRole_SecurityAdmin_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_RemoveIdentity => LazyWellKnownRole_SecurityAdmin_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_AddApplication => LazyWellKnownRole_SecurityAdmin_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_RemoveApplication => LazyWellKnownRole_SecurityAdmin_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_AddEndpoint => LazyWellKnownRole_SecurityAdmin_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin_RemoveEndpoint => LazyWellKnownRole_SecurityAdmin_RemoveEndpoint.Value;

        /// <summary>
        /// SecurityKeyServerAdmin, SecurityKeyServerAccess and SecurityKeyServerPush share the
        /// SecurityKeyServer prefix but are three separate roles of six ids each. Their names
        /// differ only after that prefix, so a slip in the suffix silently selects another role's
        /// id.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_AddIdentity => LazyWellKnownRole_SecurityKeyServerAdmin_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_RemoveIdentity => LazyWellKnownRole_SecurityKeyServerAdmin_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_AddApplication => LazyWellKnownRole_SecurityKeyServerAdmin_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_RemoveApplication => LazyWellKnownRole_SecurityKeyServerAdmin_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_AddEndpoint => LazyWellKnownRole_SecurityKeyServerAdmin_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin_RemoveEndpoint => LazyWellKnownRole_SecurityKeyServerAdmin_RemoveEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_AddIdentity => LazyWellKnownRole_SecurityKeyServerAccess_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_RemoveIdentity => LazyWellKnownRole_SecurityKeyServerAccess_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_AddApplication => LazyWellKnownRole_SecurityKeyServerAccess_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_RemoveApplication => LazyWellKnownRole_SecurityKeyServerAccess_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_AddEndpoint => LazyWellKnownRole_SecurityKeyServerAccess_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess_RemoveEndpoint => LazyWellKnownRole_SecurityKeyServerAccess_RemoveEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_AddIdentity => LazyWellKnownRole_SecurityKeyServerPush_AddIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_RemoveIdentity => LazyWellKnownRole_SecurityKeyServerPush_RemoveIdentity.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_AddApplication => LazyWellKnownRole_SecurityKeyServerPush_AddApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_RemoveApplication => LazyWellKnownRole_SecurityKeyServerPush_RemoveApplication.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_AddEndpoint => LazyWellKnownRole_SecurityKeyServerPush_AddEndpoint.Value;

        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush_RemoveEndpoint => LazyWellKnownRole_SecurityKeyServerPush_RemoveEndpoint.Value;

        /// <summary>
        /// Disable is the only ConditionType entry and the last property in the class. Like every
        /// property above, it returns the Value of its same-named Lazy-prefixed member.
        /// </summary>
        [NotNull]
        public static UANodeId ConditionType_Disable => LazyConditionType_Disable.Value;
    }
}
