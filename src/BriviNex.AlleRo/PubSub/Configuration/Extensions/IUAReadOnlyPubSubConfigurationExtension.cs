using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Graphs;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Utilities;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using ThrowsAttribute = BriviNex.BaseLib.Annotations.ThrowsAttribute;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;

/// <remarks/>
// ReSharper disable UseVerbatimString
// ReSharper disable InconsistentNaming
// ReSharper disable CommentTypo
[ComVisible(false)]
public static
class IUAReadOnlyPubSubConfigurationExtension
{
    /// <summary>
    /// Browses the available data set writer elements.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="pubSubConnectionName">PubSub connection name.</param>
    /// <param name="writerGroupName">Writer group name.</param>
    /// <returns>Data set writer elements.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
    KeyedCollection<string, UADataSetWriterElement> BrowseDataSetWriters(
        [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
        [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);

        // Code
        var dataSetWriterNames = readOnlyPubSubConfiguration.ListDataSetWriterNames(pubSubConnectionName, writerGroupName);
        IReadOnlyList<UADataSetWriterElement> elementList;
        try
        {
            elementList = dataSetWriterNames
                .Select(name =>
                    GetDataSetWriterElement(readOnlyPubSubConfiguration, pubSubConnectionName, writerGroupName, name)).ToList();
        }
        catch (UALogicalException logicalException)
        {
            // The error is rethrown as a UAException built from the inner exception. So a writer
            // that is listed but cannot be fetched surfaces as an OPC UA error, not a logical one.
            // This relies on every UALogicalException caught here carrying an InnerException.
            throw UAException.Create(logicalException.InnerException!);
        }

        var returnValue = new SelectorDefinedKeyedCollection<string, UADataSetWriterElement>(element =>
            element.Name);
        foreach (var element in elementList)
        {
            // Names that occur more than once are added only once, and the first occurrence is
            // kept. Without this check the keyed collection would get duplicate keys.
            if (!returnValue.Contains(element.Name))
                returnValue.Add(element);
        }

        return returnValue;
    }

    /// <summary>
    /// Browses the available published data set elements.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="dataSetFolderPath">Path to the dataset folder.</param>
    /// <param name="recursive"><c>True</c> for searching recursively, <c>False</c> for just listing the specified <paramref name="dataSetFolderPath"/>.</param>
    /// <returns>Published data set elements.</returns>  
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
    KeyedCollection<string, UAPublishedDataSetElement> BrowsePublishedDataSets(
        [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
        [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath, bool recursive)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresAllNotNull(dataSetFolderPath);

        // Code
        var dataSetFolderList = dataSetFolderPath.ToList();
        var dataSetNames = readOnlyPubSubConfiguration.ListPublishedDataSetNames(dataSetFolderList, recursive);
        IReadOnlyList<UAPublishedDataSetElement>? elementList;
        try
        {
            // Each name is looked up with the starting folder path, not with the subfolder where a
            // recursive listing found it. This list is built in full before it is deduplicated, so
            // any lookup failure stops the whole browse.
            elementList = dataSetNames
                .Select(name =>
                    GetPublishedDataSetElement(readOnlyPubSubConfiguration, name, dataSetFolderList)).ToList();
        }
        catch (UALogicalException logicalException)
        {
            // The error is rethrown as a UAException built from the inner exception, the same way
            // as in BrowseDataSetWriters. This relies on the caught exception carrying an
            // InnerException.
            throw UAException.Create(logicalException.InnerException!);
        }

        var returnValue = new SelectorDefinedKeyedCollection<string, UAPublishedDataSetElement>(element => element.Name);
        foreach (var element in elementList)
        {
            // Listing recursively can return the same dataset name from more than one folder. Only
            // the first element per name is kept, because the collection is keyed by Name.
            if (!returnValue.Contains(element.Name))
                returnValue.Add(element);
        }

        return returnValue;
    }

    /// <summary>
    /// Browses the structure of configured OPC-UA PubSub Configuration, using built-in tree traversal
    /// path finder implementations.
    /// </summary>
    /// <remarks>
    /// The following code is illustrative of how to build and participate in trees:
    /// <code>
    /// // Print all configured OPC-UA PubSub Configuration
    /// Configuration.BrowseTree().PathFindVisitAll(
    ///   traversalPosition => Console.WriteLine(new string(' ', 2 * traversalPosition.Depth) + traversalPosition.Node.Text));
    /// // Find a data set and print its configured OPC-UA PubSub Configuration.
    /// var datasetLocationOption =
    ///   from datasetTraversalPosition in Configuration.BrowseTree().PathFind().OfNodeAttribute&lt;UAPublishedDataSetElement?>()
    ///   where datasetTraversalPosition.Node.Attribute?.Name == "Simulation.Boiler.1"
    ///   select datasetTraversalPosition;
    /// datasetLocationOption.Match(
    ///   datasetTraversalPosition =>
    ///     datasetTraversalPosition.VisitPathInclusive(partialTraversalPosition =>
    ///       Console.WriteLine(new string(' ', 2 * partialTraversalPosition.Depth) + partialTraversalPosition.Node.Text)),
    ///   () => Console.WriteLine("Requested dataset not found."));
    /// </code>
    /// </remarks>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <returns>The tree traversable object.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static
    ITreeTraversable<UAPubSubConfigurationNodeTreePosition>
        BrowseTree([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);

        // Code
        return BrowseTree(readOnlyPubSubConfiguration, UAPubSubConfigurationTreeNodeTypes.All);
    }

    /// <summary>
    /// Browses the structure of configured OPC-UA PubSub Configuration, using built-in tree traversal
    /// path finder implementations to the depth defined by <paramref name="treeNodeTypes"/>.
    /// </summary>
    /// <remarks>
    /// The following code is illustrative of how to build and participate in trees:
    /// <code>
    /// // Print all configured OPC-UA PubSub Configuration
    /// Configuration.BrowseTree().PathFindVisitAll(
    ///   traversalPosition => Console.WriteLine(new string(' ', 2 * traversalPosition.Depth) + traversalPosition.Node.Text));
    /// // Find a data set and print its configured OPC-UA PubSub Configuration.
    /// var datasetLocationOption =
    ///   from datasetTraversalPosition in Configuration.BrowseTree().PathFind().OfNodeAttribute&lt;UAPublishedDataSetElement?>()
    ///   where datasetTraversalPosition.Node.Attribute?.Name == "Simulation.Boiler-17.1"
    ///   select datasetTraversalPosition;
    /// datasetLocationOption.Match(
    ///   datasetTraversalPosition =>
    ///     datasetTraversalPosition.VisitPathInclusive(partialTraversalPosition =>
    ///       Console.WriteLine(new string(' ', 2 * partialTraversalPosition.Depth) + partialTraversalPosition.Node.Text)),
    ///   () => Console.WriteLine("Requested dataset not found."));
    /// </code>
    /// </remarks>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="treeNodeTypes">Types of nodes to browse for.</param>
    /// <returns>The tree traversable object.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static
        ITreeTraversable<UAPubSubConfigurationNodeTreePosition> BrowseTree(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            UAPubSubConfigurationTreeNodeTypes treeNodeTypes)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        // The tree traversal starts at the PubSubConfiguration node. A mask without that flag
        // would have no root to begin from, so it is rejected here.
        Always.Requires((treeNodeTypes & UAPubSubConfigurationTreeNodeTypes.PubSubConfiguration) !=
                        UAPubSubConfigurationTreeNodeTypes.None,
            "The treeNodeTypes arguments must include " + nameof(UAPubSubConfigurationTreeNodeTypes) + "." +
            nameof(UAPubSubConfigurationTreeNodeTypes.PubSubConfiguration) + ".");

        // Code
        var pubSubConfigurationElement = readOnlyPubSubConfiguration.GetPubSubConfigurationElement();
        // The root element is read once, when BrowseTree is called. Each traverser created later
        // starts from that same element, with a null parent position.
        return new TreeTraverserCreatorTreeTraversable<UAPubSubConfigurationNodeTreePosition>(
            () => new FunctionDefinedTreeTraverser<UAPubSubConfigurationNodeTreePosition>(() =>
                UAPubSubConfigurationNodeTreeTraversal.PubSubConfiguration(null, pubSubConfigurationElement, treeNodeTypes, readOnlyPubSubConfiguration)));
    }

    /// <summary>
    /// Browses the available writer group elements.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="pubSubConnectionName">PubSub connection name.</param>
    /// <returns>Writer group element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
    KeyedCollection<string, UAWriterGroupElement> BrowseWriterGroups(
        [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
        [NotNull] string pubSubConnectionName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(pubSubConnectionName);

        // Code
        var writerGroupNames = readOnlyPubSubConfiguration.ListWriterGroupNames(pubSubConnectionName);
        IReadOnlyList<UAWriterGroupElement> elementList;
        try
        {
            elementList = writerGroupNames
                .Select(name => GetWriterGroupElement(readOnlyPubSubConfiguration, pubSubConnectionName, name)).ToList();
        }
        catch (UALogicalException logicalException)
        {
            // The error is rethrown as a UAException built from the inner exception, the same way
            // as in BrowseDataSetWriters. This relies on the caught exception carrying an
            // InnerException.
            throw UAException.Create(logicalException.InnerException!);
        }

        var returnValue = new SelectorDefinedKeyedCollection<string, UAWriterGroupElement>(element => element.Name);
        foreach (var element in elementList)
        {
            // Writer groups with repeated names are added once, and the first one is kept. This
            // keeps the keys of the keyed collection unique.
            if (!returnValue.Contains(element.Name))
                returnValue.Add(element);
        }

        return returnValue;
    }

    /// <summary>
    /// Finds a published data set element having the specified <see cref="UAPublishedDataSetElement.Name"/>.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Dataset name.</param>
    /// <returns>The dataset configuration element, or <see langword="null"/> if found nothing.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedDataSetElement FindPublishedDataSetElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        // Pass null as dataset folder
        return readOnlyPubSubConfiguration.FindPublishedDataSetElement(publishedDataSetName, dataSetFolderPath: null);
    }

    /// <summary>
    /// Gets a PubSub connection element having the specified name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="pubSubConnectionName">PubSub connection name.</param>
    /// <returns>The PubSub connection element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPubSubConnectionElement GetConnectionElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(pubSubConnectionName);

        // Code
        var connectionElement = readOnlyPubSubConfiguration.FindConnectionElement(pubSubConnectionName);
        // A connection that is not found is treated as a logical error, not as a null result.
        if (connectionElement == null)
        {
            var exception = new CustomException("Could not find PubSub connection element '" + pubSubConnectionName + "' in OPC-UA PubSub configuration.")
                .SetErrorId("BriviNex.{213FBE6B}");
            // The extra detail helps the caller tell an empty name apart from a name that is
            // simply not in the configuration.
            if (string.IsNullOrEmpty(pubSubConnectionName))
                exception.AddDetail("PubSub connection name must not be empty.");

            throw UALogicalException.Create(exception);
        }

        return connectionElement;
    }

    /// <summary>
    /// Gets data set writer element associated with given PubSub connection,
    /// writer group and data set writer name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="pubSubConnectionName">PubSub connection name.</param>
    /// <param name="writerGroupName">Writer group name.</param>
    /// <param name="dataSetWriterName">Data set writer name to look for.</param>
    /// <returns>Configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UADataSetWriterElement GetDataSetWriterElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName, [NotNull] string dataSetWriterName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);
        Always.RequiresNotNull(dataSetWriterName);

        // Code
        var dataSetWriterElement =
            readOnlyPubSubConfiguration.FindDataSetWriterElement(pubSubConnectionName, writerGroupName,
                dataSetWriterName);
        if (dataSetWriterElement == null)
        {
            var exception = new CustomException(
                    $"Could not find data set writer element '{dataSetWriterName}' in writer group '{writerGroupName}' in PubSub connection '{pubSubConnectionName}' in OPC-UA PubSub configuration.")
                .SetErrorId("BriviNex.{063221A5}");
            // Each empty name adds its own detail, so more than one detail can be attached to the
            // same error.
            if (string.IsNullOrEmpty(pubSubConnectionName))
                exception.AddDetail("PubSub connection name must not be empty.");
            if (string.IsNullOrEmpty(writerGroupName))
                exception.AddDetail("Writer group name must not be empty.");
            if (string.IsNullOrEmpty(dataSetWriterName))
                exception.AddDetail("Dataset writer name must not be empty.");

            throw UALogicalException.Create(exception);
        }

        return dataSetWriterElement;
    }

    /// <summary>
    /// Gets a value of the specified extension field. If the extension field does not exist, <see langword="null" />
    /// is returned.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <param name="dataSetFolderPath">Path to the dataset folder.</param>
    /// <param name="extensionFieldQualifiedName">Qualified name of the extension field.</param>
    /// <returns>Extension field value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        object? GetExtensionFieldValue([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName, [ItemNotNull] [CanBeNull] IReadOnlyList<string>? dataSetFolderPath,
            [NotNull] UAQualifiedName extensionFieldQualifiedName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresNotNull(extensionFieldQualifiedName);

        // Code
        var valueResult = readOnlyPubSubConfiguration
            .GetMultipleExtensionFieldValues(publishedDataSetName, dataSetFolderPath,
                new[] {extensionFieldQualifiedName})[0];
        // A failed result is thrown as an exception here. A field that exists and holds null still
        // returns null.
        UAException.CheckSuccess(valueResult);
        return valueResult.Value;
    }

    /// <summary>
    /// Gets values of the specified extension fields.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <param name="extensionFieldQualifiedNameList">List of qualified names of the extension fields.</param>
    /// <returns>List of extension field values, or individual <see cref="OperationResult"/> objects for fields where they could not be obtained, such as when they do not exist.</returns>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public static
        ValueResult[] GetMultipleExtensionFieldValues(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName,
            [ItemNotNull] [NotNull] IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresAllNotNull(extensionFieldQualifiedNameList);

        // Code
        return readOnlyPubSubConfiguration.GetMultipleExtensionFieldValues(publishedDataSetName,
            dataSetFolderPath: null, extensionFieldQualifiedNameList);
    }

    /// <summary>
    /// Gets a published data items element having the specified published dataset name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <param name="dataSetFolderPath">Path to the dataset folder.</param>
    /// <returns>Published dataset source configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedDataItemsElement GetPublishedDataItemsElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName, [ItemNotNull] [CanBeNull] IReadOnlyList<string>? dataSetFolderPath)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        var element = readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(publishedDataSetName, dataSetFolderPath);
        // A null source is reported as an OPC UA error, unlike the "not found" lookups, which
        // raise logical errors.
        if (element == null)
        {
            throw UAException.Create(new UAResultException(
                    "The published data set '" + publishedDataSetName + "' has no source, or have an unknown source.")
                .SetErrorId("BriviNex.{C04E3177}"));
        }

        // The conversion to a data items element can fail when the source is of another kind, such
        // as events.
        return UAInternalUtilities.ConvertValueTo<UAPublishedDataItemsElement>(element);
    }

    /// <summary>
    /// Gets a published data items element having the specified published dataset name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <returns>Published dataset source configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedDataItemsElement GetPublishedDataItemsElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        return readOnlyPubSubConfiguration.GetPublishedDataItemsElement(publishedDataSetName, dataSetFolderPath: null);
    }

    /// <summary>
    /// Gets a published data set element having the specified published dataset name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <param name="dataSetFolderPath">Path to the dataset folder.</param>
    /// <returns>Published dataset configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedDataSetElement GetPublishedDataSetElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName, [ItemNotNull] [CanBeNull] IReadOnlyList<string>? dataSetFolderPath)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        var element = readOnlyPubSubConfiguration.FindPublishedDataSetElement(publishedDataSetName, dataSetFolderPath);
        if (element == null)
        {
            // With no folder path given, the message shows an empty folder string.
            string folderPathString = dataSetFolderPath == null ? string.Empty : UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(dataSetFolderPath);
            var exception = new CustomException($"Could not find published data set element '{publishedDataSetName}' in folder \"{folderPathString}\" in OPC-UA PubSub configuration.")
                .SetErrorId("BriviNex.{65AF5905}");
            if (string.IsNullOrEmpty(publishedDataSetName))
                exception.AddDetail("Published dataset name must not be empty.");
            if (dataSetFolderPath != null)
            {
                // Only folder segments that are empty are reported. Null segments were already
                // rejected by the argument check.
                if (dataSetFolderPath.Any(string.IsNullOrEmpty))
                    exception.AddDetail("No element in dataset folder path can be empty.");
            }

            throw UALogicalException.Create(exception);
        }

        return element;
    }

    /// <summary>
    /// Gets a published data set element having the specified published dataset name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <returns>Published dataset configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedDataSetElement GetPublishedDataSetElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        return readOnlyPubSubConfiguration.GetPublishedDataSetElement(publishedDataSetName, dataSetFolderPath: null);
    }

    /// <summary>
    /// Gets a published data set source element having the specified published dataset name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <returns>Published dataset source configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedDataSetSourceElement? GetPublishedDataSetSourceElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        return readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(publishedDataSetName, dataSetFolderPath: null);
    }

    /// <summary>
    /// Gets a published events element having the specified published dataset name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <param name="dataSetFolderPath">Path to the dataset folder.</param>
    /// <returns>Published dataset source configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedEventsElement GetPublishedEventsElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName, [ItemNotNull] [CanBeNull] IReadOnlyList<string>? dataSetFolderPath)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        var element = readOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(publishedDataSetName, dataSetFolderPath);
        // The same no-source case as GetPublishedDataItemsElement, but with its own error id.
        if (element == null)
        {
            throw UAException.Create(new UAResultException(
                    "The published data set '" + publishedDataSetName + "' has no source, or have an unknown source.")
                .SetErrorId("BriviNex.{15B7B1C3}"));
        }

        // The conversion to an events element can fail when the source is of another kind, such as
        // data items.
        return UAInternalUtilities.ConvertValueTo<UAPublishedEventsElement>(element);
    }

    /// <summary>
    /// Gets a published events element having the specified published dataset name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <returns>Published dataset source configuration element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAPublishedEventsElement GetPublishedEventsElement(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        return readOnlyPubSubConfiguration.GetPublishedEventsElement(publishedDataSetName, dataSetFolderPath: null);
    }

    /// <summary>
    /// Gets a writer group element associated with given PubSub connection
    /// and with given writer group name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="pubSubConnectionName">PubSub connection name.</param>
    /// <param name="writerGroupName">Writer group name.</param>
    /// <returns>Writer group element.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static UAWriterGroupElement GetWriterGroupElement(
        [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
        [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);

        // Code
        var writerGroupElement =
            readOnlyPubSubConfiguration.FindWriterGroupElement(pubSubConnectionName, writerGroupName);
        // A writer group that is not found is raised as a logical error, with details added for
        // any empty names.
        if (writerGroupElement == null)
        {
            var exception = new CustomException(
                    $"Could not find writer group element '{writerGroupName}' in PubSub connection '{pubSubConnectionName}' in OPC-UA PubSub configuration.")
                .SetErrorId("{352E0F3E-339D-4F98-81C6-0337D77A82F3}");
            if (string.IsNullOrEmpty(pubSubConnectionName))
                exception.AddDetail("PubSub connection name must not be empty.");

            if (string.IsNullOrEmpty(writerGroupName))
                exception.AddDetail("Writer group name must not be empty.");

            throw UALogicalException.Create(exception);
        }

        return writerGroupElement;
    }

    /// <summary>
    /// Determines whether the specified extension field exists.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <param name="extensionFieldQualifiedName">Qualified name of the extension field.</param>
    /// <returns>Boolean value indicating if the field with the specified name exists.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        bool HasExtensionField([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName, [NotNull] UAQualifiedName extensionFieldQualifiedName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresNotNull(extensionFieldQualifiedName);

        // Code
        return readOnlyPubSubConfiguration.HasExtensionField(publishedDataSetName, dataSetFolderPath: null,
            extensionFieldQualifiedName);
    }

    /// <summary>
    /// Lists all available data set writer locators, in all PubSub connections.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <returns>Data set writer locators.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
    UADataSetWriterLocator[] ListAllDataSetWriterLocators(
        [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);

        // Code
        return readOnlyPubSubConfiguration.ListConnectionNames()
            .SelectMany(pubSubConnectionName =>
                readOnlyPubSubConfiguration.ListAllConnectionDataSetWriterLocators(pubSubConnectionName))
            .ToArray();
    }

    /// <summary>
    /// Lists all available data set writer locators associated with the specified PubSub connection.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="pubSubConnectionName">PubSub connection name.</param>
    /// <returns>Data set writer locators.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
    UADataSetWriterLocator[] ListAllConnectionDataSetWriterLocators(
        [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
        [NotNull] string pubSubConnectionName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(pubSubConnectionName);

        // Code
        return
            readOnlyPubSubConfiguration.ListWriterGroupNames(pubSubConnectionName).SelectMany(
                    writerGroupName =>
                        readOnlyPubSubConfiguration.ListDataSetWriterNames(pubSubConnectionName, writerGroupName),
                    (writerGroupName, dataSetWriterName) =>
                        new UADataSetWriterLocator(pubSubConnectionName, writerGroupName, dataSetWriterName)).ToArray();
    }

    /// <summary>
    /// Lists all available published dataset names.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <returns>Available published dataset names.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static
        StringCollection ListAllPublishedDataSetNames(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);

        // Code
        return readOnlyPubSubConfiguration.ListPublishedDataSetNames(Array.Empty<string>(), recursive: true);
    }

    /// <summary>
    /// Lists all data set writer locators within the specified published dataset.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <returns>Data set writer locators.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UADataSetWriterLocator[] ListDataSetWriterLocators([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,[NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        return readOnlyPubSubConfiguration.ListDataSetWriterLocators(publishedDataSetName, dataSetFolderPath: null);
    }

    /// <summary>
    /// Lists all extension fields within the specified published dataset.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">Published dataset name.</param>
    /// <returns>List of qualified names of extension fields.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null"/> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        UAQualifiedNameSet? ListExtensionFieldQualifiedNames(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration, [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        return readOnlyPubSubConfiguration.ListExtensionFieldQualifiedNames(publishedDataSetName, dataSetFolderPath: null);
    }

    /// <summary>
    /// Searches the configuration tree for a published datase with the given name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="publishedDataSetName">The name to look for.</param>
    /// <returns>The path in the PubSub configuration tree to the found published dataset item, or <see langword="null" /> if not found.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [CanBeNull]
    [ItemCanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        string[]? SearchPublishedDataSet([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        return SearchPublishedDataSet(readOnlyPubSubConfiguration, dataSetFolderPath: Array.Empty<string>(),
            publishedDataSetName);
    }

    /// <summary>
    /// Searches the folder in the configuration tree for a published dataset with the given name.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="dataSetFolderPath">Path to the folder in the configuration tree.</param>
    /// <param name="publishedDataSetName">The name to look for.</param>
    /// <returns>The path in the PubSub configuration tree to the found published dataset item, or <see langword="null" /> if not found.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="readOnlyPubSubConfiguration"/> is a <see langword="null" /> reference.</exception>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [CanBeNull]
    [ItemCanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static
        string[]? SearchPublishedDataSet([NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
    {
        // Validate arguments
        Always.RequiresNotNull(readOnlyPubSubConfiguration);
        Always.RequiresAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);

        // Code
        var dataSetFolderArray = dataSetFolderPath.ToArray();

        // A dataset directly in the current folder wins over any match deeper down. The returned
        // path is a copy of the folder array, so the caller can change it without touching the
        // array that later recursion steps use.
        if (readOnlyPubSubConfiguration.ListPublishedDataSetNames(dataSetFolderArray, recursive: false).Contains(publishedDataSetName))
            return dataSetFolderArray.ToArray(); // Clone

        // Subfolders are searched depth first, in the order ListDataSetFolderNames yields them,
        // and the first hit is returned. If the same name exists in two subfolders, the one whose
        // branch comes first is the one found.
        foreach (var dataSetFolderName in readOnlyPubSubConfiguration.ListDataSetFolderNames(dataSetFolderArray))
        {
            // Each level builds a new path array by appending one folder name. Example: at path
            // ["A"] with subfolder "B", the recursive call searches ["A","B"], and ["A"] stays as
            // it is for the next sibling.
            string[]? result = SearchPublishedDataSet(readOnlyPubSubConfiguration,
                dataSetFolderArray.AppendOne(dataSetFolderName).ToList(),
                publishedDataSetName);
            if (result != null)
                return result;
        }

        // Reached when neither this folder nor any folder below it holds the name. An empty folder
        // with no subfolders also ends here.
        return null;
    }

    /// <summary>
    /// List all published dataset names (keys) from the OPC-UA PubSub configuration,
    /// under the specified dataset folder.
    /// </summary>
    /// <param name="readOnlyPubSubConfiguration">
    /// The associated <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </param>
    /// <param name="dataSetFolderPath">Path to the dataset folder.</param>
    /// <returns>The array of names.</returns>
    /// <exception cref="UAException">OPC UA error occurred.</exception>
    /// <exception cref="UALogicalException">Logical error occurred.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    internal static
        string[] ListAllPublishedDataSetNames(
            [NotNull] this IUAReadOnlyPubSubConfiguration readOnlyPubSubConfiguration,
            [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath)
    {
        // Code
        var dataSetFolderArray = dataSetFolderPath.ToArray();

        // Names directly in this folder come first, then the names of each subfolder, collected
        // recursively in depth-first order. Duplicate names in different folders are all kept.
        // Example: folder A holds "x" and subfolder B holds "y", so the result for A is ["x","y"].
        return readOnlyPubSubConfiguration.ListPublishedDataSetNames(dataSetFolderArray, recursive: false)
            .Concat(
                readOnlyPubSubConfiguration.ListDataSetFolderNames(dataSetFolderArray)
                    .SelectMany(name => ListAllPublishedDataSetNames(readOnlyPubSubConfiguration,
                        dataSetFolderArray.AppendOne(name).ToList()))).ToArray();
    }
}
