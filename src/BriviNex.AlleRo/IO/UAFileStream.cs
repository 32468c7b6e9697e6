using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.OperationModel;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.IO;

/// <summary>
/// <c>System.IO.Stream</c> that accesses an OPC UA file node through an <see cref="IEasyUAFileTransfer"/>.
/// </summary>
[SurfacesPubliclyAttribute(typeof(Stream))]
internal class UAFileStream : Stream
{
    #region Constants

    /// <summary>
    /// This matches the mode passed by the constructor that takes no mode.
    /// </summary>
    public const UAOpenFileModes DefaultOpenFileMode = UAOpenFileModes.Read;

    #endregion

    #region Construction

    /// <summary>
    /// Constructor (read mode).
    /// </summary>
    /// <param name="fileTransfer"></param>
    /// <param name="endpointDescriptor"></param>
    /// <param name="fileNodeId"></param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public UAFileStream(
        [NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeId fileNodeId) :
        this(
            Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
            Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Check.PassThroughNonNull(fileNodeId, nameof(fileNodeId)),
            UAOpenFileModes.Read)
    {
    }

    /// <summary>
    /// Constructor (explicit mode).
    /// </summary>
    /// <param name="fileTransfer"></param>
    /// <param name="endpointDescriptor"></param>
    /// <param name="fileNodeId"></param>
    /// <param name="openFileModes"></param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public UAFileStream(
        [NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeId fileNodeId,
        UAOpenFileModes openFileModes) :
        this(
            Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
            Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            openFileModes.HasFlag(UAOpenFileModes.Read),
            openFileModes.HasFlag(UAOpenFileModes.Write),
            Check.PassThroughNonNull(fileNodeId, nameof(fileNodeId)),
            OpenFile(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
                Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
                Check.PassThroughNonNull(fileNodeId, nameof(fileNodeId)),
                openFileModes))
    {
    }

    /// <summary>
    /// Experimental constructor.
    /// </summary>
    /// <param name="fileTransfer"></param>
    /// <param name="endpointDescriptor"></param>
    /// <param name="canRead"></param>
    /// <param name="canWrite"></param>
    /// <param name="fileNodeId"></param>
    /// <param name="fileHandle"></param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public UAFileStream(
        [NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        bool canRead,
        bool canWrite,
        [NotNull] UANodeId fileNodeId,
        [NotNull] UAFileHandle fileHandle)
    {
        // This constructor opens nothing; the caller hands over an open handle, and the stream
        // takes ownership of it and closes it on Dispose.
        CanRead = canRead;
        CanWrite = canWrite;
        EndpointDescriptor = endpointDescriptor;
        FileNodeId = fileNodeId;
        FileHandle = fileHandle;

        _fileTransfer = fileTransfer;
    }

    /// <summary>
    /// Creates an <see cref="UAFileStream"/> from a newly created OPC UA file.
    /// </summary>
    /// <param name="fileTransfer"></param>
    /// <param name="endpointDescriptor"></param>
    /// <param name="directoryNodeDescriptor"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [NotNull]
    public static UAFileStream CreateAndOpenFile(
        [NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] string fileName)
    {
        (UANodeId fileNodeId, UAFileHandle fileHandle) resultTuple;
        try
        {
            // Passing true asks the server to open the new file as well as create it, and the
            // handle returned is used as-is with both reading and writing on.
            resultTuple = fileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, true);
        }
        catch (UAException ex)
        {
            // Only the inner exception is kept as the cause, so the outer UAException message is
            // lost from the IOException chain.
            throw new IOException(
                    $"Error creating an OPC UA file \"{fileName}\" in directory node {directoryNodeDescriptor} on \"{endpointDescriptor}\".",
                    ex.InnerException!)
                .SetErrorId("BriviNex.{30269866}");
        }

        // A newly created file is always opened for both reading and writing, whatever the
        // directory or file name.
        return new UAFileStream(
            fileTransfer,
            endpointDescriptor,
            true,
            true,
            resultTuple.fileNodeId,
            resultTuple.fileHandle);
    }

    [NotNull]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    private static UAFileHandle OpenFile(
        [NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeId fileNodeId,
        UAOpenFileModes openFileModes)
    {
        var operationResult = ValueResult.PerformOperation(() =>
            fileTransfer.OpenFile(endpointDescriptor, fileNodeId, openFileModes));
        // FileNotFoundException is thrown only when the reference error names the same endpoint
        // and this exact node; any other failure becomes IOException.
        if (!operationResult.Succeeded)
        {
            var uaInvalidReferenceException = operationResult.Exception as UAInvalidReferenceException;
            if (uaInvalidReferenceException != null)
                if (uaInvalidReferenceException.EndpointDescriptor == endpointDescriptor)
                    if (uaInvalidReferenceException.NodeDescriptor?.NodeId == fileNodeId)
                    {
                        // nonexistent OPC file
                        throw new FileNotFoundException(
                                $"OPC UA file node \"{fileNodeId}\" not found on \"{endpointDescriptor}\".",
                                operationResult.Exception!)
                            .SetErrorId("BriviNex.{9D82449C}");
                    }

            // All other cases - IOException
            throw new IOException(
                    $"Error opening an OPC UA file stream \"{fileNodeId}\" on \"{endpointDescriptor}\" with mode \"{openFileModes}\".",
                    operationResult.Exception!)
                .SetErrorId("BriviNex.{DC095F8F}");
        }

        return operationResult.Value;
    }

    #endregion

    #region Implementation of System.IO.Stream

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether the current stream supports reading.
    /// </summary>
    /// <remarks>
    /// This corresponds to open mode <see cref="UAOpenFileModes.Read"/>, which must be specified when opening the stream.
    /// </remarks>
    public override bool CanRead { get; }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether the current stream supports seeking.
    /// </summary>
    public override bool CanSeek => true;

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether the current stream supports writing.
    /// </summary>
    /// <remarks>
    /// This corresponds to open mode <see cref="UAOpenFileModes.Write"/>, which must be specified when opening the stream.
    /// </remarks>
    public override bool CanWrite { get; }

    /// <summary>
    /// When overridden in a derived class, gets the length in bytes of the stream.
    /// </summary>
    public override long Length
    {
        get
        {
            if (FileHandle == null)
            {
                throw new ObjectDisposedException(GetType().FullName,
                        "Cannot get length of an OPC UA file stream that was already closed.")
                    .SetErrorId("BriviNex.{279847AA}");
            }

            // Brute force approach. This does not invalidate timestamps on the file, but there are two unwanted side effects:
            // 1. Current position is changed to the end of file.
            // 2. Current position will be restored before we do anything about it. This includes also restoring the
            // "current manual position", in case this stream was opened with manual positioning.
            long result;
            // Position is read and written through the server, so Length costs several round trips
            // and leaves the position changed if the restore in the finally block fails.
            var savedPosition = Position;
            try
            {
                // Set to a huge position
                Position = Int64.MaxValue;

                result = Position;
            }
            finally
            {
                try // Finally is not called inevitably on StackOverflowException - but we will not swallow it here.
                {
                    // The restore comes last, so even when measuring the length throws, the
                    // caller's position is reset where the server allows it.
                    Position = savedPosition;
                }
                catch // Do not overwrite a possible exceptional exit from the "try"
                {
                }
            }

            return result;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets or sets the position within the current stream.
    /// </summary>
    /// <remarks>
    /// Note that <see cref="Position"/> is ignored when the <see cref="IEasyUAFileTransfer.FileReadWriteOption"/> has
    /// a value of <see cref="UAFileReadWriteModes.Automatic"/>.
    /// </remarks>
    public override long Position
    {
        // ReSharper disable once PossibleInvalidOperationException
        get
        {
            // The handle is copied to a local so the null check and the lambda see the same value
            // even if Dispose clears the property meanwhile.
            var fileHandle = FileHandle;
            if (fileHandle == null)
            {
                throw new ObjectDisposedException(GetType().FullName,
                        "Cannot get position of an OPC UA file stream that was already closed.")
                    .SetErrorId("BriviNex.{2EEF92AB}");
            }

            var operationResult = ValueResult.PerformOperation(() =>
                _fileTransfer.GetFilePosition(EndpointDescriptor, FileNodeId,
                    fileHandle)); // Since "var" doesn't play well with lambdas
            if (!operationResult.Succeeded)
            {
                throw new IOException(
                        $"Error getting position of an OPC UA file stream \"{FileNodeId}\" on \"{EndpointDescriptor}\".",
                        operationResult.Exception!)
                    .SetErrorId("BriviNex.{4AD4E845}");
            }

            return operationResult.Value;
        }

        set
        {
            var fileHandle = FileHandle;
            if (fileHandle == null)
            {
                throw new ObjectDisposedException(GetType().FullName,
                        "Cannot set position of an OPC UA file stream that was already closed.")
                    .SetErrorId("BriviNex.{6E2EB1BE}");
            }

            var operationResult = OperationResult.PerformOperation<UAException>(() =>
                _fileTransfer.SetFilePosition(EndpointDescriptor, FileNodeId, fileHandle, value));
            if (!operationResult.Succeeded)
            {
                throw new IOException(
                        $"Error setting position of an OPC UA file stream \"{FileNodeId}\" on \"{EndpointDescriptor}\".",
                        operationResult.Exception!)
                    .SetErrorId("BriviNex.{972B4691}");
            }
        }
    }

    /// <summary>
    /// When overridden in a derived class, clears all buffers for this stream and causes any buffered data to be written to the underlying device.
    /// </summary>
    public override void Flush()
    {
    }

    /// <summary>
    /// When overridden in a derived class, sets the position within the current stream.
    /// </summary>
    /// <param name="offset"></param>
    /// <param name="origin"></param>
    /// <returns></returns>
    /// <remarks>
    /// Note that seeking is possible even when the <see cref="IEasyUAFileTransfer.FileReadWriteOption"/> has a value of
    /// <see cref="UAFileReadWriteModes.Automatic"/>, even though later read or write operation will otherwise ignore
    /// the <see cref="Position"/>.
    /// </remarks>
    public override long Seek(long offset, SeekOrigin origin)
    {
        switch (origin)
        {
            case SeekOrigin.Begin:
                Position = offset;
                break;
            case SeekOrigin.Current:
                // This reads the position and then writes it, which is two server calls, and both
                // can throw IOException or ObjectDisposedException.
                Position += offset;
                break;
            case SeekOrigin.End:
                // Position is Length plus offset, so a negative offset moves back from the end:
                // for a 100-byte file, Seek(-10, End) gives 90.
                Position = Length + offset;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(origin), origin, null!)
                    .SetErrorId("BriviNex.{C9597E0C}");
        }

        // The position is read again from the server rather than worked out here, so the value
        // returned is what the server reports.
        return Position;
    }

    /// <summary>
    /// Sets the length of the current stream.
    /// </summary>
    /// <param name="value"></param>
    /// <remarks>
    /// Changing the length of an OPC UA file stream is not supported; the method raises <see cref="IOException"/>
    /// whenever <paramref name="value"/> differs from the current length.
    /// </remarks>
    public override void SetLength(long value)
    {
        // This may look a bit weird, but sets a good precedent regarding diagnostics and recommended practices.
        Always.Requires(value >= 0, nameof(value));

        if (FileHandle == null)
        {
            throw new ObjectDisposedException(GetType().FullName,
                    "Cannot set length of an OPC UA file stream that was already closed.")
                .SetErrorId("BriviNex.{D8CFCDF3}");
        }

        // A value equal to the length passes as a no-op, and any other value throws, so SetLength
        // never changes the file.
        long length = Length;
        if (value < length)
        {
            throw new IOException(
                    $"Truncating an OPC UA file stream is not supported.")
                .SetErrorId("BriviNex.{8E455E1A}");
        }

        if (value > length)
        {
            throw new IOException(
                    $"Expanding an OPC UA file stream is not supported.")
                .SetErrorId("BriviNex.{EC36B90D}");
        }

        // Nothing to do.
    }

    /// <summary>
    /// When overridden in a derived class, reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="offset"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">Method is invoked with <paramref name="buffer"/> being <b>null</b>.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Method is invoked with <paramref name="count"/> or <paramref name="offset"/> being negative.</exception>
    /// <exception cref="IOException">OPC UA file could not be read.</exception>
    /// <exception cref="NotSupportedException">Method is invoked with <see cref="Stream.CanRead"/> being <b>false</b>.</exception>
    /// <exception cref="ObjectDisposedException">Method is invoked after the stream was disposed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public override int Read(byte[] buffer, [ValueLimits(0)] int offset, [ValueLimits(0)] int count)
    {
        Always.RequiresNotNull(buffer, nameof(buffer));
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Always.Requires(offset + count <= buffer.Length, nameof(count));

        // The mode check comes before the closed check, so a stream without read access reports
        // NotSupportedException even after it has been closed.
        if (!CanRead)
        {
            throw new NotSupportedException(
                    "The OPC UA file stream has not been opened for reading.")
                .SetErrorId("BriviNex.{9D0501AB}");
        }

        var fileHandle = FileHandle;
        if (fileHandle == null)
        {
            throw new ObjectDisposedException(GetType().FullName,
                    "Cannot read from an OPC UA file stream that was already closed.")
                .SetErrorId("BriviNex.{D214D5C5}");
        }

        byte[] data;
        // A zero count makes no server call, so reading zero bytes succeeds without a request to
        // the server.
        if (count == 0)
            data = Array.Empty<byte>();
        else
        {
            var operationResult = ValueResult.PerformOperation(() =>
                _fileTransfer.ReadFile(EndpointDescriptor, FileNodeId, fileHandle,
                    count)); // Since "var" doesn't play well with lambdas
            if (!operationResult.Succeeded)
            {
                throw new IOException(
                        $"Error reading an OPC UA file stream \"{FileNodeId}\" on \"{EndpointDescriptor}\".",
                        operationResult.Exception!)
                    .SetErrorId("BriviNex.{1BED45C3}");
            }

            // The server may return fewer bytes than asked for; the shorter length is what this
            // method returns, and zero means end of file.
            data = operationResult.Value;
        }

        int bytesRead = data.Length;
        // The checks above make offset plus count at most the buffer length, so as long as the
        // server returns at most count bytes, the copy fits.
        data.CopyTo(buffer, offset);

        return bytesRead;
    }

    /// <summary>
    /// When overridden in a derived class, writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="offset"></param>
    /// <param name="count"></param>
    /// <exception cref="ArgumentNullException">Method is invoked with <paramref name="buffer"/> being <b>null</b>.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Method is invoked with <paramref name="count"/> or <paramref name="offset"/> being negative.</exception>
    /// <exception cref="IOException">OPC UA file could not be written.</exception>
    /// <exception cref="NotSupportedException">Method is invoked with <see cref="Stream.CanWrite"/> being <b>false</b>.</exception>
    /// <exception cref="ObjectDisposedException">Method is invoked after the stream was disposed.</exception>
    /// <remarks>
    /// Unless in the <b>Automatic</b> value of the <see cref="IEasyUAFileTransfer.FileReadWriteOption"/>, the method
    /// uses the value of <see cref="Stream.Position"/>. After the method returns, the value of <see cref="Stream.Position"/>
    /// is <paramref name="count"/> bytes larger than before this method is called.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public override void Write(byte[] buffer, [ValueLimits(0)] int offset, [ValueLimits(0)] int count)
    {
        Always.RequiresNotNull(buffer, nameof(buffer));
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Always.Requires(offset + count <= buffer.Length, nameof(count));

        if (!CanWrite)
        {
            throw new NotSupportedException(
                    "The OPC UA file stream has not been opened for writing.")
                .SetErrorId("BriviNex.{035B893F}");
        }

        var fileHandle = FileHandle;
        if (fileHandle == null)
        {
            throw new ObjectDisposedException(GetType().FullName,
                    "Cannot write to an OPC UA file stream that was already closed.")
                .SetErrorId("BriviNex.{6B9158A7}");
        }

        // Only the slice from offset of count bytes is sent, and a zero count still goes to the
        // server as an empty write.
        var data = buffer.GetSection(offset, count);

        var operationResult = OperationResult.PerformOperation<UAException>(() =>
            _fileTransfer.WriteFile(EndpointDescriptor, FileNodeId, fileHandle,
                data)); // Since "var" doesn't play well with lambdas
        if (!operationResult.Succeeded)
        {
            throw new IOException(
                    $"Error writing an OPC UA file stream \"{FileNodeId}\" on \"{EndpointDescriptor}\".",
                    operationResult.Exception!)
                .SetErrorId("BriviNex.{054113DD}");
        }
    }

    /// <summary>
    /// Releases the unmanaged resources used and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing"></param>
    /// <remarks>
    /// The method closes the OPC UA file.
    /// </remarks>
    protected override void Dispose(bool disposing)
    {
        // The handle is closed before the base Dispose runs, and a second Dispose does nothing
        // because the handle is already null.
        CloseFileHandle();

        base.Dispose(disposing);
    }

    #endregion

    #region Auxiliary methods

    private void CloseFileHandle()
    {
        // The property is cleared before the server call, so a failed or throwing close still
        // leaves the stream marked as closed.
        var fileHandle = FileHandle;
        FileHandle = null;
        if (fileHandle != null)
        {
            // A UAException from CloseFile is captured and dropped, so Dispose does not throw for
            // a failed server close.
            OperationResult.PerformOperation<UAException>(() =>
                _fileTransfer.CloseFile(EndpointDescriptor, FileNodeId,
                    fileHandle)); // Since "var" doesn't play well with lambdas
            // The local handle is disposed even when the server close failed.
            fileHandle.Dispose();
        }
    }

    #endregion

    #region Instance fields

    [NotNull]
    private readonly IEasyUAFileTransfer _fileTransfer;

    #endregion

    #region Instance properties

    /// <summary>
    /// Gets the endpoint descriptor.
    /// </summary>
    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor { get; }

    /// <summary>
    /// Gets the OPC UA file node ID.
    /// </summary>
    [NotNull]
    public UANodeId FileNodeId { get; }

    /// <summary>
    /// Gets the OPC UA file open handle.
    /// </summary>
    /// <remarks>
    /// The value becomes <b>null</b> when the file is closed, which also happens when this stream is disposed.
    /// </remarks>
    [CanBeNull]
    public UAFileHandle? FileHandle { get; private set; } = null;

    #endregion

    #region Object invariant

    [UsedImplicitly]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private void ObjectInvariant()
    {
    }

    #endregion
}
