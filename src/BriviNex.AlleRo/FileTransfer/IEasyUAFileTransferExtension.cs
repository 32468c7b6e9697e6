using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using FileProviders = BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Provides extensions for the <see cref="IEasyUAFileTransfer"/> interface.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static partial class IEasyUAFileTransferExtension
{
    #region Operations on File Providers v2 (read-only)

    /// <summary>
    /// Gets the (read-only) directory contents for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNamedNodePath">The directory named node path.</param>
    /// <returns>
    /// Object containing the directory contents.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IDirectoryContents2 GetDirectoryContents2(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANamedNodePath directoryNamedNodePath)
    {
        // All arguments are checked before anything is built, so a null argument fails with
        // ArgumentNullException and no object is created.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));

        // The arguments are only wrapped here. Any server access happens later through the
        // returned object.
        return new Extensions.FileProviders.UADirectoryContents(fileTransfer, endpointDescriptor, directoryNamedNodePath);
    }

    /// <summary>
    /// Gets the (read-only) directory contents for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="basePathElements">The path elements leading to the base directory.</param>
    /// <param name="subpath">The subpath to the directory.</param>
    /// <returns>
    /// Object containing the directory contents.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IDirectoryContents2 GetDirectoryContents2(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor baseNodeDescriptor,
        IReadOnlyList<string> basePathElements, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));
        // The list and each of its elements must be non-null, because every element becomes a path
        // step.
        Always.RequiresAllNotNull(basePathElements, nameof(basePathElements));

        var relativePathElements = PathUtilities.GetRelativePathElements(subpath);
        // A subpath that cannot be split into path elements yields a not-found directory contents
        // object rather than null or an exception.
        if (relativePathElements is null)
            return new FileProviders.Internal.NotFoundDirectoryContents2();

        // Base elements come first and relative elements follow, so the subpath is always resolved
        // below the base directory. For example, ["Data"] plus ["Logs"] gives ["Data", "Logs"].
        var directoryNamedNodePath =
            new UANamedNodePath(baseNodeDescriptor, basePathElements.Concat(relativePathElements).AsIReadOnlyList());
        return fileTransfer.GetDirectoryContents2(endpointDescriptor, directoryNamedNodePath);
    }

    /// <summary>
    /// Gets the (read-only) directory contents for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="subpath">The subpath to the directory.</param>
    /// <returns>
    /// Object containing the directory contents.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IDirectoryContents2 GetDirectoryContents2(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor baseNodeDescriptor, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));

        // An empty base path makes the subpath relative to the base node directly.
        return fileTransfer.GetDirectoryContents2(endpointDescriptor, baseNodeDescriptor, [], subpath);
    }

    /// <summary>
    /// Gets the (read-only) file info for the specified path.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="fileNamedNodeDescriptor">The named node descriptor for the file.</param>
    /// <returns>
    /// Object containing the file info.
    /// </returns>
    /// <remarks>
    /// This method returns an "invalid" file info for invalid paths. It never returns null.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IFileInfo2 GetFileInfo2(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // The arguments are only wrapped here. The result is never null, even when the named file
        // does not exist.
        return new Extensions.FileProviders.UAFileInfo(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor);
    }

    /// <summary>
    /// Gets the (read-only) file info for the specified path.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="basePathElements">The path elements leading to the base directory.</param>
    /// <param name="subpath">The subpath to the file.</param>
    /// <returns>
    /// Object containing the file info.
    /// </returns>
    /// <remarks>
    /// This method returns an "invalid" file info for invalid paths. It never returns null.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IFileInfo2 GetFileInfo2(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor baseNodeDescriptor,
        IReadOnlyList<string> basePathElements, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));
        // The list and each of its elements must be non-null, because every element becomes a path
        // step.
        Always.RequiresAllNotNull(basePathElements, nameof(basePathElements));

        var relativePathElements = PathUtilities.GetRelativePathElements(subpath);
        // A null result means the subpath could not be turned into path elements. The caller then
        // gets an invalid file info that keeps the original subpath instead of null or an
        // exception. It is returned through the read-only file info type.
        if (relativePathElements is null)
            return new FileProviders.Internal.InvalidWritableFileInfo(subpath);

        // The base elements and subpath elements are joined in that order into one path from the
        // base node.
        IReadOnlyList<string> totalPathElements = basePathElements.Concat(relativePathElements).AsIReadOnlyList();
        // An empty combined path means the subpath named nothing below the base, so the base node
        // itself stands for the file and is passed on as a named node descriptor with no further
        // path.
        if (totalPathElements.Count == 0)
            return fileTransfer.GetFileInfo2(endpointDescriptor, (UANamedNodeDescriptor)baseNodeDescriptor);

        // The combined path is split so that every element but the last names the containing
        // directory and the last names the file. For example, base elements ["Data"] and subpath
        // elements ["Logs", "a.csv"] give parent ["Data", "Logs"] and file name "a.csv".
        IReadOnlyList<string> parentPathElements = totalPathElements.TakeAllButLast().AsIReadOnlyList();
        string fileName = totalPathElements.Last();
        var fileNamedNodeDescriptor = new UANamedNodeDescriptor(baseNodeDescriptor, parentPathElements, fileName);
        return fileTransfer.GetFileInfo2(endpointDescriptor, fileNamedNodeDescriptor);
    }

    /// <summary>
    /// Gets the (read-only) file info for the specified path.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="subpath">The subpath to the file.</param>
    /// <returns>
    /// Object containing the file info.
    /// </returns>
    /// <remarks>
    /// This method returns an "invalid" file info for invalid paths. It never returns null.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IFileInfo2 GetFileInfo2(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor baseNodeDescriptor, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));

        // An empty base path makes the subpath relative to the base node directly.
        return fileTransfer.GetFileInfo2(endpointDescriptor, baseNodeDescriptor, [], subpath);
    }

    /// <summary>
    /// Gets the (read-only) file provider for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNodeDescriptor">The directory node.</param>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IFileProvider2 GetFileProvider2(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

        // The provider is rooted at this directory node, and the subpaths it receives are resolved
        // below it.
        return new Extensions.FileProviders.UADirectoryFileProvider(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor);
    }
    #endregion

    #region Operations on File Providers v2 (read-write = full support)

    /// <summary>
    /// Gets the (writable) directory contents for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNamedNodePath">The directory named node path.</param>
    /// <returns>
    /// Object containing the directory contents.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IWritableDirectoryContents GetWritableDirectoryContents(
        this IEasyUAFileTransfer fileTransfer, UAEndpointDescriptor endpointDescriptor,
        UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));

        // The arguments are only wrapped here. Any server access happens later through the
        // returned object.
        return new Extensions.FileProviders.UAWritableDirectoryContents(fileTransfer, endpointDescriptor,
            directoryNamedNodePath);
    }

    /// <summary>
    /// Gets the (writable) directory contents for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="basePathElements">The path elements leading to the base directory.</param>
    /// <param name="subpath">The subpath to the directory.</param>
    /// <returns>
    /// Object containing the directory contents.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IWritableDirectoryContents GetWritableDirectoryContents(
        this IEasyUAFileTransfer fileTransfer, UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor baseNodeDescriptor, IReadOnlyList<string> basePathElements, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));
        // The list and each of its elements must be non-null, because every element becomes a path
        // step.
        Always.RequiresAllNotNull(basePathElements, nameof(basePathElements));

        var relativePathElements = PathUtilities.GetRelativePathElements(subpath);
        // A subpath that cannot be split yields an invalid writable directory contents object that
        // keeps the subpath, so the result is never null.
        if (relativePathElements is null)
            return new FileProviders.Internal.InvalidWritableDirectoryContents(subpath);

        // Base elements come first and relative elements follow, so the subpath is resolved below
        // the base directory.
        var directoryNamedNodePath =
            new UANamedNodePath(baseNodeDescriptor, basePathElements.Concat(relativePathElements).AsIReadOnlyList());
        return fileTransfer.GetWritableDirectoryContents(endpointDescriptor, directoryNamedNodePath);
    }

    /// <summary>
    /// Gets the (writable) directory contents for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="subpath">The subpath to the directory.</param>
    /// <returns>
    /// Object containing the directory contents.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IWritableDirectoryContents GetWritableDirectoryContents(
        this IEasyUAFileTransfer fileTransfer, UAEndpointDescriptor endpointDescriptor,
        UANodeDescriptor baseNodeDescriptor, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));

        // An empty base path makes the subpath relative to the base node directly.
        return fileTransfer.GetWritableDirectoryContents(endpointDescriptor, baseNodeDescriptor, [], subpath);
    }

    /// <summary>
    /// Gets the (writable) file info for the specified path.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="fileNamedNodeDescriptor">The named node descriptor for the file.</param>
    /// <returns>
    /// Object containing the file info.
    /// </returns>
    /// <remarks>
    /// This method returns an "invalid" file info for invalid paths. It never returns null.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IWritableFileInfo GetWritableFileInfo(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

        // The arguments are only wrapped here. The result is never null, even when the named file
        // does not exist.
        return new Extensions.FileProviders.UAWritableFileInfo(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor);
    }

    /// <summary>
    /// Gets the (writable) file info for the specified path.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="basePathElements">The path elements leading to the base directory.</param>
    /// <param name="subpath">The subpath to the file.</param>
    /// <returns>
    /// Object containing the file info.
    /// </returns>
    /// <remarks>
    /// This method returns an "invalid" file info for invalid paths. It never returns null.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IWritableFileInfo GetWritableFileInfo(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor baseNodeDescriptor,
        IReadOnlyList<string> basePathElements, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));
        // The list and each of its elements must be non-null, because every element becomes a path
        // step.
        Always.RequiresAllNotNull(basePathElements, nameof(basePathElements));

        var relativePathElements = PathUtilities.GetRelativePathElements(subpath);
        // A null result means the subpath could not be turned into path elements. The caller then
        // gets an invalid file info that keeps the original subpath, so the non-null return
        // contract holds.
        if (relativePathElements is null)
            return new FileProviders.Internal.InvalidWritableFileInfo(subpath);

        // The base elements and subpath elements are joined in that order into one path from the
        // base node.
        IReadOnlyList<string> totalPathElements = basePathElements.Concat(relativePathElements).AsIReadOnlyList();
        // An empty combined path means the subpath named nothing below the base, so the base node
        // itself stands for the file and is passed on as a named node descriptor with no further
        // path.
        if (totalPathElements.Count == 0)
            return fileTransfer.GetWritableFileInfo(endpointDescriptor, (UANamedNodeDescriptor)baseNodeDescriptor);

        // Every element but the last names the containing directory and the last names the file.
        // For example, base ["Data"] plus subpath ["Logs", "a.csv"] gives parent ["Data", "Logs"]
        // and file name "a.csv".
        IReadOnlyList<string> parentPathElements = totalPathElements.TakeAllButLast().AsIReadOnlyList();
        string fileName = totalPathElements.Last();
        var fileNamedNodeDescriptor = new UANamedNodeDescriptor(baseNodeDescriptor, parentPathElements, fileName);
        return fileTransfer.GetWritableFileInfo(endpointDescriptor, fileNamedNodeDescriptor);
    }

    /// <summary>
    /// Gets the (writable) file info for the specified path.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="baseNodeDescriptor">The base UA node to start from.</param>
    /// <param name="subpath">The subpath to the file.</param>
    /// <returns>
    /// Object containing the file info.
    /// </returns>
    /// <remarks>
    /// This method returns an "invalid" file info for invalid paths. It never returns null.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IWritableFileInfo GetWritableFileInfo(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor baseNodeDescriptor, string? subpath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(baseNodeDescriptor, nameof(baseNodeDescriptor));

        // An empty base path makes the subpath relative to the base node directly.
        return fileTransfer.GetWritableFileInfo(endpointDescriptor, baseNodeDescriptor, [], subpath);
    }

    /// <summary>
    /// Gets the (writable) file provider for the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNodeDescriptor">The directory node.</param>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static FileProviders.IWritableFileProvider GetWritableFileProvider(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

        // The provider is rooted at this directory node, and the subpaths it receives are resolved
        // below it.
        return new Extensions.FileProviders.UADirectoryWritableFileProvider(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor);
    }
    #endregion

    #region Other file system operations

    /// <summary>
    /// Browses sub-directories of a directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNamedNodePath">The named node path to the directory.</param>
    /// <returns>
    /// Node descriptor of the directory, and a dictionary of its sub-directory node descriptors.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (UANodeDescriptor DirectoryNodeDescriptor, Dictionary<string, UANodeDescriptor> DictionaryByName)
        BrowseDirectories(this IEasyUAFileTransfer fileTransfer, UAEndpointDescriptor endpointDescriptor,
            UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));

        // The named path is split into its base node and elements, so that one overload does all
        // the browsing.
        return BrowseDirectories(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Browses sub-directories of a directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory.</param>
    /// <returns>
    /// Dictionary of matching directory node descriptors.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    [return: ElementsNotNull]
    public static Dictionary<string, UANodeDescriptor> BrowseDirectories(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

        // An empty path browses the given node itself. Only the dictionary is returned, because
        // the caller already holds the directory node descriptor.
        return fileTransfer.BrowseDirectories(endpointDescriptor, directoryNodeDescriptor, []).DictionaryByName;
    }

    /// <summary>
    /// Browses sub-directories of a directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory.</param>
    /// <param name="directoryPathElements">The path elements leading to the directory. Can be empty.</param>
    /// <returns>
    /// Node descriptor of the directory, and a dictionary of its sub-directory node descriptors.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (UANodeDescriptor DirectoryNodeDescriptor, Dictionary<string, UANodeDescriptor> DictionaryByName)
        BrowseDirectories(this IEasyUAFileTransfer fileTransfer, UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, IReadOnlyList<string> directoryPathElements)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        // The list and each of its elements must be non-null. An empty list browses the directory
        // node itself.
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));

        (UANodeDescriptor nodeDescriptor, IEnumerable<KeyValuePair<string, UANodeDescriptor>> list) =
            fileTransfer.EnumerateDirectories(endpointDescriptor, directoryNodeDescriptor, directoryPathElements);
        // The enumerated pairs are turned into a dictionary keyed by name. Two entries with the
        // same name would make ToDictionary throw, so names returned for one directory must be
        // distinct.
        return (nodeDescriptor, list.ToDictionary(pair => pair.Key, pair => pair.Value));
    }

    /// <summary>
    /// Browses files in a directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNamedNodePath">The named node path to the directory.</param>
    /// <returns>
    /// Node descriptor of the directory, and a dictionary of its file node descriptors.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (UANodeDescriptor DirectoryNodeDescriptor, Dictionary<string, UANodeDescriptor> DictionaryByName)
        BrowseFiles(this IEasyUAFileTransfer fileTransfer, UAEndpointDescriptor endpointDescriptor,
            UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));

        // The named path is split into its base node and elements, so that one overload does all
        // the browsing.
        return BrowseFiles(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Browses files in a directory.
    /// </summary>
    /// <param name="fileTransfer">The file transfer from the extended interface.</param>
    /// <param name="endpointDescriptor">Descriptor specifying the UA endpoint to operate on.</param>
    /// <param name="directoryNodeDescriptor">The node descriptor of the directory.</param>
    /// <returns>
    /// Dictionary of matching file node descriptors.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [NotNull]
    [return: ElementsNotNull]
    public static Dictionary<string, UANodeDescriptor> BrowseFiles(this IEasyUAFileTransfer fileTransfer,
        UAEndpointDescriptor endpointDescriptor, UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

        // An empty path browses the given node itself. Only the dictionary is returned, because
        // the caller already holds the directory node descriptor.
        return fileTransfer.BrowseFiles(endpointDescriptor, directoryNodeDescriptor, []).DictionaryByName;
    }
    #endregion
}
