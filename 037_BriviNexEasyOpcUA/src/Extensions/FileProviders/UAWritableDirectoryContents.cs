using System.Security;

using JetBrains.Annotations;

using Microsoft.Extensions.FileProviders;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders;

/// <summary>
/// Represents a writable view of OPC UA folder contents on a OPC UA server system.
/// </summary>
/// <remarks>
/// Underlying OPC UA file transfer capabilities are available through an aggregated <see
/// cref="IEasyUAFileTransfer"/> object.
/// </remarks>
[SurfacesPublicly(typeof(IDirectoryContents))]
[SurfacesPublicly(typeof(IWritableDirectoryContents))]
internal class UAWritableDirectoryContents : UADirectoryContents, IWritableDirectoryContents
{
    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="fileTransfer">The file transfer to use.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor. Must not be null.</param>
    /// <param name="directoryNamedNodePath">OPC UA folder node. Must not be null. Path is not required to exist.</param>
    [ThrowsNothing]
    public UAWritableDirectoryContents([NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath)
    : base(fileTransfer.PassThroughNonNull(nameof(fileTransfer)), endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
        directoryNamedNodePath.PassThroughNonNull(nameof(directoryNamedNodePath)))
    {
    }

    /// <summary>
    /// Returns description of the object.
    /// </summary>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // The prefix marks these contents as writable; the rest comes from the read-only base
        // contents.
        return "Writable; " + base.ToString();
    }

    #region IWritableDirectoryContents members

    /// <summary>
    /// Creates an empty directory at this location if it does not already exist.
    /// </summary>
    [Throws(typeof(IOException))]
    public void Create()
    {
        // Root directory always exist; prevent potential exception
        if (NamedNodePath.PathElements.Count == 0)
            return;

        try
        {
            // Creates any missing intermediate directories too, and succeeds without change if
            // they all exist.
            FileTransfer.FindOrCreateAllDirectories(EndpointDescriptor, NamedNodePath);
        }
        catch (UAException e)
        {
            // Only the inner exception is kept, so the UAException wrapper does not show in the
            // resulting IOException.
            throw new IOException("Cannot create OPC UA directory due to file transfer failure.",
                e.InnerException).SetErrorId("BriviNex.{D739F646}");
        }
    }

    /// <summary>
    /// Deletes a directory and, optionally, child directories.
    /// </summary>
    /// <exception cref="IOException">An I/O error occurred.</exception>
    /// <exception cref="NotSupportedException">The directory is not empty and <paramref name="recursive"/> is
    /// set to false.</exception>
    /// <exception cref="UnauthorizedAccessException">The directory exists but the physical file provider denied a
    /// file access required by the request.</exception>
    /// <exception cref="SecurityException">The user of the physical file provider does not have permission to
    /// access the directory.</exception>
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Delete(bool recursive)
    {
        // A non-recursive delete takes a separate path that is expected to fail on a non-empty
        // directory.
        if (!recursive)
        {
            // Non-recursive
            this.DeleteEmpty();
            return;
        }

        // Recursive
        var pathElements = NamedNodePath.PathElements;
        var pathElementsCount = pathElements.Count;
        // The root cannot be deleted because it has no parent to remove it from.
        if (pathElementsCount == 0)
            throw new UnauthorizedAccessException("Cannot delete OPC UA directory that is at root of the file provider.")
                .SetErrorId("BriviNex.{EA9C0926}");

        // The parent path and last name are split because the server deletes a named child of a
        // parent directory. For example, elements [a, b, c] give parent [a, b] and name c.
        var pathElementsExceptLast = pathElements.Take(pathElementsCount - 1);
        var directoryName = pathElements[pathElementsCount - 1];
        try
        {
            FileTransfer.DeleteDirectory(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor, pathElementsExceptLast.AsIReadOnlyList(), directoryName);
        }
        catch (UAException e)
        {
            throw new IOException("Cannot delete OPC UA directory due to file transfer failure.",
                e.InnerException).SetErrorId("BriviNex.{EAE3FD97}");
        }
    }

    /// <summary>
    /// Creates an <see cref="IWritableDirectoryContents"/> for the given subpath.
    ///
    /// For OPC UA implementation, subpath can be either absolute or relative.
    /// The rules for resolving are the same as they would be on Windows,
    /// just use forward slash as directory separator character instead of backslash.
    /// The root in a UA file system is conventionally represented by a single forward slash "/".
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
        // Resolution is relative to this directory's own path under the shared base node, not the
        // provider root.
        return FileTransfer.GetWritableDirectoryContents(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor,
            NamedNodePath.PathElements, subpath is null ? null : PathUtilities.ResolvePurePath(subpath));
    }

    /// <summary>
    /// Creates an <see cref="IWritableFileInfo"/> for the given subpath.
    ///
    /// For OPC UA implementation, subpath can be either absolute or relative.
    /// The rules for resolving are the same as they would be on Windows,
    /// just use forward slash as directory separator character instead of backslash.
    /// The root in a UA file system is conventionally represented by a single forward slash "/".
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
        // A null subpath throws an argument exception here instead of producing a 'Not Found'
        // object.
        return FileTransfer.GetWritableFileInfo(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor, NamedNodePath.PathElements,
            PathUtilities.ResolvePurePath(Always.PassThroughNonNull(subpath, nameof(subpath))));
    }

    /// <summary>
    /// Moves this directory including all its contents to a new location within the same
    /// <see cref="IWritableFileProvider"/>.
    /// </summary>
    /// <param name="destinationDirectoryPath">
    /// A relative path within the same file provider that the directory should be moved to. Can also be an absolute
    /// path, which will be resolved within the file provider (using OPC UA conventions, which are just like
    /// Windows, only they use forward slash as directory separator instead of backslash). Must not be null.
    /// This directory must not previously exist.
    /// </param>
    /// <exception cref="ArgumentException"><paramref name="destinationDirectoryPath"/> is an empty string (""
    /// ).</exception>
    /// <exception cref="ArgumentNullException"><paramref name="destinationDirectoryPath"/> is null.</exception>
    /// <exception cref="IOException"><paramref name="destinationDirectoryPath"/> already exists or this instance's
    /// path is root.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public void MoveTo(string destinationDirectoryPath)
    {
        Always.RequiresNotNull(destinationDirectoryPath, nameof(destinationDirectoryPath));
        // The null check above reports a null argument separately, so only an empty string reaches
        // this check.
        Always.Requires(!string.IsNullOrEmpty(destinationDirectoryPath), nameof(destinationDirectoryPath));

        // Source
        var pathElements = NamedNodePath.PathElements;
        var pathElementsCount = pathElements.Count;
        if (pathElementsCount == 0)
            throw new IOException("Cannot move OPC UA directory that is at root of the file provider.")
                .SetErrorId("BriviNex.{4DB9B49F}");

        // The source is split into parent path and name because the server move works on a named
        // child of a parent. For example, [a, b] gives parent [a] and name b.
        var sourceParentPathElements = pathElements.Take(pathElementsCount - 1).AsIReadOnlyList();
        var sourceName = pathElements[pathElementsCount - 1];
        var sourceParentNamedNodePath = new UANamedNodePath(NamedNodePath.BaseNodeDescriptor, sourceParentPathElements);

        // Destination
        var destinationDirectoryPathCombined = PathUtilities.LegacySafeCombine(NamedNodePath.PathString, destinationDirectoryPath);
        if (destinationDirectoryPathCombined is null)
            throw new IOException(
                $"Cannot move OPC UA directory, the destination directory path \"{destinationDirectoryPath}\" is invalid.")
                .SetErrorId("BriviNex.{AA08BB79}");

        // The combined path was checked as non-null just above, so the resolved result is taken as
        // non-null.
        var destinationDirectoryPathResolved = PathUtilities.ResolvePurePath(destinationDirectoryPathCombined)!;
        var destinationPathElements = PathUtilities.GetAbsolutePathElements(destinationDirectoryPathResolved);
        if (destinationPathElements is null)
            throw new IOException(
                $"Cannot move OPC UA directory, the resolved destination directory path \"{destinationDirectoryPathResolved}\" is invalid.")
                .SetErrorId("BriviNex.{6222CD33}");

        var destinationPathElementsCount = destinationPathElements.Count;
        // An empty element list means the destination resolved to the root, which has no name to
        // move to.
        if (destinationPathElementsCount == 0)
            throw new IOException(
                $"Cannot move OPC UA directory, the resolved destination directory path \"{destinationDirectoryPathResolved}\" is empty.")
                .SetErrorId("BriviNex.{9EDB6151}");

        var destinationName = destinationPathElements[destinationPathElementsCount - 1];
        var destinationParentPathElements = destinationPathElements.Take(destinationPathElementsCount - 1).AsIReadOnlyList();
        var destinationParentNamedNodePath = new UANamedNodePath(NamedNodePath.BaseNodeDescriptor, destinationParentPathElements);

        // Move to different directory
        try
        {
            // Looking up the destination parent first makes a missing parent fail before any move
            // is attempted.
            var destinationParentDirectoryNodeDescriptor = FileTransfer.GetDirectory(EndpointDescriptor, destinationParentNamedNodePath);

            // Prevent moving into itself.
            if (destinationParentPathElements.Count >= pathElements.Count &&
                destinationParentPathElements.SequenceUnequalIndexOrCount(pathElements) == pathElements.Count)
                throw new IOException(
                    $"Cannot move OPC UA directory {NamedNodePath} on endpoint {EndpointDescriptor} inside itself (to resolved destination directory path \"{destinationDirectoryPathResolved}\")."
                    ).SetErrorId("BriviNex.{23ABAF67}");

            FileTransfer.MoveDirectory(EndpointDescriptor, sourceParentNamedNodePath, sourceName,
                destinationParentDirectoryNodeDescriptor.NodeId, destinationName);
        }
        catch (UAException aggregateException)
        {
            // The UAException only wraps the real cause; the cause decides which exception type
            // the caller sees.
            var exception = aggregateException.InnerException;
            // An invalid node reference is reported as DirectoryNotFoundException, so callers can
            // tell a missing source or parent from other failures.
            if (exception is UAInvalidReferenceException invalidReferenceException &&
                invalidReferenceException.NodeDescriptor != null) // Property "NodeDescriptor" must not be null according to ReSharper
                throw new DirectoryNotFoundException(
                    "Cannot move directory due to invalid OPC UA node reference in file transfer.", exception)
                    .SetErrorId("BriviNex.{C3D0CFC1}");

            throw new IOException("Cannot move OPC UA directory due to file transfer failure.", exception)
                .SetErrorId("BriviNex.{8069E0FE}");
        }
    }

    #endregion IWritableDirectoryContents members

    protected override UAFileInfo CreateFileInfo(UANodeDescriptor baseNodeDescriptor, string name)
    {
        // Children are created as writable file infos, each named directly under the given base
        // node with no extra path elements.
        return new UAWritableFileInfo(FileTransfer, EndpointDescriptor, new UANamedNodeDescriptor(baseNodeDescriptor, [], name));
    }
}
