using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation
{
    /// <summary>
    /// Implements <see cref="IEasyUAFileTransfer"/> using another instance of it with an adaptive
    /// file transfer size.
    /// </summary>
    [Designable(false)]
    [SurfacesPublicly(typeof(IEasyUAFileTransfer))]
    internal class AdaptiveSizeUAFileTransfer : DisposableObject, IEasyUAFileTransfer
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerFileTransfer">The inner file transfer.</param>
        /// <param name="adaptiveReadWriteSizeProvider">The adaptive read/write size provider.</param>
        public AdaptiveSizeUAFileTransfer(
            [NotNull] IEasyUAFileTransfer innerFileTransfer,
            [NotNull] UAAdaptiveReadWriteSizeProvider adaptiveReadWriteSizeProvider
            )
        {
            // Neither argument is checked for null here. They are stored as given and used by
            // every operation.
            _adaptiveReadWriteSizeProvider = adaptiveReadWriteSizeProvider;
            // This wrapper never disposes the inner transfer. Its lifetime is owned by the caller.
            _innerFileTransfer = innerFileTransfer;
        }





        /// <summary>
        /// For the specified endpoint and a file node, closes a handle to the file that was previously opened
        /// with method <see cref="OpenFile(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UANodeDescriptor,BriviNex.EasyOpc.UA.UAOpenFileModes)"/>.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="fileNodeDescriptor">The descriptor of a node representing a file.</param>
        /// <param name="fileHandle">The handle of the file to be closed.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void CloseFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(fileNodeDescriptor, "fileNodeDescriptor");
            Always.RequiresNotNull(fileHandle, "fileHandle");
            // The disposed check runs after the argument checks, so null arguments on a disposed
            // instance report ArgumentNullException first.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Operations other than reads and writes pass straight through, with no size
            // adaptation or retry.
            _innerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        /// <summary>
        /// Given an already read instance of a directory node on an endpoint, create a new directory
        /// as a child of the specified directory.<br/>
        /// If the operation completes without exceptions, the child directory is created.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing the directory in which to create a
        /// new directory.</param>
        /// <param name="directoryName">The name of the new directory.</param>
        /// <returns>
        /// The node identifier of the directory created.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public UANodeId CreateDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, [NotNull] string directoryName)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresNotNull(directoryName, "directoryName");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }

        /// <summary>
        /// Given an already read instance of a file node on an endpoint, create a new file
        /// as a child of the specified directory.<br/>
        /// If the operation completes without exceptions, the child file is created.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing the directory in which to create a
        /// new file.</param>
        /// <param name="fileName">The name of the new file.</param>
        /// <param name="openFile"><c>true</c> to open the file after it has been created.</param>
        /// <returns>
        /// A tuple with file node identifier of the file created and (if <paramref name="openFile"/> is <c>true</c>)
        /// a handle to the newly created file.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, [NotNull] string fileName, bool openFile)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresNotNull(fileName, "fileName");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile);
        }

        /// <summary>
        /// With an already read instance of a directory node on an endpoint, delete an existing file or a directory
        /// belonging to that directory. The recursive delete flag of the method is not observed, but it is set
        /// to <c>true</c> automatically if the subject node is a directory node.<br/>
        /// If the operation completes without exceptions, the file or directory is deleted.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing a directory containing the file or directory
        /// to be deleted.</param>
        /// <param name="existingFileOrDirectoryNodeId">The node ID of a file or directory with the matching parent
        /// directory to delete. The node ID must be a normalized or a numeric node ID, so that
        /// its <see cref="NodeId.NamespaceIndex"/> property has a meaningful value.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Delete(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, "existingFileOrDirectoryNodeId");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
        }

        /// <summary>
        /// For a given parent directory node, find a child directory node with the specified name (not ID).
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing a parent directory.</param>
        /// <param name="directoryName">The name of the (children) directory to be found.</param>
        /// <returns>
        /// The node descriptor of the directory found.
        /// </returns>
        /// <remarks>
        /// This is a convenience method that combines browsing with select filter to return
        /// a node descriptor of the child directory with a known name.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public UANodeDescriptor FindDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, [NotNull] string directoryName)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresNotNull(directoryName, "directoryName");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }

        /// <summary>
        /// For a given parent directory node, find a child file node with the specified name (not ID).
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing a parent directory.</param>
        /// <param name="fileName">The name of the (children) file to be found.</param>
        /// <returns>
        /// The node descriptor of the file found.
        /// </returns>
        /// <remarks>
        /// This is a convenience method that combines browsing with select filter to return
        /// a node descriptor of the child file with a known name.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public UANodeDescriptor FindFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, [NotNull] string fileName)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresNotNull(fileName, "fileName");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
        }

        /// <summary>
        /// Given the file system directory, find the background filesystem
        /// behind it, returned as a descriptor of OPC UA object node.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="objectNodeDescriptor">The object node descriptor with root folder directory containing a filesystem, typically the <c>Objects</c> folder node.</param>
        /// <exception cref="UAException">Could not retrieve file transfer properties.</exception>
        /// <returns>
        /// The descriptor of the node representing the file system.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public UANodeDescriptor FindFileSystem(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(objectNodeDescriptor, "objectNodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
        }

        /// <summary>
        /// Given the file or directory node, find the directory node that is its parent.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="fileOrDirectoryNodeDescriptor">The descriptor of a node representing the directory containing the file.</param>
        /// <returns>
        /// The directory that is directly under the given directory, or <c>null</c> if it is the file system root.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [CanReturnNull]
        public UANodeDescriptor? FindParentDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, "fileOrDirectoryNodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
        }

        /// <summary>
        /// For the specified endpoint and a node with a file handle, get the position of the file
        /// via the handle.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="fileNodeDescriptor">The descriptor of a node representing a file whose file handle has been received by calling
        /// <see cref="IEasyUAFileTransfer.OpenFile"/>.</param>
        /// <param name="fileHandle">The handle of the file for which to get the position.</param>
        /// <returns>
        /// The byte position of the file.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public long GetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(fileNodeDescriptor, "fileNodeDescriptor");
            Always.RequiresNotNull(fileHandle, "fileHandle");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        /// <summary>
        /// For an array of node references to files, which are already read instances of file nodes, retrieve their
        /// basic file properties.
        /// </summary>
        /// <param name="fileNodeArgumentsArray">An array of objects that collectively contain references to nodes to be
        /// processed, an (optional) endpoint descriptor, and optionally session parameters, describing the arguments of the logical operation.</param>
        /// <returns>
        /// An array of objects containing the operation results for each independent argument, or <c>null</c> when
        /// <paramref name="fileNodeArgumentsArray"/> is <c>null</c>.
        /// </returns>
        /// <remarks>
        /// This method does not throw any exceptions that pertain to execution of the operation with individual arguments
        /// -- any such exceptions are returned in the return array. However, note that an individual argument may
        /// cause a cancellation exception to be raised preventing some of the remaining operations to even begin.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="fileNodeArgumentsArray"/>
        /// (or any of its individual items in case of arrays) is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [CanReturnNull]
        public ValueResult<UAFileProperties>[] GetMultipleFileProperties([NotNull] IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
        {
            // Contract
            Always.RequiresAllNotNull(fileNodeArgumentsArray, "fileNodeArgumentsArray");
            // This rejects both a null list and any null item before the disposed check. The null
            // return documented for a null list therefore cannot occur through this method.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
        }

        /// <summary>
        /// For an array of node references to file or directory nodes, retrieve their displayed names of these nodes.
        /// </summary>
        /// <param name="fileOrDirectoryNodeArgumentsArray">An array of objects that collectively contain references to nodes to be
        /// processed, an (optional) endpoint descriptor, and optionally session parameters, describing the arguments of the logical operation.</param>
        /// <returns>
        /// An array of <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{String}"/> objects containing
        /// the operation results for each independent argument, or <c>null</c> when
        /// <paramref name="fileOrDirectoryNodeArgumentsArray"/> is <c>null</c>.
        /// </returns>
        /// <remarks>
        /// This method does not throw any exceptions that pertain to execution of the operation with individual arguments
        /// -- any such exceptions are returned in the return array. However, note that an individual argument may
        /// cause a cancellation exception to be raised preventing some of the remaining operations to even begin.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="fileOrDirectoryNodeArgumentsArray"/>
        /// (or any of its individual items in case of arrays) is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [CanReturnNull]
        public ValueResult<string>[] GetMultipleNames([NotNull] IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
        {
            // Contract
            Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray, "fileOrDirectoryNodeArgumentsArray");
            // This rejects both a null list and any null item before the disposed check. The null
            // return documented for a null list therefore cannot occur through this method.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
        }

        /// <summary>
        /// For the specified endpoint and a possibly directory node, tell whether the node is a directory
        /// node or not.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the current settings.</param>
        /// <param name="nodeDescriptor">The descriptor of a node to be assessed for being a directory.</param>
        /// <returns>
        /// <c>true</c> if the given node is a directory node, otherwise <c>false</c>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// For the specified endpoint and a possibly file node, tell whether the node is a file node or not.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="nodeDescriptor">The descriptor of a node to be assessed for being a file.</param>
        /// <returns>
        /// <c>true</c> if the given node is a file node, otherwise <c>false</c>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Retrieve the names of all child directories belonging to an already read instance of the specified
        /// directory node.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing a directory to be listed.</param>
        /// <returns>
        /// A string collection containing the child directory names.
        /// </returns>
        /// <remarks>
        /// This is a convenience method that combines browsing with select filter to return a list of
        /// child directory names.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        [ItemNotNull]
        public StringCollection ListDirectoryNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
        }

        /// <summary>
        /// Retrieve the names of all files belonging to an already read instance of the specified
        /// directory node.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing a directory to be listed.</param>
        /// <returns>
        /// A string collection containing the names of files.
        /// </returns>
        /// <remarks>
        /// This is a convenience method that combines browsing with select filter to return a list of files.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        [ItemNotNull]
        public StringCollection ListFileNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
        }

        /// <summary>
        /// With an already read instance of a directory node on an endpoint, move or copy a file or a directory
        /// that is currently a child of that directory to a directory that is given by its node ID.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="directoryNodeDescriptor">The descriptor of a node representing a directory containing the file or directory
        /// to be moved or copied.</param>
        /// <param name="existingFileOrDirectoryNodeId">The node ID of a file or directory with the matching parent
        /// directory to be moved or copied. The node ID must be a normalized or a numeric node ID, so that
        /// its <see cref="NodeId.NamespaceIndex"/> property has a meaningful value.</param>
        /// <param name="newDirectoryNodeId">The node ID of a directory to move or copy to.
        /// The node ID must be a normalized or a numeric node ID, so that
        /// its <see cref="NodeId.NamespaceIndex"/> property has a meaningful value.</param>
        /// <param name="copyObject"><c>true</c> to copy instead of moving.</param>
        /// <param name="newName">The new name of the file or directory being moved or copied. The name is an empty string when no renaming is desired.</param>
        /// <returns>
        /// The new node identifier of the directory created by this method. If the new name is non-empty,
        /// it will be different from <paramref name="existingFileOrDirectoryNodeId"/>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public UANodeId MoveOrCopy(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId, [NotNull] UANodeId newDirectoryNodeId, bool copyObject, [NotNull] string newName)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(directoryNodeDescriptor, "directoryNodeDescriptor");
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, "existingFileOrDirectoryNodeId");
            Always.RequiresNotNull(newDirectoryNodeId, "newDirectoryNodeId");
            // An empty new name is allowed and means no renaming. Only null is rejected.
            Always.RequiresNotNull(newName, "newName");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return _innerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);
        }

        /// <summary>
        /// For the specified endpoint and a file node, gets a handle to the file suitable for another operation.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="fileNodeDescriptor">The descriptor of a node representing a file to open.</param>
        /// <param name="openFileModes">The open file modes.</param>
        /// <returns>
        /// The handle of the file.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public UAFileHandle OpenFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(fileNodeDescriptor, "fileNodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Opening is not size-sensitive, so it is forwarded directly and the returned handle
            // belongs to the inner transfer.
            return _innerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
        }

        /// <summary>
        /// For the specified endpoint and a node with a file handle, read a number of bytes from the file.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="fileNodeDescriptor">The descriptor of a node representing a file whose file handle has been received by calling
        /// <see cref="IEasyUAFileTransfer.OpenFile(UAEndpointDescriptor, UANodeDescriptor, UAOpenFileModes)"/>.</param>
        /// <param name="fileHandle">The handle of the file being opened.</param>
        /// <param name="length">The length.</param>
        /// <returns>
        /// The block of bytes read from the file, or <c>null</c> when <paramref name="length"/> is zero.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [CanReturnNull]
        public byte[]? ReadFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [ValueLimits(1, int.MaxValue)] int length)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(fileNodeDescriptor, "fileNodeDescriptor");
            Always.RequiresNotNull(fileHandle, "fileHandle");
            // A zero length is rejected here, although the documented result allows null for zero.
            // This wrapper never forwards a zero length to the inner call.
            Always.Requires<ArgumentOutOfRangeException>(length > 0, "length");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            long? priorReadSize;
            // The read size is looked up per endpoint and file node, so different files on the
            // same server can adapt independently.
            var readSizeCandidate = _adaptiveReadWriteSizeProvider.GetReadSize(endpointDescriptor, fileNodeDescriptor);
            Exception? innerMostException;
            // This counts attempts within this call only and is used solely in the failure
            // message.
            var localIterations = 0;
            while (true)
            {
                localIterations++;
                // The size is captured before the attempt so that the value asked for after a
                // failure can be compared with the one in force during that attempt.
                priorReadSize = readSizeCandidate;
                try
                {
                    // The candidate size is not passed to the inner call. The provider is only
                    // asked again so the loop can see whether the size is still shrinking, and the
                    // inner call receives the caller's full length every time.
                    return _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
                }
                catch (UAException exception)
                {
                    // Read the inner-most exception out
                    innerMostException = exception.InnerException;

                    // Examine the cause
                    if (UAInternalUtilities.IndicatesExceededLimit(innerMostException))
                    {
                        // Get a new (smaller) read size
                        readSizeCandidate = _adaptiveReadWriteSizeProvider.GetReadSize(endpointDescriptor, fileNodeDescriptor);
                    }
                    else
                    {
                        // Only exceeded-limit causes are retried. Any other UAException is
                        // rethrown unchanged and keeps its stack trace. Exceptions of other types
                        // are never caught here.
                        throw;
                    }
                }
                // Loop condition
                if (priorReadSize.HasValue && !(readSizeCandidate < priorReadSize))
                    break;
            }
            // Reached only when a retry still hits a size limit and the provider returns a size
            // that is not smaller than the previous one. The message reports the iteration count
            // and the last size tried, and the final exceeded-limit cause is attached as the inner
            // exception.
            throw UAException.Create(new CustomException($"The OPC UA file transfer with adaptive size could not find a suitable read size for file node {fileNodeDescriptor} on endpoint {endpointDescriptor} after {localIterations} local iterations and with latest attempted read size {readSizeCandidate}.",
                innerMostException).SetErrorId("BriviNex.{11FCD166}"));
        }

        /// <summary>
        /// For the specified endpoint and a node with a file handle, set the position of the file
        /// via the handle.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="fileNodeDescriptor">The descriptor of a node representing a file whose file handle has been received by calling
        /// <see cref="IEasyUAFileTransfer.OpenFile(UAEndpointDescriptor, UANodeDescriptor, UAOpenFileModes)"/>.</param>
        /// <param name="fileHandle">The handle of the file for which to set the position.</param>
        /// <param name="position">The new position for the file.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void SetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [ValueLimits(0, long.MaxValue)] long position)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(fileNodeDescriptor, "fileNodeDescriptor");
            Always.RequiresNotNull(fileHandle, "fileHandle");
            // Position zero is allowed and means the start of the file. Negative positions are
            // rejected before reaching the inner call.
            Always.Requires<ArgumentOutOfRangeException>(position >= 0, "position");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            _innerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
        }

        /// <summary>
        /// For the specified endpoint and a node with a file handle, write a number bytes to the file.
        /// </summary>
        /// <param name="endpointDescriptor">An endpoint descriptor, or <c>null</c> to use endpoint designated by the
        /// current settings.</param>
        /// <param name="fileNodeDescriptor">The descriptor of a node representing a file whose file handle has been received by calling
        /// <see cref="IEasyUAFileTransfer.OpenFile(UAEndpointDescriptor, UANodeDescriptor, UAOpenFileModes)"/>.</param>
        /// <param name="fileHandle">The handle of the file being opened.</param>
        /// <param name="data">The block of bytes to be written to the file.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void WriteFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [NotNull] byte[] data)
        {
            // Contract
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(fileNodeDescriptor, "fileNodeDescriptor");
            Always.RequiresNotNull(fileHandle, "fileHandle");
            // An empty array passes this check and goes through the same retry loop as any other
            // data.
            Always.RequiresNotNull(data, "data");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            long? priorWriteSize;
            // The write size is looked up per endpoint and file node, so different files on the
            // same server can adapt independently.
            var writeSizeCandidate = _adaptiveReadWriteSizeProvider.GetWriteSize(endpointDescriptor, fileNodeDescriptor);
            Exception? innerMostException;
            // This counts attempts within this call only and is used solely in the failure
            // message.
            var localIterations = 0;
            while (true)
            {
                localIterations++;
                // The size is captured before the attempt so that the value asked for after a
                // failure can be compared with the one in force during that attempt.
                priorWriteSize = writeSizeCandidate;
                try
                {
                    // The candidate size is not passed to the inner call. The provider is only
                    // asked again so the loop can see whether the size is still shrinking, and the
                    // inner call receives the caller's full length every time.
                    _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
                    return;
                }
                catch (UAException exception)
                {
                    // Read the inner-most exception out
                    innerMostException = exception.InnerException;

                    // Examine the cause
                    if (UAInternalUtilities.IndicatesExceededLimit(innerMostException))
                    {
                        // Get a new (smaller) write size
                        writeSizeCandidate = _adaptiveReadWriteSizeProvider.GetWriteSize(endpointDescriptor, fileNodeDescriptor);
                    }
                    else
                    {
                        // Only exceeded-limit causes are retried. Any other UAException is
                        // rethrown unchanged and keeps its stack trace. Exceptions of other types
                        // are never caught here.
                        throw;
                    }
                }
                // Loop condition
                if (priorWriteSize.HasValue && !(writeSizeCandidate < priorWriteSize))
                    break;
            }
            // Reached only when a retry still hits a size limit and the provider returns a size
            // that is not smaller than the previous one. The message reports the iteration count
            // and the last size tried, and the final exceeded-limit cause is attached as the inner
            // exception.
            throw UAException.Create(new CustomException($"The OPC UA file transfer with adaptive size could not find a suitable write size for file node {fileNodeDescriptor} on endpoint {endpointDescriptor} after {localIterations} local iterations and with latest attempted write size {writeSizeCandidate}.",
                innerMostException).SetErrorId("BriviNex.{5704EA94}"));
        }




        /// <summary>Adaptive read/write size provider.</summary>
        [NotNull]
        private readonly UAAdaptiveReadWriteSizeProvider _adaptiveReadWriteSizeProvider;

        /// <summary>The inner file transfer.</summary>
        [NotNull]
        private readonly IEasyUAFileTransfer _innerFileTransfer;

    }
}
