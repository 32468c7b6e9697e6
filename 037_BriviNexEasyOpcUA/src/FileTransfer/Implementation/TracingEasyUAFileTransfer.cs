/*
 * Wraps another IEasyUAFileTransfer and passes each file operation through to it unchanged,
 * writing trace events around every file call through one static TraceSource. Each call draws an
 * event id from a counter seeded with the tracing lineage, so the request entry, any error entry
 * and the completion entry of that call can be matched in the log. Only UAException is caught; it
 * is traced at Error level and rethrown, so callers get the same results and exceptions as from
 * the inner object alone. Results of list or array type are traced as a count at Information level
 * and in full at Verbose level.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel.Generic;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation
{
    /// <summary>
    /// Decorator that mirrors the interface one to one and adds only tracing. It also implements
    /// ITraceable, so a further tracing layer wrapped around this one picks up the same lineage
    /// through the constructor check below.
    /// </summary>
    internal class TracingEasyUAFileTransfer: IEasyUAFileTransfer, ITraceable
    {
        #region New instance members

        /// <summary>
        /// Source of the per-call event ids. It is created once per instance from TracingLineage,
        /// so every id this wrapper hands out belongs to its lineage. All calls made through the
        /// instance draw from this one counter. It is protected, so a derived class can draw ids
        /// from the same sequence.
        /// </summary>
        [NotNull]
        protected LongObjectCounter<Luid> GroupingCounter { get; }

        #endregion

        #region Implementation of ITraceable

        /// <summary>
        /// Identifier that groups this wrapper's trace events. It is copied from the inner object
        /// when that object is traceable, so stacked tracing layers share one lineage; otherwise
        /// the constructor creates a fresh one.
        /// </summary>
        public Luid TracingLineage { get; }

        #endregion

        #region Instance constructor

        /// <summary>
        /// The inner object is disposed together with this wrapper, so the caller hands its
        /// lifetime over here.
        /// </summary>
        public TracingEasyUAFileTransfer(
            [NotNull]
            IEasyUAFileTransfer innerFileTransfer)
        {
            _innerFileTransfer = innerFileTransfer;
            // The as-cast yields null for an inner object that does not implement ITraceable. The
            // ?. operator then gives null as well, and ?? falls back to Luid.NewLuid(), so this
            // layer gets a lineage of its own.
            this.TracingLineage = (innerFileTransfer as ITraceable)?.TracingLineage ?? Luid.NewLuid();

            // This must run after TracingLineage is assigned, because the counter is seeded with
            // the lineage chosen on the line above.
            this.GroupingCounter = new LongObjectCounter<Luid>(this.TracingLineage);
        }

        #endregion

        #region IDisposable implementation
        
        /// <summary>
        /// Forwards disposal without writing any trace event. Apart from the inner reference and
        /// the counter, the instance holds nothing; the TraceSource is static and stays alive.
        /// </summary>
        public void Dispose()
        {
            _innerFileTransfer.Dispose();
        }

        #endregion

        #region IEasyUAFileTransfer implementation

        /// <summary>
        /// Void operation. Its trace shows the request, then either an error entry or a bare
        /// '-&gt;' that marks completion.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void CloseFile(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? fileNodeDescriptor,
            UAFileHandle fileHandle)
        {
            // Taking the id first ties together the Verbose request entry, the Error entry and the
            // Information entry of this one call. Every other method repeats this step.
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            // The request is traced at Verbose level with every argument. The standard formatting
            // renders a null argument as empty text, so 'endpointDescriptor ,' in the log means
            // null was passed.
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}", eventId,
                    nameof(CloseFile), endpointDescriptor, fileNodeDescriptor, fileHandle);

            // Only UAException is caught. ArgumentNullException, ObjectDisposedException and any
            // other exception from the inner object pass straight through, with only the Verbose
            // request entry written for that call.
            try
            {
                _innerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
            }
            catch (UAException exception)
            {
                // The error entry appends '-> ***' followed by the exception's InnerException, not
                // the UAException itself. It reuses the same event id, so it lines up with the
                // request entry above.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4} -> *** {5}", eventId,
                    nameof(CloseFile), endpointDescriptor, fileNodeDescriptor, fileHandle,
                        exception.InnerException);
                // A bare throw rethrows the same exception object and keeps its original stack
                // trace, so the caller sees exactly what the inner object threw.
                throw;
            }

            // Reached only when the inner call returned normally. A trailing '->' with nothing
            // after it marks completion of a void method. TraceInformation writes at Information
            // level, so a switch set to Information shows completions and errors but not the
            // Verbose request entries.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4} ->", eventId,
                nameof(CloseFile), endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        /// <summary>
        /// Returns the node id produced by the inner object unchanged. The wrapper neither checks
        /// nor changes directoryName.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId CreateDirectory(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor,
            string directoryName)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, directoryName {4}", eventId,
                    nameof(CreateDirectory), endpointDescriptor, directoryNodeDescriptor, directoryName);

            // Declared outside the try so that it can be used after the catch. Definite assignment
            // holds because the catch block always rethrows, so code after the try only runs when
            // the assignment happened.
            UANodeId result;
            try
            {
                result = _innerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, directoryName {4} -> *** {5}", eventId,
                    nameof(CreateDirectory), endpointDescriptor, directoryNodeDescriptor, directoryName,
                        exception.InnerException);
                throw;
            }

            // For example, a call with directoryName logs traces '... directoryName logs -> '
            // followed by the returned node id as its ToString renders it. The same id ties this
            // entry to the request entry.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, directoryName {4} -> {5}", eventId,
                nameof(CreateDirectory), endpointDescriptor, directoryNodeDescriptor, directoryName,
                    result);
            return result;
        }

        /// <summary>
        /// The node id and the file handle come back together as a named tuple. The tuple is traced
        /// and returned as one value.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public (UANodeId NodeId, UAFileHandle FileHandle) CreateFile(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor,
            string fileName,
            bool openFile)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4}, openFile {5}", eventId,
                    nameof(CreateFile), endpointDescriptor, directoryNodeDescriptor, fileName, openFile);

            (UANodeId NodeId, UAFileHandle FileHandle) result;
            try
            {
                // The tuple from the inner object is passed on as is. The wrapper does not look at
                // either element, whatever openFile was.
                result = _innerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4}, openFile {5} -> *** {6}", eventId,
                    nameof(CreateFile), endpointDescriptor, directoryNodeDescriptor, fileName, openFile,
                        exception.InnerException);
                throw;
            }

            // The tuple is traced as a single format item, which a ValueTuple renders as its two
            // elements in parentheses separated by a comma. openFile prints as True or False.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4}, openFile {5} -> {6}", eventId,
                nameof(CreateFile), endpointDescriptor, directoryNodeDescriptor, fileName, openFile,
                    result);
            return result;
        }

        /// <summary>
        /// Void operation like CloseFile. The node to delete is given by id, and the directory by
        /// descriptor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Delete(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor,
            UANodeId existingFileOrDirectoryNodeId)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId {4}", eventId,
                    nameof(Delete), endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);

            try
            {
                // Both identifying arguments go to the inner object in the order received. The
                // wrapper never resolves or checks either one.
                _innerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId {4} -> *** {5}", eventId,
                    nameof(Delete), endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId,
                        exception.InnerException);
                throw;
            }

            // Completion of a void call is shown by the trailing '->' with no result after it, the
            // same marker CloseFile uses.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId {4} ->", eventId,
                nameof(Delete), endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
        }

        /// <summary>
        /// The result type is nullable, so a null result is treated as a normal outcome, not as an
        /// error.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor? FindDirectory(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor,
            string directoryName)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, directoryName {4}", eventId,
                    nameof(FindDirectory), endpointDescriptor, directoryNodeDescriptor, directoryName);

            // A null return from the inner object takes the normal path. It is traced with nothing
            // after '->' and returned as is; only exceptions take the Error path.
            UANodeDescriptor? result;
            try
            {
                result = _innerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, directoryName {4} -> *** {5}", eventId,
                    nameof(FindDirectory), endpointDescriptor, directoryNodeDescriptor, directoryName,
                        exception.InnerException);
                throw;
            }

            // Because null formats as empty text, 'directoryName x -> ' with nothing following in
            // the log means the lookup returned null.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, directoryName {4} -> {5}", eventId,
                nameof(FindDirectory), endpointDescriptor, directoryNodeDescriptor, directoryName,
                    result);
            return result;
        }

        /// <summary>
        /// Same pattern as FindDirectory, here for a file name inside the given directory. A null
        /// result is returned and traced, not turned into an exception.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor? FindFile(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor,
            string fileName)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4}", eventId,
                    nameof(FindFile), endpointDescriptor, directoryNodeDescriptor, fileName);

            UANodeDescriptor? result;
            try
            {
                // The descriptor or null comes straight from the inner object. The wrapper adds no
                // caching between repeated lookups of the same name.
                result = _innerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4} -> *** {5}", eventId,
                    nameof(FindFile), endpointDescriptor, directoryNodeDescriptor, fileName,
                        exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, fileName {4} -> {5}", eventId,
                nameof(FindFile), endpointDescriptor, directoryNodeDescriptor, fileName,
                    result);
            return result;
        }

        /// <summary>
        /// Takes an object node instead of a directory node. As with the other Find methods, a
        /// nullable result is passed back untouched.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor? FindFileSystem(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? objectNodeDescriptor)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, objectNodeDescriptor {3}", eventId,
                    nameof(FindFileSystem), endpointDescriptor, objectNodeDescriptor);

            UANodeDescriptor? result;
            try
            {
                // The format strings here use indexes only up to {4}, because this method has two
                // arguments instead of three. Keep the indexes in step if parameters change.
                result = _innerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, objectNodeDescriptor {3} -> *** {4}", eventId,
                    nameof(FindFileSystem), endpointDescriptor, objectNodeDescriptor,
                        exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, objectNodeDescriptor {3} -> {4}", eventId,
                nameof(FindFileSystem), endpointDescriptor, objectNodeDescriptor,
                    result);
            return result;
        }

        /// <summary>
        /// Looks upward from a file or directory node. The null and error handling are the same as
        /// the other Find methods.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor? FindParentDirectory(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? fileOrDirectoryNodeDescriptor)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileOrDirectoryNodeDescriptor {3}", eventId,
                    nameof(FindParentDirectory), endpointDescriptor, fileOrDirectoryNodeDescriptor);

            UANodeDescriptor? result;
            try
            {
                // Whatever the inner object returns, including null, is traced and returned
                // without checks.
                result = _innerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, fileOrDirectoryNodeDescriptor {3} -> *** {4}", eventId,
                    nameof(FindParentDirectory), endpointDescriptor, fileOrDirectoryNodeDescriptor,
                        exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileOrDirectoryNodeDescriptor {3} -> {4}", eventId,
                nameof(FindParentDirectory), endpointDescriptor, fileOrDirectoryNodeDescriptor,
                    result);
            return result;
        }

        /// <summary>
        /// Reads the position of an open file. The handle would normally come from OpenFile or
        /// CreateFile, and the wrapper passes it along unchecked.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public long GetFilePosition(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? fileNodeDescriptor,
            UAFileHandle fileHandle)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}", eventId,
                    nameof(GetFilePosition), endpointDescriptor, fileNodeDescriptor, fileHandle);

            long result;
            try
            {
                result = _innerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4} -> *** {5}", eventId,
                    nameof(GetFilePosition), endpointDescriptor, fileNodeDescriptor, fileHandle,
                        exception.InnerException);
                throw;
            }

            // The long result prints as plain decimal, so 'fileHandle h -> 1024' means position
            // 1024.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4} -> {5}", eventId,
                nameof(GetFilePosition), endpointDescriptor, fileNodeDescriptor, fileHandle,
                    result);
            return result;
        }

        /// <summary>
        /// Batch method that returns one ValueResult per requested node. Its attributes list no
        /// UAException, yet the wrapper still catches one, traces it and rethrows it if the inner
        /// object throws it.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<UAFileProperties>[] GetMultipleFileProperties(
            IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
        {
            // One event id covers the whole batch, not each element, so all of its entries share a
            // single id.
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            // The request entry passes the whole list as the format argument. The error and
            // completion entries pass only its Count in brackets, so they stay short for large
            // batches.
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: fileNodeArgumentsArray {2}", eventId,
                    nameof(GetMultipleFileProperties), fileNodeArgumentsArray);

            ValueResult<UAFileProperties>[] result;
            try
            {
                result = _innerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
            }
            catch (UAException exception)
            {
                // If fileNodeArgumentsArray were null, the inner object would be the one to report
                // it, and only a UAException reaches this catch.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: fileNodeArgumentsArray [{2}] -> *** {3}", eventId,
                    nameof(GetMultipleFileProperties), fileNodeArgumentsArray.Count,
                        exception.InnerException);
                throw;
            }

            // The Information entry holds only the counts. For example, 'fileNodeArgumentsArray
            // [3] -> [3]' appears when three nodes are asked for and three results come back.
            TraceSource.TraceInformation("{0} {1}: fileNodeArgumentsArray [{2}] -> [{3}]", eventId,
                nameof(GetMultipleFileProperties), fileNodeArgumentsArray.Count,
                    result.Length);
            // The full result array goes only to a second, Verbose entry, so the bulky form is
            // written only when Verbose is enabled. It shares the event id with the count entry
            // above.
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: fileNodeArgumentsArray [{2}] -> {3}", eventId,
                    nameof(GetMultipleFileProperties), fileNodeArgumentsArray.Count,
                        result);
            return result;
        }

        /// <summary>
        /// Same batch pattern as GetMultipleFileProperties, but each element carries a name string
        /// instead of file properties.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<string>[] GetMultipleNames(
            IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: fileOrDirectoryNodeArgumentsArray {2}", eventId,
                    nameof(GetMultipleNames), fileOrDirectoryNodeArgumentsArray);

            ValueResult<string>[] result;
            try
            {
                // Per-node outcomes are carried inside the returned ValueResult elements. Only an
                // exception thrown by the whole call reaches the catch.
                result = _innerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: fileOrDirectoryNodeArgumentsArray [{2}] -> *** {3}", eventId,
                    nameof(GetMultipleNames), fileOrDirectoryNodeArgumentsArray.Count,
                        exception.InnerException);
                throw;
            }

            // The count entry shows input count and result length in brackets, for example '[2] ->
            // [2]'. The full array follows at Verbose level.
            TraceSource.TraceInformation("{0} {1}: fileOrDirectoryNodeArgumentsArray [{2}] -> [{3}]", eventId,
                nameof(GetMultipleNames), fileOrDirectoryNodeArgumentsArray.Count,
                    result.Length);
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: fileOrDirectoryNodeArgumentsArray [{2}] -> {3}", eventId,
                    nameof(GetMultipleNames), fileOrDirectoryNodeArgumentsArray.Count,
                        result);
            return result;
        }

        /// <summary>
        /// Bool query. The result prints as True or False in the completion entry.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsDirectory(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? nodeDescriptor)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, nodeDescriptor {3}", eventId,
                    nameof(IsDirectory), endpointDescriptor, nodeDescriptor);

            bool result;
            try
            {
                // The answer comes entirely from the inner object. The wrapper keeps no record of
                // earlier answers.
                result = _innerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, nodeDescriptor {3} -> *** {4}", eventId,
                    nameof(IsDirectory), endpointDescriptor, nodeDescriptor,
                        exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, nodeDescriptor {3} -> {4}", eventId,
                nameof(IsDirectory), endpointDescriptor, nodeDescriptor,
                    result);
            return result;
        }

        /// <summary>
        /// Counterpart of IsDirectory with the same trace layout, so entries for both can be read
        /// side by side.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsFile(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? nodeDescriptor)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, nodeDescriptor {3}", eventId,
                    nameof(IsFile), endpointDescriptor, nodeDescriptor);

            bool result;
            try
            {
                // As with IsDirectory, any exception other than UAException leaves only the
                // request entry in the log.
                result = _innerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, nodeDescriptor {3} -> *** {4}", eventId,
                    nameof(IsFile), endpointDescriptor, nodeDescriptor,
                        exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, nodeDescriptor {3} -> {4}", eventId,
                nameof(IsFile), endpointDescriptor, nodeDescriptor,
                    result);
            return result;
        }

        /// <summary>
        /// Returns names, not nodes, as a StringCollection. The trace follows the same
        /// count-then-full pattern as the batch methods.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListDirectoryNames(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}", eventId,
                    nameof(ListDirectoryNames), endpointDescriptor, directoryNodeDescriptor);

            StringCollection result;
            try
            {
                // The collection from the inner object is returned without copying or filtering.
                result = _innerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> *** {4}", eventId,
                    nameof(ListDirectoryNames), endpointDescriptor, directoryNodeDescriptor,
                        exception.InnerException);
                throw;
            }

            // Information shows only result.Count in brackets. For a directory with five
            // subdirectory names it ends in '-> [5]', while the names themselves appear only in
            // the Verbose entry that follows.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> [{4}]", eventId,
                nameof(ListDirectoryNames), endpointDescriptor, directoryNodeDescriptor,
                    result.Count);
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> {4}", eventId,
                    nameof(ListDirectoryNames), endpointDescriptor, directoryNodeDescriptor,
                        result);
            return result;
        }

        /// <summary>
        /// Same as ListDirectoryNames, but for file names in the directory.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListFileNames(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}", eventId,
                    nameof(ListFileNames), endpointDescriptor, directoryNodeDescriptor);

            StringCollection result;
            try
            {
                // The collection is handed back exactly as received. The count and full entries
                // below both describe this one object.
                result = _innerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> *** {4}", eventId,
                    nameof(ListFileNames), endpointDescriptor, directoryNodeDescriptor,
                        exception.InnerException);
                throw;
            }

            // The count entry comes before the full Verbose entry, so with the switch at
            // Information a listing still records how many names came back.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> [{4}]", eventId,
                nameof(ListFileNames), endpointDescriptor, directoryNodeDescriptor,
                    result.Count);
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3} -> {4}", eventId,
                    nameof(ListFileNames), endpointDescriptor, directoryNodeDescriptor,
                        result);
            return result;
        }

        /// <summary>
        /// Single call for both move and copy, chosen by copyObject. The wrapper passes all six
        /// arguments through unchanged.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId MoveOrCopy(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? directoryNodeDescriptor,
            UANodeId existingFileOrDirectoryNodeId,
            UANodeId newDirectoryNodeId,
            bool copyObject,
            string newName)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            // Every argument appears in each entry, so the argument indexes run to {7} and the
            // result or exception index is {8}. Adding a parameter means shifting that last index
            // in all three format strings.
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId {4}, newDirectoryNodeId {5}, copyObject {6}, newName {7}", eventId,
                    nameof(MoveOrCopy), endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);

            UANodeId result;
            try
            {
                result = _innerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId {4}, newDirectoryNodeId {5}, copyObject {6}, newName {7} -> *** {8}", eventId,
                    nameof(MoveOrCopy), endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName,
                        exception.InnerException);
                throw;
            }

            // Completion shows the node id returned for the moved or copied object, together with
            // copyObject printed as True or False.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, directoryNodeDescriptor {3}, existingFileOrDirectoryNodeId {4}, newDirectoryNodeId {5}, copyObject {6}, newName {7} -> {8}", eventId,
                nameof(MoveOrCopy), endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName, result);
            return result;
        }

        /// <summary>
        /// The handle returned here is what CloseFile, ReadFile, WriteFile and the position methods
        /// take later. Matching the handle value in the completion entry against later entries
        /// follows one open file through the log.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAFileHandle OpenFile(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? fileNodeDescriptor,
            UAOpenFileModes openFileModes)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, openFileModes {4}", eventId,
                    nameof(OpenFile), endpointDescriptor, fileNodeDescriptor, openFileModes);

            UAFileHandle result;
            try
            {
                // openFileModes goes to the inner object unchanged, and it prints in the trace
                // through its own ToString.
                result = _innerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, openFileModes {4} -> *** {5}", eventId,
                    nameof(OpenFile), endpointDescriptor, fileNodeDescriptor, openFileModes,
                        exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, openFileModes {4} -> {5}", eventId,
                nameof(OpenFile), endpointDescriptor, fileNodeDescriptor, openFileModes,
                    result);
            return result;
        }

        /// <summary>
        /// The ValueLimits range of 1 to Int32.MaxValue on length is not checked here; length goes
        /// straight to the inner object. An ArgumentOutOfRangeException from the inner object is
        /// not caught, so it leaves no error entry.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public byte[] ReadFile(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? fileNodeDescriptor,
            UAFileHandle fileHandle,
            [ValueLimits(1, Int32.MaxValue)]
            int length)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, length {5}", eventId,
                    nameof(ReadFile), endpointDescriptor, fileNodeDescriptor, fileHandle, length);

            byte[] result;
            try
            {
                // The array returned by the inner object is passed back directly. The wrapper does
                // not copy it.
                result = _innerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, length {5} -> *** {6}", eventId,
                    nameof(ReadFile), endpointDescriptor, fileNodeDescriptor, fileHandle, length,
                        exception.InnerException);
                throw;
            }

            // Information shows only the length of the returned array. For example, 'length 100 ->
            // [42]' means 100 bytes were requested and 42 came back.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, length {5} -> [{6}]", eventId,
                nameof(ReadFile), endpointDescriptor, fileNodeDescriptor, fileHandle, length,
                    result.Length);
            // The byte array itself goes only to this Verbose entry, which shares the event id
            // with the count entry above.
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, length {5} -> {6}", eventId,
                    nameof(ReadFile), endpointDescriptor, fileNodeDescriptor, fileHandle, length,
                        result);
            return result;
        }

        /// <summary>
        /// Like ReadFile, the position limit of 0 to Int64.MaxValue is declared but not checked by
        /// the wrapper. An ArgumentOutOfRangeException from the inner object passes through
        /// untraced.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void SetFilePosition(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? fileNodeDescriptor,
            UAFileHandle fileHandle,
            [ValueLimits(0, Int64.MaxValue)]
            long position)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, position {5}", eventId,
                    nameof(SetFilePosition), endpointDescriptor, fileNodeDescriptor, fileHandle, position);

            try
            {
                // The position is passed on as given. A void result means success is marked only
                // by the trailing '->' below.
                _innerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, position {5} -> *** {6}", eventId,
                    nameof(SetFilePosition), endpointDescriptor, fileNodeDescriptor, fileHandle, position,
                        exception.InnerException);
                throw;
            }

            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, position {5} ->", eventId,
                nameof(SetFilePosition), endpointDescriptor, fileNodeDescriptor, fileHandle, position);
        }

        /// <summary>
        /// Writes a byte array through an open handle. The payload is kept out of the request entry
        /// and traced on its own line.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void WriteFile(
            UAEndpointDescriptor? endpointDescriptor,
            UANodeDescriptor? fileNodeDescriptor,
            UAFileHandle fileHandle,
            byte[] data)
        {
            LongObjectId<Luid> eventId = GroupingCounter.Next();
            // The request entry lists the identifying arguments but leaves out data, so it stays
            // short regardless of payload size.
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}", eventId,
                    nameof(WriteFile), endpointDescriptor, fileNodeDescriptor, fileHandle);
            // The payload gets its own Verbose entry carrying the same event id, so it can be
            // matched with the request line written just before it.
            TraceSource.TraceEvent(
                TraceEventType.Verbose, 0, "{0} {1}: data {2}", eventId,
                    nameof(WriteFile), data);

            try
            {
                _innerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
            }
            catch (UAException exception)
            {
                // The error entry gives only data.Length in brackets, not the bytes, followed by
                // the InnerException of the caught UAException.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, data [{5}] -> *** {6}", eventId,
                    nameof(WriteFile), endpointDescriptor, fileNodeDescriptor, fileHandle, data.Length,
                        exception.InnerException);
                throw;
            }

            // The completion entry repeats the byte count. For example, 'data [512] ->' records a
            // 512-byte write that returned normally.
            TraceSource.TraceInformation("{0} {1}: endpointDescriptor {2}, fileNodeDescriptor {3}, fileHandle {4}, data [{5}] ->", eventId,
                nameof(WriteFile), endpointDescriptor, fileNodeDescriptor, fileHandle, data.Length);
        }

        #endregion

        #region 'TraceSource' convenience property

        /// <summary>
        /// A single static source shared by all instances and looked up once by name. The
        /// attributes declare the source, a SourceSwitch of the same name, and Error as the switch
        /// default. With a SourceSwitch at Error, the Information and Verbose entries written above
        /// are filtered out and only the Error entries are emitted.
        /// </summary>
        [NotNull]
        [TraceSource(@"BriviNex.EasyOpc.UA.IEasyUAFileTransfer")]
        [Switch(@"BriviNex.EasyOpc.UA.IEasyUAFileTransfer", typeof(SourceSwitch), SwitchDescription = "OPC UA file transfer calls.")]
        [SwitchDefault(@"BriviNex.EasyOpc.UA.IEasyUAFileTransfer", "Error")]
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(@"BriviNex.EasyOpc.UA.IEasyUAFileTransfer");

        #endregion

        #region Private fields

        /// <summary>
        /// The target of every forwarded call. It is readonly and assigned once in the constructor,
        /// so a wrapper never switches to a different inner object.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEasyUAFileTransfer _innerFileTransfer;

        /// <summary>
        /// Holds the same name as the literal used in the TraceSource attributes and the lookup
        /// above. Renaming the source means changing all of these together.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.IEasyUAFileTransfer";

        #endregion
    }
}
