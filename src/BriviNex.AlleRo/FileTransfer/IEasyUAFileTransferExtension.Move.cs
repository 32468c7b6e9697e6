using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer;

////////////////////////////////////////////////////////////////////////////////
// BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferExtension
// (partial class - continued in other file(s))
////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Extension methods for <see cref="IEasyUAFileTransfer"/>.
/// </summary>
////////////////////////
public static partial class IEasyUAFileTransferExtension
{
    /// <summary>
    /// Moves a file or directory to a new directory.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Descriptor of the directory node.</param>
    /// <param name="existingFileOrDirectoryNodeId">Id of the source (existing) file or directory.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) container directory.</param>
    /// <returns>The id of the newly created file or directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Move([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId, [NotNull] UANodeId newDirectoryNodeId)
    {
        // Every argument is checked before any server request, so a null argument raises
        // ArgumentNullException and nothing reaches the server.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // An empty newName is the value the name-less overloads use throughout to mean "keep the
        // existing name"; null is never passed on, because every public overload rejects a null
        // name.
        return fileTransfer.Move(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, "");
    }

    /// <summary>
    /// Moves a file or a directory.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="existingFileOrDirectoryNamedNodeDescriptor">Descriptor of the source (existing) file or directory.</param>
    /// <param name="newDirectoryNamedNodePath">Destination (new) path of the containing directory.</param>
    /// <param name="newName">The name to be given to the new file or directory.</param>
    /// <returns>The id of the newly created file or directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Move([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodeDescriptor existingFileOrDirectoryNamedNodeDescriptor, [NotNull] Navigation.UANamedNodePath newDirectoryNamedNodePath, [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNamedNodeDescriptor, nameof(existingFileOrDirectoryNamedNodeDescriptor));
        Always.RequiresNotNull(newDirectoryNamedNodePath, nameof(newDirectoryNamedNodePath));
        Always.RequiresNotNull(newName, nameof(newName));

        // Passing false selects moving; the newName is forwarded unchanged, so an empty string
        // means no new name is requested, the same as the overloads that take no name.
        return MoveOrCopy(fileTransfer, endpointDescriptor, existingFileOrDirectoryNamedNodeDescriptor, newDirectoryNamedNodePath, false, newName);
    }

    /// <summary>
    /// Moves a directory along with its child contents.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNamedNodePath">Path to the directory node.</param>
    /// <param name="existingDirectoryName">Name of the source (existing) directory.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <param name="newName">The name to be given to the new file or directory.</param>
    /// <returns>The id of the moved directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveDirectory([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodePath directoryNamedNodePath, [NotNull] string existingDirectoryName, [NotNull] UANodeId newDirectoryNodeId, [NotNull] string newName)
    {
        // newName is checked as well; an empty string is allowed and means the name is kept.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingDirectoryName, nameof(existingDirectoryName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // Two lookups are needed: the first resolves the parent directory from its path, the
        // second finds the named child directory inside it; the parent descriptor is then also
        // passed to the move so the server call is made on the source's own parent.
        var directoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, directoryNamedNodePath);
        // GetDirectory is used rather than GetFileOrDirectory, so a name that refers to a file, or
        // is absent, fails here before anything is moved.
        var existingDirectoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryName);
        // Only the NodeId of the found directory is forwarded; the destination is already a node
        // id and is not looked up.
        return fileTransfer.MoveDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryNodeDescriptor.NodeId, newDirectoryNodeId, newName);
    }

    /// <summary>
    /// Moves a directory along with its child contents.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Descriptor of the directory node.</param>
    /// <param name="existingDirectoryNodeId">Id of the source (existing) directory.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <param name="newName">The name to be given to the new file or directory.</param>
    /// <returns>The id of the moved directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveDirectory([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingDirectoryNodeId, [NotNull] UANodeId newDirectoryNodeId, [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingDirectoryNodeId, nameof(existingDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // false selects moving rather than copying; the directory-specific MoveOrCopyDirectory is
        // called, so the entry point chosen decides whether a directory or a file is expected.
        return fileTransfer.MoveOrCopyDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryNodeId, newDirectoryNodeId, false, newName);
    }

    /// <summary>
    /// Moves a directory along with its child contents.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNamedNodePath">Path to the directory node.</param>
    /// <param name="existingDirectoryName">Name of the source (existing) directory.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <returns>The id of the moved directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveDirectory([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodePath directoryNamedNodePath, [NotNull] string existingDirectoryName, [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingDirectoryName, nameof(existingDirectoryName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // Same two-step lookup as the overload with a name: the parent path first, then the named
        // child directory under that parent.
        var directoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, directoryNamedNodePath);
        var existingDirectoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryName);
        // Delegates to the node-id overload without a name, which in turn supplies an empty
        // newName.
        return fileTransfer.MoveDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryNodeDescriptor.NodeId, newDirectoryNodeId);
    }

    /// <summary>
    /// Moves a directory along with its child contents.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Descriptor of the directory node.</param>
    /// <param name="existingDirectoryNodeId">Id of the source (existing) directory.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <returns>The id of the moved directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveDirectory([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingDirectoryNodeId, [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingDirectoryNodeId, nameof(existingDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // An empty newName keeps the existing name; this chains through the named overload to
        // MoveOrCopyDirectory with copying off.
        return fileTransfer.MoveDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryNodeId, newDirectoryNodeId, "");
    }

    /// <summary>
    /// Moves a file.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNamedNodePath">Path to the directory node.</param>
    /// <param name="existingFileName">Name of the source (existing) file.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <param name="newName">The name to be given to the new file or directory.</param>
    /// <returns>The id of the file.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveFile([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodePath directoryNamedNodePath, [NotNull] string existingFileName, [NotNull] UANodeId newDirectoryNodeId, [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileName, nameof(existingFileName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // The parent directory is resolved from its path first, because the file is looked up by
        // name relative to it and the same parent is passed to the move.
        var directoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, directoryNamedNodePath);
        // GetFile is used, so a name that refers to a directory, or is absent, fails here instead
        // of being moved.
        var existingFileNodeDescriptor = fileTransfer.GetFile(endpointDescriptor, directoryNodeDescriptor, existingFileName);
        // Only the file's NodeId is forwarded; the destination directory is given as a node id and
        // is not looked up.
        return fileTransfer.MoveFile(endpointDescriptor, directoryNodeDescriptor, existingFileNodeDescriptor.NodeId, newDirectoryNodeId, newName);
    }

    /// <summary>
    /// Moves a file.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Descriptor of the directory node.</param>
    /// <param name="existingFileNodeId">Id of the source (existing) file.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <param name="newName">The name to be given to the new file or directory.</param>
    /// <returns>The id of the moved file.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveFile([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileNodeId, [NotNull] UANodeId newDirectoryNodeId, [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileNodeId, nameof(existingFileNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // false selects moving; the file-specific MoveOrCopyFile is called, keeping file and
        // directory paths apart.
        return fileTransfer.MoveOrCopyFile(endpointDescriptor, directoryNodeDescriptor, existingFileNodeId, newDirectoryNodeId, false, newName);
    }

    /// <summary>
    /// Moves a file.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNamedNodePath">Path to the directory node.</param>
    /// <param name="existingFileName">Name of the source (existing) file.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <returns>The id of the file.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveFile([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodePath directoryNamedNodePath, [NotNull] string existingFileName, [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileName, nameof(existingFileName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // Same two-step lookup as the overload with a name: the parent path, then the named file
        // inside it.
        var directoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, directoryNamedNodePath);
        var existingFileNodeDescriptor = fileTransfer.GetFile(endpointDescriptor, directoryNodeDescriptor, existingFileName);
        // Delegates to the node-id overload without a name, which supplies an empty newName.
        return fileTransfer.MoveFile(endpointDescriptor, directoryNodeDescriptor, existingFileNodeDescriptor.NodeId, newDirectoryNodeId);
    }

    /// <summary>
    /// Moves a file.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Descriptor of the directory node.</param>
    /// <param name="existingFileNodeId">Id of the source (existing) file.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) containing directory.</param>
    /// <returns>The id of the moved file.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveFile([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileNodeId, [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileNodeId, nameof(existingFileNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // An empty newName keeps the file's existing name.
        return fileTransfer.MoveFile(endpointDescriptor, directoryNodeDescriptor, existingFileNodeId, newDirectoryNodeId, "");
    }

    /// <summary>
    /// Moves a file.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="existingFileNamedNodeDescriptor">Descriptor of the source (existing) file.</param>
    /// <param name="newDirectoryNamedNodePath">Destination (new) path of the containing directory.</param>
    /// <returns>The id of the moved file.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveFile([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodeDescriptor existingFileNamedNodeDescriptor, [NotNull] Navigation.UANamedNodePath newDirectoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileNamedNodeDescriptor, nameof(existingFileNamedNodeDescriptor));
        Always.RequiresNotNull(newDirectoryNamedNodePath, nameof(newDirectoryNamedNodePath));

        // false selects moving; this calls the named-descriptor form of MoveOrCopyFile without a
        // new name.
        return MoveOrCopyFile(fileTransfer, endpointDescriptor, existingFileNamedNodeDescriptor, newDirectoryNamedNodePath, false);
    }

    /// <summary>
    /// Moves a file.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="existingFileNamedNodeDescriptor">Descriptor of the source (existing) file.</param>
    /// <param name="newDirectoryNamedNodePath">Destination (new) path of the containing directory.</param>
    /// <param name="newName">The name to be given to the new file or directory.</param>
    /// <returns>The id of the moved file.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveFile([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodeDescriptor existingFileNamedNodeDescriptor, [NotNull] Navigation.UANamedNodePath newDirectoryNamedNodePath, [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileNamedNodeDescriptor, nameof(existingFileNamedNodeDescriptor));
        Always.RequiresNotNull(newDirectoryNamedNodePath, nameof(newDirectoryNamedNodePath));
        Always.RequiresNotNull(newName, nameof(newName));

        // false selects moving; the new name is forwarded unchanged.
        return MoveOrCopyFile(fileTransfer, endpointDescriptor, existingFileNamedNodeDescriptor, newDirectoryNamedNodePath, false, newName);
    }

    /// <summary>
    /// Moves or copies a file or directory to a new directory.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNamedNodePath">Path to the directory node.</param>
    /// <param name="existingFileOrDirectoryName">Name of the source (existing) file or directory.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) directory.</param>
    /// <param name="copyObject">Indicates whether a moving or copying operation is requested.</param>
    /// <returns>The id of the moved or copied node.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopy([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodePath directoryNamedNodePath, [NotNull] string existingFileOrDirectoryName, [NotNull] UANodeId newDirectoryNodeId, bool copyObject)
    {
        // copyObject is a value type and needs no null check.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // The parent directory is resolved first, since the source is looked up by name relative
        // to it and the parent is also passed to the server call.
        var directoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, directoryNamedNodePath);
        // GetFileOrDirectory accepts either kind of node, so this overload works for files and
        // directories alike; a name that is absent fails here.
        var existingFileOrDirectoryNodeDescriptor = fileTransfer.GetFileOrDirectory(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryName);
        // copyObject is forwarded unchanged: true copies, false moves. The name-less overload
        // below then supplies an empty newName.
        return fileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeDescriptor.NodeId, newDirectoryNodeId, copyObject);
    }

    /// <summary>
    /// Moves or copies a file or a directory.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="directoryNodeDescriptor">Descriptor of the directory node.</param>
    /// <param name="existingFileOrDirectoryNodeId">Id of the source (existing) file or directory.</param>
    /// <param name="newDirectoryNodeId">Id of the destination (new) container directory.</param>
    /// <param name="copyObject">create copy instead of moving</param>
    /// <returns>The id of the newly created file or directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopy([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId, [NotNull] UANodeId newDirectoryNodeId, bool copyObject)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // An empty newName keeps the existing name for both the moved and the copied node.
        return fileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, "");
    }

    /// <summary>
    /// Moves or copies a file or a directory.
    /// </summary>
    /// <param name="fileTransfer">The instance on which to call this method.</param>
    /// <param name="endpointDescriptor">Server endpoint descriptor.</param>
    /// <param name="existingFileOrDirectoryNamedNodeDescriptor">Descriptor of the source (existing) file or directory.</param>
    /// <param name="newDirectoryNamedNodePath">Destination (new) path of the containing directory.</param>
    /// <param name="copyObject">create copy instead of moving</param>
    /// <param name="newName">The name to be given to the new file or directory.</param>
    /// <returns>The id of the newly created file or directory.</returns>
    /// <exclude/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopy([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] Navigation.UANamedNodeDescriptor existingFileOrDirectoryNamedNodeDescriptor, [NotNull] Navigation.UANamedNodePath newDirectoryNamedNodePath, bool copyObject, [NotNull] string newName)
    {
        // copyObject is a value type, so only the reference arguments are checked.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNamedNodeDescriptor, nameof(existingFileOrDirectoryNamedNodeDescriptor));
        Always.RequiresNotNull(newDirectoryNamedNodePath, nameof(newDirectoryNamedNodePath));
        Always.RequiresNotNull(newName, nameof(newName));

        // The source's containing directory is taken from the descriptor's NamedNodePath, so the
        // path must lead to a directory; if it resolves to something else the lookup fails before
        // any move or copy is requested.
        var existingDirectoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, existingFileOrDirectoryNamedNodeDescriptor.NamedNodePath);
        // The destination path is resolved before the source, so a wrong destination path raises
        // its exception even when the source would also fail to resolve.
        var newDirectoryNodeDescriptor = fileTransfer.GetDirectory(endpointDescriptor, newDirectoryNamedNodePath);
        // The source itself is resolved from the whole named descriptor rather than by name under
        // the directory found above, so both lookups depend on the same path being valid.
        var existingFileOrDirectoryNodeDescriptor = fileTransfer.GetFileOrDirectory(endpointDescriptor, existingFileOrDirectoryNamedNodeDescriptor);
        // Unlike the overload taking a node id, the destination here is a resolved directory, and
        // only its NodeId is passed on; the server call receives the source's parent directory,
        // the source id and the destination id, in that order.
        return fileTransfer.MoveOrCopy(endpointDescriptor, existingDirectoryNodeDescriptor, existingFileOrDirectoryNodeDescriptor.NodeId, newDirectoryNodeDescriptor.NodeId, copyObject, newName);
    }
}
