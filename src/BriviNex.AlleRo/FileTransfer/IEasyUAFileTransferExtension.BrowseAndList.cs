// ReSharper disable CheckNamespace
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.EasyOpc.UA.FileTransfer.Graphs;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer;

public static partial class IEasyUAFileTransferExtension
{

    // === browseFiles :: Browses all files in a directory ===

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static (UANodeDescriptor DirectoryNodeDescriptor, Dictionary<string, UANodeDescriptor> DictionaryByName) BrowseFiles(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
    {
        // Extension methods on IEasyUAFileTransfer that browse and list the contents of a
        // directory node on an OPC UA endpoint. Most operations come in three shapes. A
        // UANamedNodePath overload splits the path into its base node and path elements and
        // forwards them. A base-node-plus-path overload first resolves the path with GetDirectory,
        // then lists under the node it finds, and returns that node with the result. A bare-node
        // overload lists directly or passes an empty path. The Enumerate variants pair each listed
        // name with its node descriptor lazily through FindFile or FindDirectory, BrowseFiles
        // materializes that pairing into a dictionary, and BrowseTree wraps a deferred tree
        // traversal.
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        // All argument checks run before GetDirectory or any listing call, so a null argument is
        // rejected before anything is sent to the endpoint.
        Always.RequiresAllNotNull(directoryPathElements);

        // The unqualified call binds to the four-argument EnumerateFiles below. Path resolution
        // and the file-name listing happen now, while FindFile for each name waits until the
        // sequence is enumerated.
        var enumerationResult = EnumerateFiles(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
            directoryPathElements);
        var resultNodeDescriptor = enumerationResult.Item1;
        var enumerable = enumerationResult.Item2;
        // ToDictionary forces the lazy sequence, so every FindFile call, and any UAException it
        // raises, happens here. Names whose FindFile gave null are already filtered out. A name
        // listed twice would make ToDictionary throw ArgumentException.
        return new ValueTuple<UANodeDescriptor, Dictionary<string, UANodeDescriptor>>(
            resultNodeDescriptor, enumerable.ToDictionary(pair => pair.Key, pair => pair.Value));
    }


    // === browseTree :: Browses a tree of files in a directory tree ===

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ITreeTraversable<UAFileTransferNodeTreePosition> BrowseTree(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);

        // Defaults includeFiles to true, so file positions are requested along with directories.
        return fileTransfer.BrowseTree(endpointDescriptor, directoryNodeDescriptor, true);
    }

    /// <summary>
    /// Builds a deferred, re-traversable tree rooted at directoryNodeDescriptor; includeFiles is
    /// passed unchanged to UAFileTransferNodeTreeTraversal.Directory, which produces the positions.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ITreeTraversable<UAFileTransferNodeTreePosition> BrowseTree(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        bool includeFiles)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);

        // The root's name is read once, eagerly, when BrowseTree is called, so a failure to read
        // it surfaces here rather than during traversal; every later traversal reuses this
        // captured string.
        string directoryName = GetDirectoryName(fileTransfer, endpointDescriptor, directoryNodeDescriptor);

        // The outer factory runs each time a traversal starts and returns a fresh traverser, and
        // the inner one builds the root position, so Directory is not called until a traversal
        // begins. The root gets null! as its first argument; the ! only silences the nullable
        // warning.
        return new TreeTraverserCreatorTreeTraversable<UAFileTransferNodeTreePosition>(
            () => new FunctionDefinedTreeTraverser<UAFileTransferNodeTreePosition>(
                () => UAFileTransferNodeTreeTraversal.Directory(null!, directoryName, directoryNodeDescriptor,
                    includeFiles, fileTransfer, endpointDescriptor)));
    }


    // === enumerateDirectories :: Enumerates subdirectories in a directory ===

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, IEnumerable<KeyValuePair<string, UANodeDescriptor>>>
        EnumerateDirectories(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);

        // Forwards the named path's base node and elements to the overload that resolves the path
        // and returns the resolved directory together with the lazy pairs.
        return fileTransfer.EnumerateDirectories(endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Convenience overload that discards the resolved node descriptor and keeps only the lazy
    /// name/descriptor pairs of the four-argument overload.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static IEnumerable<KeyValuePair<string, UANodeDescriptor>> EnumerateDirectories(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);

        // An empty path means no elements are walked below directoryNodeDescriptor; Array.Empty
        // reuses one shared instance instead of allocating a list per call.
        return EnumerateDirectories(
            fileTransfer, endpointDescriptor, directoryNodeDescriptor, Array.Empty<string>()).Item2;
    }

    /// <summary>
    /// Resolves the path first, then pairs each subdirectory name with its node descriptor. The
    /// tuple's first item is the resolved directory, so callers can reuse it without resolving
    /// again.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, IEnumerable<KeyValuePair<string, UANodeDescriptor>>>
        EnumerateDirectories(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresAllNotNull(directoryPathElements);

        // GetDirectory turns the base node and the path elements into one directory node, and
        // every later call in this method is made against that node, not against the base.
        var innerDirectoryNodeDescriptor =
            GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements);
        // ListDirectoryNames runs immediately, but FindDirectory runs per name only when the
        // result is enumerated, and again on each re-enumeration. A name whose FindDirectory
        // returns null is dropped by the Where; the ! before it only silences the nullable
        // warning.
        var enumerable = fileTransfer.ListDirectoryNames(endpointDescriptor, innerDirectoryNodeDescriptor)
            .Select(s => new KeyValuePair<string, UANodeDescriptor>(s,
                fileTransfer.FindDirectory(endpointDescriptor, innerDirectoryNodeDescriptor, s)!))
            .Where(pair => pair.Value != null);
        // The returned sequence captures fileTransfer, endpointDescriptor and the resolved node,
        // so enumerating it later still calls FindDirectory against that same endpoint and
        // directory.
        return new ValueTuple<UANodeDescriptor, IEnumerable<KeyValuePair<string, UANodeDescriptor>>>(
            innerDirectoryNodeDescriptor, enumerable);
    }


    // === enumerateFiles :: Enumerates files in a directory ===

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, IEnumerable<KeyValuePair<string, UANodeDescriptor>>> EnumerateFiles(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);

        // Same forwarding as the named-path EnumerateDirectories, but to the file variant.
        return fileTransfer.EnumerateFiles(endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Returns only the lazy pairs from the four-argument overload, called with an empty path.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static IEnumerable<KeyValuePair<string, UANodeDescriptor>> EnumerateFiles(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);

        return EnumerateFiles(
            fileTransfer, endpointDescriptor, directoryNodeDescriptor, Array.Empty<string>()).Item2;
    }

    /// <summary>
    /// Same shape as the four-argument EnumerateDirectories, but it lists with ListFileNames and
    /// looks each name up with FindFile.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, IEnumerable<KeyValuePair<string, UANodeDescriptor>>> EnumerateFiles(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresAllNotNull(directoryPathElements);

        var innerDirectoryNodeDescriptor =
            GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements);
        // Example: if ListFileNames returns ["a.txt", "b.txt"] and FindFile finds only "a.txt",
        // enumeration yields the single pair ("a.txt", its descriptor). The listing call is made
        // now, and the two FindFile calls are made on each enumeration.
        var enumerable = fileTransfer.ListFileNames(endpointDescriptor, innerDirectoryNodeDescriptor)
            .Select(s => new KeyValuePair<string, UANodeDescriptor>(s,
                fileTransfer.FindFile(endpointDescriptor, innerDirectoryNodeDescriptor, s)!))
            .Where(pair => pair.Value != null);
        return new ValueTuple<UANodeDescriptor, IEnumerable<KeyValuePair<string, UANodeDescriptor>>>(
            innerDirectoryNodeDescriptor, enumerable);
    }


    // === listDirectoryNames :: List subdirectory names of a directory ===

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, StringCollection> ListDirectoryNames(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);

        return fileTransfer.ListDirectoryNames(endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Eager counterpart of EnumerateDirectories: names only, fetched immediately, returned with
    /// the resolved directory node.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, StringCollection> ListDirectoryNames(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresAllNotNull(directoryPathElements);

        UANodeDescriptor resultNodeDescriptor =
            GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements);
        // Names are listed under the resolved node, not under the base node passed in.
        StringCollection resultNames =
            fileTransfer.ListDirectoryNames(endpointDescriptor, resultNodeDescriptor);
        return new ValueTuple<UANodeDescriptor, StringCollection>(resultNodeDescriptor, resultNames);
    }


    // === listFileAndDirectoryNames :: List file and subdirectory names in a directory ===

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, StringCollection> ListFileAndDirectoryNames(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);

        // Forwards the named path's base node and elements to the four-argument overload.
        return fileTransfer.ListFileAndDirectoryNames(endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Lists both kinds of names for a node without any path resolution, using two separate listing
    /// calls.
    /// </summary>
    [NotNull, ItemNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static StringCollection ListFileAndDirectoryNames(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);

        // File names come first, then directory names, each in the order its listing returns them.
        // For example, files ["x"] and directories ["d1","d2"] give ["x","d1","d2"]. Concat keeps
        // duplicates, so a name returned by both listings appears twice.
        return new StringCollection(
            fileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor)
                .Concat(fileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor)));
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, StringCollection> ListFileAndDirectoryNames(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresAllNotNull(directoryPathElements);

        UANodeDescriptor resultNodeDescriptor =
            GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements);
        // Calls the three-argument overload above so the merged list is built against the resolved
        // node.
        StringCollection resultNames =
            ListFileAndDirectoryNames(fileTransfer, endpointDescriptor, resultNodeDescriptor);
        return new ValueTuple<UANodeDescriptor, StringCollection>(resultNodeDescriptor, resultNames);
    }


    // === listFileNames :: List file names in a directory ===

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, StringCollection> ListFileNames(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath directoryNamedNodePath)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNamedNodePath);

        // Forwards the named path's base node and elements to the four-argument ListFileNames.
        return fileTransfer.ListFileNames(endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
            directoryNamedNodePath.PathElements);
    }

    /// <summary>
    /// Resolves the path and lists file names under the resulting directory, returning both the
    /// node and the names.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ValueTuple<UANodeDescriptor, StringCollection> ListFileNames(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor directoryNodeDescriptor,
        [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(directoryNodeDescriptor);
        Always.RequiresAllNotNull(directoryPathElements);

        UANodeDescriptor resultNodeDescriptor =
            GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements);
        StringCollection resultNames = fileTransfer.ListFileNames(endpointDescriptor, resultNodeDescriptor);
        return new ValueTuple<UANodeDescriptor, StringCollection>(resultNodeDescriptor, resultNames);
    }


    // === findDirectory ===

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public static UANodeDescriptor? FindDirectory(
        [NotNull] this IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodePath namedNodePath)
    {
        Always.RequiresNotNull(fileTransfer);
        Always.RequiresNotNull(endpointDescriptor);
        Always.RequiresNotNull(namedNodePath);

        // Forwards the base node and path elements. The result may be null, as the CanBeNull
        // annotation allows, so callers must check it before use.
        return fileTransfer.FindDirectory(endpointDescriptor, namedNodePath.BaseNodeDescriptor,
            namedNodePath.PathElements);
    }
}
