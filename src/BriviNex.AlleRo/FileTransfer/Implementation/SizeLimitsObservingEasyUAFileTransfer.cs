/*
 * Wraps another IEasyUAFileTransfer and forwards every operation to it unchanged after checking
 * the arguments and the disposal state. It also reports read and write sizes to an
 * IUANotifyReadWriteSizeOutcome sink. ReadFile and WriteFile report the size with false when the
 * inner call returns. They report it with true when a UAException's inner exception is recognized
 * by IndicatesExceededLimit, then rethrow. Any other UAException is rethrown with no report. Both
 * collaborators come in through the constructor and are kept for the object's lifetime, and each
 * method checks its arguments before the disposal state.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation
{
    // Apart from the two collaborators, this class holds no state of its own. File handles,
    // positions and node IDs pass through untouched, so their meaning belongs to the inner
    // implementation.
    [Designable(false)]
    [SurfacesPublicly(typeof(IEasyUAFileTransfer))]
    #region Class SizeLimitsObservingEasyUAFileTransfer
    internal class SizeLimitsObservingEasyUAFileTransfer : DisposableObject, IEasyUAFileTransfer
    {
        #region Private fields

        /// <summary>
        /// Receives every call once the checks have passed; this layer never alters the arguments
        /// it forwards or the results it returns.
        /// </summary>
        [NotNull]
        private readonly IEasyUAFileTransfer _innerFileTransfer;

        /// <summary>
        /// Called once per completed or limit-failed ReadFile or WriteFile. It receives the
        /// endpoint, the file node, the requested size and whether the limit was exceeded.
        /// </summary>
        [NotNull]
        private readonly IUANotifyReadWriteSizeOutcome _notifyReadWriteSizeOutcome;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Stores both references as given without running a null check here. Callers must keep the
        /// NotNull contracts, or the failure first shows up inside a forwarded call.
        /// </summary>
        public SizeLimitsObservingEasyUAFileTransfer([NotNull] IEasyUAFileTransfer innerFileTransfer, [NotNull] IUANotifyReadWriteSizeOutcome notifyReadWriteSizeOutcome)
        {
            _innerFileTransfer = innerFileTransfer;
            _notifyReadWriteSizeOutcome = notifyReadWriteSizeOutcome;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// A pure pass-through. The handle normally comes from OpenFile, or from CreateFile with
        /// openFile set.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void CloseFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // This check runs after the null checks. A disposed instance given a null argument
            // therefore throws ArgumentNullException, not ObjectDisposedException.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            _innerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId CreateDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            // Only null is rejected; an empty directory name is passed on for the inner
            // implementation to judge.
            Always.RequiresNotNull(directoryName, nameof(directoryName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }

        /// <summary>
        /// The nullable handle slot in the returned tuple is filled by the inner implementation;
        /// openFile is forwarded unchanged.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName, bool openFile)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            // As with the directory name, an empty fileName reaches the inner implementation
            // unchecked.
            Always.RequiresNotNull(fileName, nameof(fileName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile);
        }

        /// <summary>
        /// The parent directory descriptor and the node ID of the item to remove are both required
        /// and forwarded as they are.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Delete(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            _innerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
        }

        /// <summary>
        /// Returns whatever descriptor the inner lookup produces; no caching happens at this layer.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(directoryName, nameof(directoryName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }

        /// <summary>
        /// Mirrors FindDirectory but forwards to the inner FindFile with the file name.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileName, nameof(fileName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
        }

        /// <summary>
        /// Takes an object node rather than a directory node, so only two arguments are checked.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFileSystem(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
        }

        /// <summary>
        /// Works for either a file or a directory node; the inner implementation resolves the
        /// parent.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindParentDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
        }

        /// <summary>
        /// The position is the inner implementation's value, returned unchanged. It pairs with
        /// SetFilePosition, which accepts values from 0 upward.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public long GetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        /// <summary>
        /// Unlike the single-node methods, this one declares no UAException. The inner result array
        /// of ValueResult entries is returned as is, and no endpoint argument is checked
        /// separately.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<UAFileProperties>[] GetMultipleFileProperties(System.Collections.Generic.IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
        {
            // Anticipate
            Always.RequiresAllNotNull(fileNodeArgumentsArray, nameof(fileNodeArgumentsArray));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
        }

        /// <summary>
        /// Same shape as GetMultipleFileProperties, but it returns names for files or directories.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<string>[] GetMultipleNames(System.Collections.Generic.IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
        {
            // Anticipate
            Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray, nameof(fileOrDirectoryNodeArgumentsArray));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
        }

        /// <summary>
        /// Forwards the type test; no size reporting applies to queries like this one.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Counterpart of IsDirectory, forwarded the same way.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// The collection comes straight from the inner call; this layer neither filters nor sorts
        /// it.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListDirectoryNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
        }

        /// <summary>
        /// Counterpart of ListDirectoryNames for file entries.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListFileNames(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
        }

        /// <summary>
        /// copyObject selects between copy and move in the inner call. Every node ID and newName
        /// must be non-null, and newName is not otherwise validated here.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId MoveOrCopy(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId, UANodeId newDirectoryNodeId, bool copyObject, string newName)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
            Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
            Always.RequiresNotNull(newName, nameof(newName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);
        }

        /// <summary>
        /// openFileModes is an enum value and is not validated at this layer.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAFileHandle OpenFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            return _innerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
        }

        /// <summary>
        /// Reads up to length bytes through the inner transfer and reports the requested length to
        /// the sink. The ValueLimits attribute mirrors the runtime check below.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public byte[] ReadFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
            [ValueLimits(1, int.MaxValue)] int length)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // A length of 0 or less throws ArgumentOutOfRangeException before the disposal check
            // and before any notification. For example, ReadFile(..., 0) leaves the sink
            // untouched.
            Always.Requires<ArgumentOutOfRangeException>(length > 0, nameof(length));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            byte[] result;
            // Only UAException is caught. Any other exception type thrown by the inner call
            // propagates without a size report.
            try
            {
                result = _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
            }
            catch (UAException exception)
            {
                // The test is made on the inner exception, not on the UAException itself, so the
                // limit signal must arrive wrapped one level down.
                if (UAInternalUtilities.IndicatesExceededLimit(exception.InnerException))
                {
                    // Reports the requested length, not any partial count. For example, a
                    // 65536-byte request rejected for exceeding a limit produces
                    // ReadSizeOutcome(endpoint, node, 65536, true).
                    _notifyReadWriteSizeOutcome.ReadSizeOutcome(endpointDescriptor, fileNodeDescriptor, length, true);
                }
                // A bare throw rethrows the same exception with its original stack trace after the
                // report.
                throw;
            }
            // Runs only after the inner call returns. It still reports the requested length, not
            // result.Length, so asking for 4096 bytes and receiving 100 near the end of a file
            // reports 4096 with false.
            _notifyReadWriteSizeOutcome.ReadSizeOutcome(endpointDescriptor, fileNodeDescriptor, length, false);
            return result;
        }

        /// <summary>
        /// Sets the file position after the checks; position 0 is accepted, and no size reporting
        /// happens.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void SetFilePosition(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
            [ValueLimits(0L, long.MaxValue)] long position)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // Negative positions are rejected here; this overload names no exception type, unlike
            // the length check in ReadFile.
            Always.Requires(position >= 0, nameof(position));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            _innerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
        }

        /// <summary>
        /// Writes data through the inner transfer and reports its length to the sink. Empty arrays
        /// are accepted but short-circuit below.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void WriteFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, byte[] data)
        {
            // Anticipate
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            Always.RequiresNotNull(data, nameof(data));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Execute
            var dataLength = data.Length;
            // An empty array returns without calling the inner transfer or the sink, so a
            // zero-byte write never reaches the server. The null and disposal checks still run
            // first.
            if (dataLength == 0)
                return;

            try
            {
                // Only the UAException path below is observed. Any other exception leaves the sink
                // unnotified.
                _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
            }
            catch (UAException exception)
            {
                // As in ReadFile, the limit signal is looked for on the wrapped inner exception.
                if (UAInternalUtilities.IndicatesExceededLimit(exception.InnerException))
                {
                    // Reports the attempted size with true before rethrowing. For example, a
                    // 1000000-byte write rejected as over the limit yields
                    // WriteSizeOutcome(endpoint, node, 1000000, true).
                    _notifyReadWriteSizeOutcome.WriteSizeOutcome(endpointDescriptor, fileNodeDescriptor, dataLength, true);
                }
                // Rethrows the original exception unchanged, so the caller still sees the failure.
                throw;
            }
            // Reached only when the inner write returned, so false here always means the full
            // array was accepted by the inner call.
            _notifyReadWriteSizeOutcome.WriteSizeOutcome(endpointDescriptor, fileNodeDescriptor, dataLength, false);
        }

        #endregion
    }
    #endregion
}
