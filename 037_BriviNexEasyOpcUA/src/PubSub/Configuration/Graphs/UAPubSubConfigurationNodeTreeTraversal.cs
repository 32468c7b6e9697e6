/*
 * Exposes a PubSub configuration, read through IUAReadOnlyPubSubConfiguration, as a tree of
 * UAPubSubConfigurationNodeTreePosition nodes. Each public node method builds its node and returns
 * it paired with an enumerator of child traversers. The Get*Enumerator helpers wrap each child
 * element in a FunctionDefinedTreeTraverser whose function calls back into the matching node
 * method, so a child's own configuration query is made inside that function rather than when the
 * parent is built. The treeNodeTypes flags decide which child kinds are queried at all. A failed
 * query stores its exception on the node and leaves that node without children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using UADataSetWriterKeyedCollection =
    System.Collections.ObjectModel.KeyedCollection<string, BriviNex.EasyOpc.UA.PubSub.UADataSetWriterElement>;
using UANamespaceMetaDataElementKeyedCollection =
    System.Collections.ObjectModel.KeyedCollection<string, BriviNex.EasyOpc.UA.PubSub.UANamespaceMetaDataElement>;
using UAPublishedDataSetElementKeyedCollection =
    System.Collections.ObjectModel.KeyedCollection<string, BriviNex.EasyOpc.UA.PubSub.UAPublishedDataSetElement>;
using UAPubSubConnectionElementKeyedCollection =
    System.Collections.ObjectModel.KeyedCollection<string, BriviNex.EasyOpc.UA.PubSub.UAPubSubConnectionElement>;
using UAWriterGroupElementKeyedCollection =
    System.Collections.ObjectModel.KeyedCollection<string, BriviNex.EasyOpc.UA.PubSub.UAWriterGroupElement>;

// ReSharper disable InterpolatedStringExpressionIsNotIFormattable

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Graphs;

/// <summary>
/// Namespace-level, not-user-facing, semi-internal helpers.
/// </summary>
[SuppressMessage("ReSharper", "InvertIf")]
internal static class UAPubSubConfigurationNodeTreeTraversal
{
    /// <summary>
    /// Builds a data set folder node whose children are its subfolders followed by its published
    /// data sets. Each kind is listed only when its flag is set in treeNodeTypes.
    /// </summary>
    [PublicAPI]
    public static (UAPubSubConfigurationNodeTreePosition Location, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> LocalEnumerator)
        DataSetFolder(
        UAPubSubConfigurationNodeTreePosition? parentPosition,
        [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath,
        [NotNull] string dataSetFolderName,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // Copies the parent's path and adds this folder's name, so the caller's list is not
        // changed; parent path ["A"] with name "B" gives ["A","B"]. That path is used for both
        // queries and handed to every child.
        var newDataSetFolderPath = new List<string>(dataSetFolderPath) { dataSetFolderName };

        // A default (null) result means subfolders were not requested. The call goes through
        // ValueResult.PerformOperation, and its outcome is read below from the result's Succeeded
        // and Exception.
        var listDataSetFolderNamesFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.DataSetFolder)
            ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.ListDataSetFolderNames(newDataSetFolderPath)) : default;

        ValueResult<UAPublishedDataSetElementKeyedCollection>? browsePublishedDataSetsFunctionResult = default;
        // Null-conditional Succeeded is null when folders were not requested, so published data
        // sets are still browsed then. They are also browsed when the folder listing succeeded,
        // but not after it failed.
        if (listDataSetFolderNamesFunctionResult?.Succeeded != false)
        {
            browsePublishedDataSetsFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.PublishedDataSet)
                ? ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.BrowsePublishedDataSets(newDataSetFolderPath, false)) : default;
        }

        // Takes the first exception in array order, so a folder listing failure wins over a
        // published data set browse failure. If neither query ran or neither failed, the result is
        // null.
        var exception = new OperationResult?[] { listDataSetFolderNamesFunctionResult, browsePublishedDataSetsFunctionResult }
            .FirstOrDefault(result => result?.Exception is not null)?.Exception;

        var node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception) { DataSetFolderName = dataSetFolderName };
        // On failure the node has no children. Otherwise, each query that ran contributes one
        // child enumerator, in the order subfolders then published data sets, and the
        // concatenation walks them one after another.
        var localEnumerator = (exception is not null) ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance :
            new ConcatenatingEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>(
                new IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>[] {}
                    .AppendOneIf(listDataSetFolderNamesFunctionResult is not null, () =>
                        GetDataSetFolderNameEnumerator(node, listDataSetFolderNamesFunctionResult!.Value, newDataSetFolderPath, treeNodeTypes, readOnlyPubSubConfiguration))
                    .AppendOneIf(browsePublishedDataSetsFunctionResult is not null, () =>
                        GetPublishedDataSetEnumerator(node, browsePublishedDataSetsFunctionResult!.Value, newDataSetFolderPath, treeNodeTypes, readOnlyPubSubConfiguration))
                    .ToList());
        return (node, localEnumerator);
    }
        
    /// <summary>
    /// Builds a leaf node for a data set writer. The connection and writer group names are accepted
    /// but not read, no query is made, so the node never carries an exception, and its children are
    /// always empty.
    /// </summary>
    [UsedImplicitly]
    public static (UAPubSubConfigurationNodeTreePosition Location, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> LocalEnumerator) DataSetWriter(
        UAPubSubConfigurationNodeTreePosition? parentPosition,
        [NotNull]
        // ReSharper disable once UnusedParameter.Local
        string pubSubConnectionName,
        [NotNull]
        // ReSharper disable once UnusedParameter.Local
        string writerGroupName,
        [NotNull] UADataSetWriterElement dataSetWriterElement,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        var node = new UAPubSubConfigurationNodeTreePosition(parentPosition, default)
        {
            DataSetWriterElement = dataSetWriterElement,
        };

        var localEnumerator = EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance;

        return (node, localEnumerator);
    }

    /// <summary>
    /// Builds a published data set node whose only possible child is its source element. That child
    /// is looked up by the data set's name within dataSetFolderPath when the PublishedDataSetSource
    /// flag is set.
    /// </summary>
    [PublicAPI]
    public static (UAPubSubConfigurationNodeTreePosition Location, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> LocalEnumerator) PublishedDataSet(
        UAPubSubConfigurationNodeTreePosition? parentPosition,
        [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath,
        [NotNull] UAPublishedDataSetElement publishedDataSetElement,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        var functionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.PublishedDataSetSource) ?
            ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(publishedDataSetElement.Name, dataSetFolderPath)) : default;
        // With no lookup made, functionResult is null and so is the exception. The node then has
        // no error but also no children.
        var exception = functionResult?.Exception;
        var node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception)
        {
            PublishedDataSetElement = publishedDataSetElement,
        };
        // Children are empty both when the lookup failed and when it was not requested. A
        // successful lookup that returns a null source also ends with no children, inside
        // GetPublishedDataSetSourceEnumerator.
        var localEnumerator = (exception is not null || functionResult is null) ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance :
            GetPublishedDataSetSourceEnumerator(node, functionResult.Value, treeNodeTypes, readOnlyPubSubConfiguration);
        return (node, localEnumerator);
    }

    /// <summary>
    /// Builds a connection node whose children are its writer groups, browsed by connection name
    /// only when the WriterGroup flag is set.
    /// </summary>
    [UsedImplicitly]
    public static (UAPubSubConfigurationNodeTreePosition Location, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> LocalEnumerator) PubSubConnection(
        UAPubSubConfigurationNodeTreePosition? parentPosition,
        [NotNull] UAPubSubConnectionElement pubSubConnectionElement,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        var browseWriterGroupsFunctionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.WriterGroup) ?
            ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.BrowseWriterGroups(pubSubConnectionElement.Name)) : default;

        // A one-element array run through the same first-exception search as DataSetFolder. The
        // exception is the browse's exception, or null when the browse succeeded or was not
        // requested.
        var exception = new[] { browseWriterGroupsFunctionResult }
            .FirstOrDefault(result => result?.Exception is not null)?.Exception;

        var node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception) { PubSubConnectionElement = pubSubConnectionElement };
        // Writer group children appear only when the browse ran and succeeded. A failure or a
        // cleared flag leaves the node without children.
        var localEnumerator = (exception is not null) ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance :
            new ConcatenatingEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>(
                new IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>[] { }
                    .AppendOneIf(browseWriterGroupsFunctionResult is not null, () =>
                        GetWriterGroupEnumerator(node, browseWriterGroupsFunctionResult!.Value, pubSubConnectionElement.Name, treeNodeTypes, readOnlyPubSubConfiguration))
                    .ToList());
        return (node, localEnumerator);
    }

    /// <summary>
    /// Builds a writer group node whose children are its data set writers. They are browsed by the
    /// pair of connection name and writer group name when the DataSetWriter flag is set.
    /// </summary>
    [UsedImplicitly]
    public static (UAPubSubConfigurationNodeTreePosition Location, IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> LocalEnumerator)
        WriterGroup(
        UAPubSubConfigurationNodeTreePosition? parentPosition,
        [NotNull] string pubSubConnectionName, [NotNull] UAWriterGroupElement writerGroupElement,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        var functionResult = treeNodeTypes.HasFlag(UAPubSubConfigurationTreeNodeTypes.DataSetWriter) ?
            ValueResult.PerformOperation(() => readOnlyPubSubConfiguration.BrowseDataSetWriters(pubSubConnectionName, writerGroupElement.Name)) : default;
        var exception = functionResult?.Exception;
        var node = new UAPubSubConfigurationNodeTreePosition(parentPosition, exception)
        {
            WriterGroupElement = writerGroupElement,
        };
        // Same rule as PublishedDataSet: no children when the browse failed or was not requested.
        // Otherwise one traverser per returned writer, each of which is given both names.
        var localEnumerator = (exception is not null || functionResult is null) ? EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance :
            GetDataSetWriterEnumerator(node, functionResult.Value, pubSubConnectionName, writerGroupElement.Name, treeNodeTypes, readOnlyPubSubConfiguration);
        return (node, localEnumerator);
    }

    #region Private Methods

    /// <summary>
    /// Produces one traverser per connection, with the shown nodeTreePosition as their common
    /// parent. Each traverser's function calls PubSubConnection, so that connection's writer group
    /// browse happens inside the function rather than here.
    /// </summary>
    [NotNull]
    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetConnectionEnumerator(
        UAPubSubConfigurationNodeTreePosition? nodeTreePosition,
        [ItemNotNull] [NotNull] UAPubSubConnectionElementKeyedCollection pubSubConnectionElements,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        return pubSubConnectionElements.Select(element =>
            new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => PubSubConnection(nodeTreePosition, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    /// <summary>
    /// Each subfolder traverser gets the already extended path, and DataSetFolder appends the
    /// subfolder's name to it. For path ["A","B"] and subfolder "C", the child's own path becomes
    /// ["A","B","C"].
    /// </summary>
    [NotNull]
    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetDataSetFolderNameEnumerator(
        UAPubSubConfigurationNodeTreePosition? nodeTreePosition,
        [NotNull] [ItemNotNull] StringCollection dataSetFolderNames, [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        return dataSetFolderNames.Select(name =>
            new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => DataSetFolder(nodeTreePosition, dataSetFolderPath, name, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    /// <summary>
    /// The writer group node becomes the parent of every data set writer node. The two names are
    /// forwarded even though DataSetWriter does not read them.
    /// </summary>
    [NotNull]
    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetDataSetWriterEnumerator(
        UAPubSubConfigurationNodeTreePosition? node,
        [NotNull] [ItemNotNull] UADataSetWriterKeyedCollection dataSetWriterElements,
        [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        return dataSetWriterElements.Select(element =>
            new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => DataSetWriter(node, pubSubConnectionName, writerGroupName, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    /// <summary>
    /// Every published data set in this folder gets the folder's full path, which PublishedDataSet
    /// needs to look up its source element.
    /// </summary>
    [NotNull]
    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetPublishedDataSetEnumerator(
        UAPubSubConfigurationNodeTreePosition? nodeTreePosition,
        [NotNull] [ItemNotNull] UAPublishedDataSetElementKeyedCollection publishedDataSetElements,
        [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        return publishedDataSetElements.Select(element =>
            new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => PublishedDataSet(nodeTreePosition, dataSetFolderPath, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    /// <summary>
    /// Yields at most one child: a leaf node holding the source element, with no exception and an
    /// empty child enumerator. A null source yields no child at all.
    /// </summary>
    [NotNull]
    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetPublishedDataSetSourceEnumerator(
        UAPubSubConfigurationNodeTreePosition? nodeTreePosition,
        [CanBeNull] UAPublishedDataSetSourceElement? publishedDataSetSource,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        return publishedDataSetSource is not null
            ? EnumerableUtilities.One(new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => new (new UAPubSubConfigurationNodeTreePosition(nodeTreePosition, null) { PublishedDataSetSourceElement = publishedDataSetSource }, EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance))).GetEnumerator()
            : EmptyEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>>.Instance;
    }

    /// <summary>
    /// Each writer group traverser carries the connection's name, because WriterGroup needs it
    /// alongside the group's own name to browse that group's data set writers.
    /// </summary>
    [NotNull]
    private static IEnumerator<ITreeTraverser<UAPubSubConfigurationNodeTreePosition>> GetWriterGroupEnumerator(
        UAPubSubConfigurationNodeTreePosition? nodeTreePosition,
        [NotNull] [ItemNotNull] UAWriterGroupElementKeyedCollection writerGroupElements,
        [NotNull] string pubSubConnectionName,
        UAPubSubConfigurationTreeNodeTypes treeNodeTypes,
        [NotNull] IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        return writerGroupElements.Select(element =>
            new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() => WriterGroup(nodeTreePosition, pubSubConnectionName, element, treeNodeTypes, readOnlyPubSubConfiguration))).GetEnumerator();
    }

    #endregion
}
