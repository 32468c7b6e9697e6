using System;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using Microsoft.Extensions.Caching.Memory;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using DisposableObject = BriviNex.BaseLib.DisposableObject;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

// ReSharper disable InconsistentNaming

/// <summary>
/// Implementation of <see cref="IEasyUAFileTransfer"/>
/// that provides caching of various retrievals of metadata (not file data themselves).
/// </summary>
[Designable(false)]
[SurfacesPublicly(typeof(IEasyUAFileTransfer))]
internal class MetadataCachingEasyUAFileTransfer : DisposableObject, IEasyUAFileTransfer
{
    #region Public constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MetadataCachingEasyUAFileTransfer"/> class.
    /// </summary>
    /// <param name="innerFileTransfer">The file transfer object that performs the actual operations.</param>
    public MetadataCachingEasyUAFileTransfer([NotNull] IEasyUAFileTransfer innerFileTransfer)
    {
        _innerFileTransfer = innerFileTransfer;
        // Each cache is created lazily on first use, with its size limit read from the parameters
        // at that moment. The parameters field is assigned by its initializer before this
        // constructor body runs, so the lambdas never see it unset.
        _initializeFindDirectoryTypedMemoryCache = new Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor>>(
            () => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumFindDirectoryEntries }).AsTyped<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor>());
        _initializeFindFileTypedMemoryCache = new Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor>>(
            () => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumFindFileEntries }).AsTyped<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor>());
        _initializeFindFileSystemTypedMemoryCache = new Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), UANodeDescriptor>>(
            () => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumFindFileSystemEntries }).AsTyped<(UAEndpointDescriptor, UANodeId), UANodeDescriptor>());
        _initializeFindParentDirectoryTypedMemoryCache = new Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), UANodeDescriptor>>(
            () => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumFindParentDirectoryEntries }).AsTyped<(UAEndpointDescriptor, UANodeId), UANodeDescriptor>());
        _initializeIsDirectoryTypedMemoryCache = new Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), bool>>(
            () => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumIsDirectoryEntries }).AsTyped<(UAEndpointDescriptor, UANodeId), bool>());
        _initializeIsFileTypedMemoryCache = new Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), bool>>(
            () => new MemoryCache(new MemoryCacheOptions { SizeLimit = _parameters.MaximumIsFileEntries }).AsTyped<(UAEndpointDescriptor, UANodeId), bool>());
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Every entry gets size 1, so each cache's SizeLimit is a count of entries. With a limit of
    /// 1000, the 1001st entry cannot be stored until another is evicted or expires. MemoryCache
    /// rejects entries without a size once a SizeLimit is set, so no caller may skip this. A
    /// negative result (not found, or false) expires after one tick, so it is in effect never
    /// reused and the next lookup asks the server again. Only positive results live for the
    /// configured time span.
    /// </summary>
    [NotNull]
    private static ITypedCacheEntry<TKey, TValue> SetupCacheEntry<TKey, TValue>([NotNull] ITypedCacheEntry<TKey, TValue> cacheEntry,
        TimeSpan absoluteExpiration, bool positive)
    {
        return
            Check.PassThroughNonNull(cacheEntry, nameof(cacheEntry))
                .SetSize(1)
                .SetAbsoluteExpiration(positive ? absoluteExpiration : TimeSpan.FromTicks(1));
    }
    #endregion

    #region IEasyUAFileTransfer implementation

    /// <summary>
    /// Closes the specified file on the UA server.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="fileNodeDescriptor">The file node descriptor.</param>
    /// <param name="fileHandle">The file handle, as returned by <see cref="EasyUAFileTransfer.OpenFile"/> method.</param>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CloseFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(fileNodeDescriptor);
        Always.RequiresNotNull(fileHandle);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // Handles and file data are never cached; the call passes straight through after the
        // argument and disposal checks.
        _innerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
    }

    /// <summary>
    /// Creates the directory.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The directory node descriptor.</param>
    /// <param name="directoryName">Name of the directory.</param>
    /// <returns>The node Id of the newly crated directory.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>, <paramref name="directoryNodeDescriptor"/>,
    /// or <paramref name="directoryName"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId CreateDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(directoryName);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // The server creates the directory first; the caches are updated only after it succeeds,
        // so a failure leaves them untouched.
        var directoryNodeId = _innerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        // Set the returned node Id as a directory
        SetupIsDirectoryCacheEntry(IsDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, directoryNodeId)), true).Value = true;
        // Set the parent-child relation finding to the two nodes, just created (in this order)
        SetupFindParentDirectoryCacheEntry(FindParentDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, directoryNodeId)), true).Value =
            directoryNodeDescriptor;
        var parentNodeId = directoryNodeDescriptor.NodeId;
        // The find entry is keyed by the parent node Id. When that Id is null, only the kind and
        // parent entries are written.
        if (!parentNodeId.IsNull)
        {
            SetupFindDirectoryCacheEntry(FindDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, parentNodeId, directoryName)), true)
                .Value = directoryNodeId;
        }
        return directoryNodeId;
    }

    /// <summary>
    /// Creates the file on the UA server.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The directory node descriptor.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="openFile"><b>true</b> to also open the file, <b>false</b> otherwise.
    /// If a client opens the file, it is responsible for closing the file when finished
    /// which allows the server to release any resources allocated to the open file.
    /// </param>
    /// <returns>The node Id of the newly crated file, plus optionally the handle to file for access operations.
    /// The handle is <b>default UAFileHandle</b> if <paramref name="openFile"/> is <b>false</b>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>,
    /// <paramref name="directoryNodeDescriptor"/>, or <paramref name="fileName"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName, bool openFile)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(fileName);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // The caches are updated only after the server call returns, so a failure leaves them
        // untouched.
        var (fileNodeId, fileHandle) = _innerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile);
        // Set the returned node Id as a file
        SetupIsFileCacheEntry(IsFileTypedMemoryCache.CreateEntry((endpointDescriptor, fileNodeId)), true).Value = true;
        // Set the parent-child relation finding to the two nodes, just created (in this order)
        SetupFindParentDirectoryCacheEntry(FindParentDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, fileNodeId)), true).Value = directoryNodeDescriptor;
        var parentNodeId = directoryNodeDescriptor.NodeId;
        // The find entry needs a non-null parent node Id as key. Without one, the file stays
        // reachable only through the server.
        if (!parentNodeId.IsNull)
        {
            SetupFindFileCacheEntry(FindFileTypedMemoryCache.CreateEntry((endpointDescriptor, parentNodeId, fileName)), true).Value = fileNodeId;
        }
        return (fileNodeId, fileHandle);
    }

    /// <summary>
    /// Deletes the file on the UA server.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The file node descriptor.</param>
    /// <param name="existingFileOrDirectoryNodeId">The nodeId of the file or directory node
    /// to be deleted.</param>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>,
    /// <paramref name="directoryNodeDescriptor"/>, or <paramref name="existingFileOrDirectoryNodeId"/>
    /// is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Delete(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(existingFileOrDirectoryNodeId);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // Entries are removed only after the server delete succeeds. If the server call throws,
        // every entry stays as it was.
        _innerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
        // The deleted node's find-file-system and kind entries are dropped, so no cached lookup
        // reports it as existing. Find entries that name it fall out through the kind check in
        // FindFile and FindDirectory.
        FindFileSystemTypedMemoryCache.Remove((endpointDescriptor, existingFileOrDirectoryNodeId));
        IsFileTypedMemoryCache.Remove((endpointDescriptor, existingFileOrDirectoryNodeId));
        IsDirectoryTypedMemoryCache.Remove((endpointDescriptor, existingFileOrDirectoryNodeId));
        if (!directoryNodeDescriptor.IsNull)
        {
            FindParentDirectoryTypedMemoryCache.Remove((endpointDescriptor, directoryNodeDescriptor.NodeId));
        }
    }

    /// <summary>
    /// Finds the directory.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The directory node descriptor.</param>
    /// <param name="directoryName">Name of the directory.</param>
    /// <returns>The found node descriptor, or <b>null</b> if not found.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>,
    /// <paramref name="directoryNodeDescriptor"/>, or <paramref name="directoryName"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor? FindDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(directoryName);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // On a miss the server is asked once. A found directory also seeds the directory-kind and
        // parent caches, so later IsDirectory and FindParentDirectory calls for it need no round
        // trip. A miss is stored only with the one-tick expiry.
        var cachedNodeDescriptor = FindDirectoryTypedMemoryCache.GetOrCreate(
            (endpointDescriptor, directoryNodeDescriptor.NodeId, directoryName),
            entry =>
            {
                var nodeDescriptor = _innerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
                SetupFindDirectoryCacheEntry(entry, nodeDescriptor is not null);
                if (nodeDescriptor is not null)
                {
                    SetupIsDirectoryCacheEntry(
                        IsDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, nodeDescriptor.NodeId)),
                        true).Value = true;
                    SetupFindParentDirectoryCacheEntry(
                        FindParentDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, nodeDescriptor.NodeId)),
                        true).Value = directoryNodeDescriptor;
                }
                return nodeDescriptor;
            });
        // A clone is returned so callers can never change the instance held in the cache.
        UANodeDescriptor? directoryNodeDescriptor2 = cachedNodeDescriptor?.TypedClone();
        // A cached hit may outlive the node on the server, so it is checked again through
        // IsDirectory, itself cached. When the check fails, the stale find entry is removed and
        // null is returned instead of a dead node.
        if (directoryNodeDescriptor2 is not null && !IsDirectory(endpointDescriptor, directoryNodeDescriptor2))
        {
            // We are now using a non-existent node. Fix the cache.
            var parentNodeId = directoryNodeDescriptor.NodeId;
            // A null parent node Id cannot form a valid key, so there is nothing to remove in that
            // case.
            if (!parentNodeId.IsNull)
            {
                FindDirectoryTypedMemoryCache.Remove((endpointDescriptor, parentNodeId, directoryName));
            }
            directoryNodeDescriptor2 = null;
        }
        return directoryNodeDescriptor2;
    }

    /// <summary>
    /// Finds the file.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The directory node descriptor.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <returns>The found node descriptor, or <b>null</b> if not found.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>,
    /// <paramref name="directoryNodeDescriptor"/>, or <paramref name="fileName"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor? FindFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(fileName);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // Same pattern as FindDirectory: a found file seeds the file-kind and parent caches, and a
        // miss is kept only for one tick.
        var cachedNodeDescriptor = FindFileTypedMemoryCache.GetOrCreate(
            (endpointDescriptor, directoryNodeDescriptor.NodeId, fileName),
            entry =>
            {
                var nodeDescriptor = _innerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
                SetupFindFileCacheEntry(entry, nodeDescriptor is not null);
                if (nodeDescriptor is not null)
                {
                    SetupIsFileCacheEntry(
                        IsFileTypedMemoryCache.CreateEntry((endpointDescriptor, nodeDescriptor.NodeId)),
                        true).Value = true;
                    SetupFindParentDirectoryCacheEntry(
                        FindParentDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, nodeDescriptor.NodeId)),
                        true).Value = directoryNodeDescriptor;
                }
                return nodeDescriptor;
            });
        var fileNodeDescriptor = cachedNodeDescriptor?.TypedClone();
        // A cached hit is checked again through IsFile. If the node is no longer a file, the stale
        // entry is dropped and null is returned.
        if (fileNodeDescriptor is not null && !IsFile(endpointDescriptor, fileNodeDescriptor))
        {
            // We are now using a non-existent node. Fix the cache.
            var parentNodeId = directoryNodeDescriptor.NodeId;
            if (!parentNodeId.IsNull)
            {
                FindFileTypedMemoryCache.Remove((endpointDescriptor, parentNodeId, fileName));
            }
            fileNodeDescriptor = null;
        }
        return fileNodeDescriptor;
    }

    /// <summary>
    /// Finds the top-level &quot;Objects &gt;&gt; FileSystem (subdirectory)&quot; of the specified
    /// OPC UA server object.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the endpoint.</param>
    /// <param name="objectNodeDescriptor">The node descriptor of the OPC UA server object.</param>
    /// <returns>The node descriptor of the found &quot;Objects &gt;&gt; FileSystem&quot; path root,
    /// or <b>null</b> if not found.</returns>
    /// <remarks>
    /// This method is typically useful when dealing with the &quot;Server&quot; object, which has standard OPC UA
    /// representation of its storage. Such type of root or file system is described in OPC UA Specification Part 5,
    /// Appendix C.2.2, titled &quot;FileSystem (under Server)&quot;.
    /// </remarks>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>
    /// or <paramref name="objectNodeDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException"><paramref name="objectNodeDescriptor"/> is not an object node descriptor on the server specified
    /// or unable to read file-system node descriptor information from server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor? FindFileSystem(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(objectNodeDescriptor);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // A found file system is also recorded as a directory, so later finds under it can check
        // it without a server call.
        var cachedNodeDescriptor = FindFileSystemTypedMemoryCache.GetOrCreate(
            (endpointDescriptor, objectNodeDescriptor.NodeId),
            entry =>
            {
                var nodeDescriptor = _innerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
                SetupFindFileSystemCacheEntry(entry, nodeDescriptor is not null);
                if (nodeDescriptor is not null)
                {
                    SetupIsDirectoryCacheEntry(
                        IsDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, nodeDescriptor.NodeId)),
                        true).Value = true;
                }
                return nodeDescriptor;
            });
        return cachedNodeDescriptor?.TypedClone();
    }

    /// <summary>
    /// Returns the node descriptor for the parent directory.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="fileOrDirectoryNodeDescriptor">The node descriptor of the file or directory
    /// whose parent directory is sought.</param>
    /// <returns>The node descriptor for the parent directory.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>
    /// or <paramref name="fileOrDirectoryNodeDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor? FindParentDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileOrDirectoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(fileOrDirectoryNodeDescriptor);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // A found parent is recorded as a directory. A null result is not reused, because its
        // entry expires after one tick.
        var cachedParentDirectoryNodeDescriptor = FindParentDirectoryTypedMemoryCache.GetOrCreate(
            (endpointDescriptor, fileOrDirectoryNodeDescriptor.NodeId),
            entry =>
            {
                var nodeDescriptor = _innerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
                SetupFindParentDirectoryCacheEntry(entry, nodeDescriptor is not null);
                if (nodeDescriptor is not null)
                {
                    SetupIsDirectoryCacheEntry(
                        IsDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, nodeDescriptor.NodeId)),
                        true).Value = true;
                }
                return nodeDescriptor;
            });
        return cachedParentDirectoryNodeDescriptor?.TypedClone();
    }

    /// <summary>
    /// Gets the position in the specified file on the UA server.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="fileNodeDescriptor">The file node descriptor.</param>
    /// <param name="fileHandle">The file handle, as returned by <see cref="EasyUAFileTransfer.OpenFile"/> method.</param>
    /// <returns>The position.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public long GetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(fileNodeDescriptor);
        Always.RequiresNotNull(fileHandle);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        return _innerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
    }

    /// <summary>
    /// Returns multiple file properties for multiple files.
    /// </summary>
    /// <param name="fileNodeArgumentsArray">The file node argument array specifying the files to retrieve
    /// the properties for.</param>
    /// <returns>File properties with error statuses for all the given files.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="fileNodeArgumentsArray"/>,
    /// or any of its items, is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<UAFileProperties>[] GetMultipleFileProperties(IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
    {
        Always.RequiresAllNotNull(fileNodeArgumentsArray);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        return _innerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
    }

    /// <summary>
    /// Returns multiple file or directory names for multiple files or directories.
    /// </summary>
    /// <param name="fileOrDirectoryNodeArgumentsArray">The file or directory node argument array specifying
    /// the files or directories to retrieve the names for.</param>
    /// <returns>File names with error statuses for all the given files or directories.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="fileOrDirectoryNodeArgumentsArray"/>,
    /// or any of its items, is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<string>[] GetMultipleNames(IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
    {
        Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        return _innerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
    }

    /// <summary>
    /// Checks whether the specified node descriptor is a directory.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="nodeDescriptor">The node descriptor to be checked.</param>
    /// <returns>
    /// true if the <paramref name="nodeDescriptor"/> points to a directory; false otherwise.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>
    /// or <paramref name="nodeDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // Both true and false results are stored, but a false entry expires after one tick. Only
        // true is effectively remembered.
        return IsDirectoryTypedMemoryCache.GetOrCreate(
            (endpointDescriptor, nodeDescriptor.NodeId),
            entry =>
            {
                bool isDirectory = _innerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
                SetupIsDirectoryCacheEntry(entry, isDirectory);
                return isDirectory;
            });
    }

    /// <summary>
    /// Checks whether the specified node descriptor is a file.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="nodeDescriptor">The node descriptor to be checked.</param>
    /// <returns>
    /// true if the <paramref name="nodeDescriptor"/> points to a file; false otherwise.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>
    /// or <paramref name="nodeDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(nodeDescriptor);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // Same rule as IsDirectory: only true is effectively remembered.
        return IsFileTypedMemoryCache.GetOrCreate(
            (endpointDescriptor, nodeDescriptor.NodeId),
            entry =>
            {
                bool isFile = _innerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
                SetupIsFileCacheEntry(entry, isFile);
                return isFile;
            });
    }

    /// <summary>
    /// Returns a collection of directory names in the given directory.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The directory node descriptor.</param>
    /// <returns>The collection of directory names.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> or
    /// <paramref name="directoryNodeDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public BriviNex.BaseLib.Collections.Specialized.StringCollection ListDirectoryNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        return _innerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
    }

    /// <summary>
    /// Returns a collection of file names in the given directory.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The directory node descriptor.</param>
    /// <returns>The collection of file names.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> or
    /// <paramref name="directoryNodeDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public BriviNex.BaseLib.Collections.Specialized.StringCollection ListFileNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        return _innerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
    }

    /// <summary>
    /// Moves or copies the specified file or directory to the specified directory, possibly with a new name.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="directoryNodeDescriptor">The directory node descriptor.</param>
    /// <param name="existingFileOrDirectoryNodeId">The node Id of the existing file or directory to move.</param>
    /// <param name="newDirectoryNodeId">The node Id of the new directory to where to move it.</param>
    /// <param name="copyObject">True if we wish to copy, false for move.</param>
    /// <param name="newName">The new name, or null if you don't wish to use a different name</param>
    /// <returns>The new node Id.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>,
    /// <paramref name="existingFileOrDirectoryNodeId"/>, <paramref name="newDirectoryNodeId"/>,
    /// or <paramref name="newName"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId MoveOrCopy(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor,
        UANodeId existingFileOrDirectoryNodeId, UANodeId newDirectoryNodeId, bool copyObject, string newName)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(existingFileOrDirectoryNodeId);
        Always.RequiresNotNull(newDirectoryNodeId);
        Always.RequiresNotNull(newName);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // Only the presence of a cached entry is checked here; no server call is made. So the new
        // node inherits only the file or directory kind already known for the old one. When
        // neither is cached, the new node gets no kind entry and no find entry, only the parent
        // entry.
        bool nodeIdIsFile = IsFileTypedMemoryCache.TryGetValue(
            (endpointDescriptor, existingFileOrDirectoryNodeId), out bool _);
        bool nodeIdIsDirectory = IsDirectoryTypedMemoryCache.TryGetValue(
            (endpointDescriptor, existingFileOrDirectoryNodeId), out bool _);
        UANodeId newNodeId;
        try
        {
            newNodeId = _innerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId,
                newDirectoryNodeId, copyObject, newName);
        }
        catch (UAException)
        {
            // A failed move may have left the source node gone or changed on the server, so its
            // cached kind is dropped. A failed copy leaves the source as it was, so its entries
            // are kept. The exception is always rethrown.
            if (!copyObject)
            {
                IsFileTypedMemoryCache.Remove((endpointDescriptor, existingFileOrDirectoryNodeId));
                IsDirectoryTypedMemoryCache.Remove((endpointDescriptor, existingFileOrDirectoryNodeId));
            }
            throw;
        }
        // A successful move leaves the source node gone, so its cached kind is dropped; find
        // entries that name it then fall out through the kind check in FindFile and FindDirectory.
        if (!copyObject)
        {
            IsFileTypedMemoryCache.Remove((endpointDescriptor, existingFileOrDirectoryNodeId));
            IsDirectoryTypedMemoryCache.Remove((endpointDescriptor, existingFileOrDirectoryNodeId));
        }
        // Set the returned node Id as an original one
        if (nodeIdIsFile)
        {
            SetupIsFileCacheEntry(IsFileTypedMemoryCache.CreateEntry((endpointDescriptor, newNodeId)), true).Value = true;
            if (!string.IsNullOrEmpty(newName))
            {
                SetupFindFileCacheEntry(
                    FindFileTypedMemoryCache.CreateEntry((endpointDescriptor, newDirectoryNodeId, newName)),
                    true).Value = newNodeId;
            }
        }
        if (nodeIdIsDirectory)
        {
            SetupIsDirectoryCacheEntry(IsDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, newNodeId)), true).Value = true;
            if (!string.IsNullOrEmpty(newName))
            {
                SetupFindDirectoryCacheEntry(
                    FindDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, newDirectoryNodeId, newName)),
                    true).Value = newNodeId;
            }
        }
        // Written for both move and copy, whatever kind was known, because the new node's parent
        // is always the target directory.
        SetupFindParentDirectoryCacheEntry(
            FindParentDirectoryTypedMemoryCache.CreateEntry((endpointDescriptor, newNodeId)),
            true).Value = newDirectoryNodeId;
        return newNodeId;
    }

    /// <summary>
    /// Opens the file on the UA server.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="fileNodeDescriptor">The file node descriptor.</param>
    /// <param name="openFileModes">The open file modes.</param>
    /// <returns>The file handle.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/>
    /// is a <b>null</b> reference.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UAFileHandle OpenFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(fileNodeDescriptor);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        return _innerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
    }

    /// <summary>
    /// Reads the contents of the specified file from the UA server, up to the specified length, starting at the current position.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="fileNodeDescriptor">The file node descriptor.</param>
    /// <param name="fileHandle">The file handle, as returned by <see cref="EasyUAFileTransfer.OpenFile"/> method.</param>
    /// <param name="length">The length in bytes to read. The server may limit the maximum value allowed.</param>
    /// <returns>The data read. An empty array is returned if the end of file has been reached and no data is available to be read.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="length"/> is less than or equal to zero.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public byte[] ReadFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
        [ValueLimits(1, int.MaxValue)] int length)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(fileNodeDescriptor);
        Always.RequiresNotNull(fileHandle);
        // Zero or negative lengths are rejected here, before any server call.
        Always.Requires<ArgumentOutOfRangeException>(length > 0, nameof(length));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        return _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
    }

    /// <summary>
    /// Sets the position in the specified file on the UA server.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="fileNodeDescriptor">The file node descriptor.</param>
    /// <param name="fileHandle">The file handle, as returned by <see cref="EasyUAFileTransfer.OpenFile"/> method.</param>
    /// <param name="position">The position.</param>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is a <b>null</b> reference.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="position"/> is less than zero.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void SetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
        [ValueLimits(0L, long.MaxValue)] long position)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(fileNodeDescriptor);
        Always.RequiresNotNull(fileHandle);
        // Negative positions are rejected before any server call.
        Always.Requires(position >= 0, nameof(position));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        _innerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
    }

    /// <summary>
    /// Writes the specified data to the specified open file on the UA server.
    /// </summary>
    /// <param name="endpointDescriptor">The descriptor of the UA endpoint.</param>
    /// <param name="fileNodeDescriptor">The file node descriptor.</param>
    /// <param name="fileHandle">The file handle, as returned by <see cref="EasyUAFileTransfer.OpenFile"/> method.</param>
    /// <param name="data">The data. To write 0 bytes, specify a reference to an empty byte array.</param>
    /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="data"/>
    /// are <b>null</b> references.</exception>
    /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
    /// <exception cref="UAException">Error performing the requested operation on the UA server.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void WriteFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, byte[] data)
    {
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(fileNodeDescriptor);
        Always.RequiresNotNull(fileHandle);
        Always.RequiresNotNull(data);
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
    }
    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor>> _initializeFindDirectoryTypedMemoryCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor>> _initializeFindFileTypedMemoryCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), UANodeDescriptor>> _initializeFindFileSystemTypedMemoryCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), UANodeDescriptor>> _initializeFindParentDirectoryTypedMemoryCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), bool>> _initializeIsDirectoryTypedMemoryCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), bool>> _initializeIsFileTypedMemoryCache;

    [NotNull]
    private readonly IEasyUAFileTransfer _innerFileTransfer;

    /// <summary>
    /// These hold the limits and expiry times read when each cache is first created and each entry
    /// is set up.
    /// </summary>
    [NotNull]
    private readonly MetadataCachingEasyUAFileTransferParameters _parameters = new();
    #endregion

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor> FindDirectoryTypedMemoryCache => _initializeFindDirectoryTypedMemoryCache.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor> FindFileTypedMemoryCache => _initializeFindFileTypedMemoryCache.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), UANodeDescriptor> FindFileSystemTypedMemoryCache => _initializeFindFileSystemTypedMemoryCache.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), UANodeDescriptor> FindParentDirectoryTypedMemoryCache => _initializeFindParentDirectoryTypedMemoryCache.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), bool> IsDirectoryTypedMemoryCache => _initializeIsDirectoryTypedMemoryCache.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<(UAEndpointDescriptor, UANodeId), bool> IsFileTypedMemoryCache => _initializeIsFileTypedMemoryCache.Value;
    #endregion

    #region Private methods

    /// <summary>
    /// The per-cache setup methods differ only in which expiry time span they pass in.
    /// </summary>
    [NotNull]
    private ITypedCacheEntry<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor> SetupFindDirectoryCacheEntry([NotNull] ITypedCacheEntry<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor> cacheEntry,
        bool positive)
    {
        return SetupCacheEntry(Check.PassThroughNonNull(cacheEntry, nameof(cacheEntry)), _parameters.FindDirectoryExpirationTimeSpan, positive);
    }

    [NotNull]
    private ITypedCacheEntry<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor> SetupFindFileCacheEntry([NotNull] ITypedCacheEntry<(UAEndpointDescriptor, UANodeId, string), UANodeDescriptor> cacheEntry,
        bool positive)
    {
        return SetupCacheEntry(Check.PassThroughNonNull(cacheEntry, nameof(cacheEntry)), _parameters.FindFileExpirationTimeSpan, positive);
    }

    [NotNull]
    private ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), UANodeDescriptor> SetupFindFileSystemCacheEntry([NotNull] ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), UANodeDescriptor> cacheEntry,
        bool positive)
    {
        return SetupCacheEntry(Check.PassThroughNonNull(cacheEntry, nameof(cacheEntry)), _parameters.FindFileSystemExpirationTimeSpan, positive);
    }

    [NotNull]
    private ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), UANodeDescriptor> SetupFindParentDirectoryCacheEntry([NotNull] ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), UANodeDescriptor> cacheEntry,
        bool positive)
    {
        return SetupCacheEntry(Check.PassThroughNonNull(cacheEntry, nameof(cacheEntry)), _parameters.FindParentDirectoryExpirationTimeSpan, positive);
    }

    [NotNull]
    private ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), bool> SetupIsDirectoryCacheEntry([NotNull] ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), bool> cacheEntry,
        bool positive)
    {
        return SetupCacheEntry(Check.PassThroughNonNull(cacheEntry, nameof(cacheEntry)), _parameters.IsDirectoryExpirationTimeSpan, positive);
    }

    [NotNull]
    private ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), bool> SetupIsFileCacheEntry([NotNull] ITypedCacheEntry<(UAEndpointDescriptor, UANodeId), bool> cacheEntry,
        bool positive)
    {
        return SetupCacheEntry(Check.PassThroughNonNull(cacheEntry, nameof(cacheEntry)), _parameters.IsFileExpirationTimeSpan, positive);
    }
    #endregion
}
