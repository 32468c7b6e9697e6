/*
 * Gives a read-only view of the PubSub configuration held in an OPC UA server's address space by
 * handing each query to the publish-subscribe client core for one fixed endpoint. Each public
 * override checks its arguments where it has any, then calls CheckModelPresence, which asks the
 * server whether the configuration model exists and throws if it does not. Only after that does it
 * browse or read. A published data set is located either by an explicit folder path or, when the
 * path is null, by searching through the read-only configuration interface.
 * GetPublishedDataSetNodeDescriptor does that lookup for the methods that need a node descriptor.
 */
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation
{

/// <summary>
/// The shown members keep only the endpoint and the client core, so every answer is obtained
/// through the client core rather than from a local copy held by this class.
/// </summary>
[System.ComponentModel.Description(
    "Provides access to OPC UA PubSub configuration residing in an " +
    "OPC server information model, through an OPC client.")]
[System.ComponentModel.DisplayName("OPC UA PubSub Client Configuration")]
[SurfacesPublicly(typeof(IUAReadOnlyPubSubConfiguration))]
[SurfacesPublicly(typeof(ComTypes._UAReadOnlyPubSubConfiguration))]
internal class UAPubSubClientConfiguration : UAAbstractPubSubConfiguration
{

    /// <summary>
    /// Both arguments are stored as given; the NotNull attributes are static-analysis hints and do
    /// not check anything at run time.
    /// </summary>
    public UAPubSubClientConfiguration(
        [NotNull] EasyUAPublishSubscribeClientCore publishSubscribeClient,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        EndpointDescriptor = endpointDescriptor;
        _publishSubscribeClient = publishSubscribeClient;
    }

    [System.ComponentModel.Description(
        "An endpoint descriptor of the OPC UA server which holds the OPC UA PubSub configuration.")]
    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor { get; }

    public override UAPubSubConnectionElement FindConnectionElement(string pubSubConnectionName)
    {
        Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));

        // The model check comes before the read, so a server without the PubSub model yields a
        // UALogicalException instead of a read against nodes that are not there.
        CheckModelPresence();

        return _publishSubscribeClient.WeakReadPubSubConnectionElement(EndpointDescriptor, pubSubConnectionName);
    }

    public override UADataSetWriterElement FindDataSetWriterElement(string pubSubConnectionName,
        string writerGroupName, string dataSetWriterName)
    {
        Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
        Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));
        Always.RequiresNotNull(dataSetWriterName, nameof(dataSetWriterName));

        CheckModelPresence();

        return _publishSubscribeClient.WeakReadDataSetWriterElement(EndpointDescriptor, pubSubConnectionName,
            writerGroupName, dataSetWriterName);
    }

    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAPublishedDataSetElement FindPublishedDataSetElement(string publishedDataSetName,
        System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath)
    {
        // A null path is allowed and means the folder is searched for. A non-null path must not
        // contain null items.
        Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

        CheckModelPresence();

        // ReSharper disable once SuspiciousTypeConversion.Global
        dataSetFolderPath ??= ((IUAReadOnlyPubSubConfiguration)this).SearchPublishedDataSet(publishedDataSetName);
        // If the search finds no folder holding the data set, this method returns null. The other
        // data-set methods go through GetPublishedDataSetNodeDescriptor, which throws in that
        // case.
        if (dataSetFolderPath is null)
            return null;

        return _publishSubscribeClient.WeakReadPublishedDataSetElement(EndpointDescriptor, dataSetFolderPath,
            publishedDataSetName);
    }

    public override UAWriterGroupElement FindWriterGroupElement(string pubSubConnectionName, string writerGroupName)
    {
        Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
        Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));

        CheckModelPresence();

        return _publishSubscribeClient.WeakReadWriterGroupElement(EndpointDescriptor, pubSubConnectionName,
            writerGroupName);
    }

    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override ValueResult[] GetMultipleExtensionFieldValues(string publishedDataSetName,
        System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
        System.Collections.Generic.IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
        // Both the list and every qualified name in it must be non-null. The values come back as
        // one ValueResult array, one result per requested name.
        Always.RequiresAllNotNull(extensionFieldQualifiedNameList, nameof(extensionFieldQualifiedNameList));

        CheckModelPresence();

        return _publishSubscribeClient.ReadMultipleExtensionFieldValues(EndpointDescriptor,
            GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath),
            extensionFieldQualifiedNameList);
    }

    public override StringCollection ListConnectionNames()
    {
        CheckModelPresence();

        // Duplicate names from the browse are dropped, so a browse giving ["A", "B", "A"] produces
        // a collection of ["A", "B"].
        return new StringCollection(_publishSubscribeClient.BrowsePubSubConnections(EndpointDescriptor).Distinct());
    }

    public override StringCollection ListDataSetFolderNames(System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath)
    {
        // Unlike the data-set lookups, a folder listing needs an explicit path, so null is
        // rejected here. An empty path denotes the root folder level.
        Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

        CheckModelPresence();

        return new StringCollection(_publishSubscribeClient.BrowseDataSetFolders(EndpointDescriptor, dataSetFolderPath).Distinct());
    }

    public override StringCollection ListDataSetWriterNames(string pubSubConnectionName, string writerGroupName)
    {
        Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
        Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));

        CheckModelPresence();

        return new StringCollection(
            _publishSubscribeClient.BrowseDataSetWriters(EndpointDescriptor, pubSubConnectionName,
                writerGroupName).Distinct());
    }

    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UADataSetWriterLocator[] ListDataSetWriterLocators(string publishedDataSetName,
        System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath)
    {
        // A null path is allowed here because GetPublishedDataSetNodeDescriptor resolves it by
        // search.
        Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

        CheckModelPresence();

        // This resolution and the model check both run outside the try block, so their
        // UALogicalException reaches the caller unchanged.
        var publishedDataSetNodeDescriptor = GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath);
        var dataSetWriterNodeElements =
            _publishSubscribeClient.BrowsePublishedDataSetWriters(EndpointDescriptor, publishedDataSetNodeDescriptor);

        try
        {
            // Each writer's parent is its writer group and the group's parent is the connection.
            // The locator is built from the three browse names as (connection, group, writer). For
            // example, writer W1 under group G1 under connection C1 gives the locator (C1, G1,
            // W1). The LINQ chain is lazy, but ToArray runs it inside the try block, so browse
            // failures are caught below.
            return dataSetWriterNodeElements.Select(dataSetWriterNodeElement => (parent: _publishSubscribeClient.BrowseDataSetWriterParent(EndpointDescriptor, dataSetWriterNodeElement), dataSetWriterNodeElement))
                .Select(tuple => (grandParent: _publishSubscribeClient.BrowseWriterGroupParent(EndpointDescriptor, tuple.parent),
                        parent: tuple.parent, dataSetWriterNodeElement: tuple.dataSetWriterNodeElement))
                .Select(tuple => new UADataSetWriterLocator(tuple.grandParent.BrowseName.Name, tuple.parent.BrowseName.Name, tuple.dataSetWriterNodeElement.BrowseName.Name))
                .Distinct()
                .ToArray();
        }
        catch (UALogicalException exception)
        {
            // A logical failure while browsing parents is rethrown as a UAException built from its
            // inner exception, not from the wrapper itself.
            throw UAException.Create(exception.InnerException);
        }
    }

    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAPubSubConfigurationElement GetPubSubConfigurationElement()
    {
        CheckModelPresence();

        // Reads the whole configuration element in one call after the model check.
        return _publishSubscribeClient.ReadPubSubConfigurationElement(EndpointDescriptor);
    }

    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAQualifiedNameSet ListExtensionFieldQualifiedNames(string publishedDataSetName, System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

        CheckModelPresence();

        // A null folder path goes through the same search-or-throw lookup as the other
        // extension-field methods.
        return _publishSubscribeClient.WeakBrowseExtensionFields(EndpointDescriptor,
            GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath));
    }

    public override StringCollection ListPublishedDataSetNames(
        System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
        bool recursive)
    {
        Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

        CheckModelPresence();

        // The path is copied to a list so it can be passed to the browse call and reused to build
        // each child folder's path in the recursion.
        var dataSetFolderList = dataSetFolderPath.ToList();
        var list = new StringCollection(_publishSubscribeClient.BrowsePublishedDataSets(EndpointDescriptor, dataSetFolderList)
            .Distinct());
        // Without recursion only the data sets directly in the given folder are returned.
        if (!recursive)
            return list;
        // The method recurses depth-first into every subfolder and returns bare names without
        // folder prefixes. For example, X in the root plus Y in subfolder F gives [X, Y], with Y
        // found under path ["F"]. Distinct runs only within each folder, so a name used in two
        // folders appears twice. Each level repeats the model check, once directly and once
        // through ListDataSetFolderNames.
        return new StringCollection(list.Concat(ListDataSetFolderNames(dataSetFolderList)
            .SelectMany(name => ListPublishedDataSetNames(dataSetFolderList.AppendOne(name).ToList(), true))));
    }

    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(string publishedDataSetName,
        System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

        CheckModelPresence();

        // Reads the source element of the data set node found by
        // GetPublishedDataSetNodeDescriptor, which throws when the data set cannot be found.
        return _publishSubscribeClient.WeakReadPublishedDataSetSourceElement(EndpointDescriptor,
            GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath));
    }

    public override StringCollection ListWriterGroupNames(string pubSubConnectionName)
    {
        Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));

        CheckModelPresence();

        // Duplicate writer group names under the connection are dropped in the same way as in the
        // other listings.
        return new StringCollection(
            _publishSubscribeClient.BrowseWriterGroups(EndpointDescriptor, pubSubConnectionName).Distinct());
    }

    public override bool HasDataSetFolder(System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName)
    {
        Always.RequiresAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
        Always.RequiresNotNull(dataSetFolderName, nameof(dataSetFolderName));

        CheckModelPresence();

        // The answer comes from the client core's existence test for that folder name under the
        // given path.
        return _publishSubscribeClient.TestExistenceOfDataSetFolder(EndpointDescriptor, dataSetFolderPath,
            dataSetFolderName);
    }

    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override bool HasExtensionField(string publishedDataSetName,
        System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
        UAQualifiedName extensionFieldQualifiedName)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
        Always.RequiresNotNull(extensionFieldQualifiedName, nameof(extensionFieldQualifiedName));

        CheckModelPresence();

        // The data set must resolve first. If it cannot be found, this method throws rather than
        // returning false.
        var publishedDataSetNodeDescriptor = GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath);

        return _publishSubscribeClient.TestExistenceOfExtensionField(EndpointDescriptor, publishedDataSetNodeDescriptor,
            extensionFieldQualifiedName);
    }

    [System.ComponentModel.Description("Checks whether the OPC UA server contains an OPC UA PubSub configuration model.")]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    protected void CheckModelPresence()
    {
        // This costs one server call, and every public query makes it, so one recursive listing
        // asks the server more than once.
        if (!_publishSubscribeClient.HasConfigurationModel(EndpointDescriptor))
        {
            // The message names the endpoint, and the error id lets callers tell this failure
            // apart from a missing data set.
            throw UALogicalException.Create(new CustomException(
                    $"OPC-UA PubSub client configuration: " +
                    $"The PubSub configuration model is not present in server \"{EndpointDescriptor}\".")
                .SetErrorId("BriviNex.{C6A2179D}"));
        }
    }

    /// <summary>
    /// Turns a data set name and an optional folder path into the node descriptor that the
    /// extension-field, source and writer-locator queries use. It never returns null; when no
    /// folder holds the data set it throws instead.
    /// </summary>
    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    private UANodeDescriptor GetPublishedDataSetNodeDescriptor([NotNull] string publishedDataSetName,
        [CanBeNull] [ItemNotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath)
    {
        // ReSharper disable once SuspiciousTypeConversion.Global
        dataSetFolderPath ??= ((IUAReadOnlyPubSubConfiguration)this).SearchPublishedDataSet(publishedDataSetName);
        // A null here means the search found no folder containing the named data set.
        if (dataSetFolderPath is null)
        {
            throw UALogicalException.Create(
                new CustomException($"OPC-UA PubSub client configuration: " +
                                    $"Could not find published data set '{publishedDataSetName}'.")
                    .SetErrorId("BriviNex.{108C68AE}"));
        }

        return _publishSubscribeClient.GetPublishedDataSetNodeDescriptor(EndpointDescriptor, dataSetFolderPath,
            publishedDataSetName);
    }

    /// <summary>
    /// Every server access goes through this client core, always together with EndpointDescriptor.
    /// </summary>
    [NotNull]
    private readonly EasyUAPublishSubscribeClientCore _publishSubscribeClient;
}
}
