/*
 * Simulates a publish-subscribe client by building, for each endpoint, a fixed in-memory
 * configuration instead of talking to a server. AccessReadOnlyConfiguration looks the endpoint up
 * in _configurationDataDictionary, and on a miss CreateConfiguration fills a new
 * UAPubSubMemoryConfiguration through the IUAPubSubConfiguration helpers. AddPubSubConnection adds
 * connections with writer groups, and ConfigureDataSetFolder and AddDataSetFolder recursively
 * build a folder tree of published data items and events. Two counters passed by ref through the
 * recursion make data set names unique across the whole tree.
 */
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// Represents a simulated UA publish-subscribe model object.
    /// </summary>
    // ReSharper disable once HollowTypeName
    internal class SimulatedEasyUAPublishSubscribeClient : BriviNex.BaseLib.Widgets.Widget, BriviNex.EasyOpc.UA.PubSub.InformationModel.IEasyUAPublishSubscribeClient, IEasyUASpecializedClient, System.IServiceProvider
    {

        /// <summary>
        /// Adds the connection element before its writer groups, because AddWriterGroup finds the
        /// connection by name; each connection gets WriterGroup1 to WriterGroup3 with four data set
        /// writers each, so 12 writers per connection.
        /// </summary>
        private static void
        AddPubSubConnection(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.IUAPubSubConfiguration configuration,
            [JetBrains.Annotations.NotNull] string pubSubConnectionName)
        {
            configuration.AddPubSubConnectionElement(
                new BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionElement(pubSubConnectionName));

            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup1");
            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup2");
            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup3");
        }

        /// <summary>
        /// Adds the folder under its parent, then fills it by passing the child path (the parent
        /// path extended by AppendOne with dataSetFolderName) to ConfigureDataSetFolder. For
        /// example, parent [] and name DataSetFolder1 give the child path [DataSetFolder1].
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.Implementation.UALogicalException))]
        private static void
        AddDataSetFolder(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.IUAPubSubConfiguration configuration,
            [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            [JetBrains.Annotations.NotNull] string dataSetFolderName, 
            int depth,
            ref int publishedDataItemsCounter,
            ref int publishedEventsCounter)
        {
            // ToList materializes the path into a new list, which is used both to create the
            // folder and to build the child path.
            var dataSetFolderPathList = dataSetFolderPath.ToList();
            configuration.AddDataSetFolder(dataSetFolderPathList, dataSetFolderName);

            // depth is passed on unchanged, and the counters go by ref, so numbering keeps
            // advancing through the nested calls.
            ConfigureDataSetFolder(
                configuration,
                dataSetFolderPathList.AppendOne(dataSetFolderName).ToList(),
                depth,
                ref publishedDataItemsCounter,
                ref publishedEventsCounter);
        }

        /// <summary>
        /// Adds one data set with three fields, FieldName1 to FieldName3, each with no flags and a
        /// default-constructed UAPublishedVariableData; the returned version and status codes are
        /// discarded.
        /// </summary>
        private static void
        AddPublishedDataItems(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.IUAPubSubConfiguration configuration,
            [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            [JetBrains.Annotations.NotNull] string publishedDataSetName)
        {
            configuration.AddPublishedDataItems(
                dataSetFolderPath,
                publishedDataSetName,
                new[]
                {
                    (
                        fieldName: "FieldName1", 
                        flags: BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldFlags.None, 
                        data: new BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableData()
                    ),
                    (
                        fieldName: "FieldName2",
                        flags: BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldFlags.None,
                        data: new BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableData()
                    ),
                    (
                        fieldName: "FieldName3",
                        flags: BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldFlags.None,
                        data: new BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableData()
                    ),
                });
        }

        /// <summary>
        /// Adds one event data set whose notifier is the standard Server object, with three fields
        /// that each select from ServerType, and UAEventFilter.Default as the content filter; the
        /// returned version is discarded.
        /// </summary>
        private static void
        AddPublishedEvents(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.IUAPubSubConfiguration configuration,
            [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            [JetBrains.Annotations.NotNull] string publishedDataSetName)
        {
            configuration.AddPublishedEvents(
                dataSetFolderPath,
                publishedDataSetName,
                BriviNex.EasyOpc.UA.AddressSpace.Standard.UAObjectIds.Server,
                new[]
                {
                    
                    (
                        fieldName: "FieldName1", 
                        attributeOperand: new BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand(BriviNex.EasyOpc.UA.AddressSpace.Standard.UAObjectTypeIds.ServerType)
                    ),
                    (
                        fieldName: "FieldName2",
                        attributeOperand: new BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand(BriviNex.EasyOpc.UA.AddressSpace.Standard.UAObjectTypeIds.ServerType)
                    ),
                    (
                        fieldName: "FieldName3",
                        attributeOperand: new BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand(BriviNex.EasyOpc.UA.AddressSpace.Standard.UAObjectTypeIds.ServerType)
                    ),

                },
                BriviNex.EasyOpc.UA.PubSub.InformationModel.UAEventFilter.Default);
        }

        /// <summary>
        /// The writer group is added before its writers because AddDataSetWriterElement finds it by
        /// connection and group name; the names DataSetWriter1 to DataSetWriter4 repeat in every
        /// group, so they are unique only within one group.
        /// </summary>
        private static void
        AddWriterGroup(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.IUAPubSubConfiguration configuration,
            [JetBrains.Annotations.NotNull] string pubSubConnectionName,
            [JetBrains.Annotations.NotNull] string writerGroupName)
        {
            configuration.AddWriterGroupElement(pubSubConnectionName,
                new BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement(writerGroupName));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement("DataSetWriter1"));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement("DataSetWriter2"));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement("DataSetWriter3"));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement("DataSetWriter4"));
        }

        /// <summary>
        /// Fills the folder at dataSetFolderPath with three published data item sets and three
        /// published event sets, then, while depth is above zero, adds DataSetFolder1 and
        /// DataSetFolder2 beneath it with depth one less. depth must not be negative, since the
        /// recursion stops only at zero. From depth 3 the tree has 1 + 2 + 4 + 8 = 15 folders,
        /// giving 45 data item sets and 45 event sets.
        /// </summary>
        private static void
        ConfigureDataSetFolder(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.IUAPubSubConfiguration configuration,
            [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            int depth,
            ref int publishedDataItemsCounter,
            ref int publishedEventsCounter)
        {
            var dataSetFolderPathList = dataSetFolderPath.ToList();

            // Post-increment uses the current value, then advances it. The traversal is
            // depth-first, so with counters starting at 1 the root gets PublishedDataItems1 to 3,
            // /DataSetFolder1 gets 4 to 6, and /DataSetFolder1/DataSetFolder1 gets 7 to 9.
            AddPublishedDataItems(configuration, dataSetFolderPathList,
                $"PublishedDataItems{publishedDataItemsCounter++}");
            AddPublishedDataItems(configuration, dataSetFolderPathList,
                $"PublishedDataItems{publishedDataItemsCounter++}");
            AddPublishedDataItems(configuration, dataSetFolderPathList,
                $"PublishedDataItems{publishedDataItemsCounter++}");

            // Events use their own counter, so event numbers advance in step with data item
            // numbers but independently of them.
            AddPublishedEvents(configuration, dataSetFolderPathList, $"PublishedEvents{publishedEventsCounter++}");
            AddPublishedEvents(configuration, dataSetFolderPathList, $"PublishedEvents{publishedEventsCounter++}");
            AddPublishedEvents(configuration, dataSetFolderPathList, $"PublishedEvents{publishedEventsCounter++}");

            if (depth == 0)
                return;

            // Decremented once, before both calls, so both subfolders receive the same reduced
            // depth and the tree stays balanced.
            depth--;
            AddDataSetFolder(configuration, dataSetFolderPathList, "DataSetFolder1", depth, ref publishedDataItemsCounter, ref publishedEventsCounter);
            AddDataSetFolder(configuration, dataSetFolderPathList, "DataSetFolder2", depth, ref publishedDataItemsCounter, ref publishedEventsCounter);
        }

        /// <summary>
        /// Builds one complete simulated configuration: two connections with three writer groups
        /// each, and a data set folder tree three levels below the root.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private static BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.UAPubSubMemoryConfiguration
        CreateConfiguration()
        {
            // Create empty memory configuration
            var result = new BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.UAPubSubMemoryConfiguration();
            
            // Connection1 and Connection2 get identically named writer groups and writers, which
            // are told apart only by their connection.
            AddPubSubConnection(result, "Connection1");
            AddPubSubConnection(result, "Connection2");

            // Configure root data set folder in memory configuration
            int dataItemsCounter = 1;
            // Both counters start at 1, so names run from PublishedDataItems1 and PublishedEvents1
            // up to 45.
            int eventsCounter = 1;

            // An empty path addresses the root folder, which is filled here but never itself added
            // with AddDataSetFolder.
            ConfigureDataSetFolder(result, new string[] {}, 3, ref dataItemsCounter, ref eventsCounter);

            return result;
        }

        #region IEasyUASpecializedClient Members

        /// <summary>
        /// Returns whether this object is a derived type.
        /// </summary>
        public bool IsDerived => false;

        /// <summary>
        /// Returns the client without any previous derivations and specialization.
        /// </summary>
        /// <returns>The base client object.</returns>
        public IEasyUAClient AsClient()
            // Should never happen
            => throw new System.NotSupportedException();

        /// <summary>
        /// Creates the configuration lazily for each endpoint and caches it, so repeated calls with
        /// an equal descriptor return the same instance, while the first call for a new endpoint
        /// builds the whole tree.
        /// </summary>
        public IUAReadOnlyPubSubConfiguration
        AccessReadOnlyConfiguration(UAEndpointDescriptor endpointDescriptor)
        {
            if (!_configurationDataDictionary.TryGetValue(endpointDescriptor, out var result))
            {
                result = CreateConfiguration();

                _configurationDataDictionary.AddNew(endpointDescriptor, result);
            }

            return result;
        }

        #endregion

        #region IEasyUAPublishSubscribeClient Members

        /// <summary>
        /// Builds a new element on each call, independent of the endpoint, listing a single
        /// supported transport profile: UDP with UADP encoding.
        /// </summary>
        public BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishSubscribeElement 
        GetPublishSubscribeElement(
            UAEndpointDescriptor endpointDescriptor)
        {
            var result = new BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishSubscribeElement();

            result.SupportedTransportProfileUriStringSet.AddRange(new string[]
            {
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp",
            });

            return result;
        }

        /// <summary>
        /// Determines whether there is a Publish-Subscribe model on the specified endpoint.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint to query.</param>
        /// <returns>
        /// <c>true</c> if the endpoint has a Publish-Subscribe model.
        /// <para><c>false</c> otherwise.</para>
        /// </returns>
        public bool
        HasConfigurationModel(
            UAEndpointDescriptor endpointDescriptor)
            => true;

        #endregion

        /// <summary>
        /// Answers requests for IEasyUAPublishSubscribeClient with this object and forwards every
        /// other service type to Widget's GetService.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        object
        System.IServiceProvider.GetService([JetBrains.Annotations.NotNull] System.Type serviceType)
        {
            if (serviceType == typeof(BriviNex.EasyOpc.UA.PubSub.InformationModel.IEasyUAPublishSubscribeClient))
                return this;

            return base.GetService(serviceType);
        }

        /// <summary>
        /// Keys are compared by UAEndpointDescriptor equality; this class only adds entries and
        /// never removes them.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private readonly System.Collections.Generic.Dictionary<UAEndpointDescriptor, BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.UAPubSubMemoryConfiguration>
            _configurationDataDictionary =
                new System.Collections.Generic.Dictionary<UAEndpointDescriptor,
                    BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation.UAPubSubMemoryConfiguration>();
    }
}
