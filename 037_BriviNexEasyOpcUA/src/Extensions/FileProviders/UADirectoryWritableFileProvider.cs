using JetBrains.Annotations;

using Microsoft.Extensions.FileProviders;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.FileTransfer;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders;

/// <summary>
/// Represents a writable view into a directory on an OPC UA server system.
/// </summary>
/// <remarks>
/// Underlying OPC UA file transfer capabilities are available through an aggregated <see
/// cref="IEasyUAFileTransfer"/> object.
/// </remarks>
[SurfacesPublicly(typeof(IFileProvider))]
[SurfacesPublicly(typeof(IWritableFileProvider))]
internal class UADirectoryWritableFileProvider : UADirectoryFileProvider, IWritableFileProvider
{
    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="fileTransfer">The file transfer. Must not be null.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor. Must not be null.</param>
    /// <param name="directoryNodeDescriptor">OPC UA directory node. Must not be null.</param>
    [ThrowsNothing]
    public UADirectoryWritableFileProvider([NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor)
    :
        base(fileTransfer.PassThroughNonNull(nameof(fileTransfer)),
            endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            directoryNodeDescriptor.PassThroughNonNull(nameof(directoryNodeDescriptor)))
    {
    }

    /// <summary>
    /// Returns description of the object.
    /// </summary>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // The prefix marks this provider as writable; the rest of the description comes from the
        // read-only base provider.
        return "Writable; " + base.ToString();
    }

    #region IWritableFileProvider members

    /// <summary>
    /// Creates an <see cref="IWritableDirectoryContents"/> for the given subpath.
    /// </summary>
    /// <param name="subpath">
    /// Relative path within the directory from which directory contents are to be retrieved. Can be an absolute
    /// path, which is resolved against the directory if it is beneath it; otherwise, the program behavior is
    /// unspecified.
    /// </param>
    /// <returns>
    /// <see cref="IWritableDirectoryContents"/> for the directory at the path, or an 'Not Found' object if the path
    /// is beyond the directory.
    /// </returns>
    [ThrowsNothing]
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // An empty list of path elements means the subpath is resolved against the provider's
        // directory node itself. A null subpath is passed through as null and not resolved, so the
        // file transfer decides what a null path yields.
        return FileTransfer.GetWritableDirectoryContents(EndpointDescriptor, DirectoryNodeDescriptor, [],
            subpath is null ? null : PathUtilities.ResolvePurePath(subpath));
    }

    /// <summary>
    /// Creates an <see cref="IWritableFileInfo"/> for the given subpath.
    /// </summary>
    /// <param name="subpath">
    /// Relative path within the file provider from which file information is to be retrieved. Can be an absolute
    /// path, which is resolved to the file provider if it is within it; otherwise, the program behavior is
    /// unspecified.
    /// </param>
    /// <returns>
    /// <see cref="IWritableFileInfo"/> for the file or directory at the path, or an 'Not Found' object if the path
    /// is beyond the file provider.
    /// </returns>
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // Unlike the directory contents overload, a null subpath is rejected here with an argument
        // exception before resolving, so this method can throw despite returning 'Not Found'
        // objects for out-of-range paths.
        return FileTransfer.GetWritableFileInfo(EndpointDescriptor, DirectoryNodeDescriptor, [],
            PathUtilities.ResolvePurePath(Always.PassThroughNonNull(subpath, nameof(subpath))));
    }

    #endregion IWritableFileProvider members
}
