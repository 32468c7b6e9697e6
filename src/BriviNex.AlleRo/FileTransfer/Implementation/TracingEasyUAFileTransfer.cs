using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.OperationModel;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

#region Principal class

/// <summary>
///     A decorator of <see cref="IEasyUAFileTransfer" /> that supports tracing the execution of the methods.
/// </summary>
internal class TracingEasyUAFileTransfer : IEasyUAFileTransfer,
    BriviNex.BaseLib.Instrumentation.Internal.ITraceable
{
    #region Tracing support

    /// <summary>
    /// This name is used both to look up the trace source and as the name of its switch. Renaming
    /// it changes which configuration entries take effect.
    /// </summary>
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.IEasyUAFileTransfer";

    /// <summary>
    ///     The trace source.
    /// </summary>
    [NotNull]
    [SwitchDefault(TraceSourceName, "Error")]
    [TraceSource(TraceSourceName)]
    [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA file transfer calls.")]
    private static TraceSource TraceSource { get; } = BriviNex.BaseLib.Diagnostics.Managed.
        TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IEasyUAFileTransfer _innerFileTransfer;

    #endregion

    #region Construction

    /// <summary>
    ///     Initializes a new instance of the <see cref="TracingEasyUAFileTransfer" /> class.
    /// </summary>
    /// <param name="innerFileTransfer">
    ///     A real <see cref="IEasyUAFileTransfer" /> that handles the calls to be traced.
    /// </param>
    public TracingEasyUAFileTransfer([NotNull] IEasyUAFileTransfer innerFileTransfer)
    {
        // The inner service does all the real work. Every member forwards to it unchanged, and
        // this class owns it to the extent that Dispose forwards too.
        _innerFileTransfer = innerFileTransfer;

        // The lineage is inherited from the inner service when that service is itself traceable,
        // so that trace lines from both layers share one group identity and can be correlated. A
        // fresh lineage is created only when the inner service does not expose one.
        TracingLineage = (innerFileTransfer as BriviNex.BaseLib.Instrumentation.Internal.ITraceable)?.TracingLineage ??
                         BaseLib.Identification.Luid.NewLuid();
        // The counter is tied to the lineage, so the ids it hands out are numbered within that
        // group. Every traced call takes one id and stamps it on all of its trace lines, which
        // lets the start, result and failure lines of a single call be matched.
        GroupingCounter = new BaseLib.Identification.LongObjectCounter<BaseLib.Identification.Luid>(TracingLineage);
    }

    #endregion
    
    #region IEasyUAFileTransfer implementation

    /// <summary>
    ///     Disposes all resources used by this instance.
    /// </summary>
    public void Dispose()
    {
        // Disposal is passed straight through and is not traced. After this, calls still go
        // through the wrapper and fail in the inner service.
        _innerFileTransfer.Dispose();
    }

    /// <summary>
    ///     Closes the file - synchronous execution.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="fileNodeDescriptor">The node descriptor of the File node.</param>
    /// <param name="fileHandle">The file handle.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CloseFile(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
    {
        // The id is taken before the call starts. The entry line, the error line and the result
        // line of this call therefore all carry the same number, even when other threads
        // interleave their own calls.
        var id = GroupingCounter.Next();
        // The Verbose entry line is written before the inner call, so a call that hangs or throws
        // still leaves a record of its arguments when the switch allows Verbose.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle " +
                                                          "{4}", id, "CloseFile", endpointDescriptor, fileNodeDescriptor,
            fileHandle);
        try
        {
            _innerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }
        catch (UAException exception)
        {
            // The error line records the exception's InnerException, not the exception itself. If
            // the UAException has no inner exception, that slot is formatted as empty.
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle " +
                                                            "{4} -> *** {5}", id, "CloseFile", endpointDescriptor,
                fileNodeDescriptor, fileHandle, exception.InnerException);
            // A bare rethrow keeps the original stack trace and exception object, so callers see
            // exactly what the inner service raised.
            throw;
        }

        // The success line has nothing after the arrow because the call returns no value. It is
        // written only when the inner call returned normally.
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4} ->",
            id, "CloseFile", endpointDescriptor, fileNodeDescriptor, fileHandle);
    }

    /// <summary>
    ///     Creates a new directory object.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory in which to create the directory.</param>
    /// <param name="directoryName">The name of the directory to create.</param>
    /// <returns>The created node identifier.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public AddressSpace.UANodeId CreateDirectory(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
    {
        var id = GroupingCounter.Next();
        // The entry line is written at Verbose level and the result line at Information level.
        // With a switch at Information, only completed calls and their results appear.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                                          "directoryName {4}", id, "CreateDirectory", endpointDescriptor,
            directoryNodeDescriptor, directoryName);
        // The result is declared outside the try block so it can be logged and returned after the
        // catch. The compiler accepts this because every path that reaches the later use has
        // either assigned it or rethrown.
        BriviNex.EasyOpc.UA.AddressSpace.UANodeId result;
        try
        {
            result = _innerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor,
                directoryName);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                                            "directoryName {4} -> *** " +
                                                            "{5}", id, "CreateDirectory", endpointDescriptor,
                directoryNodeDescriptor, directoryName, exception.InnerException);
            throw;
        }

        // The returned node id is formatted into the line through its own string form.
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                     "directoryName {4} -> {5}", id, "CreateDirectory", endpointDescriptor,
            directoryNodeDescriptor, directoryName, result);
        return result;
    }

    /// <summary>
    ///     Creates a new file node.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory in which to create the new file node.</param>
    /// <param name="fileName">The name of the file node to create.</param>
    /// <param name="openFile">Indicates whether, instead of the node identifier, the file handle should be returned.</param>
    /// <returns>
    ///     The new file identifier, or the file handle for open file (only if <c>openFile</c> flag is passed).
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public (AddressSpace.UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName,
        bool openFile)
    {
        var id = GroupingCounter.Next();
        // The openFile flag is logged with the arguments because it decides which member of the
        // returned pair is meaningful.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName " +
                                                          "{4}, openFile {5}", id, "CreateFile", endpointDescriptor,
            directoryNodeDescriptor, fileName, openFile);
        (BriviNex.EasyOpc.UA.AddressSpace.UANodeId NewNodeId, UAFileHandle FileHandle) result;
        try
        {
            result = _innerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName,
                openFile);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName " +
                                                            "{4}, openFile {5} -> *** {6}", id, "CreateFile",
                endpointDescriptor, directoryNodeDescriptor, fileName, openFile, exception.InnerException);
            throw;
        }

        // The tuple is written as a whole, so both the node id and the file handle appear in one
        // slot of the message.
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4}, " +
                                     "openFile {5} -> {6}", id, "CreateFile", endpointDescriptor,
            directoryNodeDescriptor, fileName, openFile, result);
        return result;
    }

    /// <summary>
    ///     Drops the given file or directory.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the parent directory of the dropped node.</param>
    /// <param name="existingFileOrDirectoryNodeId">The node identifier of the dropped file or directory.</param>
    /// <exception cref="ArgumentNullException">
    ///     The <paramref name="existingFileOrDirectoryNodeId" /> argument is <c>null</c>.
    /// </exception>
    /// <exception cref="UAException">The method call failed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void Delete(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, AddressSpace.UANodeId existingFileOrDirectoryNodeId)
    {
        var id = GroupingCounter.Next();
        // The node id of the dropped entry is logged up front, so the trace still shows which
        // entry was targeted if the deletion fails.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId " +
                                                          "{4}", id, "Delete", endpointDescriptor, directoryNodeDescriptor,
            existingFileOrDirectoryNodeId);
        try
        {
            _innerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor,
                existingFileOrDirectoryNodeId);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                                            "existingFileOrDirectoryNodeId {4} -> *** {5}", id, "Delete",
                endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, exception.InnerException);
            throw;
        }

        // The success line has an empty result because Delete returns nothing.
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                     "existingFileOrDirectoryNodeId {4} ->", id, "Delete", endpointDescriptor,
            directoryNodeDescriptor, existingFileOrDirectoryNodeId);
    }

    /// <summary>
    ///     Finds a directory node.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory object in which to find a directory.</param>
    /// <param name="directoryName">The name of the directory object to find.</param>
    /// <returns>The node descriptor of the found directory.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindDirectory(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string directoryName)
    {
        var id = GroupingCounter.Next();
        // The lookup arguments are recorded before the call so that a failed lookup can be traced
        // back to the name that was searched for.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                                          "directoryName {4}", id, "FindDirectory", endpointDescriptor,
            directoryNodeDescriptor, directoryName);
        UANodeDescriptor result;
        try
        {
            result = _innerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor,
                directoryName);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                                            "directoryName {4} -> *** " +
                                                            "{5}", id, "FindDirectory", endpointDescriptor,
                directoryNodeDescriptor, directoryName, exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, " +
                                     "directoryName {4} -> {5}", id, "FindDirectory", endpointDescriptor,
            directoryNodeDescriptor, directoryName, result);
        return result;
    }

    /// <summary>
    ///     Finds a file node.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory object in which to find a file.</param>
    /// <param name="fileName">The name of the file object to find.</param>
    /// <returns>The node descriptor of the found file.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindFile(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, string fileName)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName " +
                                                          "{4}", id, "FindFile", endpointDescriptor, directoryNodeDescriptor,
            fileName);
        UANodeDescriptor result;
        try
        {
            result = _innerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor,
                fileName);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName " +
                                                            "{4} -> *** {5}", id, "FindFile", endpointDescriptor,
                directoryNodeDescriptor, fileName, exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4} -> {5}",
            id, "FindFile", endpointDescriptor, directoryNodeDescriptor, fileName, result);
        return result;
    }

    /// <summary>
    ///     Returns the node descriptor of the file system directory object.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="objectNodeDescriptor">The node descriptor of the Object node with the FileDirectoryType of TypeDefinition.</param>
    /// <returns>The node descriptor of the file system directory object.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindFileSystem(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor objectNodeDescriptor)
    {
        var id = GroupingCounter.Next();
        // This call has only two arguments, so the exception lands in slot four rather than five.
        // The numbering of each format string must match its own argument list.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, objectNodeDescriptor {3}", id,
            "FindFileSystem", endpointDescriptor, objectNodeDescriptor);
        UANodeDescriptor result;
        try
        {
            result = _innerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
        }
        catch (UAException exception)
        {
            // The placeholder indexes run up to four here. Adding an argument means renumbering
            // the exception slot.
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, objectNodeDescriptor {3} -> *** " +
                                                            "{4}", id, "FindFileSystem", endpointDescriptor,
                objectNodeDescriptor, exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, objectNodeDescriptor {3} -> {4}", id,
            "FindFileSystem", endpointDescriptor, objectNodeDescriptor, result);
        return result;
    }

    /// <summary>
    ///     Returns the node descriptor of the parent directory of the given file or directory.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="fileOrDirectoryNodeDescriptor">The node descriptor of the file or directory to return the parent directory of.</param>
    /// <returns>The node descriptor of the parent directory.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeDescriptor FindParentDirectory(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileOrDirectoryNodeDescriptor)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileOrDirectoryNodeDescriptor {3}", id,
            "FindParentDirectory", endpointDescriptor, fileOrDirectoryNodeDescriptor);
        UANodeDescriptor result;
        try
        {
            // This is forwarded unchanged. The descriptor is not normalized or checked by the
            // wrapper.
            result = _innerFileTransfer.FindParentDirectory(endpointDescriptor,
                fileOrDirectoryNodeDescriptor);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, fileOrDirectoryNodeDescriptor {3} -> *** " +
                                                            "{4}", id, "FindParentDirectory", endpointDescriptor,
                fileOrDirectoryNodeDescriptor, exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileOrDirectoryNodeDescriptor {3} -> {4}", id,
            "FindParentDirectory", endpointDescriptor, fileOrDirectoryNodeDescriptor, result);
        return result;
    }

    /// <summary>
    ///     Gets the file position - synchronous execution.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="fileNodeDescriptor">The node descriptor of the File node.</param>
    /// <param name="fileHandle">The file handle.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="endpointDescriptor" /> argument is <c>null</c>.</exception>
    /// <exception cref="ObjectDisposedException">
    ///     <i>this</i> instance has been disposed of before completion of this method.
    /// </exception>
    /// <exception cref="OperationException">The OPC operation failed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public long GetFilePosition(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle " +
                                                          "{4}", id, "GetFilePosition", endpointDescriptor,
            fileNodeDescriptor, fileHandle);
        long result;
        try
        {
            // The position is returned as the inner service reports it. Logging it here lets a
            // trace show where reads and writes start.
            result = _innerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle " +
                                                            "{4} -> *** {5}", id, "GetFilePosition", endpointDescriptor,
                fileNodeDescriptor, fileHandle, exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4} -> {5}",
            id, "GetFilePosition", endpointDescriptor, fileNodeDescriptor, fileHandle, result);
        return result;
    }

    /// <summary>
    ///     Gets properties of the several files.
    /// </summary>
    /// <param name="fileNodeArgumentsArray">
    ///     Array of <see cref="UANodeArguments" /> describing the target nodes
    ///     with optional custom data provider argument.
    /// </param>
    /// <returns>Array of <see cref="ValueResult{T}" /> objects with properties of the requested files.</returns>
    /// <remarks>
    ///     <para>
    ///         The custom <c>dataProvider</c> argument, if any, is for the whole method call, not for individual argument
    ///         records;
    ///         if there is a custom <c>dataProvider</c> argument specified for some argument record anyway, it is ignored.
    ///     </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">The <paramref name="fileNodeArgumentsArray" /> argument is <c>null</c>.</exception>
    /// <exception cref="ObjectDisposedException">
    ///     <i>this</i> instance has been disposed of before completion of this method.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<UAFileProperties>[] GetMultipleFileProperties(
        IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
    {
        var id = GroupingCounter.Next();
        // The whole list is passed to the formatter on the Verbose line, so what appears is the
        // list's own string form, which may be only its type name.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0,
            "{0} {1}: fileNodeArgumentsArray {2}", id,
            "GetMultipleFileProperties", fileNodeArgumentsArray);
        ValueResult<UAFileProperties>[] result;
        try
        {
            // Batch methods report per-item failures inside the ValueResult entries. Only a
            // UAException thrown for the whole call reaches the catch below.
            result = _innerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
        }
        catch (UAException exception)
        {
            // On failure, only the number of argument records is logged, in brackets, to keep the
            // error line short. For example, three records appear as "[3]".
            TraceSource.TraceEvent(TraceEventType.Error, 0,
                "{0} {1}: fileNodeArgumentsArray [{2}] -> *** {3}",
                id, "GetMultipleFileProperties", fileNodeArgumentsArray.Count, exception.InnerException);
            throw;
        }

        // The Information line carries only counts. For example, four requests answered by four
        // results log "[4] -> [4]", which keeps large batches from flooding the log at that level.
        TraceSource.TraceInformation(
            "{0} {1}: fileNodeArgumentsArray [{2}] -> [{3}]",
            id, "GetMultipleFileProperties", fileNodeArgumentsArray.Count, result.Length);
        // The full result array is written only at Verbose level, after the count line. With the
        // default switch, neither line is emitted.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0,
            "{0} {1}: fileNodeArgumentsArray [{2}] -> {3}",
            id, "GetMultipleFileProperties", fileNodeArgumentsArray.Count, result);
        return result;
    }

    /// <summary>
    ///     Gets the names of the several files or directories.
    /// </summary>
    /// <param name="fileOrDirectoryNodeArgumentsArray">
    ///     Array of <see cref="UANodeArguments" /> describing the target nodes
    ///     with optional custom data provider argument.
    /// </param>
    /// <remarks>
    ///     <para>
    ///         The custom <c>dataProvider</c> argument, if any, is for the whole method call, not for individual argument
    ///         records;
    ///         if there is a custom <c>dataProvider</c> argument specified for some argument record anyway, it is ignored.
    ///     </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    ///     The <paramref name="fileOrDirectoryNodeArgumentsArray" /> argument is <c>null</c>.
    /// </exception>
    /// <exception cref="ObjectDisposedException">
    ///     <i>this</i> instance has been disposed of before completion of this method.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ValueResult<string>[] GetMultipleNames(IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
    {
        var id = GroupingCounter.Next();
        // The list argument is written at Verbose level through its own string form, while the
        // count alone is used on the later lines.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0,
            "{0} {1}: fileOrDirectoryNodeArgumentsArray {2}", id,
            "GetMultipleNames", fileOrDirectoryNodeArgumentsArray);
        ValueResult<string>[] result;
        try
        {
            // The returned array is expected to hold one entry per argument record. The wrapper
            // does not check the lengths.
            result = _innerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0,
                "{0} {1}: fileOrDirectoryNodeArgumentsArray [{2}] -> *** {3}",
                id, "GetMultipleNames", fileOrDirectoryNodeArgumentsArray.Count, exception.InnerException);
            throw;
        }

        // Counts go on the Information line, and the full contents go on the Verbose line that
        // follows.
        TraceSource.TraceInformation(
            "{0} {1}: fileOrDirectoryNodeArgumentsArray [{2}] -> [{3}]",
            id, "GetMultipleNames", fileOrDirectoryNodeArgumentsArray.Count, result.Length);
        TraceSource.TraceEvent(TraceEventType.Verbose, 0,
            "{0} {1}: fileOrDirectoryNodeArgumentsArray [{2}] -> {3}",
            id, "GetMultipleNames", fileOrDirectoryNodeArgumentsArray.Count, result);
        return result;
    }

    /// <summary>
    ///     Returns a value indicating whether the given node is a directory.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor of the node to test.</param>
    /// <remarks>
    ///     This is <strong>not</strong> derived purely from the node's type, as this would not work for directories existing
    ///     on native local file system;
    ///     for such directories, this method uses another criterion (file or directory information) to decide.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, nodeDescriptor {3}", id, "IsDirectory",
            endpointDescriptor, nodeDescriptor);
        bool result;
        try
        {
            // The decision on directory-ness is made entirely by the inner service. The wrapper
            // only records the boolean outcome.
            result = _innerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, nodeDescriptor {3} -> *** " +
                                                            "{4}", id, "IsDirectory", endpointDescriptor, nodeDescriptor,
                exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, nodeDescriptor {3} -> {4}", id, "IsDirectory",
            endpointDescriptor, nodeDescriptor, result);
        return result;
    }

    /// <summary>
    ///     Returns a value indicating whether the given node is a file.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="nodeDescriptor">The node descriptor of the node to test.</param>
    /// <remarks>
    ///     This is <strong>not</strong> derived purely from the node's type, as this would not work for files existing
    ///     on native local file system;
    ///     for such files, this method uses another criterion (file or directory information) to decide.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool IsFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, nodeDescriptor {3}", id, "IsFile",
            endpointDescriptor, nodeDescriptor);
        bool result;
        try
        {
            // The same pattern applies as for IsDirectory. The result is logged as True or False.
            result = _innerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, nodeDescriptor {3} -> *** " +
                                                            "{4}", id, "IsFile", endpointDescriptor, nodeDescriptor,
                exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, nodeDescriptor {3} -> {4}", id, "IsFile",
            endpointDescriptor, nodeDescriptor, result);
        return result;
    }

    /// <summary>
    ///     Lists names of existing directories in a given directory node.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory whose directories to list.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public BaseLib.Collections.Specialized.StringCollection ListDirectoryNames(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}", id,
            "ListDirectoryNames", endpointDescriptor, directoryNodeDescriptor);
        BaseLib.Collections.Specialized.StringCollection result;
        try
        {
            result = _innerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3} -> *** " +
                                                            "{4}", id, "ListDirectoryNames", endpointDescriptor,
                directoryNodeDescriptor, exception.InnerException);
            throw;
        }

        // Only the number of names is logged at Information level. For example, five names give
        // "-> [5]".
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> [{4}]", id,
            "ListDirectoryNames", endpointDescriptor, directoryNodeDescriptor, result.Count);
        // The full collection is written at Verbose level, separately from the count line.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3} -> {4}", id,
            "ListDirectoryNames", endpointDescriptor, directoryNodeDescriptor, result);
        return result;
    }

    /// <summary>
    ///     Lists names of existing files in a given directory node.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory whose files to list.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public BaseLib.Collections.Specialized.StringCollection ListFileNames(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}", id,
            "ListFileNames", endpointDescriptor, directoryNodeDescriptor);
        BaseLib.Collections.Specialized.StringCollection result;
        try
        {
            result = _innerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3} -> *** " +
                                                            "{4}", id, "ListFileNames", endpointDescriptor,
                directoryNodeDescriptor, exception.InnerException);
            throw;
        }

        // The count is written first, and the full name list follows at Verbose level.
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> [{4}]", id,
            "ListFileNames", endpointDescriptor, directoryNodeDescriptor, result.Count);
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3} -> {4}", id,
            "ListFileNames", endpointDescriptor, directoryNodeDescriptor, result);
        return result;
    }

    /// <summary>
    ///     Moves or copies a file or a directory.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory in which to perform the operation.</param>
    /// <param name="existingFileOrDirectoryNodeId">
    ///     The node identifier of the file or directory inside the <paramref name="directoryNodeDescriptor" />
    ///     node to move or copy.
    /// </param>
    /// <param name="newDirectoryNodeId">The node identifier of the target directory node.</param>
    /// <param name="copyObject">
    ///     Indicates whether the operation should copy the file or directory. <c>false</c> for Move,
    ///     <c>true</c> for Copy.
    /// </param>
    /// <param name="newName">The name of the file or directory object in its new directory.</param>
    /// <returns>
    ///     The <see cref="AddressSpace.UANodeId" /> of the new version of the file or directory inside the
    ///     <paramref name="directoryNodeDescriptor" /> node.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public AddressSpace.UANodeId MoveOrCopy(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId existingFileOrDirectoryNodeId,
        BriviNex.EasyOpc.UA.AddressSpace.UANodeId newDirectoryNodeId, bool copyObject, string newName)
    {
        var id = GroupingCounter.Next();
        // All six arguments are logged so that the trace shows whether a move or a copy was
        // requested, and the target name.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId " +
                                                          "{4}, newDirectoryNodeId {5}, copyObject {6}, newName {7}", id,
            "MoveOrCopy", endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId,
            copyObject, newName);
        BriviNex.EasyOpc.UA.AddressSpace.UANodeId result;
        try
        {
            result = _innerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor,
                existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);
        }
        catch (UAException exception)
        {
            // The exception takes slot eight because it follows eight values, from the id through
            // newName.
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId " +
                                                            "{4}, newDirectoryNodeId {5}, copyObject {6}, newName {7} -> *** " +
                                                            "{8}", id, "MoveOrCopy", endpointDescriptor, directoryNodeDescriptor,
                existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName, exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation(
            "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId " +
            "{4}, newDirectoryNodeId {5}, copyObject {6}, newName {7} -> {8}", id, "MoveOrCopy", endpointDescriptor,
            directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName, result);
        return result;
    }

    /// <summary>
    ///     Opens the given file.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="fileNodeDescriptor">The node descriptor of the File node to open.</param>
    /// <param name="openFileModes">The open file modes.</param>
    /// <returns>
    ///     The file handle.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UAFileHandle OpenFile(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
    {
        var id = GroupingCounter.Next();
        // The open modes are logged before the file is opened, so the trace shows which modes a
        // failed open asked for.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileNodeDescriptor {3}, openFileModes {4}",
            id, "OpenFile", endpointDescriptor, fileNodeDescriptor, openFileModes);
        UAFileHandle result;
        try
        {
            result = _innerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, fileNodeDescriptor {3}, openFileModes {4} -> *** " +
                                                            "{5}", id, "OpenFile", endpointDescriptor, fileNodeDescriptor,
                openFileModes, exception.InnerException);
            throw;
        }

        // The returned handle appears in this line. Later reads, writes and closes log the same
        // handle, which lets one file session be followed through the trace.
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, openFileModes {4} -> {5}",
            id, "OpenFile", endpointDescriptor, fileNodeDescriptor, openFileModes, result);
        return result;
    }

    /// <summary>
    ///     Reads data from file.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="fileNodeDescriptor">The node descriptor of the File node.</param>
    /// <param name="fileHandle">The file handle.</param>
    /// <param name="length">The number of bytes to be read.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="endpointDescriptor" /> argument is <c>null</c>.</exception>
    /// <exception cref="ObjectDisposedException">
    ///     <i>this</i> instance has been disposed of before completion of this method.
    /// </exception>
    /// <exception cref="OperationException">The OPC operation failed.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public byte[] ReadFile(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
        [ValueLimits(1, int.MaxValue)] int length)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle " +
                                                          "{4}, length {5}", id, "ReadFile", endpointDescriptor,
            fileNodeDescriptor, fileHandle, length);
        byte[] result;
        try
        {
            result = _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle " +
                                                            "{4}, length {5} -> *** {6}", id, "ReadFile",
                endpointDescriptor, fileNodeDescriptor, fileHandle, length, exception.InnerException);
            throw;
        }

        // The Information line gives the requested length and the actual byte count. For example,
        // asking for 4096 and getting 100 logs "length 4096 -> [100]".
        TraceSource.TraceInformation(
            "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, length " +
            "{5} -> [{6}]", id, "ReadFile", endpointDescriptor, fileNodeDescriptor, fileHandle, length, result.Length);
        // The raw byte array goes only to the Verbose line.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, " +
                                                          "length {5} -> {6}", id, "ReadFile", endpointDescriptor,
            fileNodeDescriptor, fileHandle, length, result);
        return result;
    }

    /// <summary>
    ///     Sets the file position - synchronous execution.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="fileNodeDescriptor">The node descriptor of the File node.</param>
    /// <param name="fileHandle">The file handle.</param>
    /// <param name="position">Position in the file.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="endpointDescriptor" /> argument is <c>null</c>.</exception>
    /// <exception cref="ObjectDisposedException">
    ///     <i>this</i> instance has been disposed of before completion of this method.
    /// </exception>
    /// <exception cref="OperationException">The OPC operation failed.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void SetFilePosition(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
        [ValueLimits(0, long.MaxValue)] long position)
    {
        var id = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, " +
                                                          "position {5}", id, "SetFilePosition", endpointDescriptor, fileNodeDescriptor,
            fileHandle, position);
        try
        {
            _innerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, " +
                                                            "position {5} -> *** {6}", id, "SetFilePosition", endpointDescriptor,
                fileNodeDescriptor, fileHandle, position, exception.InnerException);
            throw;
        }

        TraceSource.TraceInformation(
            "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, position {5} ->",
            id, "SetFilePosition", endpointDescriptor, fileNodeDescriptor, fileHandle, position);
    }

    /// <summary>
    ///     Writes data to file.
    /// </summary>
    /// <param name="endpointDescriptor">
    ///     The endpoint descriptor - use <see cref="UAEndpointDescriptor.Empty" /> for file operations on local file system.
    /// </param>
    /// <param name="fileNodeDescriptor">The node descriptor of the File node.</param>
    /// <param name="fileHandle">The file handle.</param>
    /// <param name="data">The array containing the data to be written.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="endpointDescriptor" /> argument is <c>null</c>.</exception>
    /// <exception cref="ObjectDisposedException">
    ///     <i>this</i> instance has been disposed of before completion of this method.
    /// </exception>
    /// <exception cref="OperationException">The OPC operation failed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void WriteFile(
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle,
        byte[] data)
    {
        var id = GroupingCounter.Next();
        // The data buffer is left out of the argument line, so the descriptors can be read without
        // the payload.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: " +
                                                          "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}", id,
            "WriteFile", endpointDescriptor, fileNodeDescriptor, fileHandle);
        // The payload is logged on its own Verbose line, through the array's own string form.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: data {2}", id, "WriteFile", data);
        try
        {
            _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
        }
        catch (UAException exception)
        {
            // On failure, only the data length is recorded, in brackets. For example, 512 bytes
            // appear as "data [512]".
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: " +
                                                            "endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, data " +
                                                            "[{5}] -> *** {6}", id, "WriteFile", endpointDescriptor,
                fileNodeDescriptor, fileHandle, data.Length, exception.InnerException);
            throw;
        }

        // Only the number of bytes written is logged at Information level.
        TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, data " +
                                     "[{5}] ->", id, "WriteFile", endpointDescriptor, fileNodeDescriptor, fileHandle,
            data.Length);
    }
        
    #endregion

    #region BaseLib.Instrumentation.ITraceable implementation

    /// <summary>
    ///     Gets the value identifying the group to which this object belongs when tracing.
    /// </summary>
    public BaseLib.Identification.Luid TracingLineage { get; }

    /// <summary>
    ///     Gets the counter determining whether to trace an event.
    /// </summary>
    [NotNull]
    protected BaseLib.Identification.LongObjectCounter<BaseLib.Identification.Luid> GroupingCounter { get; }

    #endregion
}

#endregion
