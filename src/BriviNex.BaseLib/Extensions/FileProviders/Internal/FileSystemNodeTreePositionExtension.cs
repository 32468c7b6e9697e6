/*
 * Extension methods on FileSystemNodeTreePosition that make a read-only copy of a position, list a
 * position's children as new child positions, and expose a tree traversal over them. Traverse
 * builds a traversable whose traverser calls TreeTraversalDefiningFunction, which calls Enumerate
 * for one node and pairs it with one deferred traverser per kept child. Each child's traverser
 * holds a function that enumerates that child only when invoked. A failure while listing a node is
 * caught and turned into a copy of that position carrying the exception and no children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Implementation;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Extends the <see cref="FileSystemNodeTreePosition"/> class.
/// </summary>
[ComVisible(false)]
public static class FileSystemNodeTreePositionExtension
{
    // ------ Read-only versions ------

    /// <summary>
    /// Returns an equivalent position that does not allow file system modifications through methods.
    /// </summary>
    [NotNull]
    public static FileSystemNodeTreePosition AsReadOnly([NotNull] this FileSystemNodeTreePosition
        fileSystemNodeTreePosition)
    {
        Always.RequiresNotNull(fileSystemNodeTreePosition);

        IFileProvider? fileProvider = fileSystemNodeTreePosition.FileProvider;
        IFileInfo? fileInfo = fileSystemNodeTreePosition.FileInfo;
        IDirectoryContents? directoryContents = fileSystemNodeTreePosition.DirectoryContents;

        // Only writable parts are replaced with a forwarding wrapper; the wrapper is built from
        // the IFileProvider2 form when that interface is present. Non-writable parts are kept as
        // they are.
        if (fileProvider is IWritableFileProvider)
            fileProvider = fileProvider is IFileProvider2 fileProvider2
                ? new ForwardingFileProvider2(fileProvider2)
                : new ForwardingFileProvider(fileProvider);

        if (fileInfo is IWritableFileInfo)
            fileInfo = fileInfo is IFileInfo2 fileInfo2 ? new ForwardingFileInfo2(fileInfo2) :
                new ForwardingFileInfo(fileInfo);

        if (directoryContents is IWritableDirectoryContents)
            directoryContents = directoryContents is IDirectoryContents2 directoryContents2
                ? new ForwardingDirectoryContents2(directoryContents2)
                : new ForwardingDirectoryContents(directoryContents);

        // Reference comparison: when nothing was wrapped, the same instance is returned at the
        // end, so calling this on an already read-only position allocates nothing. ParentPosition,
        // BrowseException and FullPath are carried over unchanged.
        if (fileProvider != fileSystemNodeTreePosition.FileProvider
            || fileInfo != fileSystemNodeTreePosition.FileInfo
            || directoryContents != fileSystemNodeTreePosition.DirectoryContents
           )
            return new FileSystemNodeTreePosition(
                fileSystemNodeTreePosition.ParentPosition,
                fileSystemNodeTreePosition.BrowseException,
                fileProvider,
                fileInfo,
                directoryContents,
                fileSystemNodeTreePosition.FullPath
            );

        return fileSystemNodeTreePosition;
    }

    // ------ Enumeration ------

    /// <summary>
    /// Enumerates the file system nodes contained in the node at the given position.
    /// </summary>
    /// <param name="fileSystemNodeTreePosition">
    /// The file system node tree position whose child node positions are returned.
    /// </param>
    /// <returns>
    /// Enumerable containing the file system node positions.
    /// </returns>
    [ItemNotNull]
    [NotNull]
    public static IEnumerable<FileSystemNodeTreePosition> Enumerate(
        [NotNull] this FileSystemNodeTreePosition fileSystemNodeTreePosition)
    {
        Always.RequiresNotNull(fileSystemNodeTreePosition);

        IDirectoryContents? directoryContents = null;
        // A File has no children. A Directory uses the contents already held by the position. Any
        // other kind asks the provider for contents at FullPath, and a null provider leaves the
        // contents null.
        switch (fileSystemNodeTreePosition.Kind)
        {
            case FileSystemNodeKind.File:
                break;
            case FileSystemNodeKind.Directory:
                directoryContents = fileSystemNodeTreePosition.DirectoryContents;
                break;
            default:
                directoryContents = fileSystemNodeTreePosition.FileProvider?.GetDirectoryContents(
                    fileSystemNodeTreePosition.FullPath);
                break;
        }

        // Files, missing providers and missing contents all give an empty sequence rather than
        // null.
        if (directoryContents is null)
            return Array.Empty<FileSystemNodeTreePosition>();

        // Select is lazy, so new child positions are built on every enumeration. Each child takes
        // this position as parent, has no browse exception and shares the provider. Its directory
        // contents are looked up by name through DirectoryContents2, and are null when the parent
        // has none. A null Name combines as "", and a null combined path becomes "".
        return directoryContents.Select(
            info => new FileSystemNodeTreePosition(
                fileSystemNodeTreePosition,
                null,
                fileSystemNodeTreePosition.FileProvider,
                info,
                fileSystemNodeTreePosition.DirectoryContents2?.GetDirectoryContents2(info.Name),
                PathUtilities.LegacySafeCombine(fileSystemNodeTreePosition.FullPath, info.Name ?? "") ?? ""
            )
        );
    }

    // ------ ITreeTraversable ------

    /// <summary>
    /// Returns the <see cref="ITreeTraversable{T}" /> object of this position.
    /// </summary>
    /// <seealso cref="Graphs.ITreeTraverser{T}.Traverse()" />
    [NotNull]
    public static ITreeTraversable<FileSystemNodeTreePosition> Traverse(
        [NotNull] this FileSystemNodeTreePosition fileSystemNodeTreePosition)
    {
        Always.RequiresNotNull(fileSystemNodeTreePosition);
        // The single-argument form includes files in the traversal.
        return Traverse(fileSystemNodeTreePosition, true);
    }

    /// <summary>
    /// Returns the <see cref="ITreeTraversable{T}" /> object of this position.
    /// </summary>
    /// <seealso cref="Graphs.ITreeTraverser{T}.Traverse()" />
    [NotNull]
    public static ITreeTraversable<FileSystemNodeTreePosition> Traverse(
        [NotNull] this FileSystemNodeTreePosition fileSystemNodeTreePosition, bool includeFiles)
    {
        Always.RequiresNotNull(fileSystemNodeTreePosition);
        // Each request to the traversable creates a fresh traverser, and the inner lambda delays
        // listing this node until that traverser invokes it.
        return new Graphs.Internal.TreeTraverserCreatorTreeTraversable<FileSystemNodeTreePosition>(
            () => new Graphs.Internal.FunctionDefinedTreeTraverser<FileSystemNodeTreePosition>(
                () => TreeTraversalDefiningFunction(fileSystemNodeTreePosition, includeFiles)
            )
        );
    }

    private static (FileSystemNodeTreePosition, IEnumerator<Graphs.ITreeTraverser<FileSystemNodeTreePosition>>)
        TreeTraversalDefiningFunction(
        [NotNull] FileSystemNodeTreePosition fileSystemNodeTreePosition,
        bool includeFiles
    )
    {
        List<FileSystemNodeTreePosition> entries;
        try
        {
            // ToList forces the lazy Select and the directory enumerator inside the try, so
            // listing errors are caught here and do not escape later during the traversal.
            entries = Enumerate(fileSystemNodeTreePosition).ToList();
        }
// ReSharper disable once CatchAllClause
        catch (Exception exception)
        {
            // One possible way how to handle the case of nested exception - yield node 
            // having Exception in it and no children, as if the node itself had thrown exception
            var errorPosition = new FileSystemNodeTreePosition(fileSystemNodeTreePosition)
            {
                BrowseException = exception,
            };
            // The node is reported with the exception set, and its empty traverser ends the branch
            // so no children are visited.
            return (errorPosition, new Graphs.Internal.EmptyTreeTraverser<FileSystemNodeTreePosition>(fileSystemNodeTreePosition));
        }

        // With includeFiles false, only file entries are dropped, so directories and other kinds
        // are still descended into. Each kept child gets a traverser that re-enters this function
        // for that child on demand, passing the same includeFiles.
        IEnumerator<Graphs.Internal.FunctionDefinedTreeTraverser<FileSystemNodeTreePosition>> treeTraverserEnumerator =
            entries.Where(entry => includeFiles || entry.Kind != FileSystemNodeKind.File).Select(entry =>
                    new Graphs.Internal.FunctionDefinedTreeTraverser<FileSystemNodeTreePosition>(() => TreeTraversalDefiningFunction(entry, includeFiles))
            ).GetEnumerator();

        // The node itself plus an enumerator of its children's traversers; the enumerator runs
        // over the already built list.
        return (fileSystemNodeTreePosition, treeTraverserEnumerator);
    }
}
