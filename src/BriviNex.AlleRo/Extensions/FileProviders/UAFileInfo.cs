using JetBrains.Annotations;

using Microsoft.Extensions.FileProviders;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.IO.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using System.IO;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders;

/// <summary>
/// Represents an OPC UA file (or directory) that is or should be in the file system.
/// </summary>
[SurfacesPublicly(typeof(IFileInfo))]
internal class UAFileInfo : UAFileSystemInfo, IFileInfo2
{
    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="fileTransfer">The file transfer to use. Must not be null.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor. Must not be null.</param>
    /// <param name="namedNodeDescriptor">Named node descriptor. Must not be null. Path is not
    /// required to exist.</param>
    [ThrowsNothing]
    public UAFileInfo([NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor namedNodeDescriptor)
    :
        base(fileTransfer.PassThroughNonNull(nameof(fileTransfer)),
            endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            namedNodeDescriptor.PassThroughNonNull(nameof(namedNodeDescriptor)).NamedNodePath)
    {
        // The descriptor must be assigned before Refresh, because the lazy factories created there
        // capture it for later server calls.
        NamedNodeDescriptor = namedNodeDescriptor;
        // Refresh only builds new lazy holders, so constructing an instance does not contact the
        // server; the first read of a property does.
        Refresh();
    }

    /// <summary>
    /// Returns description of the object.
    /// </summary>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        return $"{NamedNodeDescriptor} on \"{EndpointDescriptor}\"";
    }

    #region IFileInfo members

    /// <summary>
    /// True if resource exists in the underlying storage system.
    /// </summary>
    [ThrowsNothing]
    public bool Exists => Data.Item1;

    /// <summary>
    /// The length of the file in bytes, or -1 for a directory or non-existing files.
    /// </summary>
    public long Length
    {
        [Throws(typeof(IOException))]
        get
        {
            // The tuple order is exists, is-directory, last modified, length result; Item4 is the
            // length result, which carries its own failure instead of throwing.
            var lengthResult = Data.Item4; // Non-nullable tuple.

            if (lengthResult.Succeeded)
                return lengthResult.Value;

            // Only the length getter turns a failed lookup into an exception; Exists, IsDirectory
            // and LastModified fall back to false or MinValue instead.
            throw new IOException("Cannot get OPC UA file length due to file transfer failure.",
                lengthResult.Exception).SetErrorId("BriviNex.{BB37F384}");
        }
    }
    /// <summary>
    /// The path to the file, including the file name (or null if not applicable).
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    public string PhysicalPath => null;

    /// <summary>
    /// The name of the file or directory, or the last directory in the path.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    public string Name => NamedNodeDescriptor.NodeName;

    /// <summary>
    /// When the file was last modified.
    /// </summary>
    [ThrowsNothing]
    public DateTimeOffset LastModified => Data.Item3;

    /// <summary>
    /// True for a directory.
    /// </summary>
    [ThrowsNothing]
    public bool IsDirectory => Data.Item2;

    /// <summary>
    /// Refreshes file information.
    /// </summary>
    [ThrowsNothing]
    public virtual void Refresh()
    {
        // Replacing both lazies discards cached data, so the next property read queries the server
        // again. GetData reads the file properties lazy, so both are recreated together to keep
        // them consistent.
        _lazyData = new Lazy<(bool, bool, DateTimeOffset, ValueResult<long>)>(GetData);
        _lazyFilePropertiesResult = new Lazy<ValueResult<UAFileProperties>>(() =>
            ValueResult.PerformOperation(() =>
                FileTransfer.GetFileProperties(EndpointDescriptor, NamedNodeDescriptor)));
    }

    #endregion IFileInfo members

    #region IFileInfo2 members

    /// <summary>
    /// Creates a read-only <see cref="Stream"/> for the underlying file.
    /// </summary>
    /// <returns>An object that represents the contents of the file.</returns>
    [NotNull]
    [Throws(typeof(IOException))]
    public Stream CreateReadStream()
    {
        // Each call opens a new server stream in read mode; the caller owns and must dispose it.
        return FileTransfer.OpenStream(EndpointDescriptor, NamedNodeDescriptor, UAOpenFileModes.Read);
    }

    #endregion IFileInfo2 members
    /// <summary>
    /// Result containing <see cref="UAFileProperties"/> information.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected ValueResult<UAFileProperties> FilePropertiesResult => _lazyFilePropertiesResult.Value;

    /// <summary>
    /// Named node descriptor.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected UANamedNodeDescriptor NamedNodeDescriptor { get; }

    /// <summary>
    /// Lazily obtained file information.
    /// </summary>
    [ThrowsNothing]
    private (bool, bool, DateTimeOffset, ValueResult<long>) Data => _lazyData.Value;

    /// <summary>
    /// Computes every cached value in one pass. A failed existence check becomes exists false but
    /// keeps its failure for the length result. For example, an existing 1024-byte file yields
    /// (true, false, its timestamp, success 1024), and a missing path yields (false, false,
    /// MinValue, success -1).
    /// </summary>
    [ThrowsNothing]
    private (bool, bool, DateTimeOffset, ValueResult<long>) GetData()
    {
        var existsResult = GetExistsResult();
        var isDirectory = GetIsDirectory();
        var exists = GetExists(existsResult);
        var lastModified = GetLastModified(isDirectory, FilePropertiesResult);
        var lengthResult = GetLengthResult(existsResult, isDirectory, FilePropertiesResult);
        return (exists, isDirectory, lastModified, lengthResult);
    }

    /// <returns>
    /// A result containing true if the file or directory exists.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    private ValueResult<bool> GetExistsResult()
    {
        // Failures are captured in the result rather than thrown, so GetData can decide per value
        // how a failure shows up.
        return ValueResult.PerformOperation(() =>
            FileTransfer.IsFileOrDirectory(EndpointDescriptor, NamedNodeDescriptor));
    }

    /// <returns>
    /// True if the name points to a directory.
    /// </returns>
    [ThrowsNothing]
    private bool GetIsDirectory()
    {
        try
        {
            // Any OPC UA failure here, including an unreachable server, is reported as "not a
            // directory".
            return FileTransfer.IsDirectory(EndpointDescriptor, NamedNodeDescriptor);
        }
        catch (UAException)
        {
            return false;
        }
    }

    [ThrowsNothing]
    private static bool GetExists([NotNull] ValueResult<bool> getExistsResult)
    {
        // A failed lookup counts as not existing.
        return getExistsResult.Succeeded && getExistsResult.Value;
    }

    [ThrowsNothing]
    private static DateTimeOffset GetLastModified(bool isDirectory,
        [NotNull] ValueResult<UAFileProperties> filePropertiesResult)
    {
        // Directories and failed property reads report DateTimeOffset.MinValue rather than
        // throwing.
        if (isDirectory || !filePropertiesResult.Succeeded)
            return DateTimeOffset.MinValue;

        // The timestamp is assumed present for a file whose properties were read; a null timestamp
        // would throw on this cast.
        return (DateTimeOffset)filePropertiesResult.Value!.Timestamp!;
    }

    [NotNull]
    [ThrowsNothing]
    private static ValueResult<long> GetLengthResult([NotNull] ValueResult<bool> existsResult, bool isDirectory,
        [NotNull] ValueResult<UAFileProperties> filePropertiesResult)
    {
        // A failed existence check is passed on as the length failure, so Length throws even
        // though Exists reports false.
        if (!existsResult.Succeeded)
            return ValueResult.FromFailed<long>(existsResult);

        // Missing paths and directories have length -1, as the IFileInfo contract requires.
        if (!existsResult.Value || isDirectory)
            return ValueResult.Success(-1L);

        // A file known to exist whose properties failed makes Length throw with that failure.
        if (!filePropertiesResult.Succeeded)
            return ValueResult.FromFailed<long>(filePropertiesResult);

        return ValueResult.Success(filePropertiesResult.Value.Size);
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull]
    private Lazy<(bool, bool, DateTimeOffset, ValueResult<long>)> _lazyData;

    [NotNull]
    private Lazy<ValueResult<UAFileProperties>> _lazyFilePropertiesResult;
}
