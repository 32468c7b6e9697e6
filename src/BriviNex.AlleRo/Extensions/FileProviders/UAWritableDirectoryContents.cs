using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Navigation;
// ReSharper disable once RedundantUsingDirective
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders;

[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[SurfacesPublicly(typeof(IDirectoryContents))]
[SurfacesPublicly(typeof(IWritableDirectoryContents))]
internal class UAWritableDirectoryContents : UADirectoryContents, IWritableDirectoryContents
{
    #region Constructors and destructors
    /// <summary>
    /// Arguments are checked before they reach the base constructor, so a null fails here under
    /// this class's contract.
    /// </summary>
    [ThrowsNothing]
    public UAWritableDirectoryContents(
        [NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath)
    :
        base(
        Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
        Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
        Check.PassThroughNonNull(directoryNamedNodePath, nameof(directoryNamedNodePath)))
    {
    }
    #endregion

    #region Public and internal methods
    /// <summary>
    ///   Returns a <see cref = 'System.String' /> that represents this instance.
    /// </summary>
    /// <returns>
    ///   A <see cref = 'System.String' /> that represents this instance.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        return "Writable; " + base.ToString();
    }
    #endregion

    #region Interface IWritableDirectoryContents
    /// <summary>
    ///   Creates directory.
    /// </summary>
    /// <exception cref = 'IOException'>
    ///   An I/O error occurred.
    /// </exception>
    [Throws(typeof(IOException))]
    public void Create()
    {
        // An empty path is the root of the provider, which always exists, so creating it succeeds
        // without contacting the server.
        if (NamedNodePath.PathElements.Count == 0)
        {
            return;
        }

        try
        {
            // Creates every missing directory along the path, so an existing directory is not an
            // error.
            FileTransfer.FindOrCreateAllDirectories(EndpointDescriptor, NamedNodePath);
        }
        catch (UAException exception)
        {
            // The wrapping UAException is dropped and only its inner cause is kept, so callers see
            // a plain IOException around the transfer failure.
            throw new IOException("Cannot create OPC UA directory due to file transfer failure.", exception.InnerException).SetErrorId("BriviNex.{D739F646}");
        }
    }

    /// <summary>
    ///   Deletes directory, and contents (if specified by the <paramref name = "recursive" /> parameter).
    /// </summary>
    /// <param name = "recursive">
    ///   Specifies whether the whole directory structure under the directory to delete, including files and directories,
    ///   should be deleted.
    /// </param>
    /// <exception cref = 'UnauthorizedAccessException'>
    ///   <paramref name = "recursive" /> is false and the directory is not empty.-or-The caller
    ///   does not have permission to delete the directory.
    /// </exception>
    /// <exception cref = 'IOException'>
    ///   An I/O error occurred.
    /// </exception>
    /// <exception cref = 'System.Security.SecurityException'>
    ///   The caller does not have the required permission.
    /// </exception>
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Delete(bool recursive)
    {
        // A non-recursive delete goes through DeleteEmpty, which keeps the non-empty-directory
        // rule apart from the recursive path below.
        if (!recursive)
        {
            this.DeleteEmpty();
            return;
        }

        IReadOnlyList<string> pathElements = NamedNodePath.PathElements;
        int pathElementCount = pathElements.Count;
        // The root has no parent to delete it from, so it is refused as an access error rather
        // than an I/O error.
        if (pathElementCount == 0)
        {
            throw new UnauthorizedAccessException("Cannot delete OPC UA directory that is at root of the file provider.").SetErrorId("BriviNex.{EA9C0926}");
        }

        // The server deletes by parent path and child name. For example, path "a/b/c" gives parent
        // elements "a","b" and name "c".
        IEnumerable<string> baseDirectoryPathElements = pathElements.Take(pathElementCount - 1);
        string name = pathElements[pathElementCount - 1];
        try
        {
            FileTransfer.DeleteDirectory(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor, baseDirectoryPathElements.AsIReadOnlyList(), name);
        }
        catch (UAException exception)
        {
            throw new IOException("Cannot delete OPC UA directory due to file transfer failure.", exception.InnerException).SetErrorId("BriviNex.{EAE3FD97}");
        }
    }

    [ThrowsNothing]
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // A null subpath is passed on unchanged, while any other value is normalized first.
        return FileTransfer.GetWritableDirectoryContents(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor, NamedNodePath.PathElements, subpath is null ? null : PathUtilities.ResolvePurePath(subpath));
    }

    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // Unlike the directory variant, a null subpath is rejected here.
        return FileTransfer.GetWritableFileInfo(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor, NamedNodePath.PathElements, PathUtilities.ResolvePurePath(Always.PassThroughNonNull(subpath, nameof(subpath))));
    }

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public void MoveTo(string destinationDirectoryPath)
    {
        // Both checks are needed: the first one throws ArgumentNullException, while the second
        // rejects the empty string.
        Always.RequiresNotNull(destinationDirectoryPath, nameof(destinationDirectoryPath));
        Always.Requires(!string.IsNullOrEmpty(destinationDirectoryPath), nameof(destinationDirectoryPath));

        IReadOnlyList<string> pathElements = NamedNodePath.PathElements;
        int pathElementCount1 = pathElements.Count;
        // The root has no parent and no name, so it cannot be moved.
        if (pathElementCount1 == 0)
        {
            throw new IOException("Cannot move OPC UA directory that is at root of the file provider.").SetErrorId("BriviNex.{4DB9B49F}");
        }

        IReadOnlyList<string> sourceParentDirectoryPathElements = pathElements.Take(pathElementCount1 - 1).AsIReadOnlyList();
        string sourceName = pathElements[pathElementCount1 - 1];
        var sourceDirectoryNamedNodePath = new UANamedNodePath(NamedNodePath.BaseNodeDescriptor, sourceParentDirectoryPathElements);

        // A relative destination is resolved against this directory's own path. A null result
        // means the combination is invalid.
        string absoluteDestinationDirectoryPath = PathUtilities.LegacySafeCombine(NamedNodePath.PathString, destinationDirectoryPath);
        if (absoluteDestinationDirectoryPath is null)
        {
            throw new IOException("Cannot move OPC UA directory, the destination directory path \"" + destinationDirectoryPath + "\" is invalid.").SetErrorId("BriviNex.{AA08BB79}");
        }

        string resolvedDestinationDirectoryPath = PathUtilities.ResolvePurePath(absoluteDestinationDirectoryPath);
        IReadOnlyList<string> destinationDirectoryPathElements = PathUtilities.GetAbsolutePathElements(resolvedDestinationDirectoryPath);
        if (destinationDirectoryPathElements is null)
        {
            throw new IOException("Cannot move OPC UA directory, the resolved destination directory path \"" + resolvedDestinationDirectoryPath + "\" is invalid.").SetErrorId("BriviNex.{6222CD33}");
        }

        int pathElementCount2 = destinationDirectoryPathElements.Count;
        // An empty element list means the destination is the root, which has no name to move to.
        if (pathElementCount2 == 0)
        {
            throw new IOException("Cannot move OPC UA directory, the resolved destination directory path \"" + resolvedDestinationDirectoryPath + "\" is empty.").SetErrorId("BriviNex.{9EDB6151}");
        }

        string destinationName = destinationDirectoryPathElements[pathElementCount2 - 1];
        IReadOnlyList<string> destinationParentDirectoryPathElements = destinationDirectoryPathElements.Take(pathElementCount2 - 1).AsIReadOnlyList();
        var destinationParentDirectoryNamedNodePath = new UANamedNodePath(NamedNodePath.BaseNodeDescriptor, destinationParentDirectoryPathElements);
        try
        {
            // Find out the destination parent directory node id
            UANodeDescriptor destinationParentDirectoryNodeDescriptor = FileTransfer.GetDirectory(EndpointDescriptor, destinationParentDirectoryNamedNodePath);
            // Compare the destination path to our path
            if (destinationParentDirectoryPathElements.Count >= pathElements.Count
                && destinationParentDirectoryPathElements.SequenceUnequalIndexOrCount(pathElements) == pathElements.Count)
            {
                throw new IOException($"Cannot move OPC UA directory {NamedNodePath} on endpoint {EndpointDescriptor} inside itself (to resolved destination directory path \"{resolvedDestinationDirectoryPath}\").").SetErrorId("BriviNex.{23ABAF67}");
            }

            // Move the directory
            FileTransfer.MoveDirectory(EndpointDescriptor, sourceDirectoryNamedNodePath, sourceName, destinationParentDirectoryNodeDescriptor.NodeId, destinationName);
        }
        catch (UAException exception)
        {
            Exception innerException = exception.InnerException;
            // A missing node is reported as DirectoryNotFoundException only when the exception
            // names the node. Every other failure becomes a general IOException.
            if (innerException is UAInvalidReferenceException invalidReferenceException)
            {
                if (invalidReferenceException.NodeDescriptor is not null)
                {
                    throw new DirectoryNotFoundException("Cannot move directory due to invalid OPC UA node reference in file transfer.", innerException).SetErrorId("BriviNex.{C3D0CFC1}");
                }
            }

            throw new IOException("Cannot move OPC UA directory due to file transfer failure.", innerException).SetErrorId("BriviNex.{8069E0FE}");
        }
    }
    #endregion

    #region Protected methods
    /// <summary>
    ///   Creates the <see cref = "UAFileInfo" /> instance that represents the information about a file or directory
    ///   contained in this directory.
    /// </summary>
    /// <param name = "baseNodeDescriptor">
    ///   The node descriptor of the node which is the base for navigation, regardless of whether it is used by the
    ///   current file transfer object.
    /// </param>
    /// <param name = "name">
    ///   The name of the file or directory.
    /// </param>
    protected override UAFileInfo CreateFileInfo(UANodeDescriptor baseNodeDescriptor, string name)
    {
        // Entries are addressed by name directly under the base node, with an empty path in
        // between.
        return new UAWritableFileInfo(FileTransfer, EndpointDescriptor, new UANamedNodeDescriptor(baseNodeDescriptor, [], name));
    }
    #endregion
}
