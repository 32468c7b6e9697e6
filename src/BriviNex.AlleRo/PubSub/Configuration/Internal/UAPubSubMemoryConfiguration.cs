using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.InformationResources;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Utilities;
using System.IO;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Internal;

/// <summary>
/// Represents an OPC-UA PubSub configuration.
/// </summary>
/// <seealso cref="UAPubSubConfigurationFactory.FromMemory"/>
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAReadOnlyPubSubConfiguration))]
[ComVisible(false)]
[DisplayName("OPC UA PubSub Memory Configuration")]
[Guid("14C6EE6D-838A-48BD-81EC-DA801767835E")]
[SurfacesPublicly(typeof(IUAPubSubConfiguration))]
[SurfacesPublicly(typeof(IUAReadOnlyPubSubConfiguration))]
[SurfacesPublicly(typeof(_UAReadOnlyPubSubConfiguration))]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAPubSubMemoryConfiguration : UAAbstractPubSubConfiguration, IUAPubSubConfiguration
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UAPubSubMemoryConfiguration()
        : this(new UAPubSubConfigurationData())
    {
    }

    /// <summary>
    /// Maps each published data set name to the folder path that holds it. The constructor fills it
    /// through RefreshFrom, and the add methods extend it. The key is the data set name alone, not
    /// the folder and name together.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    protected Dictionary<string, string[]> PublishedDataSetFolderPathDictionary { get; } = new();

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="configurationData">Configuration data.</param>
    public UAPubSubMemoryConfiguration([NotNull] UAPubSubConfigurationData configurationData)
    {
        Always.RequiresNotNull(configurationData);

        // This must be assigned before RefreshFrom runs, because RefreshFrom walks
        // ConfigurationData to build the path map.
        ConfigurationData = configurationData;

        // Create the dictionary
        RefreshFrom(new List<string>(), ConfigurationData.PublishedDataSets);
    }

    /// <summary>
    /// Each loader builds its own handler compositor through CreateStreamResourceHandler, so the
    /// two loaders share no handler instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static StreamLoader<IUAReadOnlyPubSubConfiguration> UAEncodedReadOnlyLoader { get; } =
        new(ReadFromUAEncodedStreamReadOnly, CreateStreamResourceHandler());

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static StreamLoader<IUAPubSubConfiguration> UAEncodedLoader { get; } =
        new(ReadFromUAEncodedStream, CreateStreamResourceHandler());

    [NotNull]
    internal static ValueResult<IUAPubSubConfiguration> ReadFromUAEncodedStream([NotNull] Stream stream)
    {
        // Read the configuration data from the file
        var readFileResult =
            UAEncodedFile<UAPubSubConfigurationData>.ReadFromStream(UAEasyPubSubEngine.Instance, stream);

        // Failed?
        if (readFileResult.Failed)
            return ValueResult.FromFailed<IUAPubSubConfiguration>(readFileResult);

        // Extract data body from the file
        var data = readFileResult.Value.Body;
        // A successfully decoded file with no body becomes a failure result, not an exception, so
        // callers always get a ValueResult.
        if (data == null)
            return ValueResult.Failure<IUAPubSubConfiguration>(
                new CustomException("The OPC-UA PubSub memory configuration data is null.")
                    .SetErrorId("BriviNex.{9F33FE47}"));

        // Create a configuration
        return ValueResult.Success<IUAPubSubConfiguration>(new UAPubSubMemoryConfiguration(data));
    }

    [NotNull]
    internal static ValueResult<IUAReadOnlyPubSubConfiguration> ReadFromUAEncodedStreamReadOnly([NotNull] Stream stream)
    {
        // Read using method in non-read-only method
        var readResult = ReadFromUAEncodedStream(stream);
        // This reuses the writable reader and only narrows the result type. A failure is passed on
        // unchanged.
        if (readResult.Failed)
            return ValueResult.FromFailed<IUAReadOnlyPubSubConfiguration>(readResult);

        // Succeeded
        return ValueResult.Success<IUAReadOnlyPubSubConfiguration>(readResult.Value);
    }

    [NotNull]
    private static IInformationResourceHandler<Stream> CreateStreamResourceHandler()
    {
        // The common stream handler is added before the UA file stream handler.
        var resourceHandler = new InformationResourceHandlerCompositor<Stream>();
        resourceHandler.Add(CommonStreamResourceHandler.Instance);
        resourceHandler.Add(new UAFileStreamResourceHandler());
        return resourceHandler;
    }

    #region IUAPubSubConfiguration Members

    /// <summary>
    /// Adds a data set folder to the configuration. It tries to modify data set folder specified by its path.
    /// </summary>
    /// <param name="dataSetFolderPath">The relative data set folder path, where the data set folder should be created.</param>
    /// <param name="dataSetFolderName">The name of the new data set folder.</param>
    [Throws(typeof(UALogicalException))]
    public void AddDataSetFolder(IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(dataSetFolderName);

        // Get the right subfolder
        var uaDataSetFolder = GetDataSetFolderData(dataSetFolderPath);

        // Does it belong there?
        if (uaDataSetFolder.Subfolders.Contains(dataSetFolderName))
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{333D1DFA}");
        }

        // Create and add it
        uaDataSetFolder.Subfolders.AddNew(new UADataSetFolderData(dataSetFolderName));
    }

    /// <summary>
    /// Adds items to a published data set to the configuration. The published data set is created if not existing.
    /// </summary>
    /// <param name="dataSetFolderPath">The relative data set folder path (in the read-only sense), where the PubSub published data set should be located.</param>
    /// <param name="publishedDataSetName">Name of the PubSub published data set to add data items into.</param>
    /// <param name="dataItemsToAdd">Collection of tuples. Tuples contain item to add, corresponding data set field flags and published variable details.</param>
    [Throws(typeof(UALogicalException))]
    public (UAConfigurationVersion configurationVersion, UAStatusCode[] addResults) AddPublishedDataItems(
        IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName,
        IReadOnlyList<(string fieldNameAlias, UADataSetFieldFlags dataSetFieldFlags, UAPublishedVariableData publishedVariableData)>
            dataItemsToAdd)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresAllNotNull(dataItemsToAdd);

        // Resolve to the new subfolder
        var uaDataSetFolder = GetDataSetFolderData(dataSetFolderPath);

        // Check if data set is not already existing
        if (uaDataSetFolder.PublishedDataSets.Contains(publishedDataSetName))
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{C03FA1FB}");
        }

        // Field metadata is filled in before the data set is attached to the folder.
        var publishedDataSet = new UAPublishedDataSetData(publishedDataSetName);
        var fields = publishedDataSet.DataSetMetaData.Fields;

        // A field alias that repeats is added to the metadata only once, at its first occurrence.
        // For aliases "A", "B", "A" the data set gets two fields, "A" and "B".
        foreach (var (fieldNameAlias, _, _) in dataItemsToAdd)
        {
            // if there is already such a name, ignore it for the time being
            if (fields.Any(data => data.Name == fieldNameAlias))
                continue;

            // add a new field to the metadata
            fields.AddNew(new UAFieldMetaData(fieldNameAlias));
        }

        // Attachment happens after all fields are built, so the folder never holds a partly filled
        // data set.
        uaDataSetFolder.PublishedDataSets.AddNew(publishedDataSet);

        // The path is copied with ToArray, so the caller can change its list later without
        // changing the stored location. Recursive listing reads this map, so every published data
        // set added to a folder must also be recorded here.
        PublishedDataSetFolderPathDictionary.AddNew(publishedDataSetName, dataSetFolderPath.ToArray());

        // First result is ConfigurationVersion
        var configurationVersion = new UAConfigurationVersion();

        // Second result is array, one Status Code (OPC-UA result) for each item
        return (configurationVersion, ArrayUtilities.Repeat<UAStatusCode>(BriviNex.EasyOpc.UA.UASeverity.GoodOrSuccess, dataItemsToAdd.Count));
    }

    /// <summary>
    /// Adds event fields to a published data set to the configuration. The published data set is created if not existing.
    /// </summary>
    /// <param name="dataSetFolderPath">The relative data set folder path (in the read-only sense), where the PubSub published data set should be located.</param>
    /// <param name="publishedDataSetName">Name of the PubSub published data set to add data items into.</param>
    /// <param name="eventNotifier">Event notifier node ID.</param>
    /// <param name="eventsToAdd">Collection of tuples. Tuples contain field name aliases and UA Simple Attributes.</param>
    /// <param name="contentFilter">Content filter.</param>
    [Throws(typeof(UALogicalException))]
    public UAConfigurationVersion AddPublishedEvents(IReadOnlyList<string> dataSetFolderPath,
        string publishedDataSetName, UANodeId eventNotifier,
        IReadOnlyList<(string fieldNameAlias, UASimpleAttributeOperand browsePath)> eventsToAdd,
        UAEventFilter contentFilter)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresNotNull(eventNotifier);
        Always.RequiresAllNotNull(eventsToAdd);
        Always.RequiresNotNull(contentFilter);

        // Resolve to the new subfolder
        var uaDataSetFolder = GetDataSetFolderData(dataSetFolderPath);

        // Check if data set is not already existing
        if (uaDataSetFolder.PublishedDataSets.Contains(publishedDataSetName))
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{096FA73C}");
        }

        // Unlike AddPublishedDataItems, this adds the data set without field metadata.
        uaDataSetFolder.PublishedDataSets.AddNew(new UAPublishedDataSetData(publishedDataSetName));

        // This keeps the recursive listing aware of the new data set, as in AddPublishedDataItems.
        PublishedDataSetFolderPathDictionary.AddNew(publishedDataSetName, dataSetFolderPath.ToArray());

        var configurationVersion = new UAConfigurationVersion();

        return configurationVersion;
    }

    /// <summary>
    /// Adds a PubSub connection element to the configuration.
    /// </summary>
    /// <param name="pubSubConnectionElement">PubSub connection element to add to the configuration.</param>
    public void AddPubSubConnectionElement(UAPubSubConnectionElement pubSubConnectionElement)
    {
        Always.RequiresNotNull(pubSubConnectionElement);

        // Check if already exists
        if (ConfigurationData.Connections.Contains(pubSubConnectionElement.Name))
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{D9DB57C7}");
        }

        // Add
        ConfigurationData.Connections.AddNew(new UAPubSubConnectionData(pubSubConnectionElement));
    }

    /// <summary>
    /// Adds a PubSub data set writer specification into the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the PubSub connection that contains the writer group.</param>
    /// <param name="writerGroupName">Name of the writer group that contains the data set writer.</param>
    /// <param name="dataSetWriterElement">Element specifying the data set writer.</param>
    [Throws(typeof(UALogicalException))]
    public void AddDataSetWriterElement(string pubSubConnectionName, string writerGroupName,
        UADataSetWriterElement dataSetWriterElement)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);
        Always.RequiresNotNull(dataSetWriterElement);

        // Resolve nested structures
        var uaWriterGroup = GetWriterGroupData(pubSubConnectionName, writerGroupName);

        // Does it belong there?
        if (uaWriterGroup.DataSetWriters.Contains(dataSetWriterElement.Name))
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{29E04002}");
        }

        // Create and add it
        uaWriterGroup.DataSetWriters.AddNew(new UADataSetWriterData(dataSetWriterElement));
    }

    /// <summary>
    /// Adds a PubSub writer group specification into the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the PubSub connection into which to add the writer group specification.</param>
    /// <param name="writerGroupElement">Element specifying the writer group.</param>
    [Throws(typeof(UALogicalException))]
    public void AddWriterGroupElement(string pubSubConnectionName, UAWriterGroupElement writerGroupElement)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupElement);

        // Resolve parent element
        var uaPubSubConnection = GetPubSubConnectionData(pubSubConnectionName);

        // Does it belong there?
        if (uaPubSubConnection.WriterGroups.Contains(writerGroupElement.Name))
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{08587F22}");
        }

        // Create and add it
        uaPubSubConnection.WriterGroups.AddNew(new UAWriterGroupData(writerGroupElement));
    }

    /// <summary>
    /// Searches for a PubSub data set writer into the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the PubSub connection that contains the writer group with the data set writer.</param>
    /// <param name="writerGroupName">Name of the writer group containing the data set writer group.</param>
    /// <param name="dataSetWriterName">Name of the data set writer to find.</param>
    /// <returns>
    /// Element specifying the data set writer, or <c>null</c> if not found.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override UADataSetWriterElement? FindDataSetWriterElement(
        string pubSubConnectionName, string writerGroupName, string dataSetWriterName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);
        Always.RequiresNotNull(dataSetWriterName);

        // Resolve nested structures
        var uaWriterGroup = GetWriterGroupData(pubSubConnectionName, writerGroupName);

        // A missing connection or writer group throws UALogicalException. Only a missing writer at
        // the last level gives null.
        return uaWriterGroup.DataSetWriters.Find(dataSetWriterName);
    }

    /// <summary>
    /// Searches for a PubSub published data set into the configuration.
    /// </summary>
    /// <param name="publishedDataSetName">Name of the PubSub published data set to find.</param>
    /// <param name="dataSetFolderPath">The data set folder path, where the PubSub published data set should be found. It can be <c>null</c>, in which case the search is performed recursively, starting from the PubSub root folder.</param>
    /// <returns>
    /// Element specifying the published data set, or <c>null</c> if not found.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override UAPublishedDataSetElement? FindPublishedDataSetElement(
        string publishedDataSetName, IReadOnlyList<string>? dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);

        // Find the data set, recursively if necessary
        return FindPublishedDataSetData(publishedDataSetName, dataSetFolderPath);
    }

    /// <summary>
    /// Finds a PubSub connection element in the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the PubSub connection to find.</param>
    /// <returns>
    /// The found PubSub connection element, or <c>null</c> if not found.
    /// </returns>
    public override UAPubSubConnectionElement? FindConnectionElement(string? pubSubConnectionName)
    {
        // The name is checked for null before the lookup, despite the nullable parameter type.
        return ConfigurationData.Connections.Find(Always.PassThroughNonNull(pubSubConnectionName));
    }

    /// <summary>
    /// Searches for a PubSub writer group into the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the PubSub connection that contains the writer group.</param>
    /// <param name="writerGroupName">Name of the writer group to find.</param>
    /// <returns>
    /// Element specifying the writer group, or <c>null</c> if not found.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override UAWriterGroupElement? FindWriterGroupElement(string pubSubConnectionName, string writerGroupName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);

        // Resolve nested structures
        var uaPubSubConnection = GetPubSubConnectionData(pubSubConnectionName);

        // A missing connection throws. Only a missing writer group gives null.
        return uaPubSubConnection.WriterGroups.Find(writerGroupName);
    }

    /// <summary>
    /// Gets values of multiple PubSub extension fields in the configuration.
    /// </summary>
    /// <param name="publishedDataSetName">Identifies the PubSub published data set.</param>
    /// <param name="dataSetFolderPath">The data set folder path.</param>
    /// <param name="extensionFieldQualifiedNameList">Qualified names (identifiers) of the extension fields.</param>
    /// <returns>An array of <see cref="ValueResult"/> with the values of the extension fields.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override ValueResult[] GetMultipleExtensionFieldValues(
        string publishedDataSetName, IReadOnlyList<string>? dataSetFolderPath,
        IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresAllNotNull(extensionFieldQualifiedNameList);

        // The result has exactly one slot per requested name, in the same order.
        var count = extensionFieldQualifiedNameList.Count;
        var result = new ValueResult[count];

        // Just to be sure...
        if (count == 0)
            return result;

        // An unknown data set throws UALogicalException for the whole call. An unknown extension
        // field only fails its own slot.
        var uaPublishedDataSet =
            GetPublishedDataSetData(publishedDataSetName, dataSetFolderPath); // Resolve the data set

        for (var i = 0; i < count; i++)
        {
            var extensionFieldQualifiedName = extensionFieldQualifiedNameList[i];

            // Try to get the extension field value
            ValueResult readResult;
            // A missing key becomes a per-item failure result instead of an exception, so the
            // other names are still read.
            if (uaPublishedDataSet.ExtensionFieldValueDictionary.TryGetValue(extensionFieldQualifiedName,
                    out var valueResult))
            {
                // Success
                readResult = ValueResult.Success(valueResult);
            }
            else
            {
                // Failure
                readResult = ValueResult.Failure(new CustomException(
                    $"The OPC-UA PubSub memory configuration could not find extension field \"{extensionFieldQualifiedName}\" in published data set '{publishedDataSetName}'.").SetErrorId(
                    "BriviNex.{A5F4BBB0}"));
            }

            result[i] = readResult;
        }

        return result;
    }

    /// <summary>
    /// Lists all the PubSub connection names present in this configuration.
    /// </summary>
    /// <returns>The list of PubSub connection names.</returns>
    public override StringCollection ListConnectionNames()
    {
        // A new collection is built on each call, so later additions are not reflected in a list
        // already returned.
        return new StringCollection(ConfigurationData.Connections.Select(data => data.Name));
    }

    /// <summary>
    /// Lists all the data set folder names directly contained in a folder.
    /// </summary>
    /// <param name="dataSetFolderPath">The relative data set folder path.</param>
    /// <returns>The list of data set folder names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override StringCollection ListDataSetFolderNames(IReadOnlyList<string>? dataSetFolderPath)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);

        // A missing folder on the path throws UALogicalException instead of giving an empty list.
        return new StringCollection(
            GetDataSetFolderData(dataSetFolderPath).Subfolders.Select(data => data.Name));
    }

    /// <summary>
    /// Lists all the data set writer names contained in a specific writer group.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the PubSub connection.</param>
    /// <param name="writerGroupName">Name of the writer group.</param>
    /// <returns>The list of data set writer names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override StringCollection ListDataSetWriterNames(string pubSubConnectionName, string writerGroupName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);

        // Resolve nested structures
        var uaWriterGroup = GetWriterGroupData(pubSubConnectionName, writerGroupName);

        // A missing connection or writer group throws instead of giving an empty list.
        return new StringCollection(
            uaWriterGroup.DataSetWriters.Select(data => data.Name));
    }

    /// <summary>
    /// Lists all the PubSub data set writer locators that are using a specific PubSub published data set.
    /// </summary>
    /// <param name="publishedDataSetName">Name of the PubSub published data set.</param>
    /// <param name="dataSetFolderPath">The data set folder path.</param>
    /// <returns>The list of data set writer locators.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public override UADataSetWriterLocator[] ListDataSetWriterLocators(
        string publishedDataSetName, IReadOnlyList<string>? dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);

        // Every data set writer in every connection and writer group is examined. Each one is kept
        // only when its published data set name equals the requested name.
        var result = this.ListAllDataSetWriterLocators()
            .Where(locator =>
                this.GetDataSetWriterElement(
                        locator.PubSubConnectionName, locator.WriterGroupName, locator.DataSetWriterName)
                    .PublishedDataSetName == publishedDataSetName)
            .ToArray();
        return result;
    }
    
    /// <summary>
    /// Returns the backing data object as the abstract PubSub configuration element.
    /// </summary>
    /// <returns>The backing data object as the abstract PubSub configuration element.</returns>
    public override UAPubSubConfigurationElement GetPubSubConfigurationElement()
    {
        // The live backing object is returned, not a copy, so changes through it affect this
        // configuration. Such changes bypass the path map.
        return ConfigurationData;
    }

    /// <summary>
    /// Gets the dictionary of extension fields present in a PubSub published data set.
    /// </summary>
    /// <param name="publishedDataSetName">Name of the PubSub published data set.</param>
    /// <param name="dataSetFolderPath">The data set folder path.</param>
    /// <returns>The qualified name set of extension fields present in the given PubSub published data set.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override UAQualifiedNameSet ListExtensionFieldQualifiedNames(
        string publishedDataSetName, IReadOnlyList<string>? dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);

        // The keys are copied into a new set, so later changes to the data set do not affect the
        // returned names.
        return new UAQualifiedNameSet(
            GetPublishedDataSetData(publishedDataSetName, dataSetFolderPath)
                .ExtensionFieldValueDictionary.Keys);
    }

    /// <summary>
    /// Lists all the published data set names that are in a specific data set folder.
    /// </summary>
    /// <param name="dataSetFolderPath">The data set folder path.</param>
    /// <param name="recursive">If <c>true</c>, the listing is performed the recursively.</param>
    /// <returns>The list of published data set names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override StringCollection ListPublishedDataSetNames(IReadOnlyList<string>? dataSetFolderPath, bool recursive)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);

        if (recursive)
        {
            var dataSetFolderList = dataSetFolderPath.ToList();
            // Selects every data set whose stored path starts with the requested path. Requesting
            // ["a"] matches data sets stored at ["a"] and at ["a","b"]. Requesting ["a","b"] does
            // not match a data set at ["a"], because Take yields only one element there and
            // SequenceEqual fails. An empty path matches every entry.
            return new StringCollection(
                PublishedDataSetFolderPathDictionary
                    .Where(pair => pair.Value.Take(dataSetFolderList.Count).SequenceEqual(dataSetFolderList))
                    .Select(pair => pair.Key));
        }

        // Without recursion, only data sets directly inside the resolved folder are listed. A
        // missing folder throws UALogicalException.
        return new StringCollection(
            GetDataSetFolderData(dataSetFolderPath).PublishedDataSets
                .Select(data => data.Name));
    }

    /// <summary>
    /// Gets the PubSub published data set source element.
    /// </summary>
    /// <param name="publishedDataSetName">Name of the PubSub published data set.</param>
    /// <param name="dataSetFolderPath">The data set folder path.</param>
    /// <returns>PubSub published data set source element.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override UAPublishedDataSetSourceElement? GetPublishedDataSetSourceElement(
        string publishedDataSetName, IReadOnlyList<string>? dataSetFolderPath)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresAllNotNull(publishedDataSetName);

        // A missing data set throws. A data set without a source gives the source element as
        // stored, which may be null.
        return GetPublishedDataSetData(publishedDataSetName, dataSetFolderPath).DataSetSourceElement;
    }

    /// <summary>
    /// Lists all the writer group names contained in a specific PubSub connection.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the PubSub connection.</param>
    /// <returns>The list of writer group names.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override StringCollection ListWriterGroupNames(string pubSubConnectionName)
    {
        Always.RequiresNotNull(pubSubConnectionName);

        // Resolve parent element
        var uaPubSubConnection = GetPubSubConnectionData(pubSubConnectionName);

        // A missing connection throws instead of giving an empty list.
        return new StringCollection(
            uaPubSubConnection.WriterGroups.Select(data => data.Name));
    }

    /// <summary>
    /// Checks if a data set folder with a specific name is present in a specific parent folder.
    /// </summary>
    /// <param name="dataSetFolderPath">The relative data set folder path.</param>
    /// <param name="dataSetFolderName">The data set folder name to search.</param>
    /// <returns><c>True</c> if a data set folder with a given name is present in the specified parent folder, <c>false</c> otherwise.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override bool HasDataSetFolder(IReadOnlyList<string>? dataSetFolderPath, string dataSetFolderName)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(dataSetFolderName);

        // Only a missing final name gives false. Missing intermediate folders throw.
        return GetDataSetFolderData(dataSetFolderPath).Subfolders.Contains(dataSetFolderName);
    }

    /// <summary>
    /// Checks if an extension field with a given qualified name is present in a PubSub published data set.
    /// </summary>
    /// <param name="publishedDataSetName">Identifies the PubSub published data set.</param>
    /// <param name="dataSetFolderPath">The data set folder path.</param>
    /// <param name="extensionFieldQualifiedName">Qualified name (identifier) of the extension field.</param>
    /// <returns><c>True</c> if an extension field with a given qualified name is present, <c>false</c> otherwise.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UALogicalException))]
    public override bool HasExtensionField(
        string publishedDataSetName, IReadOnlyList<string>? dataSetFolderPath,
        UAQualifiedName extensionFieldQualifiedName)
    {
        Always.RequiresNullOrAllNotNull(dataSetFolderPath);
        Always.RequiresNotNull(publishedDataSetName);
        Always.RequiresNotNull(extensionFieldQualifiedName);

        // An unknown data set throws. Only a missing extension field gives false.
        return GetPublishedDataSetData(publishedDataSetName, dataSetFolderPath)
            .ExtensionFieldValueDictionary.ContainsKey(extensionFieldQualifiedName);
    }

    #endregion

    /// <summary>
    /// Gets the backing data object.
    /// </summary>
    [NotNull]
    protected UAPubSubConfigurationData ConfigurationData { get; }

    [NotNull]
    [Throws(typeof(UALogicalException))]
    protected UADataSetFolderData GetDataSetFolderData(
        [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath)
    {
        Always.RequiresAllNotNull(dataSetFolderPath);

        // An empty path resolves to the root folder itself.
        var uaFolder = ConfigurationData.PublishedDataSets;

        // Folders
        for (var i = 0; i < dataSetFolderPath.Count; i++)
        {
            var dataSetFolderName = dataSetFolderPath[i];

            // Each step descends one level, reusing uaFolder as the current folder. Every name in
            // the path must exist; the first missing one throws.
            if (!uaFolder.Subfolders.TryGetValue(dataSetFolderName, out uaFolder))
            {
                // Root folder has no name (therefore required path must not be empty), but for other folder, these must exist
                var message = string.Format(
                    "The OPC-UA PubSub memory configuration could not find PubSub data set folder '{0}' in folder \"{1}\".",
                    dataSetFolderName,
                    UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(dataSetFolderPath.Take(i)));

                var customException = new CustomException(message)
                    .SetErrorId("BriviNex.{C67C782E}");

                // Extra detail is added only for a null or empty name, because the root folder is
                // the only unnamed one and it is never reached by name.
                if (string.IsNullOrEmpty(dataSetFolderName))
                    customException.AddDetail("Dataset folder name must not be empty.");

                throw UALogicalException.Create(customException);
            }
        }

        return uaFolder;
    }

    [NotNull]
    [Throws(typeof(UALogicalException))]
    protected UAPubSubConnectionData GetPubSubConnectionData([NotNull] string pubSubConnectionName)
    {
        Always.RequiresNotNull(pubSubConnectionName);

        // Find the PubSub connection
        if (!ConfigurationData.Connections.TryGetValue(pubSubConnectionName, out var uaPubSubConnection))
        {
            var customException = new CustomException(
                    "The OPC-UA PubSub memory configuration could not find PubSub connection '" +
                    pubSubConnectionName + "'.")
                .SetErrorId("BriviNex.{E30AA14E}");

            // The empty-name detail mirrors the folder lookup, so callers can tell an empty name
            // from one that is merely unknown.
            if (string.IsNullOrEmpty(pubSubConnectionName))
                customException.AddDetail("PubSub connection name must not be empty.");

            throw UALogicalException.Create(customException);
        }

        return uaPubSubConnection;
    }

    [NotNull]
    [Throws(typeof(UALogicalException))]
    protected UAWriterGroupData GetWriterGroupData(
        [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
    {
        Always.RequiresNotNull(pubSubConnectionName);
        Always.RequiresNotNull(writerGroupName);

        // Resolve parent element
        var uaPubSubConnection = GetPubSubConnectionData(pubSubConnectionName);

        // Find the writer group
        if (!uaPubSubConnection.WriterGroups.TryGetValue(writerGroupName, out var uaWriterGroup))
        {
            // Connection resolution comes first, so a missing connection reports the connection
            // error, not this writer group message.
            var message = string.Format(
                "The OPC-UA PubSub memory configuration could not find writer group '{0}' in PubSub connection '{1}'.",
                writerGroupName, pubSubConnectionName);

            throw UALogicalException.Create(new CustomException(message)
                .SetErrorId("BriviNex.{C5BE5B7F}"));
        }

        return uaWriterGroup;
    }

    /// <summary>
    /// Finds a published data set data from name, recursively if needed (when folder path is null).
    /// </summary>
    /// <returns>Found data set data</returns>
    [CanBeNull]
    [Throws(typeof(UALogicalException))]
    private UAPublishedDataSetData? FindPublishedDataSetData(
        [NotNull] string publishedDataSetName, [CanBeNull] [ItemNotNull] IReadOnlyList<string>? dataSetFolderPath)
    {
        // If folder is null, we must search recursively
        dataSetFolderPath ??= ((IUAReadOnlyPubSubConfiguration)this).SearchPublishedDataSet(publishedDataSetName);

        // Still failed?
        if (dataSetFolderPath == null)
            return null;

        // Resolve the data set folder path first to get the right subfolder
        var uaDataSetFolder = GetDataSetFolderData(dataSetFolderPath);

        // This returns null when the folder exists but does not hold the data set. A missing
        // folder on the path throws instead.
        return uaDataSetFolder.PublishedDataSets.Find(publishedDataSetName);
    }

    [NotNull]
    [Throws(typeof(UALogicalException))]
    private UAPublishedDataSetData GetPublishedDataSetData(
        [NotNull] string publishedDataSetName, [CanBeNull] [ItemNotNull] IReadOnlyList<string>? dataSetFolderPath)
    {
        // A null path asks FindPublishedDataSetData to search for the folder. If that search finds
        // nothing, the result is null and the exception below is thrown.
        var uaPublishedDataSet = FindPublishedDataSetData(publishedDataSetName, dataSetFolderPath);

        // Null if not found?
        if (uaPublishedDataSet == null)
        {
            // When no path was given, the message shows an empty folder. It reports the caller's
            // path, not the one the search may have found.
            var message = String.Format(
                "The OPC-UA PubSub memory configuration could not find PubSub published data set '{0}' in folder \"{1}\".",
                publishedDataSetName,
                dataSetFolderPath == null
                    ? String.Empty
                    : UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(dataSetFolderPath));

            var customException = new CustomException(message)
                .SetErrorId("BriviNex.{DEF10C4D}");

            // The empty-name detail is added only for a null or empty name, where a lookup cannot
            // match any named data set.
            if (string.IsNullOrEmpty(publishedDataSetName))
                customException.AddDetail("Published dataset name must not be empty.");

            throw UALogicalException.Create(customException);
        }

        return uaPublishedDataSet;
    }

    /// <summary>
    /// Creates the dictionary of published data sets.
    /// </summary>
    private void RefreshFrom(
        [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath,
        [NotNull] UADataSetFolderData dataSetFolderData)
    {
        // One array is built per folder and shared by all data sets in that folder.
        var fullPath = dataSetFolderPath.ToArray();
        foreach (var publishedDataSetSource in dataSetFolderData.PublishedDataSets)
        {
            PublishedDataSetFolderPathDictionary.AddNew(publishedDataSetSource.Name, fullPath);
        }

        foreach (var dataSetFolderSource in dataSetFolderData.Subfolders)
        {
            // Each subfolder gets a new list with its own name appended, so sibling folders never
            // share or extend each other's path. Recursion depth equals the folder nesting depth.
            RefreshFrom(dataSetFolderPath.AppendOne(dataSetFolderSource.Name).ToList(), dataSetFolderSource);
        }
    }
}
