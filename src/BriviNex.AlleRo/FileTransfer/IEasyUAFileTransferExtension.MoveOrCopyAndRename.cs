/*
 * Extension overloads that find a file or directory on an OPC UA server, either by a named path
 * plus a child name or by node IDs, and then ask the file transfer interface to move, copy or
 * rename it. The named-path overloads first look up the parent directory, then the child inside
 * it, and pass the resulting node IDs to the matching node-ID overload. Overloads without a new
 * name pass an empty string on to the overload that takes one. The node-ID overloads that take a
 * new name check whether the node is a file or a directory before calling the shared MoveOrCopy.
 * Both Rename overloads return the existing node ID when the new name is empty, without asking the
 * server to rename anything.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Extension methods on the <see cref="IEasyUAFileTransfer" /> interface.
/// </summary>
public static partial class IEasyUAFileTransferExtension
{
    /// <summary>
    /// Moves/copies a directory.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyDirectory(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingDirectoryName,
        [NotNull] UANodeId newDirectoryNodeId,
        bool copyObject)
    {
        // Every argument is checked before any lookup on the server, so a null argument fails
        // before any request is made.
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);
        Always.RequiresNotNull(existingDirectoryName);
        Always.RequiresNotNull(newDirectoryNodeId);

        // The parent directory is looked up once, and its descriptor serves two purposes: it is
        // the scope for finding the child by name and the source directory of the move or copy.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        // The child is found by its name inside that directory, and only its NodeId is passed on.
        var existingDirectoryNodeId = GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingDirectoryName);
        // Control then goes to the node-ID overload below, which adds the empty new name and the
        // directory check.
        return fileTransfer.MoveOrCopyDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryNodeId.NodeId, newDirectoryNodeId, copyObject);
    }

    /// <summary>
    /// Moves/copies a directory.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyDirectory(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingDirectoryNodeId,
        [NotNull] UANodeId newDirectoryNodeId,
        bool copyObject)
    {
        // These checks repeat those of the caller, because this overload is also public and can be
        // called directly.
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(existingDirectoryNodeId);
        Always.RequiresNotNull(newDirectoryNodeId);

        // An empty string is used as the new name so that every directory move or copy goes
        // through the single overload that checks the node kind.
        return fileTransfer.MoveOrCopyDirectory(endpointDescriptor, directoryNodeDescriptor, existingDirectoryNodeId,
            newDirectoryNodeId, copyObject, "");
    }

    /// <summary>
    /// Moves/copies a directory.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyDirectory(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingDirectoryNodeId,
        [NotNull] UANodeId newDirectoryNodeId,
        bool copyObject,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(existingDirectoryNodeId);
        Always.RequiresNotNull(newDirectoryNodeId);
        Always.RequiresNotNull(newName);

        // The existing node is checked to be a directory before any move or copy is requested, so
        // a file node ID given here is caught by that check and never reaches MoveOrCopy.
        CheckIsDirectory(fileTransfer, endpointDescriptor, existingDirectoryNodeId);
        // Files and directories share this MoveOrCopy call, and the node ID it returns is passed
        // back unchanged.
        return fileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingDirectoryNodeId,
            newDirectoryNodeId, copyObject, newName);
    }

    /// <summary>
    /// Moves/copies a file.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileName,
        [NotNull] UANodeId newDirectoryNodeId,
        bool copyObject)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);
        Always.RequiresNotNull(existingFileName);
        Always.RequiresNotNull(newDirectoryNodeId);

        // The steps match MoveOrCopyDirectory by path, except that the child is looked up with
        // GetFile instead of GetDirectory.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        var existingFileNodeId = GetFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingFileName);
        return fileTransfer.MoveOrCopyFile(endpointDescriptor, directoryNodeDescriptor, existingFileNodeId.NodeId, newDirectoryNodeId,
            copyObject);
    }

    /// <summary>
    /// Moves/copies a file.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingFileNodeId,
        [NotNull] UANodeId newDirectoryNodeId,
        bool copyObject)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(existingFileNodeId);
        Always.RequiresNotNull(newDirectoryNodeId);

        // As with directories, the empty new name leads to the overload that checks the node kind.
        return fileTransfer.MoveOrCopyFile(endpointDescriptor, directoryNodeDescriptor, existingFileNodeId,
            newDirectoryNodeId, copyObject, "");
    }

    /// <summary>
    /// Moves/copies a file.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingFileNodeId,
        [NotNull] UANodeId newDirectoryNodeId,
        bool copyObject,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(existingFileNodeId);
        Always.RequiresNotNull(newDirectoryNodeId);
        Always.RequiresNotNull(newName);

        // The existing node is checked to be a file before MoveOrCopy is called, just as
        // directories are checked in the directory overload.
        CheckIsFile(fileTransfer, endpointDescriptor, existingFileNodeId);
        return fileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileNodeId,
            newDirectoryNodeId, copyObject, newName);
    }

    /// <summary>
    /// Moves/copies a file.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor existingFileNamedNodeDescriptor,
        [NotNull] UANamedNodePath newDirectoryNamedNodePath,
        bool copyObject)
    {
        // Here the file is given by a named descriptor, and the target directory by a named path
        // rather than by a node ID.
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(existingFileNamedNodeDescriptor);
        Always.RequiresNotNull(newDirectoryNamedNodePath);

        // Forwarding with an empty new name keeps all of the lookup logic in the overload below.
        return fileTransfer.MoveOrCopyFile(endpointDescriptor, existingFileNamedNodeDescriptor, newDirectoryNamedNodePath, copyObject, "");
    }

    /// <summary>
    /// Moves/copies a file.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId MoveOrCopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor existingFileNamedNodeDescriptor,
        [NotNull] UANamedNodePath newDirectoryNamedNodePath,
        bool copyObject,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(existingFileNamedNodeDescriptor);
        Always.RequiresNotNull(newDirectoryNamedNodePath);
        Always.RequiresNotNull(newName);

        // The source directory is taken from the path stored in the file's own descriptor, while
        // the target directory comes from the separate path argument, so the two directories can
        // differ.
        var existingDirectoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, existingFileNamedNodeDescriptor.NamedNodePath);
        // Both directories are looked up before the file, so a bad target path is found before the
        // file itself is looked up.
        var newDirectoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, newDirectoryNamedNodePath);

        // The file is found from its full named descriptor, not by a name inside the directory
        // that was just looked up.
        var existingFileNodeDescriptor = GetFile(fileTransfer, endpointDescriptor, existingFileNamedNodeDescriptor);
        // MoveOrCopy is called directly with the node IDs that were looked up, not through the
        // node-ID MoveOrCopyFile overload.
        return fileTransfer.MoveOrCopy(endpointDescriptor, existingDirectoryNodeDescriptor, existingFileNodeDescriptor.NodeId, newDirectoryNodeDescriptor.NodeId, copyObject, newName);
    }

    /// <summary>
    /// Renames a file or directory.
    /// </summary>
    /// <returns>
    /// Node ID of the new transferred node.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Rename(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName,
        [NotNull] string newName)
    {
        // The checks come before the empty-name branch below, so a null newName still fails even
        // though an empty one is accepted.
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);
        Always.RequiresNotNull(existingFileOrDirectoryName);
        Always.RequiresNotNull(newName);

        // An empty new name means nothing to rename, so the existing node is only looked up and no rename is requested.
        if (string.IsNullOrEmpty(newName))
            return GetFileOrDirectory(fileTransfer, endpointDescriptor,
                GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath), existingFileOrDirectoryName).NodeId;

        // The parent directory is looked up and used both to find the child and as the directory
        // given to Rename.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        // GetFileOrDirectory accepts either kind of node, so this one method renames both files
        // and directories.
        var existingFileOrDirectoryNodeId = GetFileOrDirectory(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, existingFileOrDirectoryName);
        // Only the node ID of the existing entry is passed on, and the interface's Rename returns
        // the node ID after renaming.
        return fileTransfer.Rename(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId.NodeId, newName);
    }

    /// <summary>
    /// Renames a file or directory.
    /// </summary>
    /// <returns>
    /// Node ID of the new transferred node.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Rename(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeId directoryNodeDescriptor,
        [NotNull] UANodeId existingFileOrDirectoryNodeId,
        [NotNull] string newName)
    {
        // Here directoryNodeDescriptor is a UANodeId, not a descriptor, and it is passed straight
        // to Move.
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresNotNull(existingFileOrDirectoryNodeId);
        Always.RequiresNotNull(newName);

        // With newName empty, for example "", the existing node ID is returned and nothing is sent
        // to the server; otherwise Move is given the same directory as both source and target, so
        // the node stays where it is and only its name changes to newName.
        return string.IsNullOrEmpty(newName)
            ? existingFileOrDirectoryNodeId
            : fileTransfer.Move(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId, directoryNodeDescriptor, newName);
    }
}
