using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Internal;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel;
using PX = BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation
{
/// <summary>
/// A UA PubSub configuration for a PubSub client.
/// </summary>
[Description("Provides access to OPC UA PubSub configuration residing in an OPC server information model, through an OPC client.")]
[DisplayName("OPC UA PubSub Client Configuration")]
#region Supporting interfaces
[SurfacesPublicly(typeof(IUAReadOnlyPubSubConfiguration))]
#region Supporting COM interface(s)
[SurfacesPublicly(typeof(PX._UAReadOnlyPubSubConfiguration))]
#endregion
#endregion
internal class UAPubSubClientConfiguration : UAAbstractPubSubConfiguration
{

    #region Private fields

    [NotNull]
    private readonly EasyUAPublishSubscribeClientCore _publishSubscribeClient;

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPubSubClientConfiguration"/> class.
    /// </summary>
    /// <param name="publishSubscribeClient"> The PubSub client used to access the server. </param>
    /// <param name="endpointDescriptor"> An object that encapsulates the endpoint information and additional UA
    ///    connection settings. </param>
    public UAPubSubClientConfiguration([NotNull] EasyUAPublishSubscribeClientCore publishSubscribeClient, [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // Both values are stored as given. Every operation later sends its requests to this
        // endpoint through the same client.
        this.EndpointDescriptor = endpointDescriptor;
        this._publishSubscribeClient = publishSubscribeClient;
    }

    #endregion
    #region Public properties

    /// <summary>
    /// An endpoint descriptor of the OPC UA server which holds the OPC UA PubSub configuration.
    /// </summary>
    /// <value> An endpoint descriptor of the OPC UA server which holds the OPC UA PubSub configuration. </value>
    [Description("An endpoint descriptor of the OPC UA server which holds the OPC UA PubSub configuration.")]
    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor { get; }

    #endregion
    #region Public methods

    /// <summary>
    /// Finds the connection element named by <paramref name="pubSubConnectionName"/>.
    /// </summary>
    /// <param name="pubSubConnectionName"> The name of the connection element. </param>
    /// <returns> The connection element, or <b>null</b> in case the element was not found. </returns>
    public override UAPubSubConnectionElement FindConnectionElement(string pubSubConnectionName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        // The arguments are validated before the model check, so a null name fails locally without
        // contacting the server.
        this.CheckModelPresence();
        return this._publishSubscribeClient.WeakReadPubSubConnectionElement(this.EndpointDescriptor, pubSubConnectionName);
    }

    /// <summary>
    /// Finds the data set writer element named by <paramref name="dataSetWriterName"/> in the writer group named
    /// by <paramref name="writerGroupName"/> and the connection named by <paramref name="pubSubConnectionName"/>.
    /// </summary>
    /// <param name="pubSubConnectionName"> The name of the connection element containing the writer group.</param>
    /// <param name="writerGroupName"> The name of the writer group element containing the data set writer.</param>
    /// <param name="dataSetWriterName"> The name of the data set writer element.</param>
    /// <returns> The data set writer element, or <b>null</b> in case the element was not found.  </returns>
    public override UADataSetWriterElement FindDataSetWriterElement(string pubSubConnectionName, string writerGroupName, string dataSetWriterName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);
        Always.RequiresNotNull(dataSetWriterName);
        this.CheckModelPresence();
        return this._publishSubscribeClient.WeakReadDataSetWriterElement(this.EndpointDescriptor, pubSubConnectionName, writerGroupName, dataSetWriterName);
    }

    /// <summary>
    /// Finds the data set element named by <paramref name="publishedDataSetName"/>.
    /// </summary>
    /// <param name="publishedDataSetName"> The name of the published data set. </param>
    /// <param name="dataSetFolderPath"> The path of the URI-folder containing the published data set, or
    ///    <b>null</b>. If <b>null</b>, an attempt is made to search for the corresponding for you. This could be slow
    ///    for big trees.</param>
    /// <returns> The published data set element, or <b>null</b> in case the element was not found.  </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAPublishedDataSetElement FindPublishedDataSetElement(string publishedDataSetName, IReadOnlyList<string> dataSetFolderPath)
    {
        // The folder path may be null to request a search, but if it is given, none of its
        // segments may be null.
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        CheckModelPresence();
        // When no folder path is given, the data set is searched for by name across the folder
        // tree, which can mean many server round trips on large trees. If the search also finds
        // nothing, the method returns null, as for any element that is not found, instead of
        // throwing as the other data set lookups do.
        if (dataSetFolderPath is null)
            dataSetFolderPath = ((IUAReadOnlyPubSubConfiguration)this).SearchPublishedDataSet(publishedDataSetName);
        if (dataSetFolderPath is null)
            return null;
        return this._publishSubscribeClient.WeakReadPublishedDataSetElement(EndpointDescriptor, dataSetFolderPath, publishedDataSetName);
    }

    /// <summary>
    /// Finds the writer group element named by <paramref name="writerGroupName"/> in the connection named by
    /// <paramref name="pubSubConnectionName"/>.
    /// </summary>
    /// <param name="pubSubConnectionName"> The name of the connection element.</param>
    /// <param name="writerGroupName"> The name of the writer group element.</param>
    /// <returns> The writer group element, or <b>null</b> in case the element was not found.  </returns>
    public override UAWriterGroupElement FindWriterGroupElement(string pubSubConnectionName, string writerGroupName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);
        this.CheckModelPresence();
        return this._publishSubscribeClient.WeakReadWriterGroupElement(this.EndpointDescriptor, pubSubConnectionName, writerGroupName);
    }

    /// <summary>
    /// Gets multiple extension field values of the published data set named by <paramref name="publishedDataSetName"/> and
    /// identified by the <paramref name="extensionFieldQualifiedNameList"/>.
    /// </summary>
    /// <param name="publishedDataSetName"> The name of the published data set. </param>
    /// <param name="dataSetFolderPath"> The path of the URI-folder containing the published data set, or
    ///    <b>null</b>. If <b>null</b>, an attempt is made to search for the corresponding for you. This could be slow
    ///    for big trees.</param>
    /// <param name="extensionFieldQualifiedNameList"> Qualified names of the extension fields. </param>
    /// <returns> An array of <see cref="ValueResult" /> objects representing the values and the status information of
    ///    extension field values of the published data set. </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override ValueResult[] GetMultipleExtensionFieldValues(string publishedDataSetName, IReadOnlyList<string> dataSetFolderPath, IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        // Unlike the folder path, the list of qualified names must not be null, and none of its
        // items may be null.
        Always.RequiresAllNotNull(extensionFieldQualifiedNameList);
        CheckModelPresence();
        return _publishSubscribeClient.ReadMultipleExtensionFieldValues(EndpointDescriptor, GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath), extensionFieldQualifiedNameList);
    }

    /// <summary>
    /// Lists connections names.
    /// </summary>
    /// <returns> Array of PubSub connections names. </returns>
    public override StringCollection ListConnectionNames()
    {
        this.CheckModelPresence();
        // Distinct removes repeated names returned by the browse, so each connection name is
        // listed once even if the server reports it more than once.
        return new StringCollection(this._publishSubscribeClient.BrowsePubSubConnections(this.EndpointDescriptor).Distinct());
    }

    /// <summary>
    /// List URI-folder names
    /// </summary>
    /// <param name="dataSetFolderPath"> The path of the URI-folder. </param>
    /// <returns> Array of URI-folder names </returns>
    public override StringCollection ListDataSetFolderNames(IReadOnlyList<string> dataSetFolderPath)
    {
        // In this method the folder path cannot be null and no search is made, because it names
        // the folder to browse rather than a place to look for a data set.
        Always.RequiresAllNotNull(dataSetFolderPath);
        this.CheckModelPresence();
        return new StringCollection(this._publishSubscribeClient.BrowseDataSetFolders(this.EndpointDescriptor, dataSetFolderPath).Distinct());
    }

    /// <summary>
    /// Lists data set writers names.
    /// </summary>
    /// <param name="pubSubConnectionName"> The name of the connection element.</param>
    /// <param name="writerGroupName"> The name of the writer group element.</param>
    /// <returns> Array of data set writers names. </returns>
    public override StringCollection ListDataSetWriterNames(string pubSubConnectionName, string writerGroupName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);
        this.CheckModelPresence();
        return new StringCollection(this._publishSubscribeClient.BrowseDataSetWriters(this.EndpointDescriptor, pubSubConnectionName, writerGroupName).Distinct());
    }

    /// <summary>
    /// Lists data set writer locators.
    /// </summary>
    /// <param name="publishedDataSetName"> The name of the published data set. </param>
    /// <param name="dataSetFolderPath"> The path of the URI-folder containing the published data set, or
    ///    <b>null</b>. If <b>null</b>, an attempt is made to search for the corresponding for you. This could be slow
    ///    for big trees.</param>
    /// <returns> Array of data set writer locators. </returns>
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UADataSetWriterLocator[] ListDataSetWriterLocators(string publishedDataSetName, IReadOnlyList<string> dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        CheckModelPresence();
        var publishedDataSetNodeDescriptor = GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath);
        var dataSetWriterNodeElementCollection = _publishSubscribeClient.BrowsePublishedDataSetWriters(EndpointDescriptor, publishedDataSetNodeDescriptor);
        try
        {
            // Each writer found under the data set is walked up two levels, first to its writer
            // group and then to that group's connection, and the three browse names make one
            // locator. Distinct drops identical triples, so a writer reached more than once
            // appears only once, and the array keeps first-seen order.
            return dataSetWriterNodeElementCollection
                .Select(dataSetWriterNodeElement => (
                    _publishSubscribeClient.BrowseDataSetWriterParent(EndpointDescriptor, dataSetWriterNodeElement),
                    dataSetWriterNodeElement))
                .Select(tuple => (
                    _publishSubscribeClient.BrowseWriterGroupParent(EndpointDescriptor, tuple.Item1),
                    tuple.Item1,
                    tuple.Item2))
                .Select(tuple => new UADataSetWriterLocator(tuple.Item1.BrowseName.Name, tuple.Item2.BrowseName.Name, tuple.Item3.BrowseName.Name))
                .Distinct()
                .ToArray();
        }
        catch (UALogicalException e)
        {
            // A logical failure raised while browsing parents is rethrown as a UAException built
            // from its inner exception, so callers get the underlying server error rather than the
            // logical wrapper. This catch covers only the parent browsing inside the try; a
            // failure while resolving the data set or listing its writers propagates unchanged.
            throw UAException.Create(e.InnerException);
        }
    }

    /// <summary>
    /// Gets the OPC UA PubSub configuration element in the OPC UA server.
    /// </summary>
    /// <returns> The <see cref="UAPubSubConfigurationElement"/> configuration element in the OPC UA server. </returns>
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAPubSubConfigurationElement GetPubSubConfigurationElement()
    {
        this.CheckModelPresence();
        return this._publishSubscribeClient.ReadPubSubConfigurationElement(this.EndpointDescriptor);
    }

    /// <summary>
    /// Gets the published data set source element named by <paramref name="publishedDataSetName"/> identified by
    /// the <paramref name="dataSetFolderPath"/>.
    /// </summary>
    /// <param name="publishedDataSetName"> The name of the published data set. </param>
    /// <param name="dataSetFolderPath"> The path of the URI-folder. </param>
    /// <returns> The published data set source element. </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(string publishedDataSetName, IReadOnlyList<string> dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        this.CheckModelPresence();
        return this._publishSubscribeClient.WeakReadPublishedDataSetSourceElement(this.EndpointDescriptor, this.GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath));
    }

    /// <summary>
    /// List published data set names.
    /// </summary>
    /// <param name="dataSetFolderPath"> The path of the URI-folder containing the published data sets. </param>
    /// <param name="recursive">If <b>true</b>, the values of the elements located in the sub-URI-folders of the specified URI-folder
    /// will be included in the result as well.</param>
    /// <returns> Array of published data set names. </returns>
    public override StringCollection ListPublishedDataSetNames(IReadOnlyList<string> dataSetFolderPath, bool recursive)
    {
        // A path is required here as well. Recursion starts from the folder it names, and an empty
        // list is a path of its own that is passed to the browse as given.
        Always.RequiresAllNotNull(dataSetFolderPath);
        CheckModelPresence();
        // The path is copied into a list so that each recursion level can append one subfolder
        // name and build a new path without touching the caller's list.
        var currentFolder = dataSetFolderPath.ToList();
        var publishedDataSetNames = new StringCollection(_publishSubscribeClient.BrowsePublishedDataSets(EndpointDescriptor, currentFolder).Distinct());
        if (!recursive)
            return publishedDataSetNames;
        // The subfolders are listed through the public method, so each recursion level checks
        // again that the configuration model is present and sends its own browse requests. The
        // cost therefore grows with the number of folders in the tree.
        var subfolders = ListDataSetFolderNames(currentFolder);
        // Each subfolder path is made by appending one name to the current path, for example ["A"]
        // plus "B" gives ["A", "B"]. The whole subtree is then searched recursively, one level at
        // a time.
        var publishedDataSetNamesInSubfolders = subfolders.SelectMany(name => ListPublishedDataSetNames(currentFolder.AppendOne(name).ToList(), true));
        // Duplicates are removed only within each folder. A name that occurs in two different
        // folders appears once for each folder in the combined result, because no Distinct is
        // applied after the concatenation.
        return new StringCollection(publishedDataSetNames.Concat(publishedDataSetNamesInSubfolders));
    }

    /// <summary>
    /// Checks the existence of data set folder identified by <paramref name="dataSetFolderName"/>.
    /// </summary>
    /// <param name="dataSetFolderPath"> The data set folder path in which the check should be made. </param>
    /// <param name="dataSetFolderName"> The data set folder name to test for existence. </param>
    /// <returns> <b>true</b> if the data set folder exists. </returns>
    public override bool HasDataSetFolder(IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(dataSetFolderName);
        this.CheckModelPresence();
        return this._publishSubscribeClient.TestExistenceOfDataSetFolder(this.EndpointDescriptor, dataSetFolderPath, dataSetFolderName);
    }

    /// <summary>
    /// Checks the existence of the extension field identified by <paramref name="extensionFieldQualifiedName"/>.
    /// </summary>
    /// <param name="publishedDataSetName"> The name of the published data set. </param>
    /// <param name="dataSetFolderPath"> The path of the URI-folder </param>
    /// <param name="extensionFieldQualifiedName"> The qualified name of the extension field to test for existence. </param>
    /// <returns> <b>true</b> if the extension field exists. </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override bool HasExtensionField(string publishedDataSetName, IReadOnlyList<string> dataSetFolderPath, UAQualifiedName extensionFieldQualifiedName)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresNotNull(extensionFieldQualifiedName);
        CheckModelPresence();
        var nodeDescriptor = GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath);
        return _publishSubscribeClient.TestExistenceOfExtensionField(EndpointDescriptor, nodeDescriptor, extensionFieldQualifiedName);
    }

    /// <summary>
    /// Lists extension field qualified names.
    /// </summary>
    /// <param name="publishedDataSetName"> The name of the published data set. </param>
    /// <param name="dataSetFolderPath"> The path of the URI-folder containing the published data set, or
    ///    <b>null</b>. If <b>null</b>, an attempt is made to search for the corresponding for you. This could be slow
    ///    for big trees.</param>
    /// <returns> <see cref="UAQualifiedNameSet" /> of extension field qualified names that belong to the
    ///    specified published data set.  </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public override UAQualifiedNameSet ListExtensionFieldQualifiedNames(string publishedDataSetName, IReadOnlyList<string> dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        CheckModelPresence();
        return _publishSubscribeClient.WeakBrowseExtensionFields(EndpointDescriptor, GetPublishedDataSetNodeDescriptor(publishedDataSetName, dataSetFolderPath));
    }

    /// <summary>
    /// Lists writer group names.
    /// </summary>
    /// <param name="pubSubConnectionName"> The name of the connection element.</param>
    /// <returns> Array of writer group element names. </returns>
    public override StringCollection ListWriterGroupNames(string pubSubConnectionName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        this.CheckModelPresence();
        return new StringCollection(this._publishSubscribeClient.BrowseWriterGroups(this.EndpointDescriptor, pubSubConnectionName).Distinct());
    }

    #endregion
    #region Protected and private methods

    /// <summary>
    /// Checks whether the OPC UA server contains an OPC UA PubSub configuration model.
    /// </summary>
    [Description("Checks whether the OPC UA server contains an OPC UA PubSub configuration model.")]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    protected void CheckModelPresence()
    {
        // Every public operation calls this check first, so a server without a PubSub
        // configuration model fails with a logical exception carrying its own error id, rather
        // than with a browse or read error. The check costs one server query each time it runs,
        // and its result is not cached.
        if (!this._publishSubscribeClient.HasConfigurationModel(EndpointDescriptor))
            throw UALogicalException.Create(
                new CustomException($"OPC-UA PubSub client configuration: The PubSub configuration model is not present in server \"{EndpointDescriptor}\".")
                    .SetErrorId("BriviNex.{C6A2179D}"));
    }

    [NotNull]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    private UANodeDescriptor GetPublishedDataSetNodeDescriptor([NotNull] string publishedDataSetName, [CanBeNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath)
    {
        // A null path triggers a search by name, the same as in FindPublishedDataSetElement.
        // Unlike that method, a failed search throws a logical exception carrying its own error
        // id, so every caller of this helper either gets a node descriptor or an exception and
        // never null.
        if (dataSetFolderPath is null)
            dataSetFolderPath = ((IUAReadOnlyPubSubConfiguration)this).SearchPublishedDataSet(publishedDataSetName);
        if (dataSetFolderPath is null)
            throw UALogicalException.Create(new CustomException($"OPC-UA PubSub client configuration: Could not find published data set '{publishedDataSetName}'.")
                .SetErrorId("BriviNex.{108C68AE}"));
        return this._publishSubscribeClient.GetPublishedDataSetNodeDescriptor(this.EndpointDescriptor, dataSetFolderPath, publishedDataSetName);
    }

    #endregion
}

}
