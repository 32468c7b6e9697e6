using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

/// <summary>
/// Implements chunking in EasyUAClient file transfer.
/// </summary>
[Designable(false)]
[SurfacesPublicly(typeof(IEasyUAFileTransfer))]
internal class ChunkingEasyUAFileTransfer : DisposableObject, IEasyUAFileTransfer
{
    #region Private fields

    /// <summary>
    /// This provides the server's read and write size limits for each file node. A null result
    /// means no limit was obtained.
    /// </summary>
    [NotNull]
    private readonly IUAReadWriteSizeProvider _readWriteSizeProvider;

    [NotNull]
    private readonly IEasyUAFileTransfer _innerFileTransfer;

    /// <summary>
    /// The chunk limits are read on every ReadFile and WriteFile call. Replacing this object takes
    /// effect at the next call.
    /// </summary>
    [NotNull]
    private UAFileTransferChunkingParameters _parameters = new UAFileTransferChunkingParameters();

    #endregion

    #region Construction and destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="ChunkingEasyUAFileTransfer"/> class.
    /// </summary>
    public ChunkingEasyUAFileTransfer(
        [NotNull] IEasyUAFileTransfer innerFileTransfer,
        [NotNull] IUAReadWriteSizeProvider readWriteSizeProvider)
    {
        // Every operation is forwarded to this inner transfer. Only ReadFile and WriteFile call it
        // more than once per request.
        _readWriteSizeProvider = readWriteSizeProvider;
        _innerFileTransfer = innerFileTransfer;
    }

    #endregion

    // Properties

    #region '  Parameters  '

    /// <summary>
    /// Gets or sets the parameters.
    /// </summary>
    /// <value>The parameters.</value>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAFileTransferChunkingParameters Parameters
    {
        get { return _parameters; }
        // Any new value is picked up by the next read or write. A transfer already in progress
        // keeps the chunk size it computed at its start.
        set { _parameters = value; }
    }

    #endregion

    // Methods

    #region '  CloseFile  '

    /// <summary>
    /// Closes a previously opened file.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="fileNodeDescriptor">Node representing the file to be closed.</param>
    /// <param name="fileHandle">File handle.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CloseFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor,
        UAFileHandle fileHandle)
    {
        // Arguments are checked before the disposal state, so a null argument is reported as
        // ArgumentNullException even on a disposed instance. The other pass-through methods keep
        // the same order.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        // Closing is not chunked and is forwarded unchanged.
        _innerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
    }

    #endregion

    #region '  CreateDirectory  '

    /// <summary>
    /// Creates a new directory.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the directory in which a new directory is to be created.</param>
    /// <param name="directoryName">Name of the directory to create.</param>
    /// <returns>Node identifier for the new directory.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId CreateDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor,
        string directoryName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(directoryName, nameof(directoryName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
    }

    #endregion

    #region '  CreateFile  '

    /// <summary>
    /// Creates a new file and optionally opens it.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the directory in which a new file is to be created.</param>
    /// <param name="fileName">Name of the file to create.</param>
    /// <param name="openFile">Determines whether the file should be opened after creation.</param>
    /// <returns>
    /// If this method was called with <paramref name="openFile"/> set to <see langword="true"/>,
    /// returns a tuple of (node identifier for the new file, file handle).
    /// If this method was called with <paramref name="openFile"/> set to <see langword="false"/>,
    /// the file handle part of the tuple is set to null.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor,
        string fileName, bool openFile)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        // The file handle in the returned tuple is null when openFile is false.
        return _innerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile);
    }

    #endregion

    #region '  Delete  '

    /// <summary>
    /// Deletes an existing file or directory represented by the node descriptor of its parent directory and node id.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the directory containing the file or directory.</param>
    /// <param name="existingFileOrDirectoryNodeId">Node id of the file or directory to delete.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Delete(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor,
        UANodeId existingFileOrDirectoryNodeId)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        _innerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
    }

    #endregion

    #region '  FindDirectory  '

    /// <summary>
    /// Finds a directory of given name, starting with the directory specified by node descriptor.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the starting directory.</param>
    /// <param name="directoryName">Relative path of the directory.
    /// Path separator specified in <see cref="UAFileTransferParameters.PathSeparator"/> must be used.
    /// A path starting with a separator is interpreted as absolute path.</param>
    /// <returns>Node descriptor for the found directory.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor,
        string directoryName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(directoryName, nameof(directoryName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
    }

    #endregion

    #region '  FindFile  '

    /// <summary>
    /// Finds a file of given name, starting with the directory specified by node descriptor.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the starting directory.</param>
    /// <param name="fileName">Relative path of the file.
    /// Path separator specified in <see cref="UAFileTransferParameters.PathSeparator"/> must be used.
    /// A path starting with a separator is interpreted as absolute path.</param>
    /// <returns>Node descriptor for the found file.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor,
        string fileName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
    }

    #endregion

    #region '  FindFileSystem  '

    /// <summary>
    /// Finds the file system root directory.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="objectNodeDescriptor">Node representing the object which owns the desired
    /// file system root directory (typically Server).</param>
    /// <returns>Node descriptor for the file system root directory.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindFileSystem(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor objectNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
    }

    #endregion

    #region '  FindParent  '

    /// <summary>
    /// Finds the directory node descriptor containing given file or directory.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="fileOrDirectoryNodeDescriptor">Node representing the file or directory
    /// for which the parent directory is to be found.</param>
    /// <returns>Node descriptor for the parent directory.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindParentDirectory(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor fileOrDirectoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
    }

    #endregion

    #region '  GetFilePosition  '

    /// <summary>
    /// Gets the current position within the opened file.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="fileNodeDescriptor">Node representing the file.</param>
    /// <param name="fileHandle">File handle.</param>
    /// <returns>File position.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public long GetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor,
        UAFileHandle fileHandle)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
    }

    #endregion

    #region '  GetMultipleFileProperties  '

    /// <summary>
    /// Gets the file property values for multiple files.
    /// Returns exceptions captured in individual results, instead of exceptions thrown by a method.
    /// </summary>
    /// <param name="fileNodeArgumentsArray">Array of file node arguments.</param>
    /// <returns>File properties.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<UAFileProperties>[] GetMultipleFileProperties(IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
    {
        // Only argument and disposal problems are thrown here. Failures for individual files come
        // back inside the result array from the inner transfer.
        Always.RequiresAllNotNull(fileNodeArgumentsArray, nameof(fileNodeArgumentsArray));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
    }

    #endregion

    #region '  GetMultipleNames  '

    /// <summary>
    /// Gets the node names of multiple files or directories.
    /// Returns exceptions captured in individual results, instead of exceptions thrown by a method.
    /// </summary>
    /// <param name="fileOrDirectoryNodeArgumentsArray">Array of file or directory node arguments.</param>
    /// <returns>Node names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<string>[] GetMultipleNames(
        IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
    {
        // As with file properties, failures for individual nodes are returned in the results
        // rather than thrown.
        Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray, nameof(fileOrDirectoryNodeArgumentsArray));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
    }

    #endregion

    #region '  IsDirectory  '

    /// <summary>
    /// Determines whether a specified object is a directory.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node representing the object being determined if is a directory.</param>
    /// <returns><see langword="true"/> if the object is a directory; <see langword="false"/> otherwise.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsDirectory(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
    }

    #endregion

    #region '  IsFile  '

    /// <summary>
    /// Determines whether a specified object is a file.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node representing the object being determined if is a file.</param>
    /// <returns><see langword="true"/> if the object is a file; <see langword="false"/> otherwise.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsFile(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
    }

    #endregion

    #region '  ListDirectoryNames  '

    /// <summary>
    /// Lists the contained directories in a specified directory.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the directory to list.</param>
    /// <returns>Directory names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringCollection ListDirectoryNames(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
    }

    #endregion

    #region '  ListFileNames  '

    /// <summary>
    /// Lists the contained files in a specified directory.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the directory to list.</param>
    /// <returns>File names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringCollection ListFileNames(UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
    }

    #endregion

    #region '  MoveOrCopy  '

    /// <summary>
    /// Moves or copies a file represented by its node identifier to another directory represented by a node identifier.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Node representing the directory containing the file or directory.</param>
    /// <param name="existingFileOrDirectoryNodeId">Node id of the file or directory to move or copy.</param>
    /// <param name="newDirectoryNodeId">Node id of the directory to where the file or directory is to be moved or copied.</param>
    /// <param name="copyObject">If true, the file or directory is copied instead of moved.</param>
    /// <param name="newName">Name of the new file or directory.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId MoveOrCopy(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor,
        UANodeId existingFileOrDirectoryNodeId, UANodeId newDirectoryNodeId, bool copyObject, string newName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        // newName is required here for both move and copy.
        Always.RequiresNotNull(newName, nameof(newName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        return _innerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor,
            existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);
    }

    #endregion

    #region '  OpenFile  '

    /// <summary>
    /// Opens an existing file.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="fileNodeDescriptor">Node representing the file to be opened.</param>
    /// <param name="openFileModes">Combination of flags determining the mode in which the file is to be opened.</param>
    /// <returns>File handle.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UAFileHandle OpenFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor,
        UAOpenFileModes openFileModes)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        // Opening is passed through, and any later reads or writes on the returned handle are
        // chunked by this class.
        return _innerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
    }

    #endregion

    #region '  ReadFile  '

    /// <summary>
    /// Reads a specified number of bytes from the opened file.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="fileNodeDescriptor">Node representing the file.</param>
    /// <param name="fileHandle">File handle.</param>
    /// <param name="length">Number of bytes to read.</param>
    /// <returns>Array of bytes read from the file.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public byte[] ReadFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor,
        UAFileHandle fileHandle, [ValueLimits(1, int.MaxValue)] int length)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        // Zero and negative lengths are rejected here, so the loop below always starts with at
        // least one byte to read.
        Always.Requires<ArgumentOutOfRangeException>(length > 0, nameof(length));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Even if reading the value failed we'll keep splitting according to what maximum read chunk size says.
        long readSize = _readWriteSizeProvider.GetReadSize(endpointDescriptor, fileNodeDescriptor) ?? int.MaxValue;
        // Actually, read from the server the maximum chunked bytes or maximum readable bytes, whichever is lower

        // Compute the chunked read bytes
        var readChunkSizeBytes = (int) Math.Min(readSize, _parameters.MaximumReadChunkSize);

        // Make just one read if no chunking is necessary
        if (length <= readChunkSizeBytes)
        {
            return _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
        }

        // Read in chunks
        var data = Array.Empty<byte>();
        // With a chunk size of 16384 and a length of 40000, the loop asks for 16384, 16384 and
        // then 7232 bytes. Each request is no larger than what remains, so a full chunk brings
        // length to exactly zero.
        while (length != 0)
        {
            var itemSize = Math.Min(length, readChunkSizeBytes);
            // Chunks are read in order on the same handle, so each one continues where the
            // server's file position was left by the previous read.
            var chunk = _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, itemSize);

            // Append to the data
            ArrayUtilities.AddRange(ref data, chunk);

            // If we got fewer bytes than we asked for, we apparently reached the end of file
            if (chunk.Length < itemSize)
                break;

            // Next round
            length -= chunk.Length;
        }

        // This holds the concatenation of all chunks, in the order they were read.
        return data;
    }

    #endregion

    #region '  SetFilePosition  '

    /// <summary>
    /// Sets the position within the opened file.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="fileNodeDescriptor">Node representing the file.</param>
    /// <param name="fileHandle">File handle.</param>
    /// <param name="position">New file position.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void SetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor,
        UAFileHandle fileHandle, [ValueLimits(0L, long.MaxValue)] long position)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        // Position 0 is allowed, and only negative positions are rejected.
        Always.Requires(position >= 0, nameof(position));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);


        _innerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
    }

    #endregion

    #region '  WriteFile  '

    /// <summary>
    /// Writes a specified number of bytes to the opened file.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="fileNodeDescriptor">Node representing the file.</param>
    /// <param name="fileHandle">File handle.</param>
    /// <param name="data">Data to be written.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void WriteFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor,
        UAFileHandle fileHandle, byte[] data)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        Always.RequiresNotNull(data, nameof(data));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Even if reading the value failed we'll keep splitting according to what maximum write chunk size says.
        long writeSize = _readWriteSizeProvider.GetWriteSize(endpointDescriptor, fileNodeDescriptor) ?? int.MaxValue;
        // Actually, write to the server the maximum chunked bytes or maximum writable bytes, whichever is lower
        // Compute the chunked write bytes
        var writeChunkSizeBytes = (int) Math.Min(writeSize, (long) _parameters.MaximumWriteChunkSize);

        // An empty array has length 0 and always takes the single-write path, so it is passed to
        // the inner transfer once.
        var remainingLength = data.Length;
        // Make just one write if no chunking is necessary
        if (remainingLength <= writeChunkSizeBytes)
        {
            // When no split is needed, the caller's own array is handed to the inner transfer
            // without copying.
            _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
            return;
        }

        // Write in chunks
        var offset = 0;
        // For 100000 bytes with 32768-byte chunks, this issues three writes of 32768 bytes and
        // then one of 1696 bytes. remainingLength reaches exactly zero because each step subtracts
        // the length it wrote.
        while (remainingLength != 0)
        {
            var length = Math.Min(remainingLength, writeChunkSizeBytes);
            // Each chunk is copied into its own array because the inner WriteFile takes a whole
            // array, not an offset and count.
            var chunk = new byte[length];
            Array.Copy(data, offset, chunk, 0, length);

            // Writes go out in order on the same handle, so the chunks are laid down one after
            // another from the file's current position. If one write throws, the bytes from
            // earlier chunks have already been written.
            _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, chunk);

            // Prepare for the next round
            offset += length;
            // offset and remainingLength move together, so offset plus remainingLength always
            // equals data.Length.
            remainingLength -= length;
        }
    }

    #endregion

    #region '  ObjectInvariant'

    /// <summary>
    /// This is marked as used implicitly, so the analyzers do not report the empty method.
    /// </summary>
    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
