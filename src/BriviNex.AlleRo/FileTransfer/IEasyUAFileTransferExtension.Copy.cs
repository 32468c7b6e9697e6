using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer;

// ReSharper disable InconsistentNaming

public static partial class IEasyUAFileTransferExtension
{
    /// <summary>
    /// Copies the file or directory, specified by its node ID, into an existing parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNodeId">The directory to which to copy the file.</param>
    /// <param name="existingFileOrDirectoryNodeId">The existing file or directory to copy.</param>
    /// <param name="newName">The filename or directory name of the new copy.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Copy(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeId directoryNodeId,
        [NotNull] UANodeId existingFileOrDirectoryNodeId,
        [NotNull] string newName)
    {
        // Every overload repeats its own null checks before doing any work, so an
        // ArgumentNullException names the caller's own parameter. These checks also fail before
        // any server request is made.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeId, nameof(directoryNodeId));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // Passing directoryNodeId twice places the copy in the same directory that holds the
        // original. The cast to UANodeDescriptor picks the overload that takes a directory
        // descriptor, and both IDs are then forwarded unchanged.
        return Copy(fileTransfer, endpointDescriptor,
            (UANodeDescriptor)directoryNodeId, existingFileOrDirectoryNodeId, directoryNodeId, newName);
    }

    /// <summary>
    /// Copies the file or directory, specified by its relative path and context, to a differnt parent directory.
    /// The new name specifies the filename or directory name of the new copy.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNamedNodePath">The directory where the file or directory resides.</param>
    /// <param name="existingFileOrDirectoryName">The existing file or directory name to copy.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file or directory.</param>
    /// <param name="newName">The filename or directory name of the new copy.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Copy(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName,
        [NotNull] UANodeId newDirectoryNodeId,
        [NotNull] string newName)
    {
        // These checks run before GetDirectory, so a null argument never causes a browse on the
        // server.
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // The directory has to be resolved before the item, because GetFileOrDirectory looks the
        // name up inside this directory. The same descriptor is then passed on as the source
        // directory.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        // The result is cast to UANodeId so the call below picks the node-ID overload instead of
        // returning to a name-based one.
        var fileOrDirectory = GetFileOrDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            existingFileOrDirectoryName);

        // The item is known only by name, so the rename target newName is forwarded as given. An
        // item the lookups cannot find ends in their exception before anything is copied.
        return Copy(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, (UANodeId)fileOrDirectory, newDirectoryNodeId, newName);
    }

    /// <summary>
    /// Copies the file or directory, specified by its node ID, into an existing parent directory.
    /// The new name specifies the filename or directory name of the new copy.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNodeDescriptor">The directory to which to copy the file or directory.</param>
    /// <param name="existingFileOrDirectoryNodeId">The existing file or directory to copy.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file or directory.</param>
    /// <param name="newName">The filename or directory name of the new copy.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Copy(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingFileOrDirectoryNodeId,
        [NotNull] UANodeId newDirectoryNodeId,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // The literal true chooses copy in the shared MoveOrCopy operation. The Move overloads
        // pass false to the same call, so this flag alone separates the two.
        return fileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId,
            newDirectoryNodeId, true, newName);
    }

    /// <summary>
    /// Copies the file or directory, specified by its relative path and context, to a differnt parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNamedNodePath">The directory where the file or directory resides.</param>
    /// <param name="existingFileOrDirectoryName">The existing file or directory name to copy.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file or directory.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Copy(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName,
        [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // Same order as the renaming overload: resolve the directory first, then the named item
        // inside it.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        var fileOrDirectory = GetFileOrDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            existingFileOrDirectoryName);

        // No new name is given here, so this goes through the descriptor overload that supplies
        // the default name.
        return Copy(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, (UANodeId)fileOrDirectory, newDirectoryNodeId);
    }

    /// <summary>
    /// Copies the file or directory, specified by its node ID, into an existing parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNodeDescriptor">The directory to which to copy the file or directory.</param>
    /// <param name="existingFileOrDirectoryNodeId">The existing file or directory to copy.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file or directory.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Copy(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingFileOrDirectoryNodeId,
        [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // An empty string stands in for the missing new name so that every path ends in the single
        // six-argument overload. How an empty name is treated is left to MoveOrCopy.
        return Copy(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId,
            newDirectoryNodeId, "");
    }

    /// <summary>
    /// Copies the file or directory, specified by its relative path and context, to a differnt parent directory.
    /// The new name specifies the filename or directory name of the new copy.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="existingFileOrDirectoryNamedNodeDescriptor">The existing file or directory to copy.</param>
    /// <param name="newDirectoryNamedNodePath">The directory where to copy the file or directory.</param>
    /// <param name="newName">The filename or directory name of the new copy.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Copy(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor existingFileOrDirectoryNamedNodeDescriptor,
        [NotNull] UANamedNodePath newDirectoryNamedNodePath,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNamedNodeDescriptor, nameof(existingFileOrDirectoryNamedNodeDescriptor));
        Always.RequiresNotNull(newDirectoryNamedNodePath, nameof(newDirectoryNamedNodePath));
        Always.RequiresNotNull(newName, nameof(newName));

        // The source here is already a named descriptor, so no directory lookup is done in this
        // method. Resolving both the source and the target path is left to MoveOrCopy.
        return MoveOrCopy(fileTransfer, endpointDescriptor, existingFileOrDirectoryNamedNodeDescriptor,
            newDirectoryNamedNodePath, true, newName);
    }

    /// <summary>
    /// Copies the file, specified by its relative path and context, into an existing parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNamedNodePath">The directory where the file resides.</param>
    /// <param name="existingFileName">The existing filename.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file to.</param>
    /// <param name="newName">The filename of the new copy.</param>
    /// <returns>
    /// The node ID of the new file.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId CopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileName,
        [NotNull] UANodeId newDirectoryNodeId,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileName, nameof(existingFileName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // The containing directory is resolved first, because GetFile searches for
        // existingFileName inside it. Unlike GetFileOrDirectory, this lookup is for files only.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        var file = GetFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingFileName);

        // The cast to UANodeId routes the call to the node-ID CopyFile overload, which then goes
        // through MoveOrCopyFile rather than MoveOrCopy.
        return CopyFile(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, (UANodeId)file, newDirectoryNodeId, newName);
    }

    /// <summary>
    /// Copies the file, specified by its node ID, into an existing parent directory.
    /// The new name specifies the filename of the new copy.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNodeDescriptor">The directory to which to copy the file.</param>
    /// <param name="existingFileNodeId">The existing file to copy.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file.</param>
    /// <param name="newName">The filename of the new copy.</param>
    /// <returns>
    /// The node ID of the new file.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId CopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingFileNodeId,
        [NotNull] UANodeId newDirectoryNodeId,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileNodeId, nameof(existingFileNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // The literal true selects copy. This file-only path uses MoveOrCopyFile, so directories
        // do not go through it.
        return MoveOrCopyFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingFileNodeId,
            newDirectoryNodeId, true, newName);
    }

    /// <summary>
    /// Copies the file, specified by its relative path and context, into an existing parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNamedNodePath">The directory where the file resides.</param>
    /// <param name="existingFileName">The existing filename.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file to.</param>
    /// <returns>
    /// The node ID of the new file.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId CopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileName,
        [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileName, nameof(existingFileName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // Directory before file, for the same reason as in the renaming overload.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        var file = GetFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingFileName);

        return CopyFile(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, (UANodeId)file, newDirectoryNodeId);
    }

    /// <summary>
    /// Copies the file, specified by its node ID, into an existing parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNodeDescriptor">The directory to which to copy the file.</param>
    /// <param name="existingFileNodeId">The existing file to copy.</param>
    /// <param name="newDirectoryNodeId">The directory where to copy the file.</param>
    /// <returns>
    /// The node ID of the new file.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId CopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingFileNodeId,
        [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileNodeId, nameof(existingFileNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // An empty name is forwarded so that all CopyFile node-ID paths meet in the renaming
        // overload. Its meaning is decided further down.
        return CopyFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, existingFileNodeId,
            newDirectoryNodeId, "");
    }

    /// <summary>
    /// Copies the file, specified by its relative path and context, to a different directory with a different name.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="existingFileNamedNodeDescriptor">The existing file to copy.</param>
    /// <param name="newDirectoryNamedNodePath">The directory where to copy the file.</param>
    /// <returns>
    /// The node ID of the new file.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId CopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor existingFileNamedNodeDescriptor,
        [NotNull] UANamedNodePath newDirectoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileNamedNodeDescriptor, nameof(existingFileNamedNodeDescriptor));
        Always.RequiresNotNull(newDirectoryNamedNodePath, nameof(newDirectoryNamedNodePath));

        // This is the only call here that reaches MoveOrCopyFile without a name argument. The
        // named-descriptor overload without a name relies on that signature.
        return MoveOrCopyFile(fileTransfer, endpointDescriptor, existingFileNamedNodeDescriptor,
            newDirectoryNamedNodePath, true);
    }

    /// <summary>
    /// Copies the file, specified by its relative path and context, to a different directory with a different name.
    /// The new name specifies the filename of the new copy.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="existingFileNamedNodeDescriptor">The existing file to copy.</param>
    /// <param name="newDirectoryNamedNodePath">The directory where to copy the file.</param>
    /// <param name="newName">The filename of the new copy.</param>
    /// <returns>
    /// The node ID of the new file.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId CopyFile(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor existingFileNamedNodeDescriptor,
        [NotNull] UANamedNodePath newDirectoryNamedNodePath,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(existingFileNamedNodeDescriptor, nameof(existingFileNamedNodeDescriptor));
        Always.RequiresNotNull(newDirectoryNamedNodePath, nameof(newDirectoryNamedNodePath));
        Always.RequiresNotNull(newName, nameof(newName));

        return MoveOrCopyFile(fileTransfer, endpointDescriptor, existingFileNamedNodeDescriptor,
            newDirectoryNamedNodePath, true, newName);
    }

    /// <summary>
    /// Moves the file or directory, specified by its relative path and context, to a differnt parent directory.
    /// The new name specifies the filename or directory name to give the file or directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNamedNodePath">The directory where the file or directory resides.</param>
    /// <param name="existingFileOrDirectoryName">The existing file or directory name to move.</param>
    /// <param name="newDirectoryNodeId">The directory where to move the file or directory.</param>
    /// <param name="newName">The filename or directory name to give the file or directory.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Move(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName,
        [NotNull] UANodeId newDirectoryNodeId,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // The directory is resolved before the item, because the item's name is looked up only
        // within it.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        var fileOrDirectory = GetFileOrDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            existingFileOrDirectoryName);

        // This forwards to the descriptor-based Move, which passes false to select move.
        return Move(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, (UANodeId)fileOrDirectory, newDirectoryNodeId, newName);
    }

    /// <summary>
    /// Moves the file or directory, specified by its node ID, into an existing parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNodeDescriptor">The directory to which to move the file or directory.</param>
    /// <param name="existingFileOrDirectoryNodeId">The existing file or directory to move.</param>
    /// <param name="newDirectoryNodeId">The directory where to move the file or directory.</param>
    /// <param name="newName">The filename or directory name to give the file or directory.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Move(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull] UANodeId existingFileOrDirectoryNodeId,
        [NotNull] UANodeId newDirectoryNodeId,
        [NotNull] string newName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
        Always.RequiresNotNull(newName, nameof(newName));

        // The literal false selects move. Otherwise this is the same call that Copy makes with
        // true.
        return fileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId,
            newDirectoryNodeId, false, newName);
    }

    /// <summary>
    /// Moves the file or directory, specified by its relative path and context, to a differnt parent directory.
    /// </summary>
    /// <param name="fileTransfer">
    /// The <b>EasyUAFileTransfer</b> component.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The OPC UA endpoint to connect to.
    /// </param>
    /// <param name="directoryNamedNodePath">The directory where the file or directory resides.</param>
    /// <param name="existingFileOrDirectoryName">The existing file or directory name to move.</param>
    /// <param name="newDirectoryNodeId">The directory where to move the file or directory.</param>
    /// <returns>
    /// The node ID of the new file or directory.
    /// </returns>
    /// <exception cref="UAException">
    /// An OPC UA specific problem occurred.
    /// See <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.KnownStatusCode" />)
    /// or <see cref="P:BriviNex.EasyOpc.UA.OperationModel.UAException.OperationResults" />) for more information.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UANodeId Move(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath,
        [NotNull] string existingFileOrDirectoryName,
        [NotNull] UANodeId newDirectoryNodeId)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(existingFileOrDirectoryName, nameof(existingFileOrDirectoryName));
        Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));

        // The directory is resolved first and then the named item inside it, as in the renaming
        // Move.
        var directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath);
        var fileOrDirectory = GetFileOrDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            existingFileOrDirectoryName);

        // No new name is given here, so the call goes to the Move overload without a name
        // parameter.
        return Move(fileTransfer, endpointDescriptor,
            directoryNodeDescriptor, (UANodeId)fileOrDirectory, newDirectoryNodeId);
    }
}
