/*
 * Builds a tree over a read-only PubSub configuration that is expanded one node at a time. The
 * root holds connections, dataset folders and published datasets. Connections hold writer groups,
 * which hold dataset writers. Folders hold nested folders and published datasets, and a published
 * dataset holds at most one source leaf. Each public builder makes the reads that the node-type
 * flags request for one node, wraps each read in ValueResult.PerformOperation and attaches the
 * first Exception found to the node, then returns the node with an enumerator of child traversers.
 * Each child traverser holds a lambda that calls the matching builder, so a child's reads happen
 * only when that lambda is run.
 */
using System.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Graphs;

/// <summary>
/// The class holds no state: every builder passes the same flags and configuration down to its
/// children, so all descendants are built with the same settings.
/// </summary>
internal static class UAPubSubConfigurationNodeTreeTraversal
{
    /// <summary>
    /// Builds the root node, for the PubSub configuration itself. Its children are the connections, then the dataset
    /// folders and the published datasets at the top of the dataset folder tree, each kind read only when the
    /// node-type flags request it.
    /// </summary>
    public static (UAPubSubConfigurationNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>) PubSubConfiguration(UAPubSubConfigurationNodeTreePosition? parentPosition,
        UAPubSubConfigurationElement pubSubConfigurationElement, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // The root of the dataset folder tree is the empty path. The same list is handed to child
        // folders, which copy it and append their own name rather than changing it.
        IReadOnlyList<string> rootDataSetFolderPath = Array.Empty<string>();
        // A null result means the kind was not requested, and no child enumerator is added for it.
        // That is different from a result that holds an exception. All three reads are made even
        // when an earlier one has failed.
        ValueResult<KeyedCollection<string, UAPubSubConnectionElement>>? browseConnectionsFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.PubSubConnection) ? ValueResult.PerformOperation(() => BrowseConnections(readOnlyPubSubConfiguration)) : null;
        ValueResult<StringCollection>? listDataSetFolderNamesFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.DataSetFolder) ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.ListDataSetFolderNames(rootDataSetFolderPath)) : null;
        ValueResult<KeyedCollection<string, UAPublishedDataSetElement>>? browsePublishedDataSetsFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.PublishedDataSet) ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.BrowsePublishedDataSets(rootDataSetFolderPath, false)) : null;

        // As with the folders, the first recorded failure goes to the node, and a node with an error has no children.
        Exception? exception = new OperationResult?[] { browseConnectionsFunctionResult, listDataSetFolderNamesFunctionResult, browsePublishedDataSetsFunctionResult }.FirstOrDefault(result => result?.Exception is not null)?.Exception;

        // The node is created before its children because every child lambda captures it as that
        // child's parent position.
        UAPubSubConfigurationNodeTreePosition node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception) { PubSubConfigurationElement = pubSubConfigurationElement };

        // Children come in a fixed order: connections, then folders, then published datasets.
        // AppendOneIf drops a kind whose result is null. The null-forgiving Value accesses only
        // run when no result carries an exception. ToList builds the list of enumerators here,
        // once, for the concatenating enumerator.
        IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> children = exception is not null
            ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance
            : new ConcatenatingEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>(
                Enumerable.Empty<IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>>().AppendOneIf(
                    browseConnectionsFunctionResult is not null, () => GetConnectionEnumerator(node, browseConnectionsFunctionResult!.Value, treeNodeTypes, readOnlyPubSubConfiguration)).AppendOneIf(
                    listDataSetFolderNamesFunctionResult is not null, () => GetDataSetFolderNameEnumerator(node, listDataSetFolderNamesFunctionResult!.Value, rootDataSetFolderPath, treeNodeTypes, readOnlyPubSubConfiguration)).AppendOneIf(
                    browsePublishedDataSetsFunctionResult is not null, () => GetPublishedDataSetEnumerator(node, browsePublishedDataSetsFunctionResult!.Value, rootDataSetFolderPath, treeNodeTypes, readOnlyPubSubConfiguration)).ToList()
            );
        // The caller gets the node and its unstarted child enumerator together.
        return (node, children);
    }

    /// <summary>
    /// Builds a folder node. Its children are the subfolders and published datasets found under the
    /// folder's full path.
    /// </summary>
    public static (UAPubSubConfigurationNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>) DataSetFolder(UAPubSubConfigurationNodeTreePosition? parentPosition,
        IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // A new list is built so that the parent path shared by sibling folders is not changed.
        // For example, path ["Plant"] with name "Line1" gives ["Plant", "Line1"], and both reads
        // and all children use this path.
        List<string> newDataSetFolderPath = new List<string>(dataSetFolderPath) { dataSetFolderName };
        ValueResult<StringCollection>? listDataSetFolderNamesFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.DataSetFolder) ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.ListDataSetFolderNames(newDataSetFolderPath)) : null;
        ValueResult<KeyedCollection<string, UAPublishedDataSetElement>>? browsePublishedDataSetsFunctionResult = null;
        // A null folder result means folders were not requested, and it counts as success. Once
        // the folder listing has failed, the dataset browse is skipped, so the node reports only
        // that failure and makes no further read.
        if (listDataSetFolderNamesFunctionResult?.Succeeded ?? true)
        {
            browsePublishedDataSetsFunctionResult =
                treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.PublishedDataSet)
                    ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.BrowsePublishedDataSets(newDataSetFolderPath, false))
                    : null;
        }

        // At most one result carries an exception here, because the browse is skipped after a
        // failed listing. The first one found becomes the node's error.
        Exception? exception = new OperationResult?[] { listDataSetFolderNamesFunctionResult, browsePublishedDataSetsFunctionResult }.FirstOrDefault(result => result?.Exception is not null)?.Exception;

        UAPubSubConfigurationNodeTreePosition node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception) { DataSetFolderName = dataSetFolderName };

        // Subfolders receive this folder's full path as their parent path, and each then appends
        // its own name.
        IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> children = exception is not null
            ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance
            : new ConcatenatingEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>(
                Enumerable.Empty<IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>>().AppendOneIf(
                    listDataSetFolderNamesFunctionResult is not null, () => GetDataSetFolderNameEnumerator(node, listDataSetFolderNamesFunctionResult!.Value, newDataSetFolderPath, treeNodeTypes, readOnlyPubSubConfiguration)).AppendOneIf(
                    browsePublishedDataSetsFunctionResult is not null, () => GetPublishedDataSetEnumerator(node, browsePublishedDataSetsFunctionResult!.Value, newDataSetFolderPath, treeNodeTypes, readOnlyPubSubConfiguration)).ToList()
            );
        return (node, children);
    }

    /// <summary>
    /// Dataset writers are leaves: no reads are made, so the node never carries an exception and
    /// has no children.
    /// </summary>
    public static (UAPubSubConfigurationNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>) DataSetWriter(UAPubSubConfigurationNodeTreePosition? parentPosition,
        string pubSubConnectionName, string writerGroupName, UADataSetWriterElement dataSetWriterElement, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        UAPubSubConfigurationNodeTreePosition node = new UAPubSubConfigurationNodeTreePosition(parentPosition, null) {  DataSetWriterElement = dataSetWriterElement };

        IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> children = EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance;
        return (node, children);
    }

    /// <summary>
    /// Builds a published dataset node. Its only possible child is the dataset's source, read when
    /// the PublishedDataSetSource flag is set.
    /// </summary>
    public static (UAPubSubConfigurationNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>) PublishedDataSet(UAPubSubConfigurationNodeTreePosition? parentPosition,
        IReadOnlyList<string> dataSetFolderPath, UAPublishedDataSetElement publishedDataSetElement, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // The source is looked up by the dataset's name within the folder path it was found in.
        // Datasets at the root use the empty path.
        ValueResult<UAPublishedDataSetSourceElement>? publishedDataSetSourceFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.PublishedDataSetSource) ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(publishedDataSetElement.Name, dataSetFolderPath)) : null;
        Exception? exception = publishedDataSetSourceFunctionResult?.Exception;
        UAPubSubConfigurationNodeTreePosition node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception) { PublishedDataSetElement = publishedDataSetElement };

        // There are no children when the read failed or was not requested. A successful read can
        // still return no source, and the helper handles that case.
        IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> children = exception is not null || publishedDataSetSourceFunctionResult is null
            ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance
            : GetPublishedDataSetSourceEnumerator(node, publishedDataSetSourceFunctionResult.Value, treeNodeTypes, readOnlyPubSubConfiguration);
        return (node, children);
    }

    /// <summary>
    /// Builds a connection node whose children are the writer groups read under the connection's
    /// name.
    /// </summary>
    public static (UAPubSubConfigurationNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>) PubSubConnection(UAPubSubConfigurationNodeTreePosition? parentPosition, UAPubSubConnectionElement pubSubConnectionElement, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        ValueResult<KeyedCollection<string, UAWriterGroupElement>>? browseWriterGroupsFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.WriterGroup) ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.BrowseWriterGroups(pubSubConnectionElement.Name)) : null;
        // The one-element array keeps the same first-failure pattern as the other builders, for a
        // single read.
        Exception? exception = new OperationResult?[]
        {
                browseWriterGroupsFunctionResult
            }.FirstOrDefault(result => result?.Exception is not null)?.Exception;

        UAPubSubConfigurationNodeTreePosition node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception) { PubSubConnectionElement = pubSubConnectionElement };

        // The connection's name is passed down because writer groups and their dataset writers are
        // read by name under the connection.
        IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> children = exception is not null
            ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance
            : new ConcatenatingEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>(
                Enumerable.Empty<IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>>().AppendOneIf(
                    browseWriterGroupsFunctionResult is not null, () => GetWriterGroupEnumerator(node, browseWriterGroupsFunctionResult!.Value, pubSubConnectionElement.Name, treeNodeTypes, readOnlyPubSubConfiguration)).ToList()
            );
        return (node, children);
    }

    /// <summary>
    /// Builds a writer group node. Its dataset writers are read under both the connection name
    /// carried down from the parent and the group's own name.
    /// </summary>
    public static (UAPubSubConfigurationNodeTreePosition, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>) WriterGroup(UAPubSubConfigurationNodeTreePosition? parentPosition,
        string pubSubConnectionName, UAWriterGroupElement writerGroupElement, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        ValueResult<KeyedCollection<string, UADataSetWriterElement>>? browseDataSetWritersFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.DataSetWriter) ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.BrowseDataSetWriters(pubSubConnectionName, writerGroupElement.Name)) : null;
        // A null result (writers not requested) gives no exception and, below, no children.
        Exception? exception = browseDataSetWritersFunctionResult?.Exception;

        UAPubSubConfigurationNodeTreePosition node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception) { WriterGroupElement = writerGroupElement };

        // Both the failed and the not-requested case give an empty enumerator. Only a successful
        // read produces writer children.
        IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> children = exception is not null || browseDataSetWritersFunctionResult is null
            ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance
            : GetDataSetWriterEnumerator(node, browseDataSetWritersFunctionResult.Value, pubSubConnectionName, writerGroupElement.Name, treeNodeTypes, readOnlyPubSubConfiguration);
        return (node, children);
    }

    /// <summary>
    /// The connection elements of the configuration, keyed by their names.
    /// </summary>
    private static KeyedCollection<string, UAPubSubConnectionElement> BrowseConnections(IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // The collection keys each element by its Name. Contains below therefore tests against
        // names already added.
        var connections = new BaseLib.Collections.ObjectModel.Internal.SelectorDefinedKeyedCollection<string, UAPubSubConnectionElement>(element => element.Name);
        foreach (string name in readOnlyPubSubConfiguration.ListConnectionNames())
        {
            // A name listed more than once is fetched only once. For names ["A", "B", "A"],
            // GetConnectionElement is called for "A" and "B", and the second "A" is skipped.
            if (!connections.Contains(name))
                connections.Add(readOnlyPubSubConfiguration.GetConnectionElement(name));
        }
        return connections;
    }

    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetConnectionEnumerator(UAPubSubConfigurationNodeTreePosition? nodeTreePosition, KeyedCollection<string, UAPubSubConnectionElement> pubSubConnectionElements, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // Select creates one traverser per connection, in collection order. Each lambda captures
        // its own element, and PubSubConnection runs only when the traverser invokes it.
        return pubSubConnectionElements.Select(element => new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => PubSubConnection(nodeTreePosition, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetDataSetFolderNameEnumerator(UAPubSubConfigurationNodeTreePosition? nodeTreePosition, StringCollection dataSetFolderNames, IReadOnlyList<string> dataSetFolderPath, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // The parent's path is passed without the child's name, because DataSetFolder appends the
        // name itself. For names ["X", "Y"] under ["Plant"], the children read ["Plant", "X"] and
        // ["Plant", "Y"].
        return dataSetFolderNames.Select(name => new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => DataSetFolder(nodeTreePosition, dataSetFolderPath, name, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetDataSetWriterEnumerator(UAPubSubConfigurationNodeTreePosition? node, KeyedCollection<string, UADataSetWriterElement> dataSetWriterElements, string pubSubConnectionName, string writerGroupName, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // Writer group and connection names are carried along so that each writer traverser is
        // built with its full context. Building a writer node makes no reads.
        return dataSetWriterElements.Select(element => new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => DataSetWriter(node, pubSubConnectionName, writerGroupName, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetPublishedDataSetEnumerator(UAPubSubConfigurationNodeTreePosition? nodeTreePosition, KeyedCollection<string, UAPublishedDataSetElement> publishedDataSetElements, IReadOnlyList<string> dataSetFolderPath, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // Each published dataset traverser receives the folder path it was browsed from.
        // PublishedDataSet needs that path to read the dataset's source.
        return publishedDataSetElements.Select(element => new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => PublishedDataSet(nodeTreePosition, dataSetFolderPath, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetPublishedDataSetSourceEnumerator(UAPubSubConfigurationNodeTreePosition? nodeTreePosition, UAPublishedDataSetSourceElement? publishedDataSetSource, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // A present source yields exactly one leaf with no error and no children. A null source
        // yields no children, so the dataset node is then a leaf itself.
        return publishedDataSetSource is not null
            ? EnumerableUtilities.One(new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => (new UAPubSubConfigurationNodeTreePosition(nodeTreePosition, null) { PublishedDataSetSourceElement = publishedDataSetSource }, EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance))).GetEnumerator()
            : EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance;
    }

    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetWriterGroupEnumerator(UAPubSubConfigurationNodeTreePosition? nodeTreePosition, KeyedCollection<string, UAWriterGroupElement> writerGroupElements, string pubSubConnectionName, UAPubSubConfigurationTreeNodeTypes treeNodeTypes, IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // One traverser per writer group, each calling WriterGroup with the connection name it was
        // browsed under.
        return writerGroupElements.Select(element => new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => WriterGroup(nodeTreePosition, pubSubConnectionName, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }
}
