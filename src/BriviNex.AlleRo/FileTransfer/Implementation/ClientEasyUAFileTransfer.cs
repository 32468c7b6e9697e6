/*
 * Carries out file and directory operations on OPC UA servers through an injected client.
 * Directory and file queries are answered by browsing and type checks through a read-only model
 * provider taken from the client's services. File operations call the standard FileType and
 * FileDirectoryType methods on the server through CallMethod, each after checking that the target
 * node is of the expected object type or that the handle matches it. Opening a file, or creating
 * one with openFile set, takes an application-level connection lock from the client connection
 * control service and hands it to the returned UAFileHandle; a finally block releases the lock if
 * anything fails before the handle exists. Each public method checks its reference arguments for
 * null and then rejects calls after disposal.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Navigation.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using DisposableObject = BriviNex.BaseLib.DisposableObject;
#endregion

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation
{
    /// <summary>
    /// Client <see cref="IEasyUAFileTransfer"/> implementation.
    /// </summary>
    [Designable(false)]
    [SurfacesPublicly(typeof(IEasyUAFileTransfer))]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    internal class ClientEasyUAFileTransfer : DisposableObject, IEasyUAFileTransfer
    {
        // [{69F7CA6C-8CEC-4E4D-836B-0480E6B4A17D}]
        [NotNull]
        private readonly IEasyUAClient _client;

        // [{7E241B52-263F-4E93-97AF-9B2B674B94B2}]
        [NotNull]
        private static readonly UANodeId AlternateFileReferenceTypeId = UAReferenceTypeIds.HasComponent;

        // [{7E241B52-263F-4E93-97AF-9B2B674B94B2}]
        [NotNull]
        private static readonly UANodeId FileDirectoryReferenceTypeId = UAReferenceTypeIds.Organizes;

        /// <summary>
        /// The reference type by which a directory links to its files. FindParentDirectory browses
        /// it in the inverse direction for file nodes, and FileReferenceTypeIds pairs it with the
        /// HasComponent alternate.
        /// </summary>
        [NotNull]
        private static readonly UANodeId FileReferenceTypeId = UAReferenceTypeIds.Organizes;

        /// <summary>
        /// File reference type IDs; without the subtype checking.
        /// </summary>
        // [{8CA0C7E9-ACE3-4BA7-B16C-E905215F67B5}]
        [ItemNotNull]
        [NotNull]
        private static readonly UANodeId[] FileReferenceTypeIds =
            new[] { FileReferenceTypeId, AlternateFileReferenceTypeId };

        // [{14AAC2FB-1E4A-4B3D-A8E8-8ECBAC91E10E}]
        [NotNull]
        private readonly IUAReadOnlyModelProvider _readOnlyModelProvider;

        /// <summary>
        /// Stays null when the client offers no connection control service. Only
        /// ObtainConnectionLock uses it, so without it just OpenFile, and CreateFile with openFile
        /// set, fail with a UAException; all other operations still work.
        /// </summary>
        [CanBeNull]
        private readonly IEasyUAClientConnectionControl _clientConnectionControl;

        /// <summary>
        /// Constructor.
        /// </summary>
        // [{61BDE4DA-C8D3-4150-97CA-93CD6F7CDBC9}]
        [ThrowsNothing]
        public ClientEasyUAFileTransfer([NotNull] IEasyUAClient client)
        {
            // Store the parameters
            _client = client;

            // Retrieve the necessary services
            _clientConnectionControl = client.GetService<IEasyUAClientConnectionControl>();
            // Must run after _client is assigned, because CreateReadOnlyModelProvider asks _client
            // for the service; the fallback there keeps this field non-null.
            _readOnlyModelProvider = CreateReadOnlyModelProvider();
        }

        /// <inheritdoc />
        // [{21347B07-2338-4D2E-A844-11A6F8F4685E}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void CloseFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileNodeDescriptor);
            Always.RequiresNotNull(fileHandle);
            // The disposal check comes after the argument checks, so a null argument is reported
            // as ArgumentNullException even on a disposed instance.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the file handle object
            CheckFileHandleObject(endpointDescriptor, fileNodeDescriptor, fileHandle);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileType_Close;
            // Closing only calls the server method; it does not dispose fileHandle or the
            // connection lock the handle received when it was created. The type code array
            // declares the single handle argument as UInt32.
            _client.CallMethod(endpointDescriptor, fileNodeDescriptor, uaMethodId,
                new object[] { fileHandle.InternalValue }, new[] { TypeCode.UInt32 });
        }

        /// <inheritdoc />
        // [{421D0F04-5113-42A6-8139-DC141313E98C}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId CreateDirectory(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string directoryName)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            Always.RequiresNotNull(directoryName);
            // Same order as CloseFile: arguments first, then disposal, then a server-side type
            // check before any method call.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileDirectoryType_CreateDirectory;
            // The directory name is the only input, and the new directory's node ID is taken from
            // output argument 0.
            object[] outputArguments = _client.CallMethod(endpointDescriptor, directoryNodeDescriptor, uaMethodId,
                new object[] { directoryName });

            // Return the newly created directory node ID
            return UAUtilities.RetrieveMethodOutputNonNull<UANodeId>(uaMethodId, outputArguments, 0);
        }

        /// <inheritdoc />
        // [{F43D7CCD-61AB-45C3-9835-690BD2ECD966}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string fileName, bool openFile)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            Always.RequiresNotNull(fileName);
            // CheckObjectType below verifies that the node the method is called on is a
            // FileDirectoryType object before anything is created.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);

            // Assigned only inside the try block; any exception there leaves the method, so it is
            // definitely assigned at the return.
            UANodeId newFileNodeId;
            // Remains null when openFile is false, so the caller then receives a tuple whose
            // handle part is null.
            UAFileHandle fileHandle = null;
            // A null value here means the finally block has nothing to release; the variable is
            // cleared once ownership moves to the handle.
            IDisposable connectionLock = null;
            // Ownership of the lock is tracked across this block: the finally releases whatever
            // lock is still held in the local variable.
            try
            {
                // When needed, obtain the connection lock.
                connectionLock = openFile ? ObtainConnectionLock(endpointDescriptor) : null;

                // Call the method
                UANodeId uaMethodId = UAMethodIds.FileDirectoryType_CreateFile;
                // The server receives the file name and the open flag, in that order. When the
                // flag is set, the lock is already held, so the connection stays in place for the
                // returned handle.
                object[] outputArguments = _client.CallMethod(endpointDescriptor, directoryNodeDescriptor, uaMethodId,
                    new object[] { fileName, openFile });

                // Retrieve the output arguments
                newFileNodeId = UAUtilities.RetrieveMethodOutputNonNull<UANodeId>(uaMethodId, outputArguments, 0);
                // The handle comes from output argument 1 and is widened from UInt32 to long so
                // that it can be range-checked before the narrowing cast below.
                long fileHandleLong = UAUtilities.RetrieveMethodOutputNonNull<UInt32>(uaMethodId, outputArguments, 1);
                // Rejects a handle above UInt32.MaxValue in every case; a negative value is
                // rejected only when the file was asked to be opened.
                if ((openFile && (fileHandleLong < 0)) || (fileHandleLong > UInt32.MaxValue))
                    throw UAException.Create(new UAResultException(
                        $"The file handle returned by the {nameof(CreateFile)
                            } method on the OPC UA FileType object ({fileHandleLong
                            }) is not in the UInt32 range."));

                // Now transfer the connection lock to file object.
                var connectionLock2 = connectionLock;
                // After this line the finally block no longer owns the lock. When openFile is
                // false, connectionLock2 is null anyway, because no lock was taken.
                connectionLock = null; // Before creating the UAFileHandle - it will dispose it in case of any exception
                // The handle records the endpoint and the new file's node ID.
                // CheckFileHandleObject later compares these with the node passed to ReadFile,
                // WriteFile and the other handle operations.
                if (openFile)
                    fileHandle = new UAFileHandle((UInt32) fileHandleLong, connectionLock2, endpointDescriptor,
                        newFileNodeId, false);
            }
            finally
            {
                // Release the connection lock, if it is still around - typically in exception situation or
                // when the file is not left open
                connectionLock?.Dispose();
            }

            // Return the newly created file node ID
            return (newFileNodeId, fileHandle);
        }

        /// <inheritdoc />
        // [{C66DFC34-C798-4645-9A6C-0CB2A4479084}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Delete(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            Always.RequiresNotNull(existingFileOrDirectoryNodeId);
            // The target is passed by node ID as the method's input; the directory descriptor only
            // selects the object on which DeleteFileSystemObject is called.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileDirectoryType_DeleteFileSystemObject;
            // The call has no output argument, so success is signalled only by the absence of an
            // exception.
            _client.CallMethod(endpointDescriptor, directoryNodeDescriptor, uaMethodId,
                new object[] { existingFileOrDirectoryNodeId });
        }

        /// <inheritdoc />
        // [{E0AC2E1E-8484-416F-A634-D8C1152F6A50}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindDirectory(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string directoryName)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            Always.RequiresNotNull(directoryName);
            // The directory check below fails the call for a node that is not a FileDirectoryType
            // object, rather than returning null.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);
            
            // Browse 
            UANodeElement resultNodeElement = _readOnlyModelProvider.FindSingleNodeByName(
                new UAModelNodeDescriptor(endpointDescriptor, directoryNodeDescriptor),
                new UABrowseParameters(UANodeClass.Object, FileDirectoryReferenceTypeId),
                directoryName).GetValueOrThrow(UAException.Create);

            // Returns null both when no Organizes child of that name exists and when the child
            // found is not a FileDirectoryType object, for example a file with that name.
            return (resultNodeElement == null) || !IsDirectory(endpointDescriptor, resultNodeElement)
                ? null
                : resultNodeElement;
        }

        /// <inheritdoc />
        // [{549C1155-1C2D-4E01-871E-4B11E5BEE6F2}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string fileName)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            Always.RequiresNotNull(fileName);
            // Unlike FindDirectory, the lookup below accepts children reached either by Organizes
            // or by HasComponent.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);

            // The browse covers only Object nodes under both file reference types; a failed lookup
            // is turned into a UAException by GetValueOrThrow, while a missing child gives null.
            UANodeElement resultNodeElement = _readOnlyModelProvider.FindSingleNodeByName(
                new UAModelNodeDescriptor(endpointDescriptor, directoryNodeDescriptor),
                new UABrowseParameters(UANodeClass.Object, FileReferenceTypeIds),
                fileName).GetValueOrThrow(UAException.Create);

            // A matching child that is not a FileType object, such as a subdirectory of that name,
            // yields null just as a missing one does.
            return (resultNodeElement == null) || !IsFile(endpointDescriptor, resultNodeElement)
                ? null
                : resultNodeElement;
        }

        /// <inheritdoc />
        // [{7855541D-19F4-4DCE-A913-BDF5FB5DC20D}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFileSystem(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor objectNodeDescriptor)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(objectNodeDescriptor);
            // There is no type check on the starting object; any object may hold a FileSystem
            // child.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Try HasComponent first
            UANodeDescriptor fileSystemNodeDescriptor = objectNodeDescriptor +
                UABrowsePathElement.HasComponent(UABrowseNames.FileSystem);

            // Return it, if it is a directory
            if (IsDirectory(endpointDescriptor, fileSystemNodeDescriptor))
                return fileSystemNodeDescriptor;

            // Try Organizes next
            fileSystemNodeDescriptor = objectNodeDescriptor + UABrowsePathElement.Organizes(UABrowseNames.FileSystem);

            // Return it
            return IsDirectory(endpointDescriptor, fileSystemNodeDescriptor) ? fileSystemNodeDescriptor : null;
        }

        /// <inheritdoc />
        // [{9A6304A6-1E64-40AC-B613-6E7B53ACB796}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindParentDirectory(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The same model descriptor serves the type check and both inverse browses below.
            var modelNodeDescriptor = new UAModelNodeDescriptor(endpointDescriptor, fileOrDirectoryNodeDescriptor);
            // The result is compared with 0, the position of FileType in the array passed, so
            // fileOnly is true when the node is taken to be a file and false when it is taken to
            // be a directory.
            bool fileOnly = _readOnlyModelProvider.CheckType(modelNodeDescriptor,
                UANodeClass.ObjectType,
                new UANodeDescriptor[] { UAObjectTypeIds.FileType, UAObjectTypeIds.FileDirectoryType }) == 0;

            // First try the inverse reference that depends on the type
            UANodeId hasPropertyReferenceTypeId = fileOnly ? FileReferenceTypeId : FileDirectoryReferenceTypeId;
            // The inverse browse finds an Object node that references this node. Both
            // FileReferenceTypeId and FileDirectoryReferenceTypeId hold Organizes, so this first
            // step looks the same for files and directories.
            ValueResult<UANodeElement> hasPropertyResult = _readOnlyModelProvider.BrowseOptional(
                modelNodeDescriptor, new UABrowseParameters(UANodeClass.Object, hasPropertyReferenceTypeId)
                {
                    BrowseDirections = UABrowseDirections.Inverse,
                });
            // A browse failure becomes a UAException, while a null value means no referencing
            // object was found.
            UANodeElement nodeElement = hasPropertyResult.GetValueOrThrow(UAException.Create);

            // Directories are only reached through Organizes, so they stop here; files get a
            // second chance through the HasComponent alternate.
            if (nodeElement == null)
            {
                // Quit already, if this is a directory only
                if (!fileOnly)
                    return null;

                // Try HasComponent next
                ValueResult<UANodeElement> fileSystemResult = _readOnlyModelProvider.BrowseOptional(
                    modelNodeDescriptor, new UABrowseParameters(UANodeClass.Object, AlternateFileReferenceTypeId)
                    {
                        BrowseDirections = UABrowseDirections.Inverse,
                    });
                // As above, a failure throws and null means no parent object was found.
                nodeElement = fileSystemResult.GetValueOrThrow(UAException.Create);

                // Quit already, if not found
                if (nodeElement == null)
                    return null;
            }

            // Return the node descriptor, if it is a directory
            return _readOnlyModelProvider.IsOfObjectType(new UAModelNodeDescriptor(endpointDescriptor, nodeElement),
                    UAObjectTypeIds.FileDirectoryType).GetValueNotNullOrThrow(UAException.Create)
                ? nodeElement
                : null;
        }

        /// <inheritdoc />
        // [{3A572358-A363-4F55-80B0-F8200FC6AABE}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public long GetFilePosition(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileNodeDescriptor);
            Always.RequiresNotNull(fileHandle);
            // The handle check below runs only after these cheaper local checks pass.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the file handle object
            CheckFileHandleObject(endpointDescriptor, fileNodeDescriptor, fileHandle);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileType_GetPosition;
            // The handle is declared as UInt32 through the type code array, as in CloseFile.
            object[] outputArguments = _client.CallMethod(endpointDescriptor, fileNodeDescriptor, uaMethodId,
                new object[] { fileHandle.InternalValue }, new[] { TypeCode.UInt32 });

            // Retrieve the output argument
            decimal position = UAUtilities.RetrieveMethodOutputNonNull<decimal>(uaMethodId, outputArguments, 0);
            // The position output is read as decimal so that any UInt64 value from the server can
            // be held and range-checked before narrowing; a negative value is rejected outright.
            if (position < 0)
                throw UAException.Create(new UAResultException(
                    $"The position returned by the GetPosition method for file handle {fileHandle
                        } on the OPC UA FileType object ({position
                        }) is negative."));
            // For example, a position of 9223372036854775808, one above Int64.MaxValue, is
            // reported as an error instead of wrapping to a negative long in the cast below.
            if (position > Int64.MaxValue)
                throw UAException.Create(new UAResultException(
                    $"The position returned by the GetPosition method for file handle {fileHandle
                        } on the OPC UA FileType object ({position
                        }) is not in the Int64 range "+
                        "(implementation limit; OPC UA uses UInt64)."));
            // The cast is exact here, because both range checks have passed and decimal holds
            // these integers without loss.
            return (long) position;
        }

        /// <inheritdoc />
        // [{892B32EC-F129-4215-9EE7-28CBC84641A5}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<UAFileProperties>[] GetMultipleFileProperties(
            IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
        {
            // Check arguments
            Always.RequiresAllNotNull(fileNodeArgumentsArray);
            // All arguments are validated up front, so the per-item work below starts only on a
            // valid, non-disposed instance.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Results keep the input order, one ValueResult per item, each carrying the outcome of
            // that item's GetFileProperties. ToArray runs the lazy Select now, one item after
            // another, each with its own type check and read.
            return fileNodeArgumentsArray
                .Select(arguments => ValueResult.PerformOperation(() =>
                    GetFileProperties(arguments.EndpointDescriptor, arguments.NodeDescriptor)))
                .ToArray();
        }

        /// <inheritdoc />
        // [{1AA862AF-F682-4E0F-BC47-68B2DBA58A03}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<string>[] GetMultipleNames(IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
        {
            // Check arguments
            Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Reads the BrowseName attribute of each node with no file or directory type check, so
            // it works on any node. A successfully read null name becomes an empty string, and
            // ToArray evaluates all reads before returning.
            return fileOrDirectoryNodeArgumentsArray.Select(arguments => _client
                .ReadOneValueNonNull<UAQualifiedName>(
                    arguments.EndpointDescriptor, arguments.NodeDescriptor, UAAttributeId.BrowseName)
                .SelectValue(qualifiedName => qualifiedName?.Name ?? ""))
                .ToArray();
        }

        /// <inheritdoc />
        // [{D665E6FC-A0C2-4E3F-BB36-10F4B8F09E5F}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsDirectory(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            // No prior type check: the answer itself is the type test. FindDirectory,
            // FindFileSystem and ListDirectoryNames reuse this method, so it repeats the argument
            // and disposal checks for them.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Asks the model provider whether the node is a FileDirectoryType object; a failed
            // query throws a UAException instead of yielding false.
            return _readOnlyModelProvider.IsOfObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType)
                .GetValueNotNullOrThrow(UAException.Create);
        }

        /// <inheritdoc />
        // [{957A3937-31F4-4F80-9859-554674BD6D3A}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileNodeDescriptor);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Same pattern as IsDirectory but tests for FileType; FindFile and ListFileNames call
            // this once per candidate node.
            return _readOnlyModelProvider.IsOfObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, fileNodeDescriptor), UAObjectTypeIds.FileType).GetValueNotNullOrThrow(
                UAException.Create);
        }

        /// <inheritdoc />
        // [{7D0619B1-3651-4C6E-9C9D-1A88A8720039}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListDirectoryNames(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            // A node that is not a directory makes CheckObjectType fail the call instead of giving
            // an empty list.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);

            // Browses the Object children reached by Organizes, then keeps only those that pass
            // IsDirectory, which costs one type query per child. Files organized under the same
            // directory are dropped, and the names come from each element's BrowseName.
            return new StringCollection(
                _client.Browse(endpointDescriptor, directoryNodeDescriptor,
                        new UABrowseParameters(UANodeClass.Object, FileDirectoryReferenceTypeId))
                    .Where(element => IsDirectory(endpointDescriptor, element))
                    .Select(element => element.BrowseName.Name));
        }

        /// <inheritdoc />
        // [{A55171D2-2425-4A03-90F8-F204AF10D6C2}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListFileNames(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);

            // Mirrors ListDirectoryNames but browses both file reference types and keeps only
            // FileType children, so subdirectories are left out.
            return new StringCollection(
                _client.Browse(endpointDescriptor, directoryNodeDescriptor,
                        new UABrowseParameters(UANodeClass.Object, FileReferenceTypeIds))
                    .Where(element => IsFile(endpointDescriptor, element))
                    .Select(element => element.BrowseName.Name));
        }

        /// <inheritdoc />
        // [{DFF51814-F7D5-4983-BBF4-C82E91D8A939}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId MoveOrCopy(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId,
            UANodeId newDirectoryNodeId, bool copyObject, string newName)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(directoryNodeDescriptor);
            Always.RequiresNotNull(existingFileOrDirectoryNodeId);
            Always.RequiresNotNull(newDirectoryNodeId);
            Always.RequiresNotNull(newName);
            // newName is required; null is rejected here, before the directory type check and the
            // server call.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, directoryNodeDescriptor), UAObjectTypeIds.FileDirectoryType);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileDirectoryType_MoveOrCopy;
            // The input order matters to the server method: the object to move or copy, the target
            // directory, the copy flag (false means move), then the new name.
            object[] outputArguments = _client.CallMethod(endpointDescriptor, directoryNodeDescriptor, uaMethodId,
                new object[] { existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName });

            // Return the output argument
            return UAUtilities.RetrieveMethodOutputNonNull<UANodeId>(uaMethodId, outputArguments, 0);
        }

        /// <inheritdoc />
        // [{E93B2D15-04DC-4B79-9DF6-3BB2F4A5090A}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAFileHandle OpenFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileNodeDescriptor);
            // openFileModes is a value type, so it needs no null check; it is passed on without
            // validation.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, fileNodeDescriptor), UAObjectTypeIds.FileType);

            // The same ownership pattern as CreateFile: non-null means the finally block must
            // release the lock.
            IDisposable connectionLock = null;
            // The lock is taken inside the try block, so a failing Open call or a bad handle
            // releases it in the finally.
            try
            {
                // Obtain the connection lock
                connectionLock = ObtainConnectionLock(endpointDescriptor);

                // Call the method
                UANodeId uaMethodId = UAMethodIds.FileType_Open;
                // The mode flags are converted to a byte and sent as the single input argument.
                object[] outputArguments = _client.CallMethod(endpointDescriptor, fileNodeDescriptor, uaMethodId,
                    new object[] { (byte) openFileModes });

                // Retrieve the output argument
                long fileHandleLong = UAUtilities.RetrieveMethodOutputNonNull<UInt32>(uaMethodId, outputArguments, 0);
                // The handle is widened to long for this range check, then narrowed in the
                // UAFileHandle constructor call.
                if ((fileHandleLong < 0) || (fileHandleLong > UInt32.MaxValue))
                    throw UAException.Create(new UAResultException(
                        $"The file handle returned by the Open method on the OPC UA FileType object ({fileHandleLong
                            }) is not in the UInt32 range."));

                // Now transfer the connection lock to file object
                var connectionLock2 = connectionLock;
                // Clearing the local before the constructor runs keeps the finally block from
                // releasing a lock that now belongs to the handle.
                connectionLock = null; // Before creating the FileHandle
                // The handle stores the caller's fileNodeDescriptor, so later calls that pass a
                // matching descriptor skip the server-side type check in CheckFileHandleObject.
                return new UAFileHandle((UInt32) fileHandleLong, connectionLock2, endpointDescriptor,
                    fileNodeDescriptor, false);
            }
            finally
            {
                // Release the connection lock, if it is still around - typically in exception situation
                connectionLock?.Dispose();
            }
        }

        /// <inheritdoc />
        // [{8FEB91B8-60E5-4970-BDA7-8E913DE0AD88}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public byte[] ReadFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [ValueLimits(1, Int32.MaxValue)] int length)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileNodeDescriptor);
            Always.RequiresNotNull(fileHandle);
            // For example, a length of 0 or -5 is rejected with ArgumentOutOfRangeException before
            // any server call.
            Always.Requires<ArgumentOutOfRangeException>(length > 0);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the file handle object
            CheckFileHandleObject(endpointDescriptor, fileNodeDescriptor, fileHandle);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileType_Read;
            // The handle is cast to uint and the length is passed as an int, with no type code
            // array, unlike CloseFile.
            object[] outputArguments = _client.CallMethod(endpointDescriptor, fileNodeDescriptor, uaMethodId,
                new object[] { (uint) fileHandle.InternalValue, length });

            // Retrieve the output argument
            byte[] result = UAUtilities.RetrieveMethodOutputNonNull<byte[]>(uaMethodId, outputArguments, 0);
            int actualLength = result.Length; // Not UInt32 - cannot be larger than Int32.MaxValue
            // Shorter data is accepted, since the caller must handle partial reads. For example,
            // with a length of 100, a 40-byte result is returned, an empty result passes too, and
            // 120 bytes raise a UAException.
            if (actualLength > length)
                throw UAException.Create(new UAResultException(
                    $"The data returned by the Read method for file handle {fileHandle
                        } on the OPC UA FileType object is longer ({actualLength
                        }) than the specified length ({length
                        })."));
            return result;
        }

        /// <inheritdoc />
        // [{28460A5A-1FB7-48F6-B64A-68D49DC2CC66}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void SetFilePosition(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
            [ValueLimits(0L, Int64.MaxValue)] long position)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileNodeDescriptor);
            Always.RequiresNotNull(fileHandle);
            // Together with the parameter limits, this keeps every accepted position in the range
            // 0 to Int64.MaxValue, which always fits the UInt64 sent below.
            Always.Requires<ArgumentOutOfRangeException>(position >= 0);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the file handle object
            CheckFileHandleObject(endpointDescriptor, fileNodeDescriptor, fileHandle);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileType_SetPosition;
            // The type codes make the server receive the handle as UInt32 and the long position as
            // UInt64.
            _client.CallMethod(endpointDescriptor, fileNodeDescriptor, uaMethodId,
                new object[] { (uint)fileHandle.InternalValue, position },
                new[] {TypeCode.UInt32, TypeCode.UInt64});
        }

        /// <inheritdoc />
        // [{8B1E2550-7307-43F4-982C-0E5B99E8A8C9}]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void WriteFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, byte[] data)
        {
            // Check arguments
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(fileNodeDescriptor);
            Always.RequiresNotNull(fileHandle);
            // Only null is rejected, so an empty array still results in a Write call to the
            // server.
            Always.RequiresNotNull(data);
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Check the file handle object
            CheckFileHandleObject(endpointDescriptor, fileNodeDescriptor, fileHandle);

            // Call the method
            UANodeId uaMethodId = UAMethodIds.FileType_Write;
            // Argument types are given here as Type objects rather than TypeCode values, again
            // fixing the handle as uint.
            _client.CallMethod(endpointDescriptor, fileNodeDescriptor, uaMethodId,
                new object[] {(uint) fileHandle.InternalValue, data}, new[] {typeof(uint), typeof(byte[])});
        }

        #region Helper methods

        /// <summary>
        /// Checks the specified file handle object.
        /// </summary>
        [Throws(typeof(UAException))]
        private void CheckFileHandleObject(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle)
        {
            // Quit the check on match, otherwise try the check below
            if (endpointDescriptor.Equals(fileHandle.EndpointDescriptor) &&
                (fileHandle.NodeDescriptor != null) && fileNodeDescriptor.Match(fileHandle.NodeDescriptor))
                return;

            // Temporary files skip this check and will rather be disposed off: done during file handle cleanup.
            if (fileHandle.IsTemporaryFile)
                return;

            // Reached when the handle was made for another endpoint or a non-matching node and is
            // not temporary. The call then fails only if the given node is not a FileType object.
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(
                endpointDescriptor, fileNodeDescriptor), UAObjectTypeIds.FileType);
        }

        /// <summary>
        /// Creates the model provider.
        /// </summary>
        [NotNull]
        // [{833BB4E5-CAE7-4DED-A797-F624F4ADF682}]
        [ThrowsNothing]
        private IUAReadOnlyModelProvider CreateReadOnlyModelProvider()
        {
            // If the client offers no model provider, a UAFailingReadOnlyModelProvider is
            // substituted, so the field is never null and the constructor, marked ThrowsNothing,
            // does not fail here.
            return _client.GetService<IUAReadOnlyModelProvider>() ?? new UAFailingReadOnlyModelProvider();
        }

        /// <summary>
        /// Retrieves the file properties from server.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        private UAFileProperties GetFileProperties(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor)
        {
            // Check the object type
            _readOnlyModelProvider.CheckObjectType(new UAModelNodeDescriptor(endpointDescriptor, fileNodeDescriptor),
                UAObjectTypeIds.FileType);

            // The array order sets the result indexes used below: 0 Size, 1 Writable, 2
            // UserWritable, 3 OpenCount, 4 MimeType. Reordering it without updating those indexes
            // mixes up the properties.
            UANodeDescriptor[] nodeDescriptors =
            {
                fileNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.Size),
                fileNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.Writable),
                fileNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.UserWritable),
                fileNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.OpenCount),
                fileNodeDescriptor + UABrowsePathElement.HasProperty(UABrowseNames.MimeType),
            };
            // All five properties are read in one ReadMultiple call. Below, Size, OpenCount and
            // Writable must read good values, while MimeType falls back to an empty string and
            // UserWritable to false.
            var readArgumentsArray = nodeDescriptors
                .Select(nodeDescriptor => new UAReadArguments(endpointDescriptor, nodeDescriptor)).ToArray();

            // ReSharper disable InconsistentNaming
            Exception ExceptionTransformingFunction(Exception exception)
            {
                // ToGoodValueResult receives this identity function, so read failures keep their
                // original exception type.
                return exception; // Keep the exceptions as they are
            }
            // ReSharper restore InconsistentNaming

            // Retrieve the read results
            var readResults = _client.ReadMultiple(readArgumentsArray);

            // Retrieve all information at once
            DateTime resultDateTime = DateTime.MinValue;
            // Timestamp becomes the newest SourceTimestamp among the successful reads; for
            // example, with Size stamped at t1 and OpenCount at a later t2, it is t2. If no read
            // succeeds, it stays DateTime.MinValue.
            foreach (var readResult in readResults)
                // ReSharper disable once InvertIf
                if (readResult.Succeeded && (resultDateTime < readResult.AttributeData.SourceTimestamp))
                    resultDateTime = readResult.AttributeData.SourceTimestamp;

            // Finally, the properties!
            return new UAFileProperties
            {
                MimeType = UAUtilities.RetrieveResultValueWithDefault<string>(
                    readResults[4].ToGoodValueResult<string>(ExceptionTransformingFunction), null)
                    ?? "",
                OpenCount = UAUtilities.RetrieveResultValueNonNull<UInt16>(
                    readResults[3].ToGoodValueResult<UInt16>(ExceptionTransformingFunction), "Read",
                    () => readArgumentsArray[3]),
                Size = UAUtilities.RetrieveResultValueNonNull<Int64>(
                    readResults[0].ToGoodValueResult<Int64>(ExceptionTransformingFunction), "Read",
                    () => readArgumentsArray[0]),
                Timestamp = resultDateTime,
                UserWritable = UAUtilities.RetrieveResultValue<bool?>(
                    readResults[2].ToGoodValueResult<bool?>(ExceptionTransformingFunction)) ?? false,
                Writable = UAUtilities.RetrieveResultValueNonNull<bool>(
                    readResults[1].ToGoodValueResult<bool>(ExceptionTransformingFunction), "Read",
                    () => readArgumentsArray[1]),
            };
        }

        /// <summary>
        /// Creates and obtains an application-level lock on the client object connection.
        /// </summary>
        /// <remarks>
        /// The lock is returned as an <see cref="IDisposable" />; the connection is unlocked when that object gets disposed off.
        /// </remarks>
        [NotNull]
        [Throws(typeof(UAException))]
        private IDisposable ObtainConnectionLock([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // First we check that the service is available. It is typically under IEasyUAClient service provider,
            // so a typical cause for this exception would be using IEasyUAClient, but forgetting to call
            // its AddAdditionalClientServices method on startup.
            if (_clientConnectionControl == null)
                throw UAException.Create(new CustomException(
                    "The OPC UA client connection control service is not available, but it is necessary for "+
                        "creating or opening the file."));

            // Now obtain it.
            int lockHandle = _clientConnectionControl.LockConnection(endpointDescriptor);

            // And return an unlocking action object.
            return new ActionDefinedDisposable((Action)delegate { _clientConnectionControl.UnlockConnection(lockHandle);});
        }

        #endregion
    }
}
