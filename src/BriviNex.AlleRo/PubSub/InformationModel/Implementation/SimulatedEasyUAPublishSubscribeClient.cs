/*
 * Simulates a PubSub client by serving, for each endpoint descriptor, a fixed in-memory PubSub
 * configuration that is generated on first request and cached from then on. CreateConfiguration
 * builds two connections with their writer groups and dataset writers. It then calls
 * ConfigureDataSetFolder on the root path, which recurses through AddDataSetFolder to grow a
 * binary folder tree. Published datasets are numbered through two counters passed by reference.
 * Capability queries report a configuration model but no security key service model; the security
 * key service accessors, the binary loader and AsClient throw instead of returning results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Internal;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation
{
    /// <summary>
    /// Represents a simulated PubSub client.
    /// </summary>
    /// <seealso cref="IEasyUAPublishSubscribeClient" />
    [System.ComponentModel.DisplayName("Simulated AlleRo Publish-Subscribe Client")]
    [Designable]
    [SurfacesPublicly(typeof(IEasyUAPublishSubscribeClient))]
    internal class SimulatedEasyUAPublishSubscribeClient : Widget, IEasyUAPublishSubscribeClient
    {
        /// <summary>
        /// Adds one named connection, then three writer groups under it; the connection is added
        /// first because its writer groups are attached by the connection's name.
        /// </summary>
        private static void AddPubSubConnection([NotNull] IUAPubSubConfiguration configuration,
            [NotNull] string pubSubConnectionName)
        {
            configuration.AddPubSubConnectionElement(new UAPubSubConnectionElement(pubSubConnectionName));
            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup1");
            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup2");
            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup3");
        }

        /// <exception cref="UALogicalException" />
        [Throws(typeof(UALogicalException))]
        private static void AddDataSetFolder([NotNull] IUAPubSubConfiguration configuration,
            [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string dataSetFolderName,
            int depth, ref int publishedDataItemsCounter, ref int publishedEventsCounter)
        {
            // Registers the folder under the parent path, then configures its contents under that
            // path extended by the folder name; for example, [] plus DataSetFolder1 gives
            // [DataSetFolder1].
            var actualPath = dataSetFolderPath.ToList();
            configuration.AddDataSetFolder(actualPath, dataSetFolderName);
            ConfigureDataSetFolder(configuration, actualPath.AppendOne(dataSetFolderName).ToList(),
                depth, ref publishedDataItemsCounter, ref publishedEventsCounter);
        }

        /// <summary>
        /// Defines a data items dataset with three fields, FieldName1 to FieldName3, each passing
        /// the default value as its second element and a new, unconfigured UAPublishedVariableData.
        /// </summary>
        private static void AddPublishedDataItems([NotNull] IUAPubSubConfiguration configuration,
            [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
        {

            configuration.AddPublishedDataItems(dataSetFolderPath, publishedDataSetName, [
                ("FieldName1", default, new UAPublishedVariableData()),
                ("FieldName2", default, new UAPublishedVariableData()),
                ("FieldName3", default, new UAPublishedVariableData()),
            ]);
        }

        private static void AddPublishedEvents([NotNull] IUAPubSubConfiguration configuration,
            [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName)
        {
            // The events dataset is tied to the Server object and has three fields, each a simple
            // attribute operand on ServerType, with UAEventFilter.Default applied.
            configuration.AddPublishedEvents(dataSetFolderPath, publishedDataSetName, UAObjectIds.Server, [
                ("FieldName1", new UASimpleAttributeOperand((UANodeDescriptor)UAObjectTypeIds.ServerType)),
                ("FieldName2", new UASimpleAttributeOperand((UANodeDescriptor)UAObjectTypeIds.ServerType)),
                ("FieldName3", new UASimpleAttributeOperand((UANodeDescriptor)UAObjectTypeIds.ServerType)),
            ], UAEventFilter.Default);
        }

        /// <summary>
        /// Each call adds five elements: the group, then four dataset writers. Writer names repeat
        /// across groups and are told apart only by connection and group name.
        /// </summary>
        private static void AddWriterGroup([NotNull] IUAPubSubConfiguration configuration,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
        {
            configuration.AddWriterGroupElement(pubSubConnectionName, new UAWriterGroupElement(writerGroupName));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName, new UADataSetWriterElement("DataSetWriter1"));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName, new UADataSetWriterElement("DataSetWriter2"));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName, new UADataSetWriterElement("DataSetWriter3"));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName, new UADataSetWriterElement("DataSetWriter4"));
        }

        /// <summary>
        /// Adds three data item datasets and three event datasets at the given path. While depth is
        /// above zero, it also adds two child folders configured with depth minus one. Starting
        /// from depth 3, this visits 1 + 2 + 4 + 8 = 15 paths in depth-first order and produces 45
        /// datasets of each kind.
        /// </summary>
        private static void ConfigureDataSetFolder([NotNull] IUAPubSubConfiguration configuration,
            [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, int depth, ref int publishedDataItemsCounter,
            ref int publishedEventsCounter)
        {
            var actualPath = dataSetFolderPath.ToList();
            // Post-incrementing the ref counters keeps names unique across the whole tree. The
            // root takes PublishedDataItems1 to 3, DataSetFolder1 takes 4 to 6 and its first child
            // takes 7 to 9, all before the top-level DataSetFolder2 is reached.
            AddPublishedDataItems(configuration, actualPath, $"PublishedDataItems{publishedDataItemsCounter++}");
            AddPublishedDataItems(configuration, actualPath, $"PublishedDataItems{publishedDataItemsCounter++}");
            AddPublishedDataItems(configuration, actualPath, $"PublishedDataItems{publishedDataItemsCounter++}");
            AddPublishedEvents(configuration, actualPath, $"PublishedEvents{publishedEventsCounter++}");
            AddPublishedEvents(configuration, actualPath, $"PublishedEvents{publishedEventsCounter++}");
            AddPublishedEvents(configuration, actualPath, $"PublishedEvents{publishedEventsCounter++}");

            // Depth 0 marks a leaf, which gets its datasets but no subfolders.
            if (depth == 0)
            {
                return;
            }
            // Both children get the same decremented depth, so the tree is balanced;
            // DataSetFolder1 and DataSetFolder2 repeat at every level and differ only by their
            // parent path.
            depth--;
            AddDataSetFolder(configuration, actualPath, "DataSetFolder1", depth, ref publishedDataItemsCounter, ref publishedEventsCounter);
            AddDataSetFolder(configuration, actualPath, "DataSetFolder2", depth, ref publishedDataItemsCounter, ref publishedEventsCounter);
        }

        /// <summary>
        /// Holds one generated configuration per endpoint descriptor; entries are added only by
        /// AccessReadOnlyConfiguration and are never removed in this class.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<UAEndpointDescriptor, UAPubSubMemoryConfiguration> _configurationDataDictionary
            = new();

        /// <summary>
        /// Each configuration totals 2 connections, 6 writer groups, 24 dataset writers, 14 dataset
        /// folders and 45 published datasets of each kind.
        /// </summary>
        [NotNull]
        private static UAPubSubMemoryConfiguration CreateConfiguration()
        {
            var result = new UAPubSubMemoryConfiguration();
            AddPubSubConnection(result, "Connection1");
            AddPubSubConnection(result, "Connection2");

            // Both counters start at 1 and are shared by the whole recursion, so the last names
            // produced are PublishedDataItems45 and PublishedEvents45.
            var publishedDataItemsCounter = 1;
            var publishedEventsCounter = 1;
            // An empty path stands for the root, and depth 3 yields three nested folder levels
            // below it.
            ConfigureDataSetFolder(result, [], 3, ref publishedDataItemsCounter, ref publishedEventsCounter);

            return result;
        }

        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType);

            // Requests for the PubSub client interface are answered with this instance; every
            // other service type is passed to the Widget base.
            if (serviceType == typeof(IEasyUAPublishSubscribeClient))
            {
                return this;
            }
            return base.GetService(serviceType);
        }

        #region Implementation of IEasyUASpecializedClient

        /// <summary>
        /// Determines whether this specialized client has been derived from an OPC UA client object.
        /// </summary>
        [System.ComponentModel.Description("Determines whether this specialized client has been derived from an OPC UA client object.")]
        [System.ComponentModel.DisplayName("Is Derived")]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsDerived => false;

        /// <summary>
        /// Retrieves an OPC UA client object, if this specialized client is associated with one.
        /// </summary>
        /// <returns>The client object, or <c>null</c> in case of no association.</returns>
        public IEasyUAClient AsClient()
        {
            // Every call throws NotSupportedException with a fixed error id, in line with
            // IsDerived being false.
            throw new NotSupportedException().SetErrorId("BriviNex.{A8434D01}");
        }

        #endregion

        #region Implementation of IEasyUAPublishSubscribeClient

        /// <summary>
        /// Gets a provider that can be used to load configuration in various sources in a read-only fashion.
        /// </summary>
        [System.ComponentModel.Description("Provides a way to load a read-only PubSub configuration in \"UABinary\" file format from various sources.")]
        [System.ComponentModel.DisplayName("UABinary Read-Only Configuration Loader")]
        public StreamLoader<IUAReadOnlyPubSubConfiguration> UAEncodedReadOnlyConfigurationLoader =>
            throw new NotSupportedException().SetErrorId("BriviNex.{E8E2E6EB}");

        /// <summary>
        /// Provides programmatic read-only access to the PubSub configuration.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor to use.</param>
        /// <returns>The configuration object.</returns>
        public IUAReadOnlyPubSubConfiguration AccessReadOnlyConfiguration(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor);

            // The first call for a descriptor builds and stores a configuration. Later calls with
            // a descriptor the dictionary treats as equal return that same stored instance.
            if (!_configurationDataDictionary.TryGetValue(endpointDescriptor, out var existing))
            {
                existing = CreateConfiguration();
                // AddNew runs only after TryGetValue has missed, so the key is not yet present.
                _configurationDataDictionary.AddNew(endpointDescriptor, existing);
            }
            return existing;
        }

        /// <inheritdoc />
        public IUAReadOnlyPubSubSecurityKeyService AccessReadOnlySecurityKeyService(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor);

            // Null is rejected first; after that, every call throws, and
            // HasSecurityKeyServiceModel reports false to match.
            throw new NotImplementedException().SetErrorId("BriviNex.{27CCA435}");
        }

        /// <inheritdoc />
        public IUAPubSubSecurityKeyService AccessSecurityKeyService(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor);

            throw new NotImplementedException().SetErrorId("BriviNex.{A1D5C063}");
        }

        /// <inheritdoc />
        public UAPublishSubscribeElement GetPublishSubscribeElement(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor);

            // Builds a new element on every call, whatever the endpoint, listing six fixed
            // transport profile URI strings.
            var result = new UAPublishSubscribeElement();
            result.SupportedTransportProfileUriStringSet.AddRange([
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-eth-uadp",
                "http://vendor.example/UA-Profile/Transport/pubsub-mqtt-auto-json",
                "http://vendor.example/UA-Profile/Transport/pubsub-mqtt-auto-uadp",
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json",
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-uadp",
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp"
            ]);
            return result;
        }

        /// <inheritdoc />
        public bool HasConfigurationModel(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor);

            // Reports true for any non-null endpoint, since AccessReadOnlyConfiguration can
            // generate a configuration for any descriptor.
            return true;
        }

        /// <inheritdoc />
        public bool HasSecurityKeyServiceModel(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor);

            // Reports false for any non-null endpoint, matching the two security key service
            // accessors, which throw.
            return false;
        }

        #endregion
    }
}
