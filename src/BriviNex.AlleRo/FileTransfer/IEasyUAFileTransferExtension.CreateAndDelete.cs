using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Class that provides extension methods to the <see cref="IEasyUAFileTransfer"/> interface.
/// </summary>
public static partial class IEasyUAFileTransferExtension
{
    /// <summary>
    /// Creates a new file.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory where the file is to be created.</param>
    /// <param name="fileName">The name of file to be created.</param>
    /// <returns>
    /// A new file node identifier.
    /// </returns>
    /// <remarks>
    /// </remarks>
    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [MustUseReturnValue]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; fileName:null => halt")]
    public static UANodeId CreateFile([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string fileName)
    {
        // The arguments are validated before any server call, so a null argument raises
        // ArgumentNullException without touching the server.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));

        // The false argument is forwarded unchanged to the interface overload. Only the first item
        // of the returned tuple, the node id, is kept; the rest is discarded.
        return fileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, false).Item1;
    }

    /// <summary>
    /// Deletes the specified file or directory.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNamedNodePath">The <see cref="UANamedNodePath" /> representing the directory that contains the file or directory to delete.</param>
    /// <param name="existingFileOrDirectoryName">The name of file or directory to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNamedNodePath:null => halt; existingFileOrDirectoryName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static void Delete([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));

        // The named path is split into its base node and path elements so that the overload taking
        // an element list can do the resolution.
        Delete(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor, directoryNamedNodePath.PathElements, existingFileOrDirectoryName);
    }

    /// <summary>
    /// Deletes the specified file or directory.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the file or directory to delete.</param>
    /// <param name="directoryPathElements">The path elements to the directory.</param>
    /// <param name="existingFileOrDirectoryName">The name of file or directory to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; directoryPathElements:null => halt; existingFileOrDirectoryName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static void Delete([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements, [NotNull] string existingFileOrDirectoryName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        // RequiresAllNotNull checks the list itself and every element in it, matching the
        // ItemNotNull annotation. An empty list passes this check.
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));

        // GetDirectory walks the path elements from the base node and is expected to throw when a
        // level is missing, so the delete below always receives a resolved directory.
        UANodeDescriptor directoryDescriptor = GetDirectory(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, directoryPathElements);
        Delete(fileTransfer, endpointDescriptor, directoryDescriptor, existingFileOrDirectoryName);
    }

    /// <summary>
    /// Deletes the specified file or directory.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the file or directory to delete.</param>
    /// <param name="existingFileOrDirectoryName">The name of file or directory to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; existingFileOrDirectoryName:null => halt")]
    public static void Delete([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] string existingFileOrDirectoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));

        // The name is resolved to a node first, so a missing entry fails here before any delete is
        // attempted.
        UANodeDescriptor fileDescriptor = GetFileOrDirectory(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, existingFileOrDirectoryName);
        // The parent directory is passed along with the child id because deletion is addressed
        // relative to the containing directory.
        fileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, (UANodeId)fileDescriptor);
    }

    /// <summary>
    /// Deletes the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNamedNodePath">The <see cref="UANamedNodePath" /> representing the directory that contains the directory to delete.</param>
    /// <param name="existingDirectoryName">The name of directory to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNamedNodePath:null => halt; existingDirectoryName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static void DeleteDirectory([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingDirectoryName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingDirectoryName, nameof(existingDirectoryName));

        DeleteDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor, directoryNamedNodePath.PathElements, existingDirectoryName);
    }

    /// <summary>
    /// Deletes the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the directory to delete.</param>
    /// <param name="directoryPathElements">The path elements to the directory.</param>
    /// <param name="existingDirectoryName">The name of directory to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; directoryPathElements:null => halt; existingDirectoryName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static void DeleteDirectory([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements, [NotNull] string existingDirectoryName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        // Each element must be non-null, because every element is used as a directory name during
        // resolution.
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
        Always.RequiresNotNull(existingDirectoryName, nameof(existingDirectoryName));

        // The first call resolves the parent through the path elements. The second resolves the
        // named directory inside that parent. The same parent is then passed to Delete, so the two
        // must agree.
        UANodeDescriptor directoryDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements);
        // GetDirectory is used for the target itself, so a name that refers to a file, or to
        // nothing at all, fails here instead of deleting a file by mistake.
        UANodeDescriptor dirDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryDescriptor, existingDirectoryName);
        fileTransfer.Delete(endpointDescriptor, directoryDescriptor, (UANodeId)dirDescriptor);
    }

    /// <summary>
    /// Deletes the specified directory.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the directory to delete.</param>
    /// <param name="existingDirectoryName">The name of directory to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; existingDirectoryName:null => halt")]
    public static void DeleteDirectory([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] string existingDirectoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingDirectoryName, nameof(existingDirectoryName));

        // Resolving through GetDirectory limits this overload to directories. A file with the
        // given name is not deleted.
        UANodeDescriptor dirDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            existingDirectoryName);
        fileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, (UANodeId)dirDescriptor);
    }

    /// <summary>
    /// Deletes the specified file.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="existingFileNamedNodeDescriptor">The <see cref="UANamedNodeDescriptor" /> representing the existing file.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; existingFileNamedNodeDescriptor:null => halt")]
    public static void DeleteFile([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodeDescriptor existingFileNamedNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileNamedNodeDescriptor, nameof(existingFileNamedNodeDescriptor));

        // The named descriptor supplies all three parts of the address: its path's base node, the
        // path elements, and the node's own name as the file name.
        DeleteFile(fileTransfer, endpointDescriptor, existingFileNamedNodeDescriptor.NamedNodePath.BaseNodeDescriptor,
            existingFileNamedNodeDescriptor.NamedNodePath.PathElements,
            existingFileNamedNodeDescriptor.NodeName);
    }

    /// <summary>
    /// Deletes the specified file.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the file to delete.</param>
    /// <param name="directoryPathElements">The path elements to the directory.</param>
    /// <param name="existingFileName">The name of file to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; directoryPathElements:null => halt; existingFileName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static void DeleteFile([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements, [NotNull] string existingFileName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        // The same element check applies here as in the other overloads that take a path-element
        // list.
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
        Always.RequiresNotNull(existingFileName, nameof(existingFileName));

        // The directory is resolved first, then the work is handed to the single-directory
        // overload, which performs its own file lookup.
        UANodeDescriptor directoryDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            directoryPathElements);
        DeleteFile(fileTransfer, endpointDescriptor, directoryDescriptor, existingFileName);
    }

    /// <summary>
    /// Deletes the specified file.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the file to delete.</param>
    /// <param name="existingFileName">The name of file to delete.</param>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; existingFileName:null => halt")]
    public static void DeleteFile([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] string existingFileName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileName, nameof(existingFileName));

        // GetFile restricts the delete to file nodes. A directory with the same name makes this
        // lookup fail rather than being removed.
        UANodeDescriptor fileDescriptor = GetFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            existingFileName);
        fileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, (UANodeId)fileDescriptor);
    }

    /// <summary>
    /// Deletes the specified directory, if it exists.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the directory to delete.</param>
    /// <param name="existingDirectoryName">The name of directory to delete.</param>
    /// <returns>
    /// <b>true</b> if the directory existed and was deleted successfully, <b>false</b> if it did not exist.
    /// </returns>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; existingDirectoryName:null => halt")]
    public static bool DeleteDirectoryIfExists([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string existingDirectoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingDirectoryName, nameof(existingDirectoryName));

        // FindDirectory is used rather than GetDirectory so that a missing directory produces null
        // here instead of throwing. This is what makes the method an "if exists" variant.
        UANodeId dirId = (UANodeId)fileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryName);
        // A null result from FindDirectory means "not found". In that case nothing is sent to the
        // server and the caller gets false rather than an exception.
        if (dirId == null)
            return false;

        // The parent descriptor is passed together with the child's node id, so the server deletes
        // the entry from that parent.
        fileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, dirId);
        return true;
    }

    /// <summary>
    /// Deletes the specified file, if it exists.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNamedNodePath">The <see cref="UANamedNodePath" /> representing the directory that contains the file to delete.</param>
    /// <param name="existingFileName">The name of file to delete.</param>
    /// <returns>
    /// <b>true</b> if the file existed and was deleted successfully, <b>false</b> if it did not exist.
    /// </returns>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNamedNodePath:null => halt; existingFileName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static bool DeleteFileIfExists([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath, [NotNull] string existingFileName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileName, nameof(existingFileName));

        // The parent path is resolved with FindDirectory rather than GetDirectory, so a missing
        // intermediate directory leads to false instead of an exception.
        UANodeDescriptor directoryDescriptor = FindDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);

        // A missing parent directory counts as "file not found", so the method returns false
        // before any file lookup is made.
        if (directoryDescriptor == null)
            return false;

        // IsFile is checked before DeleteFile because DeleteFile resolves the name through
        // GetFile. Without this check, an absent name would throw instead of returning false.
        if (!IsFile(fileTransfer, endpointDescriptor, directoryDescriptor, existingFileName))
            return false;

        // The existence check and the delete are separate server calls. If the file disappears in
        // between, this call can still throw.
        DeleteFile(fileTransfer, endpointDescriptor, directoryDescriptor, existingFileName);
        return true;
    }

    /// <summary>
    /// Deletes the specified file, if it exists.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="namedNodeDescriptor">The <see cref="UANamedNodeDescriptor" /> representing the file to delete.</param>
    /// <returns>
    /// <b>true</b> if the file existed and was deleted successfully, <b>false</b> if it did not exist.
    /// </returns>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; namedNodeDescriptor:null => halt")]
    public static bool DeleteFileIfExists([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodeDescriptor namedNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(namedNodeDescriptor, nameof(namedNodeDescriptor));

        // The existence test is run on the named descriptor before DeleteFile, so that an absent
        // file yields false rather than an exception from the lookup inside DeleteFile.
        if (!IsFile(fileTransfer, endpointDescriptor, namedNodeDescriptor))
            return false;

        DeleteFile(fileTransfer, endpointDescriptor, namedNodeDescriptor);
        return true;
    }

    /// <summary>
    /// Deletes the specified file or directory, if it exists.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the file or directory to delete.</param>
    /// <param name="existingFileOrDirectoryName">The name of file or directory to delete.</param>
    /// <returns>
    /// <b>true</b> if the file or directory existed and was deleted successfully, <b>false</b> if it did not exist.
    /// </returns>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; existingFileOrDirectoryName:null => halt")]
    public static bool DeleteIfExists([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] string existingFileOrDirectoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));

        // FindFileOrDirectory accepts either kind of node, so this single lookup covers both files
        // and directories. A null result means neither exists under the given parent.
        UANodeId nodeId = (UANodeId)FindFileOrDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryName);
        // Returning false here keeps the delete call from being reached with a null node id.
        if (nodeId == null)
            return false;

        fileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, nodeId);
        return true;
    }

    /// <summary>
    /// Deletes the specified file or directory, if it exists.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNamedNodePath">The <see cref="UANamedNodePath" /> representing the directory that contains the file or directory to delete.</param>
    /// <param name="existingFileOrDirectoryName">The name of file or directory to delete.</param>
    /// <returns>
    /// <b>true</b> if the file or directory existed and was deleted successfully, <b>false</b> if it did not exist.
    /// </returns>
    /// <remarks>
    /// </remarks>
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNamedNodePath:null => halt; existingFileOrDirectoryName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static bool DeleteIfExists([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));

        // As in DeleteFileIfExists, a missing parent is reported as false rather than as an error.
        UANodeDescriptor directoryDescriptor = FindDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        if (directoryDescriptor == null)
            return false;

        // The entry must exist under the resolved directory as either a file or a directory; the
        // overload for a resolved directory looks it up once and returns false when it is missing.
        return DeleteIfExists(fileTransfer, endpointDescriptor, directoryDescriptor, existingFileOrDirectoryName);
    }

    /// <summary>
    /// Finds the object corresponding to a directory, or creates a new directory at that location.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the directory to find/create.</param>
    /// <param name="directoryName">The directory name.</param>
    /// <returns>
    /// Directory node path (either the existing one or a newly created).
    /// </returns>
    /// <remarks>
    /// </remarks>
    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [MustUseReturnValue]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; directoryName:null => halt")]
    public static UANodeDescriptor FindOrCreateDirectory([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] string directoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(directoryName, nameof(directoryName));

        // A lookup comes first so that an existing directory is reused and CreateDirectory is
        // called only when nothing was found. The find and the create are two separate server
        // calls, so another client could create the same name in between.
        UANodeDescriptor directory = fileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        if (directory == null)
        {
            // This line runs only when FindDirectory returned null, so the method never returns
            // null. This matches the NotNull annotation on the result.
            directory = (UANodeDescriptor)fileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }
        return directory;
    }

    /// <summary>
    /// Finds the object corresponding to a directory, or creates the directory and all intermediate directories at that
    /// location.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNamedNodePath">The <see cref="UANamedNodePath" /> representing the directory with path elements.</param>
    /// <returns>
    /// Directory node path (either the existing one or a newly created).
    /// </returns>
    /// <remarks>
    /// </remarks>
    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [MustUseReturnValue]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNamedNodePath:null => halt")]
    public static UANodeDescriptor FindOrCreateAllDirectories([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));

        return FindOrCreateAllDirectories(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor, directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Finds the object corresponding to a directory, or creates the directory and all intermediate directories at that
    /// location.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNodeDescriptor">The <see cref="UANodeDescriptor" /> representing the directory that contains the directory to find/create.</param>
    /// <param name="directoryPathElements">The collection of names of directories.</param>
    /// <returns>
    /// Directory node path (either the existing one or a newly created).
    /// </returns>
    /// <remarks>
    /// </remarks>
    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [MustUseReturnValue]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNodeDescriptor:null => halt; directoryPathElements:null => halt")]
    public static UANodeDescriptor FindOrCreateAllDirectories([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        // An empty list is accepted here, and the method then returns the base descriptor itself.
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));

        // The parameter is reassigned on each pass and ends up holding the deepest directory
        // reached. If a call throws partway through, directories created by earlier passes are
        // left in place on the server.
        foreach (string name in directoryPathElements)
            directoryNodeDescriptor = FindOrCreateDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, name);
        return directoryNodeDescriptor;
    }

    /// <summary>
    /// Copies an existing file to a newly-constructed new file.
    /// </summary>
    /// <param name="fileTransfer">The <see cref="IEasyUAFileTransfer" /> object this method operates on.</param>
    /// <param name="endpointDescriptor">The <see cref="UAEndpointDescriptor" /> object representing the UA server endpoint.</param>
    /// <param name="directoryNamedNodePath">The <see cref="UANamedNodePath" /> representing the directory that contains the existing file/directory.</param>
    /// <param name="existingFileOrDirectoryName">The name of the existing file/directory.</param>
    /// <param name="newName">The name of the new file.</param>
    /// <returns>
    /// A new file node identifier.
    /// </returns>
    /// <remarks>
    /// </remarks>
    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(ArgumentNullException))]
    [MustUseReturnValue]
    [ContractAnnotation("fileTransfer:null => halt; endpointDescriptor:null => halt; directoryNamedNodePath:null => halt; existingFileOrDirectoryName:null => halt; newName:null => halt")]
#pragma warning disable CA1801 // We would like to have IReadOnlyList<string> for the path
    public static UANodeId Copy([NotNull, UsedImplicitly] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName, [NotNull] string newName)
#pragma warning restore CA1801
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));
        Always.RequiresNotNull(newName, nameof(newName));

        // The source directory must already exist. GetDirectory throws instead of creating it,
        // unlike FindOrCreateAllDirectories.
        UANodeDescriptor directoryDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        // The source may be either a file or a directory, since GetFileOrDirectory accepts both
        // kinds.
        UANodeDescriptor sourceDescriptor = GetFileOrDirectory(fileTransfer, endpointDescriptor, directoryDescriptor, existingFileOrDirectoryName);
        return Copy(fileTransfer, endpointDescriptor, (UANamedNodeDescriptor)directoryDescriptor, (UANamedNodePath)sourceDescriptor, newName);
    }
}
