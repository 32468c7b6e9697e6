using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.IO.Extensions
{
/// <summary>
/// Extensions for the <see cref="IEasyUAFileTransfer"/> interface (helper IO methods).
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static class IEasyUAFileTransferExtension2
{
    #region Constants

    /// <summary>
    /// The default buffer size used for copying of data.
    /// </summary>
    public const int DefaultCopyBufferSize = 81920; // Copied from the .NET Framework

    /// <summary>
    /// The default buffer size for stream operations.
    /// </summary>
    public const int DefaultStreamBufferSize = 4096; // from the .NET Framework IO.FileStream

    #endregion

    #region CreateStream
    /// <summary>
    /// Creates a new stream (to write an OPC UA file).
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static Stream CreateStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // Uses DefaultStreamBufferSize, 4096 bytes.
        return CreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, DefaultStreamBufferSize);
    }

    /// <summary>
    /// Creates a new stream (to write an OPC UA file).
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IOException))]
    public static Stream CreateStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [ValueLimits(0, int.MaxValue)] int bufferSize)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        // 0 is allowed and disables buffering. Negative values are rejected before any server call
        // is made.
        Always.Requires<ArgumentOutOfRangeException>(bufferSize >= 0, nameof(bufferSize));

        // Get directory descriptor

        // The call can also throw DirectoryNotFoundException, which is intentional.
        var fileDirectoryNodeDescriptor = IOGetDirectory(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor.NamedNodePath);

        // Create & open the file
        var stream = UAFileStream.CreateAndOpenFile(fileTransfer, endpointDescriptor, fileDirectoryNodeDescriptor,
            fileNamedNodeDescriptor.NodeName);
        // A freshly created file has no content, so the wrapper is told it is empty. The
        // UAOpenFileModes used by the open file are chosen inside CreateAndOpenFile, not here.
        return WrapStream(stream, true, bufferSize);
    }
    #endregion

    #region OpenStream
    /// <summary>
    /// Opens a stream (to read an OPC UA file).
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static Stream OpenStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // Defaults to UAOpenFileModes.Read, so the returned stream is not writable and gets no
        // expandable wrapper.
        return OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, UAOpenFileModes.Read);
    }

    /// <summary>
    /// Opens a stream (to read an OPC UA file).
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static Stream OpenStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [ValueLimits(0, int.MaxValue)] int bufferSize)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        // 0 means the caller gets the stream without a BufferedStream.
        Always.Requires<ArgumentOutOfRangeException>(bufferSize >= 0, nameof(bufferSize));

        // Read access with a caller-chosen buffer size.
        return OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, UAOpenFileModes.Read, bufferSize);
    }

    /// <summary>
    /// Opens a stream.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="openFileModes">The open mode for the stream.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static Stream OpenStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        UAOpenFileModes openFileModes)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // Uses DefaultStreamBufferSize, 4096 bytes.
        return OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, openFileModes,
            DefaultStreamBufferSize);
    }

    /// <summary>
    /// Opens a stream.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="openFileModes">The open mode for the stream.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static Stream OpenStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        UAOpenFileModes openFileModes,
        [ValueLimits(0, int.MaxValue)] int bufferSize)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        // 0 disables buffering. Negative values fail before the file is looked up.
        Always.Requires<ArgumentOutOfRangeException>(bufferSize >= 0, nameof(bufferSize));

        // Get file descriptor
        UANodeDescriptor fileNodeDescriptor = IOGetFile(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor);

        // Open the file
        var stream = new UAFileStream(fileTransfer, endpointDescriptor, fileNodeDescriptor.NodeId, openFileModes);
        // guaranteedEmpty is true only when EraseExisting is among the open modes. For example,
        // Write | EraseExisting gives true, while Write | Append or plain Read gives false.
        return WrapStream(stream, openFileModes.HasFlag(UAOpenFileModes.EraseExisting), bufferSize);
    }
    #endregion

    #region OpenOrCreate...
    /// <summary>
    /// Opens an existing file, or creates a new one.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static Stream OpenOrCreateStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // OpenOrCreate with ReadWrite access and a 4096-byte buffer, so an existing file is opened
        // and a missing one is created.
        return OpenOrCreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, FileMode.OpenOrCreate);
    }

    /// <summary>
    /// Opens an existing file, or creates a new one.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="fileMode">Specifies whether a file is created if one does not exist,
    ///  and determines whether the contents of existing files are retained or overwritten.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static Stream OpenOrCreateStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        FileMode fileMode)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // Access defaults to ReadWrite in the next overload.
        return OpenOrCreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, fileMode,
            DefaultStreamBufferSize);
    }

    /// <summary>
    /// Opens an existing file, or creates a new one.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="fileMode">Specifies whether a file is created if one does not exist,
    ///  and determines whether the contents of existing files are retained or overwritten.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static Stream OpenOrCreateStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        FileMode fileMode,
        [ValueLimits(0, int.MaxValue)] int bufferSize)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        // 0 disables buffering.
        Always.Requires<ArgumentOutOfRangeException>(bufferSize >= 0, nameof(bufferSize));

        // ReadWrite is used, so the Read-only mode rule never fails on this path.
        return OpenOrCreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, fileMode,
            FileAccess.ReadWrite, bufferSize);
    }

    /// <summary>
    /// Opens an existing file, or creates a new one.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="fileMode">Specifies whether a file is created if one does not exist,
    ///  and determines whether the contents of existing files are retained or overwritten.</param>
    /// <param name="fileAccess">Usage intent. Only the <see cref="FileAccess.Read"/> and <see cref="FileAccess.ReadWrite"/> are used.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentException"><paramref>fileMode</paramref> specifies a value that is not
    /// <see cref="FileMode.Open"/>, when <paramref>fileAccess</paramref> is <see cref="FileAccess.Read"/>.</exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static Stream OpenOrCreateStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        FileMode fileMode,
        FileAccess fileAccess)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        // Read access is rejected together with Create, CreateNew, Truncate and Append, so with
        // Read only Open and OpenOrCreate pass. The check runs here as well as in the overload it
        // calls, so the error is reported against this caller's arguments.
        Always.Requires(
            fileAccess != FileAccess.Read || fileMode is not (FileMode.Create or FileMode.CreateNew or FileMode.Truncate or FileMode.Append),
            nameof(fileMode));

        // Uses DefaultStreamBufferSize, 4096 bytes.
        return OpenOrCreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, fileMode, fileAccess,
            DefaultStreamBufferSize);
    }

    /// <summary>
    /// Opens an existing file, or creates a new one.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="fileMode">Specifies whether a file is created if one does not exist,
    ///  and determines whether the contents of existing files are retained or overwritten.</param>
    /// <param name="fileAccess">Usage intent. Only the <see cref="FileAccess.Read"/> and <see cref="FileAccess.ReadWrite"/> are used.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentException"><paramref>fileMode</paramref> specifies a value that is not
    /// <see cref="FileMode.Open"/>, when <paramref>fileAccess</paramref> is <see cref="FileAccess.Read"/>.</exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static Stream OpenOrCreateStream(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        FileMode fileMode,
        FileAccess fileAccess,
        [ValueLimits(0, int.MaxValue)] int bufferSize)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        // Same rule as the five-argument overload: any mode that would create, truncate or append
        // is refused with FileAccess.Read. This is an ArgumentException, separate from the
        // ArgumentOutOfRangeException for bufferSize.
        Always.Requires(
            fileAccess != FileAccess.Read || fileMode is not (FileMode.Create or FileMode.CreateNew or FileMode.Truncate or FileMode.Append),
            nameof(fileMode));
        // A bufferSize of 0 is allowed and means no BufferedStream is added.
        Always.Requires<ArgumentOutOfRangeException>(bufferSize >= 0, nameof(bufferSize));

        // Get the 'open' open mode
        UAOpenFileModes openFileModes = UAOpenFileModesUtilities.FromFileModeAndFileAccess(fileMode, fileAccess);

        // Each FileMode decides whether to test for the file first. Create, OpenOrCreate and
        // Append test for it. CreateNew always creates. Open and Truncate always open and need the
        // file to exist.
        switch (fileMode)
        {
            // When the file exists, it is opened with the modes derived from fileMode and
            // fileAccess. When it does not exist, CreateStream is used and those derived modes are
            // not applied, so the new stream gets the same guaranteedEmpty = true as any created
            // file.
            case FileMode.Create:
            case FileMode.OpenOrCreate:
            case FileMode.Append:
            {
                // Open an existing file, or create one.
                // This call can itself throw an IOException
                return IOIsFile(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor)
                    ? OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, openFileModes, bufferSize)
                    : CreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, bufferSize);
            }
            // No existence test is made here, so what happens when the file is already there is
            // decided by CreateAndOpenFile.
            case FileMode.CreateNew:
            {
                // Create a new file
                // This call can itself throw an IOException
                return CreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, bufferSize);
            }
            // The file must already exist. If it does not, IOGetFile throws FileNotFoundException.
            // Any erasing for Truncate comes only from the modes returned by
            // FromFileModeAndFileAccess.
            case FileMode.Open:
            case FileMode.Truncate:
            {
                // Open an existing file, including erasing it (Truncate).
                // This call can itself throw FileNotFound or an IOException
                return OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, openFileModes, bufferSize);
            }
            // Reached only for values outside the defined FileMode members, such as a cast
            // integer.
            default:
            {
                throw new ArgumentOutOfRangeException(nameof(fileMode), fileMode, null).SetErrorId("BriviNex.{5AC51DD9}");
            }
        }
    }
    #endregion

    #region OpenOrCreateStreamWriter
    /// <summary>
    /// Opens an existing file, or creates a new one.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static StreamWriter OpenOrCreateStreamWriter(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // append = false, so the file is opened with FileMode.Create.
        return OpenOrCreateStreamWriter(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, false);
    }

    /// <summary>
    /// Opens an existing file, or creates a new one for writing.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="append">Whether to append to the existing file.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static StreamWriter OpenOrCreateStreamWriter(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        bool append)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // UTF-8 is the default encoding.
        return OpenOrCreateStreamWriter(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, append,
            Encoding.UTF8);
    }

    /// <summary>
    /// Opens an existing file, or creates a new one for writing.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="append">Whether to append to the existing file.</param>
    /// <param name="encoding">The encoding to use for the new file.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static StreamWriter OpenOrCreateStreamWriter(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        bool append,
        [NotNull] Encoding encoding)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(encoding, nameof(encoding));

        // FileAccess.Write passes the Read-only mode check in any FileMode. append selects Append;
        // otherwise Create is used. Either way a missing file is created instead of causing an
        // error.
        Stream stream = OpenOrCreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor,
            append ? FileMode.Append : FileMode.Create, FileAccess.Write);
        // The StreamWriter takes the stream, so disposing the writer also closes the underlying
        // OPC UA file stream.
        return new StreamWriter(stream, encoding);
    }
    #endregion

    #region Open(...)Stream(Reader|Writer)
    /// <summary>
    /// Opens an existing UTF-8 encoded text file for reading.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static StreamReader OpenStreamReader(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // UTF-8 is the default encoding.
        return OpenStreamReader(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, Encoding.UTF8);
    }

    /// <summary>
    /// Opens an existing file for reading.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="encoding">The encoding to use for the existing file.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static StreamReader OpenStreamReader(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [NotNull] Encoding encoding)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(encoding, nameof(encoding));

        Stream stream = OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, UAOpenFileModes.Read);
        // The StreamReader takes the stream, so disposing the reader also closes the remote file
        // stream.
        return new StreamReader(stream, encoding);
    }

    /// <summary>
    /// Opens an existing UTF-8 encoded text file for writing.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static StreamWriter OpenStreamWriter(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // append = false, so existing content is erased through EraseExisting.
        return OpenStreamWriter(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, false);
    }

    /// <summary>
    /// Opens an existing UTF-8 encoded text file for writing.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="append">Whether to append to the existing file.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static StreamWriter OpenStreamWriter(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        bool append)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // UTF-8 is the default encoding.
        return OpenStreamWriter(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, append, Encoding.UTF8);
    }

    /// <summary>
    /// Opens an existing file for writing.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="append">Whether to append to the existing file.</param>
    /// <param name="encoding">The encoding to use for the existing file.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static StreamWriter OpenStreamWriter(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        bool append,
        [NotNull] Encoding encoding)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Unlike OpenOrCreateStreamWriter, this path never creates the file. A missing file
        // surfaces as FileNotFoundException from IOGetFile.
        Stream stream = OpenStreamForWrite(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, append);
        return new StreamWriter(stream, encoding);
    }
    #endregion

    #region ReadAll... , WriteAll...
    /// <summary>
    /// Opens a binary file, reads the contents of the file into a byte array, and closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static byte[] ReadAllBytes(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // The copy defaults to DefaultCopyBufferSize (81920 bytes), not the 4096-byte stream
        // buffer. For example, a 200000-byte file is copied in chunks of at most 81920 bytes.
        return ReadAllBytes(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, DefaultCopyBufferSize);
    }

    /// <summary>
    /// Opens a binary file, reads the contents of the file into a byte array, and closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static byte[] ReadAllBytes(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [ValueLimits(1, int.MaxValue)] int bufferSize)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        // Here bufferSize must be at least 1, not 0 as in the stream overloads, because it is the
        // chunk size used when copying the stream into the array.
        Always.Requires<ArgumentOutOfRangeException>(bufferSize > 0, nameof(bufferSize));

        using Stream stream = OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor);
        return stream.ReadToArrayOfBytes(bufferSize);
    }

    /// <summary>
    /// Opens a file, reads all lines of the file with UTF-8 encoding, and then closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static string ReadAllText(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // UTF-8 is the default encoding.
        return ReadAllText(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, Encoding.UTF8);
    }

    /// <summary>
    /// Opens a file, reads all lines of the file with the specified encoding, and then closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="encoding">The encoding to use for the existing file.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public static string ReadAllText(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [NotNull] Encoding encoding)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Always uses the default copy buffer.
        byte[] bytes = ReadAllBytes(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor);
        // The whole file is read into memory before decoding. Encoding.GetString turns any leading
        // byte order mark into a U+FEFF character instead of dropping it, unlike a StreamReader.
        return encoding.GetString(bytes);
    }

    /// <summary>
    /// Creates a new binary file, writes the specified byte array to the file, and then closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="data">The data to write.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static void WriteAllBytes(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [NotNull] byte[] data)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(data, nameof(data));

        // append = false, so FileMode.Create is used.
        WriteAllBytes(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, data, false);
    }

    /// <summary>
    /// Creates a new binary file, writes the specified byte array to the file, and then closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="data">The data to write.</param>
    /// <param name="append">Whether to append to the existing file.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static void WriteAllBytes(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [NotNull] byte[] data,
        bool append)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(data, nameof(data));

        using Stream stream =
            OpenOrCreateStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor,
                append ? FileMode.Append : FileMode.Create);
        // Data goes through the BufferedStream and reaches the server when the using declaration
        // disposes the stream at the end of the method. If the data length is 0, only the create
        // or truncate takes effect.
        stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Creates a new file with UTF-8 encoding, writes the specified string to the file, and then closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="text">The text to write.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static void WriteAllText(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [NotNull] string text)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(text, nameof(text));

        // append = false, so FileMode.Create is used.
        WriteAllText(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, text, false);
    }

    /// <summary>
    /// Creates a new file with UTF-8 encoding, writes the specified string to the file, and then closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="text">The text to write.</param>
    /// <param name="append">Whether to append to the existing file.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static void WriteAllText(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [NotNull] string text,
        bool append)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(text, nameof(text));

        // UTF-8 is the default encoding.
        WriteAllText(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, text, append, Encoding.UTF8);
    }

    /// <summary>
    /// Creates a new file with the specified encoding, writes the specified string to the file, and then closes the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <param name="text">The text to write.</param>
    /// <param name="append">Whether to append to the existing file.</param>
    /// <param name="encoding">The encoding to use for the existing file.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static void WriteAllText(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        [NotNull] string text,
        bool append,
        [NotNull] Encoding encoding)
    {
        // Argument validation
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));
        Always.RequiresNotNull(text, nameof(text));
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Encoding.GetBytes writes no preamble, so no byte order mark is written. Text written
        // with OpenOrCreateStreamWriter may begin with one. An empty string gives a zero-length
        // array, so the file is still created or truncated.
        byte[] bytes = encoding.GetBytes(text);
        WriteAllBytes(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, bytes, append);
    }
    #endregion

    #region Helpers

    // ExceptionContract: SLOT: UA_GetDirectory
    /// <summary>
    /// Gets the directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="directoryNamedNodePath">The directory (named node) path.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(DirectoryNotFoundException))]
    private static UANodeDescriptor IOGetDirectory(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath)
    {
        try
        {
            // Only UAException is turned into DirectoryNotFoundException. Other exception types
            // pass through unchanged.
            return fileTransfer.GetDirectory(endpointDescriptor, directoryNamedNodePath);
        }
        catch (UAException exception)
        {
            // The UAException's InnerException becomes the inner exception, not the UAException
            // itself. If it has none, the new exception carries no inner exception.
            throw new DirectoryNotFoundException(
                $"Error getting an OPC UA directory: {directoryNamedNodePath} on \"{endpointDescriptor}\".",
                exception.InnerException).SetErrorId("BriviNex.{3D391545}");
        }
    }

    // ExceptionContract: SLOT: UA_GetFile
    /// <summary>
    /// Gets the file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="fileNamedNodeDescriptor">The file (named node) descriptor.</param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(FileNotFoundException))]
    private static UANodeDescriptor IOGetFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        try
        {
            // Only UAException is turned into FileNotFoundException. Other exceptions pass through
            // as thrown.
            return fileTransfer.GetFile(endpointDescriptor, fileNamedNodeDescriptor);
        }
        catch (UAException exception)
        {
            // FileName on the exception is set to NodeName alone, while the message carries the
            // full descriptor and endpoint.
            throw new FileNotFoundException(
                $"Error getting an OPC UA file: {fileNamedNodeDescriptor} on \"{endpointDescriptor}\".",
                fileNamedNodeDescriptor.NodeName, exception.InnerException).SetErrorId("BriviNex.{9A9ED21F}");
        }
    }

    // ExceptionContract: SLOT: UA_IsFile
    /// <summary>
    /// Determines whether the specified node is a file.
    /// </summary>
    /// <param name="fileTransfer">The file transfer.</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="namedNodeDescriptor">The named node descriptor.</param>
    /// <returns></returns>
    [Throws(typeof(IOException))]
    private static bool IOIsFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor namedNodeDescriptor)
    {
        try
        {
            // A UAException while testing becomes an IOException, not FileNotFoundException, since
            // absence is reported by the return value.
            return IEasyUAFileTransferExtension.IsFile(fileTransfer, endpointDescriptor, namedNodeDescriptor);
        }
        catch (UAException exception)
        {
            // As in the other helpers, the inner exception is the UAException's InnerException.
            throw new IOException(
                $"Error testing OPC UA file presence: {namedNodeDescriptor} on \"{endpointDescriptor}\".",
                exception.InnerException).SetErrorId("BriviNex.{04F8505A}");
        }
    }

    /// <summary>
    /// Opens an existing file for writing with the default 4096-byte buffer. append chooses between
    /// appending and erasing existing content.
    /// </summary>
    [NotNull]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    private static Stream OpenStreamForWrite(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        bool append)
    {
        return OpenStreamForWrite(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, append,
            DefaultStreamBufferSize);
    }

    /// <summary>
    /// Opens an existing file for writing. bufferSize is not validated here, so callers must pass a
    /// value of 0 or more.
    /// </summary>
    [NotNull]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    private static Stream OpenStreamForWrite(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        bool append,
        int bufferSize)
    {
        // The write modes are always Write plus exactly one of Append or EraseExisting. For
        // example, append = false gives Write | EraseExisting, so WrapStream is told the file
        // starts empty. append = true gives Write | Append and guaranteedEmpty = false.
        UAOpenFileModes openMode = UAOpenFileModes.Write |
                                   (append ? UAOpenFileModes.Append : UAOpenFileModes.EraseExisting);
        return OpenStream(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor, openMode, bufferSize);
    }

    /// <summary>
    /// Returns the stream as it should be handed to callers. A writable stream is first made
    /// expandable, then put behind a BufferedStream of the given size. A bufferSize of 0 skips the
    /// BufferedStream, so callers get the unbuffered stream. Read-only streams are never made
    /// expandable.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private static Stream WrapStream([NotNull] Stream stream, bool guaranteedEmpty, int bufferSize)
    {
        // Only writable streams get the expandable wrapper, so a stream opened with
        // UAOpenFileModes.Read passes through unchanged apart from buffering.
        if (stream.CanWrite)
        {
            // guaranteedEmpty tells the wrapper that the file starts with no content. Callers pass
            // true only after creating a file or opening it with EraseExisting.
            stream = stream.ToExpandable(guaranteedEmpty, true);
        }

        // Wrap in a buffered stream
        stream = bufferSize == 0 ? stream : new BufferedStream(stream, bufferSize);

        return stream;
    }
    #endregion
}
}
