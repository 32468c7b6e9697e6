/*
 * Extension methods on IEasyUAFileTransfer that test whether a node or named path is a file, a
 * directory or either, and that create or open files and directories under a parent directory.
 * Each predicate runs a lookup and returns true when the lookup returns non-null. Overloads taking
 * a UANamedNodeDescriptor either check a known final node directly or walk a base node plus path
 * elements. The create and open helpers resolve the parent or target node first, then call the
 * lower-level operation and return the descriptor paired with its result. The internal methods
 * wrap a transfer in a decorator (metadata caching, chunking, model-change notification,
 * size-limit observation or tracing), and LoadUAFile turns a failed loader outcome into a thrown
 * UAException.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer.Implementation;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.IO.Implementation;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer
{

public static partial class IEasyUAFileTransferExtension
{
    /// <summary>
    /// Looks up directoryName one level below directoryNodeDescriptor and returns true when
    /// FindDirectory returns non-null, so an absent entry gives false instead of throwing. Failures
    /// of the underlying operations can still surface as the exceptions declared in the attribute.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull] string directoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(directoryName, nameof(directoryName));

        return fileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName) is not null;
    }

    /// <summary>
    /// Resolves a named node descriptor in one of two ways, depending on whether it already carries
    /// a final node, and returns whether that target is a file.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsFile([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANamedNodeDescriptor namedNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(namedNodeDescriptor, nameof(namedNodeDescriptor));

        // Without a final node, the target has to be found by walking from
        // NamedNodePath.BaseNodeDescriptor through PathElements and then looking up NodeName. When
        // a final node is present, that node is checked directly with the two-argument IsFile.
        if (!namedNodeDescriptor.HasFinalNodeDescriptor)
            return IsFile(fileTransfer, endpointDescriptor, namedNodeDescriptor.NamedNodePath.BaseNodeDescriptor, namedNodeDescriptor.NamedNodePath.PathElements,
                namedNodeDescriptor.NodeName);
        return fileTransfer.IsFile(endpointDescriptor, namedNodeDescriptor.FinalNodeDescriptor);
    }

    /// <summary>
    /// Checks for a file named fileName reached through directoryPathElements below
    /// directoryNodeDescriptor. FindFile returns a pair; only Item2 decides the answer, and Item1
    /// is ignored here.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsFile([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements,
        [JetBrains.Annotations.NotNull] string fileName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
        Always.RequiresNotNull(fileName, nameof(fileName));

        return FindFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements, fileName).Item2 is not null;
    }

    /// <summary>
    /// Single-level variant with no path elements: looks up fileName directly under
    /// directoryNodeDescriptor and reports whether FindFile returned non-null.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsFile([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull] string fileName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));

        return fileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName) is not null;
    }

    /// <summary>
    /// Returns true when the node is either a file or a directory.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsFileOrDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

        // The || short-circuits, so IsDirectory is queried only when IsFile returns false. A file
        // node costs one check; any other node costs two.
        return fileTransfer.IsFile(endpointDescriptor, fileOrDirectoryNodeDescriptor) || fileTransfer.IsDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
    }

    /// <summary>
    /// Uses the same dispatch as the named IsFile overload: with no final node it takes the
    /// path-walking overload, otherwise it takes the single-node overload just above.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsFileOrDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANamedNodeDescriptor namedNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(namedNodeDescriptor, nameof(namedNodeDescriptor));

        if (!namedNodeDescriptor.HasFinalNodeDescriptor)
            return IsFileOrDirectory(fileTransfer, endpointDescriptor, namedNodeDescriptor.NamedNodePath.BaseNodeDescriptor,
                namedNodeDescriptor.NamedNodePath.PathElements, namedNodeDescriptor.NodeName);
        return IsFileOrDirectory(fileTransfer, endpointDescriptor, namedNodeDescriptor.FinalNodeDescriptor);
    }

    /// <summary>
    /// Walks directoryPathElements from directoryNodeDescriptor and looks for fileOrDirectoryName
    /// of either kind. As with the path-based IsFile, only Item2 of the FindFileOrDirectory pair is
    /// tested.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsFileOrDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements,
        [JetBrains.Annotations.NotNull] string fileOrDirectoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
        Always.RequiresNotNull(fileOrDirectoryName, nameof(fileOrDirectoryName));

        return FindFileOrDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            directoryPathElements, fileOrDirectoryName).Item2 is not null;
    }

    /// <summary>
    /// Single-level variant: searches for fileOrDirectoryName directly under
    /// directoryNodeDescriptor and returns true on any non-null match.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsFileOrDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull] string fileOrDirectoryName)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileOrDirectoryName, nameof(fileOrDirectoryName));

        return FindFileOrDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, fileOrDirectoryName) is not null;
    }

    /// <summary>
    /// Returns true only for a directory node that has no parent directory. A node that is not a
    /// directory never returns false; it throws instead.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    public static bool IsRootDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

        // The directory check runs first so that the parent test is never applied to a file or an
        // unrelated node. Without it, such a node could be reported as a root merely because it
        // has no parent directory.
        CheckIsDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor);
        return !HasParentDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor);
    }

    /// <summary>
    /// Throws a UAException wrapping a UAInvalidReferenceException when the node is not a
    /// directory. The inner exception carries the endpoint and node descriptors as properties and
    /// an error id, so callers can inspect them without parsing the message.
    /// </summary>
    [Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    private static void CheckIsDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor)
    {
        if (!fileTransfer.IsDirectory(endpointDescriptor, directoryNodeDescriptor))
        {
            throw UAException.Create(new UAInvalidReferenceException($"OPC UA file transfer: Node {directoryNodeDescriptor} on endpoint {endpointDescriptor} is not a directory.")
            {
                EndpointDescriptor = endpointDescriptor,
                NodeDescriptor = directoryNodeDescriptor
            }.SetErrorId("BriviNex.{D3E8C9D2}"));
        }
    }

    /// <summary>
    /// Throws a UAException built the same way as in CheckIsDirectory when the given node is not a
    /// file, using its own error id so the two failures can be told apart.
    /// </summary>
    [Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    private static void CheckIsFile([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer, [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor)
    {
        if (!fileTransfer.IsFile(endpointDescriptor, directoryNodeDescriptor))
        {
            throw UAException.Create(new UAInvalidReferenceException($"OPC UA file transfer: Node {directoryNodeDescriptor} on endpoint {endpointDescriptor} is not a file.")
            {
                EndpointDescriptor = endpointDescriptor,
                NodeDescriptor = directoryNodeDescriptor
            }.SetErrorId("BriviNex.{732E45C6}"));
        }
    }

    /// <summary>
    /// Creates fileName under directoryNodeDescriptor through CreateFile, passing true as the
    /// fourth argument. It returns the outcome's Item1 and Item2 as the new file's descriptor and
    /// handle.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException))]
    public static (UANodeDescriptor, UAFileHandle) CreateAndOpenFile([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull] string fileName)
    {
        // Caller
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));

        // Action
        var createOutcome = fileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, true);
        // Only the first two items of the CreateFile outcome are passed on; the declared return
        // type fixes them as a UANodeDescriptor and a UAFileHandle.
        return (createOutcome.Item1, createOutcome.Item2);
    }

    /// <summary>
    /// Opens fileName if it already exists as a file, otherwise creates it, so the caller always
    /// receives a descriptor and a handle.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException))]
    public static (UANodeDescriptor, UAFileHandle) CreateOrOpenFile([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull] string fileName)
    {
        // Caller
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));

        // Action
        return IsFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, fileName)
            ? OpenFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, fileName, UAOpenFileModes.Read | UAOpenFileModes.Write)
            : CreateAndOpenFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, fileName);
    }

    /// <summary>
    /// Opens an existing file by name. GetFile first turns directoryNodeDescriptor plus fileName
    /// into the file's node descriptor, then the interface's OpenFile opens that node with
    /// openFileModes.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException))]
    public static (UANodeDescriptor, UAFileHandle) OpenFile([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull] string fileName, UAOpenFileModes openFileModes)
    {
        // Caller
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresNotNull(fileName, nameof(fileName));

        // Action
        var fileNodeId = GetFile(fileTransfer, endpointDescriptor, directoryNodeDescriptor, fileName);
        // The handle comes from opening the resolved file node, not the directory node. That is
        // why name resolution has to finish before this call.
        var fileHandle = fileTransfer.OpenFile(endpointDescriptor, fileNodeId, openFileModes);
        // The resolved node is returned along with the handle so the caller can refer to the file
        // again without another name lookup.
        return (fileNodeId, fileHandle);
    }

    /// <summary>
    /// Splits a named node path into its base node and path elements and forwards them to the
    /// path-based CreateDirectory. For example, base node B with elements ["a", "b"] and
    /// directoryName "c" means: create "c" inside the directory reached from B through a and then
    /// b.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException))]
    public static (UANodeDescriptor, UANodeId) CreateDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANamedNodePath directoryNamedNodePath, [JetBrains.Annotations.NotNull] string directoryName)
    {
        // Caller
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));
        Always.RequiresNotNull(directoryName, nameof(directoryName));

        // Action
        return CreateDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements, directoryName);
    }

    /// <summary>
    /// Creates directoryName inside the directory reached by walking directoryPathElements from
    /// directoryNodeDescriptor. With an empty element list, the parent is the directory resolved
    /// from directoryNodeDescriptor itself.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException))]
    public static (UANodeDescriptor, UANodeId) CreateDirectory([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] UANodeDescriptor directoryNodeDescriptor,
        [JetBrains.Annotations.NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements, [JetBrains.Annotations.NotNull] string directoryName)
    {
        // Caller
        Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
        Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
        Always.RequiresNotNull(directoryName, nameof(directoryName));

        // Action
        var parentDirectoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            directoryPathElements);
        var directoryNodeId = fileTransfer.CreateDirectory(endpointDescriptor, parentDirectoryNodeDescriptor, directoryName);
        // Returns the resolved parent directory's descriptor together with the node id of the
        // newly created directory, not a descriptor of the new directory itself.
        return (parentDirectoryNodeDescriptor, directoryNodeId);
    }

    /// <summary>
    /// Wraps the transfer in a MetadataCachingEasyUAFileTransfer around the same instance. A null
    /// argument is rejected by Check.PassThroughNonNull before the wrapper is built.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [ThrowsNothing]
    internal static IEasyUAFileTransfer CacheMetadata([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer)
    {
        return new MetadataCachingEasyUAFileTransfer(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)));
    }

    /// <summary>
    /// Wraps the transfer in a ChunkingEasyUAFileTransfer that is given the read/write size
    /// provider. The chunking parameters are assigned through the object initializer after
    /// construction, and each of the three arguments is null-checked by PassThroughNonNull.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [ThrowsNothing]
    internal static IEasyUAFileTransfer Chunk([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer, [JetBrains.Annotations.NotNull] IUAReadWriteSizeProvider readWriteSizeProvider,
        [JetBrains.Annotations.NotNull] UAFileTransferChunkingParameters chunkingParameters)
    {
        return new ChunkingEasyUAFileTransfer(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
            Check.PassThroughNonNull(readWriteSizeProvider, nameof(readWriteSizeProvider)))
        { Parameters = Check.PassThroughNonNull(chunkingParameters, nameof(chunkingParameters)) };
    }

    /// <summary>
    /// Runs the stream loader against the named file and returns the loaded value. On failure it
    /// rethrows the outcome's exception wrapped by UAException.Create, so callers see a UAException
    /// instead of an unsuccessful outcome object.
    /// </summary>
    [Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
    [JetBrains.Annotations.NotNull]
    internal static TValue LoadUAFile<TValue>([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
            [JetBrains.Annotations.NotNull] StreamLoader<TValue> streamLoader, [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
            [JetBrains.Annotations.NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        var outcome = streamLoader.FromUAFile(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor);
        // Value is read only after Succeeded has been confirmed; on the failing path control
        // leaves through the throw before reaching it.
        if (!outcome.Succeeded)
        {
            throw UAException.Create(outcome.Exception);
        }

        return outcome.Value;
    }

    /// <summary>
    /// Wraps the transfer in a ModelChangeNotifyingEasyUAFileTransfer that holds the given
    /// IUANotifyModelChange. The transfer and the notifier are both null-checked before
    /// construction.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [ThrowsNothing]
    internal static IEasyUAFileTransfer NotifyModelChange([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] IUANotifyModelChange notifyModelChange)
    {
        return new ModelChangeNotifyingEasyUAFileTransfer(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
            Check.PassThroughNonNull(notifyModelChange, nameof(notifyModelChange)));
    }

    /// <summary>
    /// Wraps the transfer in a SizeLimitsObservingEasyUAFileTransfer that holds the given
    /// read/write size outcome notifier. Both arguments are null-checked before construction.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [ThrowsNothing]
    internal static IEasyUAFileTransfer ObserveSizeLimits([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer,
        [JetBrains.Annotations.NotNull] IUANotifyReadWriteSizeOutcome notifyReadWriteSizeOutcome)
    {
        return new SizeLimitsObservingEasyUAFileTransfer(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
            Check.PassThroughNonNull(notifyReadWriteSizeOutcome, nameof(notifyReadWriteSizeOutcome)));
    }

    /// <summary>
    /// Wraps the transfer in a TracingEasyUAFileTransfer. Because this and the other wrapping
    /// helpers each return an IEasyUAFileTransfer, they can be chained, and the order of the calls
    /// sets the order in which the decorators nest.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [ThrowsNothing]
    internal static IEasyUAFileTransfer Trace([JetBrains.Annotations.NotNull] this IEasyUAFileTransfer fileTransfer)
    {
        return new TracingEasyUAFileTransfer(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)));
    }
}

}
