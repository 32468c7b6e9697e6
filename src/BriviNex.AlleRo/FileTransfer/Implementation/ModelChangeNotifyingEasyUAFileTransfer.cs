/*
 * Wraps another file-transfer implementation and forwards every call to it after checking the
 * arguments and that this wrapper has not been disposed. Four operations can change nodes:
 * CreateDirectory, CreateFile, Delete and MoveOrCopy. After the inner call returns, each of them
 * reports a model change for the same endpoint. All other methods pass the inner result through
 * unchanged and report nothing. Because the report comes after the inner call, a call that throws
 * raises no notification. Delete is the only method that asks the inner object a question before
 * acting, so that it can say exactly which node disappeared.
 */
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

/// <summary>
/// Model-change-notifying implementation of the <see cref="IEasyUAFileTransfer"/> interface.
/// </summary>
[Designable(false)]
[SurfacesPublicly(typeof(IEasyUAFileTransfer))]
internal class ModelChangeNotifyingEasyUAFileTransfer : DisposableObject,
    IEasyUAFileTransfer
{
    #region Private fields

    /// <summary>
    /// Target of every forwarded call; the wrapper keeps no file, handle or position state of its
    /// own, so all behaviour beyond validation and notification lives here.
    /// </summary>
    [NotNull]
    private readonly IEasyUAFileTransfer _innerFileTransfer;

    /// <summary>
    /// Receives model-change reports only from the four node-changing operations, always with the
    /// endpoint of the call that caused them.
    /// </summary>
    [NotNull]
    private readonly IUANotifyModelChange _notifyModelChange;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ModelChangeNotifyingEasyUAFileTransfer"/> class.
    /// </summary>
    /// <param name="innerFileTransfer">
    /// The <see cref="IEasyUAFileTransfer"/> to be decorated with the notifying functionality.
    /// </param>
    /// <param name="notifyModelChange">
    /// The interface for notifying of changes in the address space.
    /// </param>
    public ModelChangeNotifyingEasyUAFileTransfer([NotNull] IEasyUAFileTransfer innerFileTransfer, [NotNull] IUANotifyModelChange notifyModelChange)
    {
        // Both references are kept for the lifetime of the instance and shared by every method;
        // nothing here subscribes to or takes ownership of them.
        _innerFileTransfer = innerFileTransfer;
        _notifyModelChange = notifyModelChange;
    }

    /// <summary>
    /// Closing a handle changes no nodes, so this forwards without raising a model change.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CloseFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
    {
        // Argument checks run before the disposed check in every method here, so a null argument
        // yields ArgumentNullException even on a disposed instance.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        _innerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
    }

    /// <summary>
    /// Returns the inner result unchanged, then reports the change.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId CreateDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(directoryName, nameof(directoryName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // The inner call runs first; if it throws, the notification below is skipped, so listeners
        // are told only about directories that were actually created.
        var directoryNodeId = _innerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);

        // Passing null instead of a list means no specific node is named; only the endpoint is
        // reported as changed.
        _notifyModelChange.NotifyModelChange(endpointDescriptor, null);

        return directoryNodeId;
    }

    /// <summary>
    /// The tuple from the inner call is returned as is. When openFile is true, its handle is the
    /// caller's to close.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName, bool openFile)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Same order as CreateDirectory: the notification follows only a successful creation,
        // whether or not the file was also opened.
        var result = _innerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile);

        _notifyModelChange.NotifyModelChange(endpointDescriptor, null);

        return result;
    }

    /// <summary>
    /// The only notifying method that names the affected node, and only when that node was a file.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Delete(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // The kind of node must be found before deleting, because after deletion there is no node
        // left to classify. If this query throws, nothing is deleted and nothing is reported.
        var wasFile = _innerFileTransfer.IsFile(endpointDescriptor, existingFileOrDirectoryNodeId);

        // Runs only after the file-or-directory check has succeeded; if the deletion throws, the
        // check's result is discarded and no notification follows.
        _innerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);

        // For example, deleting a file node yields a one-element list holding that node id with
        // the NodeDeleted verb. Deleting a directory yields null, so the report names no node.
        IReadOnlyList<UAModelChangeElement>? changeElements = wasFile
            ? new UAModelChangeElement[]
            {
                new UAModelChangeElement(existingFileOrDirectoryNodeId, UAModelChangeVerbs.NodeDeleted)
            }
            : null;

        // Reached only after a successful delete, with either the single-element list or null as
        // chosen above.
        _notifyModelChange.NotifyModelChange(endpointDescriptor, changeElements);
    }

    /// <summary>
    /// Lookups change nothing, so this and the other Find methods forward without notifying.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor? FindDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(directoryName, nameof(directoryName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor? FindFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindFileSystem(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor? FindParentDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileOrDirectoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
    }

    /// <summary>
    /// Pure pass-through; the position comes from the inner implementation for the given handle.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public long GetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
    }

    /// <summary>
    /// Validation covers the list and each of its elements. UAException is not among the declared
    /// exceptions here; the inner call returns an array of ValueResult values.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<UAFileProperties>[] GetMultipleFileProperties(IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
    {
        Always.RequiresAllNotNull(fileNodeArgumentsArray, nameof(fileNodeArgumentsArray));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
    }

    /// <summary>
    /// Same checks as GetMultipleFileProperties: the list and every element must be non-null before
    /// forwarding.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<string>[] GetMultipleNames(IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
    {
        Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray, nameof(fileOrDirectoryNodeArgumentsArray));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
    }

    /// <summary>
    /// Read-only query forwarded as is. Delete uses the inner IsFile, not this method, for its own
    /// check.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Listing is read-only, so nothing is reported.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringCollection ListDirectoryNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public StringCollection ListFileNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
    }

    /// <summary>
    /// Both a move and a copy report a change. The same null element list is sent whichever
    /// copyObject is, and only after the inner call returns the resulting node id.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId MoveOrCopy(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId, UANodeId newDirectoryNodeId, bool copyObject, string newName)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));
        // The disposed check runs last, after all five reference arguments have been checked for
        // null.
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        var result = _innerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);

        _notifyModelChange.NotifyModelChange(endpointDescriptor, null);

        return result;
    }

    /// <summary>
    /// The open modes are not validated here; any value is handed to the inner implementation.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UAFileHandle OpenFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
    }

    /// <summary>
    /// The length must lie between 1 and int.MaxValue, as the ValueLimits annotation states.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public byte[] ReadFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [ValueLimits(1, int.MaxValue)] int length)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        // Zero and negative lengths are rejected before the disposed check. For example, length 0
        // throws ArgumentOutOfRangeException, while length 1 reaches the inner read.
        Always.Requires<ArgumentOutOfRangeException>(length > 0, nameof(length));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        return _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
    }

    /// <summary>
    /// Moves the read or write position of an open handle and changes no nodes, so nothing is
    /// reported.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void SetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [ValueLimits(0L, long.MaxValue)] long position)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        // Zero, the start of the file, is accepted and any negative value fails. No upper bound
        // against the file size is checked here.
        Always.Requires(position >= 0, nameof(position));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        _innerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
    }

    /// <summary>
    /// Writing changes file content, not nodes, so no model change is raised.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void WriteFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, byte[] data)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
        Always.RequiresNotNull(fileHandle, nameof(fileHandle));
        // Only null data is rejected; an empty array passes this check and is forwarded as is.
        Always.RequiresNotNull(data, nameof(data));
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
    }
}
