using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Provides access to standard node IDs of those nodes, references, states, etc. that are of <b>Object</b> class,
    /// and so represents a static named UA node ID constant.
    /// </summary>
    [ComVisible(false)]
    public static partial class UAObjectIds
    {
        /// <summary>Standard UA node ID of the DefaultBinary object.</summary>
        [NotNull]
        public static UANodeId DefaultBinary
        {
            // The ID is built on the first read of this property, not when the class loads. Later
            // reads return the instance cached by the lazy wrapper. The same pattern holds for
            // every property in this class.
            get { return LazyDefaultBinary.Value; }
        }

        /// <summary>Standard UA node ID of the DefaultXml object.</summary>
        [NotNull]
        public static UANodeId DefaultXml
        {
            get { return LazyDefaultXml.Value; }
        }

        /// <summary>Standard UA node ID of the ModellingRule_Mandatory object.</summary>
        [NotNull]
        public static UANodeId ModellingRule_Mandatory
        {
            // The ModellingRule entries form a set that is read by value. Adding a rule means
            // adding both a property and its backing lazy field, because every getter only
            // forwards to a field.
            get { return LazyModellingRule_Mandatory.Value; }
        }

        /// <summary>Standard UA node ID of the ModellingRule_Optional object.</summary>
        [NotNull]
        public static UANodeId ModellingRule_Optional
        {
            get { return LazyModellingRule_Optional.Value; }
        }

        /// <summary>Standard UA node ID of the ModellingRule_ExposesItsArray object.</summary>
        [NotNull]
        public static UANodeId ModellingRule_ExposesItsArray
        {
            get { return LazyModellingRule_ExposesItsArray.Value; }
        }

        /// <summary>Standard UA node ID of the ModellingRule_OptionalPlaceholder object.</summary>
        [NotNull]
        public static UANodeId ModellingRule_OptionalPlaceholder
        {
            get { return LazyModellingRule_OptionalPlaceholder.Value; }
        }

        /// <summary>Standard UA node ID of the ModellingRule_MandatoryPlaceholder object.</summary>
        [NotNull]
        public static UANodeId ModellingRule_MandatoryPlaceholder
        {
            get { return LazyModellingRule_MandatoryPlaceholder.Value; }
        }

        /// <summary>Standard UA node ID of the RootFolder object.</summary>
        [NotNull]
        public static UANodeId RootFolder
        {
            // Each property is typed UANodeId and marked NotNull. Callers may use the result
            // directly without a null check, and a replacement value must keep that promise.
            get { return LazyRootFolder.Value; }
        }

        /// <summary>Standard UA node ID of the RootFolder object.</summary>
        [NotNull]
        [Obsolete("Use RootFolder instead.")]
        public static UANodeId Root
        {
            // This alias reads the same backing lazy value as RootFolder, so both return one
            // shared instance and compare equal by reference. Retargeting either one alone would
            // make them disagree.
            get { return LazyRootFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ObjectsFolder object.</summary>
        [NotNull]
        public static UANodeId ObjectsFolder
        {
            get { return LazyObjectsFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ObjectsFolder object.</summary>
        [NotNull]
        [Obsolete("Use ObjectsFolder instead.")]
        public static UANodeId Objects
        {
            // This alias shares its backing lazy value with ObjectsFolder, so old and new callers
            // get the same instance. Keep the two pointing at the same field.
            get { return LazyObjectsFolder.Value; }
        }

        /// <summary>Standard UA node ID of the TypesFolder object.</summary>
        [NotNull]
        public static UANodeId TypesFolder
        {
            get { return LazyTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the TypesFolder object.</summary>
        [NotNull]
        [Obsolete("Use TypesFolder instead.")]
        public static UANodeId Types
        {
            // This alias shares its backing lazy value with TypesFolder. Keep the two pointing at
            // the same field so they can never return different IDs.
            get { return LazyTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ViewsFolder object.</summary>
        [NotNull]
        public static UANodeId ViewsFolder
        {
            get { return LazyViewsFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ViewsFolder object.</summary>
        [NotNull]
        [Obsolete("Use ViewsFolder instead.")]
        public static UANodeId Views
        {
            // This alias shares its backing lazy value with ViewsFolder, so old and new callers
            // get the same instance.
            get { return LazyViewsFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ObjectTypesFolder object.</summary>
        [NotNull]
        public static UANodeId ObjectTypesFolder
        {
            get { return LazyObjectTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ObjectTypesFolder object.</summary>
        [NotNull]
        [Obsolete("Use ObjectTypesFolder instead.")]
        public static UANodeId ObjectTypes
        {
            // This alias shares its backing lazy value with ObjectTypesFolder. If it pointed at a
            // separate field, a mismatch could go unnoticed because the alias is used less.
            get { return LazyObjectTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the VariableTypesFolder object.</summary>
        [NotNull]
        public static UANodeId VariableTypesFolder
        {
            get { return LazyVariableTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the VariableTypesFolder object.</summary>
        [NotNull]
        [Obsolete("Use VariableTypesFolder instead.")]
        public static UANodeId VariableTypes
        {
            // This alias shares its backing lazy value with VariableTypesFolder, so old and new
            // callers get the same instance.
            get { return LazyVariableTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the DataTypesFolder object.</summary>
        [NotNull]
        public static UANodeId DataTypesFolder
        {
            get { return LazyDataTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the DataTypesFolder object.</summary>
        [NotNull]
        [Obsolete("Use DataTypesFolder instead.")]
        public static UANodeId DataTypes
        {
            // This alias shares its backing lazy value with DataTypesFolder, so old and new
            // callers get the same instance.
            get { return LazyDataTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ReferenceTypesFolder object.</summary>
        [NotNull]
        public static UANodeId ReferenceTypesFolder
        {
            get { return LazyReferenceTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the ReferenceTypesFolder object.</summary>
        [NotNull]
        [Obsolete("Use ReferenceTypesFolder instead.")]
        public static UANodeId ReferenceTypes
        {
            // This alias shares its backing lazy value with ReferenceTypesFolder, so old and new
            // callers get the same instance.
            get { return LazyReferenceTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the XmlSchema_TypeSystem object.</summary>
        [NotNull]
        public static UANodeId XmlSchema_TypeSystem
        {
            get { return LazyXmlSchema_TypeSystem.Value; }
        }

        /// <summary>Standard UA node ID of the OPCBinarySchema_TypeSystem object.</summary>
        [NotNull]
        public static UANodeId OPCBinarySchema_TypeSystem
        {
            get { return LazyOPCBinarySchema_TypeSystem.Value; }
        }

        /// <summary>Standard UA node ID of the OPCUANamespaceMetadata object.</summary>
        [NotNull]
        public static UANodeId OPCUANamespaceMetadata
        {
            get { return LazyOPCUANamespaceMetadata.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_ServerCapabilities object.</summary>
        [NotNull]
        public static UANodeId ServerType_ServerCapabilities
        {
            // Entries with a "Type_" prefix refer to a member as declared on its type. Entries
            // prefixed "Server_" refer to members of the Server instance.
            // ServerType_ServerCapabilities and Server_ServerCapabilities are separate properties
            // with separate fields, so they must not be merged.
            get { return LazyServerType_ServerCapabilities.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_ServerCapabilities_ModellingRules object.</summary>
        [NotNull]
        public static UANodeId ServerType_ServerCapabilities_ModellingRules
        {
            get { return LazyServerType_ServerCapabilities_ModellingRules.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_ServerCapabilities_AggregateFunctions object.</summary>
        [NotNull]
        public static UANodeId ServerType_ServerCapabilities_AggregateFunctions
        {
            get { return LazyServerType_ServerCapabilities_AggregateFunctions.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_ServerDiagnostics object.</summary>
        [NotNull]
        public static UANodeId ServerType_ServerDiagnostics
        {
            get { return LazyServerType_ServerDiagnostics.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_ServerDiagnostics_SessionsDiagnosticsSummary object.</summary>
        [NotNull]
        public static UANodeId ServerType_ServerDiagnostics_SessionsDiagnosticsSummary
        {
            get { return LazyServerType_ServerDiagnostics_SessionsDiagnosticsSummary.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_VendorServerInfo object.</summary>
        [NotNull]
        public static UANodeId ServerType_VendorServerInfo
        {
            get { return LazyServerType_VendorServerInfo.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_ServerRedundancy object.</summary>
        [NotNull]
        public static UANodeId ServerType_ServerRedundancy
        {
            get { return LazyServerType_ServerRedundancy.Value; }
        }

        /// <summary>Standard UA node ID of the ServerType_Namespaces object.</summary>
        [NotNull]
        public static UANodeId ServerType_Namespaces
        {
            get { return LazyServerType_Namespaces.Value; }
        }

        /// <summary>Standard UA node ID of the ServerCapabilitiesType_OperationLimits object.</summary>
        [NotNull]
        public static UANodeId ServerCapabilitiesType_OperationLimits
        {
            // This is the member as declared on the capabilities type.
            // Server_ServerCapabilities_OperationLimits below is the member on the server
            // instance, and it has its own field.
            get { return LazyServerCapabilitiesType_OperationLimits.Value; }
        }

        /// <summary>Standard UA node ID of the ServerCapabilitiesType_ModellingRules object.</summary>
        [NotNull]
        public static UANodeId ServerCapabilitiesType_ModellingRules
        {
            get { return LazyServerCapabilitiesType_ModellingRules.Value; }
        }

        /// <summary>Standard UA node ID of the ServerCapabilitiesType_AggregateFunctions object.</summary>
        [NotNull]
        public static UANodeId ServerCapabilitiesType_AggregateFunctions
        {
            get { return LazyServerCapabilitiesType_AggregateFunctions.Value; }
        }

        /// <summary>Standard UA node ID of the ServerCapabilitiesType_RoleSet object.</summary>
        [NotNull]
        public static UANodeId ServerCapabilitiesType_RoleSet
        {
            get { return LazyServerCapabilitiesType_RoleSet.Value; }
        }

        /// <summary>Standard UA node ID of the ServerDiagnosticsType_SessionsDiagnosticsSummary object.</summary>
        [NotNull]
        public static UANodeId ServerDiagnosticsType_SessionsDiagnosticsSummary
        {
            // This is the type-level counterpart of
            // Server_ServerDiagnostics_SessionsDiagnosticsSummary, and it reads a different field.
            get { return LazyServerDiagnosticsType_SessionsDiagnosticsSummary.Value; }
        }

        /// <summary>Standard UA node ID of the SessionsDiagnosticsSummaryType_ClientName_Placeholder object.</summary>
        [NotNull]
        public static UANodeId SessionsDiagnosticsSummaryType_ClientName_Placeholder
        {
            // Names ending in _Placeholder denote a templated member of the named type, not a
            // concrete instance. A client needs other means to find the actual instances.
            get { return LazySessionsDiagnosticsSummaryType_ClientName_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the NamespaceMetadataType_NamespaceFile object.</summary>
        [NotNull]
        public static UANodeId NamespaceMetadataType_NamespaceFile
        {
            get { return LazyNamespaceMetadataType_NamespaceFile.Value; }
        }

        /// <summary>Standard UA node ID of the NamespacesType_NamespaceIdentifier_Placeholder object.</summary>
        [NotNull]
        public static UANodeId NamespacesType_NamespaceIdentifier_Placeholder
        {
            get { return LazyNamespacesType_NamespaceIdentifier_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the EventTypesFolder object.</summary>
        [NotNull]
        public static UANodeId EventTypesFolder
        {
            get { return LazyEventTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the EventTypesFolder object.</summary>
        [NotNull]
        [Obsolete("Use EventTypesFolder instead.")]
        public static UANodeId EventTypes
        {
            // This alias shares its backing lazy value with EventTypesFolder. It is the last of
            // the obsolete folder aliases here, and each one reuses the field of its replacement
            // instead of owning a field.
            get { return LazyEventTypesFolder.Value; }
        }

        /// <summary>Standard UA node ID of the Locations object.</summary>
        [NotNull]
        public static UANodeId Locations
        {
            get { return LazyLocations.Value; }
        }

        /// <summary>Standard UA node ID of the Server object.</summary>
        [NotNull]
        public static UANodeId Server
        {
            // Many Server_* properties below name children of this object. Each reads its own lazy
            // field instead of being derived from this one, so they do not depend on this value
            // having been read first.
            get { return LazyServer.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerCapabilities object.</summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities
        {
            // This reads its own field, separate from ServerType_ServerCapabilities above, even
            // though the names differ only by prefix.
            get { return LazyServer_ServerCapabilities.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerCapabilities_OperationLimits object.</summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities_OperationLimits
        {
            get { return LazyServer_ServerCapabilities_OperationLimits.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerCapabilities_ModellingRules object.</summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities_ModellingRules
        {
            get { return LazyServer_ServerCapabilities_ModellingRules.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerCapabilities_AggregateFunctions object.</summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities_AggregateFunctions
        {
            get { return LazyServer_ServerCapabilities_AggregateFunctions.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerCapabilities_RoleSet object.</summary>
        [NotNull]
        public static UANodeId Server_ServerCapabilities_RoleSet
        {
            get { return LazyServer_ServerCapabilities_RoleSet.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerDiagnostics object.</summary>
        [NotNull]
        public static UANodeId Server_ServerDiagnostics
        {
            get { return LazyServer_ServerDiagnostics.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerDiagnostics_SessionsDiagnosticsSummary object.</summary>
        [NotNull]
        public static UANodeId Server_ServerDiagnostics_SessionsDiagnosticsSummary
        {
            get { return LazyServer_ServerDiagnostics_SessionsDiagnosticsSummary.Value; }
        }

        /// <summary>Standard UA node ID of the Server_VendorServerInfo object.</summary>
        [NotNull]
        public static UANodeId Server_VendorServerInfo
        {
            get { return LazyServer_VendorServerInfo.Value; }
        }

        /// <summary>Standard UA node ID of the Server_ServerRedundancy object.</summary>
        [NotNull]
        public static UANodeId Server_ServerRedundancy
        {
            get { return LazyServer_ServerRedundancy.Value; }
        }

        /// <summary>Standard UA node ID of the Server_Namespaces object.</summary>
        [NotNull]
        public static UANodeId Server_Namespaces
        {
            get { return LazyServer_Namespaces.Value; }
        }

        /// <summary>Standard UA node ID of the HistoryServerCapabilities object.</summary>
        [NotNull]
        public static UANodeId HistoryServerCapabilities
        {
            // HistoryServerCapabilities_AggregateFunctions below is the instance member.
            // HistoryServerCapabilitiesType_AggregateFunctions further down is the type-level
            // member, and each has its own field.
            get { return LazyHistoryServerCapabilities.Value; }
        }

        /// <summary>Standard UA node ID of the HistoryServerCapabilities_AggregateFunctions object.</summary>
        [NotNull]
        public static UANodeId HistoryServerCapabilities_AggregateFunctions
        {
            get { return LazyHistoryServerCapabilities_AggregateFunctions.Value; }
        }

        /// <summary>Standard UA node ID of the FileDirectoryType_FileDirectoryName_Placeholder object.</summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileDirectoryName_Placeholder
        {
            get { return LazyFileDirectoryType_FileDirectoryName_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the FileDirectoryType_FileName_Placeholder object.</summary>
        [NotNull]
        public static UANodeId FileDirectoryType_FileName_Placeholder
        {
            get { return LazyFileDirectoryType_FileName_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the FileSystem object.</summary>
        [NotNull]
        public static UANodeId FileSystem
        {
            get { return LazyFileSystem.Value; }
        }

        /// <summary>Standard UA node ID of the TemporaryFileTransferType_TransferState_Placeholder object.</summary>
        [NotNull]
        public static UANodeId TemporaryFileTransferType_TransferState_Placeholder
        {
            get { return LazyTemporaryFileTransferType_TransferState_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_Idle object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_Idle
        {
            // The file-transfer states are Idle, ReadPrepare, ReadTransfer, ApplyWrite and Error.
            // Each transition property that follows is named "<from>To<to>" using exactly these
            // state names, so renaming a state means renaming the matching transitions too.
            get { return LazyFileTransferStateMachineType_Idle.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ReadPrepare object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ReadPrepare
        {
            get { return LazyFileTransferStateMachineType_ReadPrepare.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ReadTransfer object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ReadTransfer
        {
            get { return LazyFileTransferStateMachineType_ReadTransfer.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ApplyWrite object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ApplyWrite
        {
            get { return LazyFileTransferStateMachineType_ApplyWrite.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_Error object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_Error
        {
            get { return LazyFileTransferStateMachineType_Error.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_IdleToReadPrepare object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_IdleToReadPrepare
        {
            // Transition entries are separate objects from the states they connect. Reading a
            // transition does not create or read its state properties.
            get { return LazyFileTransferStateMachineType_IdleToReadPrepare.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ReadPrepareToReadTransfer object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ReadPrepareToReadTransfer
        {
            get { return LazyFileTransferStateMachineType_ReadPrepareToReadTransfer.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ReadTransferToIdle object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ReadTransferToIdle
        {
            get { return LazyFileTransferStateMachineType_ReadTransferToIdle.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_IdleToApplyWrite object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_IdleToApplyWrite
        {
            get { return LazyFileTransferStateMachineType_IdleToApplyWrite.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ApplyWriteToIdle object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ApplyWriteToIdle
        {
            get { return LazyFileTransferStateMachineType_ApplyWriteToIdle.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ReadPrepareToError object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ReadPrepareToError
        {
            get { return LazyFileTransferStateMachineType_ReadPrepareToError.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ReadTransferToError object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ReadTransferToError
        {
            get { return LazyFileTransferStateMachineType_ReadTransferToError.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ApplyWriteToError object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ApplyWriteToError
        {
            get { return LazyFileTransferStateMachineType_ApplyWriteToError.Value; }
        }

        /// <summary>Standard UA node ID of the FileTransferStateMachineType_ErrorToIdle object.</summary>
        [NotNull]
        public static UANodeId FileTransferStateMachineType_ErrorToIdle
        {
            // ErrorToIdle is the only transition listed here that leaves Error.
            get { return LazyFileTransferStateMachineType_ErrorToIdle.Value; }
        }

        /// <summary>Standard UA node ID of the RoleSetType_RoleName_Placeholder object.</summary>
        [NotNull]
        public static UANodeId RoleSetType_RoleName_Placeholder
        {
            // This is the templated role member of the role-set type. The concrete roles follow as
            // WellKnownRole_* entries.
            get { return LazyRoleSetType_RoleName_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_Anonymous object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_Anonymous
        {
            // The WellKnownRole entries are distinct objects, each with its own field. Comparing
            // roles means comparing these IDs, not the property names.
            get { return LazyWellKnownRole_Anonymous.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_AuthenticatedUser object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_AuthenticatedUser
        {
            get { return LazyWellKnownRole_AuthenticatedUser.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_Observer object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_Observer
        {
            get { return LazyWellKnownRole_Observer.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_Operator object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_Operator
        {
            get { return LazyWellKnownRole_Operator.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_Engineer object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_Engineer
        {
            get { return LazyWellKnownRole_Engineer.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_Supervisor object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_Supervisor
        {
            get { return LazyWellKnownRole_Supervisor.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_ConfigureAdmin object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_ConfigureAdmin
        {
            get { return LazyWellKnownRole_ConfigureAdmin.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_SecurityAdmin object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityAdmin
        {
            get { return LazyWellKnownRole_SecurityAdmin.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_SecurityKeyServerAdmin object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAdmin
        {
            get { return LazyWellKnownRole_SecurityKeyServerAdmin.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_SecurityKeyServerAccess object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerAccess
        {
            get { return LazyWellKnownRole_SecurityKeyServerAccess.Value; }
        }

        /// <summary>Standard UA node ID of the WellKnownRole_SecurityKeyServerPush object.</summary>
        [NotNull]
        public static UANodeId WellKnownRole_SecurityKeyServerPush
        {
            get { return LazyWellKnownRole_SecurityKeyServerPush.Value; }
        }

        /// <summary>Standard UA node ID of the DictionaryEntryType_DictionaryEntryName_Placeholder object.</summary>
        [NotNull]
        public static UANodeId DictionaryEntryType_DictionaryEntryName_Placeholder
        {
            get { return LazyDictionaryEntryType_DictionaryEntryName_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the DictionaryFolderType_DictionaryFolderName_Placeholder object.</summary>
        [NotNull]
        public static UANodeId DictionaryFolderType_DictionaryFolderName_Placeholder
        {
            get { return LazyDictionaryFolderType_DictionaryFolderName_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the DictionaryFolderType_DictionaryEntryName_Placeholder object.</summary>
        [NotNull]
        public static UANodeId DictionaryFolderType_DictionaryEntryName_Placeholder
        {
            get { return LazyDictionaryFolderType_DictionaryEntryName_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the Dictionaries object.</summary>
        [NotNull]
        public static UANodeId Dictionaries
        {
            get { return LazyDictionaries.Value; }
        }

        /// <summary>Standard UA node ID of the InterfaceTypes object.</summary>
        [NotNull]
        public static UANodeId InterfaceTypes
        {
            get { return LazyInterfaceTypes.Value; }
        }

        /// <summary>Standard UA node ID of the OrderedListType_OrderedObject_Placeholder object.</summary>
        [NotNull]
        public static UANodeId OrderedListType_OrderedObject_Placeholder
        {
            get { return LazyOrderedListType_OrderedObject_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the ServerUnitType_AlternativeUnits object.</summary>
        [NotNull]
        public static UANodeId ServerUnitType_AlternativeUnits
        {
            // The ServerUnitType, QuantityType and QuantitiesFolderType entries each name a member
            // of their type. The nested "_Placeholder_" names describe a member of a templated
            // member, and each still has its own field.
            get { return LazyServerUnitType_AlternativeUnits.Value; }
        }

        /// <summary>Standard UA node ID of the ServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder object.</summary>
        [NotNull]
        public static UANodeId ServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder
        {
            get { return LazyServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the ServerUnitType_CoherentUnit object.</summary>
        [NotNull]
        public static UANodeId ServerUnitType_CoherentUnit
        {
            get { return LazyServerUnitType_CoherentUnit.Value; }
        }

        /// <summary>Standard UA node ID of the QuantityType_ServerUnits object.</summary>
        [NotNull]
        public static UANodeId QuantityType_ServerUnits
        {
            get { return LazyQuantityType_ServerUnits.Value; }
        }

        /// <summary>Standard UA node ID of the QuantityType_ServerUnits_ServerUnit_Placeholder object.</summary>
        [NotNull]
        public static UANodeId QuantityType_ServerUnits_ServerUnit_Placeholder
        {
            get { return LazyQuantityType_ServerUnits_ServerUnit_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the QuantitiesFolderType_Quantity_Placeholder object.</summary>
        [NotNull]
        public static UANodeId QuantitiesFolderType_Quantity_Placeholder
        {
            get { return LazyQuantitiesFolderType_Quantity_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the QuantitiesFolderType_Quantity_Placeholder_ServerUnits object.</summary>
        [NotNull]
        public static UANodeId QuantitiesFolderType_Quantity_Placeholder_ServerUnits
        {
            // This is the ServerUnits member under the templated Quantity member, which differs
            // from QuantityType_ServerUnits above. The two must not share a field.
            get { return LazyQuantitiesFolderType_Quantity_Placeholder_ServerUnits.Value; }
        }

        /// <summary>Standard UA node ID of the Quantities object.</summary>
        [NotNull]
        public static UANodeId Quantities
        {
            get { return LazyQuantities.Value; }
        }

        /// <summary>Standard UA node ID of the AlarmConditionType_ShelvingState object.</summary>
        [NotNull]
        public static UANodeId AlarmConditionType_ShelvingState
        {
            get { return LazyAlarmConditionType_ShelvingState.Value; }
        }

        /// <summary>Standard UA node ID of the AlarmConditionType_FirstInGroup object.</summary>
        [NotNull]
        public static UANodeId AlarmConditionType_FirstInGroup
        {
            get { return LazyAlarmConditionType_FirstInGroup.Value; }
        }

        /// <summary>Standard UA node ID of the AlarmConditionType_AlarmGroup_Placeholder object.</summary>
        [NotNull]
        public static UANodeId AlarmConditionType_AlarmGroup_Placeholder
        {
            get { return LazyAlarmConditionType_AlarmGroup_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the AlarmGroupType_AlarmConditionInstance_Placeholder object.</summary>
        [NotNull]
        public static UANodeId AlarmGroupType_AlarmConditionInstance_Placeholder
        {
            get { return LazyAlarmGroupType_AlarmConditionInstance_Placeholder.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_Unshelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_Unshelved
        {
            // The shelving states are Unshelved, TimedShelved and OneShotShelved. The transitions
            // below are named "<from>To<to>" from these names, covering every ordered pair of
            // distinct states.
            get { return LazyShelvedStateMachineType_Unshelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_TimedShelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_TimedShelved
        {
            get { return LazyShelvedStateMachineType_TimedShelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_OneShotShelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_OneShotShelved
        {
            get { return LazyShelvedStateMachineType_OneShotShelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_UnshelvedToTimedShelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_UnshelvedToTimedShelved
        {
            get { return LazyShelvedStateMachineType_UnshelvedToTimedShelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_UnshelvedToOneShotShelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_UnshelvedToOneShotShelved
        {
            get { return LazyShelvedStateMachineType_UnshelvedToOneShotShelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_TimedShelvedToUnshelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_TimedShelvedToUnshelved
        {
            get { return LazyShelvedStateMachineType_TimedShelvedToUnshelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_TimedShelvedToOneShotShelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_TimedShelvedToOneShotShelved
        {
            get { return LazyShelvedStateMachineType_TimedShelvedToOneShotShelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_OneShotShelvedToUnshelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_OneShotShelvedToUnshelved
        {
            get { return LazyShelvedStateMachineType_OneShotShelvedToUnshelved.Value; }
        }

        /// <summary>Standard UA node ID of the ShelvedStateMachineType_OneShotShelvedToTimedShelved object.</summary>
        [NotNull]
        public static UANodeId ShelvedStateMachineType_OneShotShelvedToTimedShelved
        {
            get { return LazyShelvedStateMachineType_OneShotShelvedToTimedShelved.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_HighHigh object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_HighHigh
        {
            // The limit states run HighHigh, High, Low, LowLow. The transitions listed move only
            // between a state and its neighbour on the same side: LowLow and Low, or HighHigh and
            // High.
            get { return LazyExclusiveLimitStateMachineType_HighHigh.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_High object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_High
        {
            get { return LazyExclusiveLimitStateMachineType_High.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_Low object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_Low
        {
            get { return LazyExclusiveLimitStateMachineType_Low.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_LowLow object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_LowLow
        {
            get { return LazyExclusiveLimitStateMachineType_LowLow.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_LowLowToLow object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_LowLowToLow
        {
            get { return LazyExclusiveLimitStateMachineType_LowLowToLow.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_LowToLowLow object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_LowToLowLow
        {
            get { return LazyExclusiveLimitStateMachineType_LowToLowLow.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_HighHighToHigh object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_HighHighToHigh
        {
            get { return LazyExclusiveLimitStateMachineType_HighHighToHigh.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitStateMachineType_HighToHighHigh object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitStateMachineType_HighToHighHigh
        {
            get { return LazyExclusiveLimitStateMachineType_HighToHighHigh.Value; }
        }

        /// <summary>Standard UA node ID of the ExclusiveLimitAlarmType_LimitState object.</summary>
        [NotNull]
        public static UANodeId ExclusiveLimitAlarmType_LimitState
        {
            // This is the limit-state member on the alarm type, as opposed to the state-machine
            // type members above.
            get { return LazyExclusiveLimitAlarmType_LimitState.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_FinalResultData object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_FinalResultData
        {
            // FinalResultData is a member of the program state machine type, not one of its states
            // or transitions.
            get { return LazyProgramStateMachineType_FinalResultData.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_Halted object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_Halted
        {
            // The program states are Halted, Ready, Running and Suspended. The transitions below
            // are named "<from>To<to>" from these names, and only the listed pairs have properties
            // here.
            get { return LazyProgramStateMachineType_Halted.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_Ready object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_Ready
        {
            get { return LazyProgramStateMachineType_Ready.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_Running object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_Running
        {
            get { return LazyProgramStateMachineType_Running.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_Suspended object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_Suspended
        {
            get { return LazyProgramStateMachineType_Suspended.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_HaltedToReady object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_HaltedToReady
        {
            get { return LazyProgramStateMachineType_HaltedToReady.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_ReadyToRunning object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_ReadyToRunning
        {
            get { return LazyProgramStateMachineType_ReadyToRunning.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_RunningToHalted object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_RunningToHalted
        {
            get { return LazyProgramStateMachineType_RunningToHalted.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_RunningToReady object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_RunningToReady
        {
            get { return LazyProgramStateMachineType_RunningToReady.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_RunningToSuspended object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_RunningToSuspended
        {
            get { return LazyProgramStateMachineType_RunningToSuspended.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_SuspendedToRunning object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_SuspendedToRunning
        {
            get { return LazyProgramStateMachineType_SuspendedToRunning.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_SuspendedToHalted object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_SuspendedToHalted
        {
            get { return LazyProgramStateMachineType_SuspendedToHalted.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_SuspendedToReady object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_SuspendedToReady
        {
            get { return LazyProgramStateMachineType_SuspendedToReady.Value; }
        }

        /// <summary>Standard UA node ID of the ProgramStateMachineType_ReadyToHalted object.</summary>
        [NotNull]
        public static UANodeId ProgramStateMachineType_ReadyToHalted
        {
            get { return LazyProgramStateMachineType_ReadyToHalted.Value; }
        }

        /// <summary>Standard UA node ID of the HistoricalDataConfigurationType_AggregateConfiguration object.</summary>
        [NotNull]
        public static UANodeId HistoricalDataConfigurationType_AggregateConfiguration
        {
            get { return LazyHistoricalDataConfigurationType_AggregateConfiguration.Value; }
        }

        /// <summary>Standard UA node ID of the HistoricalDataConfigurationType_AggregateFunctions object.</summary>
        [NotNull]
        public static UANodeId HistoricalDataConfigurationType_AggregateFunctions
        {
            get { return LazyHistoricalDataConfigurationType_AggregateFunctions.Value; }
        }

        /// <summary>Standard UA node ID of the HistoricalEventConfigurationType_EventTypes object.</summary>
        [NotNull]
        public static UANodeId HistoricalEventConfigurationType_EventTypes
        {
            get { return LazyHistoricalEventConfigurationType_EventTypes.Value; }
        }

        /// <summary>Standard UA node ID of the HAConfiguration object.</summary>
        [NotNull]
        public static UANodeId HAConfiguration
        {
            // HAConfiguration and DefaultHAConfiguration are separate objects with separate
            // fields, and so are their AggregateConfiguration members.
            get { return LazyHAConfiguration.Value; }
        }

        /// <summary>Standard UA node ID of the HAConfiguration_AggregateConfiguration object.</summary>
        [NotNull]
        public static UANodeId HAConfiguration_AggregateConfiguration
        {
            get { return LazyHAConfiguration_AggregateConfiguration.Value; }
        }

        /// <summary>Standard UA node ID of the DefaultHAConfiguration object.</summary>
        [NotNull]
        public static UANodeId DefaultHAConfiguration
        {
            get { return LazyDefaultHAConfiguration.Value; }
        }

        /// <summary>Standard UA node ID of the DefaultHAConfiguration_AggregateConfiguration object.</summary>
        [NotNull]
        public static UANodeId DefaultHAConfiguration_AggregateConfiguration
        {
            get { return LazyDefaultHAConfiguration_AggregateConfiguration.Value; }
        }

        /// <summary>Standard UA node ID of the DefaultHAConfiguration_AggregateFunctions object.</summary>
        [NotNull]
        public static UANodeId DefaultHAConfiguration_AggregateFunctions
        {
            get { return LazyDefaultHAConfiguration_AggregateFunctions.Value; }
        }

        /// <summary>Standard UA node ID of the DefaultHEConfiguration object.</summary>
        [NotNull]
        public static UANodeId DefaultHEConfiguration
        {
            // The HE configuration entries mirror the HA entries but read their own fields. Do not
            // reuse an HA field for an HE entry.
            get { return LazyDefaultHEConfiguration.Value; }
        }

        /// <summary>Standard UA node ID of the DefaultHEConfiguration_EventTypes object.</summary>
        [NotNull]
        public static UANodeId DefaultHEConfiguration_EventTypes
        {
            get { return LazyDefaultHEConfiguration_EventTypes.Value; }
        }

        /// <summary>Standard UA node ID of the HistoryServerCapabilitiesType_AggregateFunctions object.</summary>
        [NotNull]
        public static UANodeId HistoryServerCapabilitiesType_AggregateFunctions
        {
            get { return LazyHistoryServerCapabilitiesType_AggregateFunctions.Value; }
        }

        /// <summary>Standard UA node ID of the CertificateGroupType_TrustList object.</summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustList
        {
            // The CertificateGroupType entries name members of that type. Each reads its own field
            // like every other property here.
            get { return LazyCertificateGroupType_TrustList.Value; }
        }

        /// <summary>Standard UA node ID of the CertificateGroupType_CertificateExpired object.</summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired
        {
            get { return LazyCertificateGroupType_CertificateExpired.Value; }
        }
    }
}
