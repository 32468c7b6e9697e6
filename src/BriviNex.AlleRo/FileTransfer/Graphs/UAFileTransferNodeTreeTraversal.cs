/*
 * Builds a lazily expanded tree of OPC UA file transfer positions from a server endpoint.
 * Directory browses one directory's subdirectories and, optionally, its files, creates the
 * directory's position, and returns that position with an enumerator of child traversers. Each
 * child traverser holds a function that, when invoked, calls Directory or File for that child, so
 * deeper levels are browsed only as the traversal reaches them. File creates a leaf position with
 * no children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.FileTransfer.Graphs
{
internal static class UAFileTransferNodeTreeTraversal
{

public static (UAFileTransferNodeTreePosition, IEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>) Directory(
    [CanBeNull] UAFileTransferNodeTreePosition parentPosition, [NotNull] string directoryName,
    [NotNull] UANodeDescriptor directoryNodeDescriptor, bool includeFiles,
    [NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor)
{
    // PerformOperation captures either the returned dictionary or the thrown exception, so a
    // browse failure is recorded rather than propagated.
    var browseDirectoriesFunctionResult = ValueResult.PerformOperation(() =>
        fileTransfer.BrowseDirectories(endpointDescriptor, directoryNodeDescriptor));

    // Files are browsed only when the directory browse succeeded and includeFiles is true;
    // otherwise the result stays null. For example, with includeFiles false the array below holds
    // {directoryResult, null}.
    var browseFilesFunctionResult = !browseDirectoriesFunctionResult.Succeeded
        ? null
        : includeFiles ? ValueResult.PerformOperation(() => fileTransfer.BrowseFiles(endpointDescriptor, directoryNodeDescriptor)) : null;

    // The null-conditional operator skips a null file result, and the first recorded exception
    // becomes the browse exception of the directory's position.
    var browseException = (new OperationResult[] { browseDirectoriesFunctionResult, browseFilesFunctionResult })
                          .FirstOrDefault(result => !(result?.Exception is null))?.Exception;

    // The new position is the parent of every child built from the dictionaries below.
    var node = new UAFileTransferNodeTreePosition(parentPosition, browseException, directoryNodeDescriptor, directoryName, true);
    // A directory whose browse failed gets no children. Otherwise, directory traversers come first
    // and file traversers after them, and AppendOneIf defers reading
    // browseFilesFunctionResult.Value until that result is known to be non-null.
    var enumerator = browseException != null ? EmptyEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>.Instance as IEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>> :
        new ConcatenatingEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>(
            Enumerable.Empty<IEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>>().AppendOne(GetDirectoryEnumerator(node, browseDirectoriesFunctionResult.Value, includeFiles, fileTransfer, endpointDescriptor))
            .AppendOneIf(browseFilesFunctionResult != null, () => GetFileEnumerator(node, browseFilesFunctionResult.Value, fileTransfer)).ToList());

    return (node, enumerator);
}

public static (UAFileTransferNodeTreePosition, IEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>) File(
    [CanBeNull] UAFileTransferNodeTreePosition parentPosition, [NotNull] string fileName,
    [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] IEasyUAFileTransfer fileTransfer)
{
    var node = new UAFileTransferNodeTreePosition(parentPosition, null, fileNodeDescriptor, fileName, false);
    var enumerator = EmptyEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>.Instance as IEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>;
    return (node, enumerator);
}

[NotNull]
private static IEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>
    GetDirectoryEnumerator([CanBeNull] UAFileTransferNodeTreePosition nodeTreePosition,
        [NotNull] [ElementsNotNull] Dictionary<string, UANodeDescriptor> directoryNodeDictionary, bool includeFiles, [NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor)
{
    // Each dictionary entry maps a subdirectory's name to its descriptor, and each lambda recurses
    // through Directory with the same includeFiles setting and endpoint.
    return directoryNodeDictionary.Select(pair => new FunctionDefinedTreeTraverser<UAFileTransferNodeTreePosition>(() =>
            Directory(nodeTreePosition, pair.Key, pair.Value, includeFiles, fileTransfer, endpointDescriptor))).GetEnumerator();
}


[NotNull]
private static IEnumerator<ITreeTraverser<UAFileTransferNodeTreePosition>>
    GetFileEnumerator([CanBeNull] UAFileTransferNodeTreePosition nodeTreePosition,
        [NotNull] [ElementsNotNull] Dictionary<string, UANodeDescriptor> fileNodeDictionary, [NotNull] IEasyUAFileTransfer fileTransfer)
{
    // Each file entry becomes a traverser whose function produces a leaf position through File.
    return fileNodeDictionary.Select(pair => new FunctionDefinedTreeTraverser<UAFileTransferNodeTreePosition>(() =>
        File(nodeTreePosition, pair.Key, pair.Value, fileTransfer))).GetEnumerator();
}


} // class UAFileTransferNodeTreeTraversal

} // namespace BriviNex.EasyOpc.UA.FileTransfer.Graphs
