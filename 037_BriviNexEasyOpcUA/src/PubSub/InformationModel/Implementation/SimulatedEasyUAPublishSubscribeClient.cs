/*
 * Simulates a publish-subscribe client that never contacts a server: the first time an endpoint
 * descriptor asks for a configuration, it builds a fixed in-memory PubSub configuration and caches
 * it in a dictionary keyed by that descriptor. CreateConfiguration adds two connections, each with
 * three writer groups of four dataset writers. It then calls ConfigureDataSetFolder, which
 * recursively fills a folder tree with published data items and published events. Two counters
 * passed by reference through the recursion give every dataset a distinct numbered name. The other
 * members return fixed answers or throw NotSupportedException or NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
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
using BriviNex.EasyOpc.UA.PubSub.Configuration.Implementation;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation
{
    /// <summary>
    /// The only state this widget keeps is the per-endpoint configuration cache; everything else is
    /// computed per call or fixed.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Designable]
    [DisplayName("Simulated AlleRo Publish-Subscribe Client")]
    [BriviNex.BaseLib.Annotations.SurfacesPublicly(typeof(IEasyUAPublishSubscribeClient))]
    internal class SimulatedEasyUAPublishSubscribeClient : Widget, IEasyUAPublishSubscribeClient
    {
        /// <summary>
        /// Holds one generated configuration per endpoint descriptor. Entries are added only in
        /// AccessReadOnlyConfiguration and never removed, so a descriptor keeps getting the same
        /// instance.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ElementsNotNull]
        [NotNull]
        private readonly Dictionary<UAEndpointDescriptor, UAPubSubMemoryConfiguration> _configurationDataDictionary = new();

        /// <summary>
        /// Adds the named connection before its three writer groups, which refer to it by name.
        /// </summary>
        private static void AddPubSubConnection([NotNull] IUAPubSubConfiguration configuration,
            [NotNull] string pubSubConnectionName)
        {
            configuration.AddPubSubConnectionElement(new UAPubSubConnectionElement(
                name: pubSubConnectionName
            ));

            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup1");
            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup2");
            AddWriterGroup(configuration, pubSubConnectionName, "WriterGroup3");
        }

        /// <summary>
        /// Creates a folder named dataSetFolderName under dataSetFolderPath, then fills it by
        /// recursing into ConfigureDataSetFolder with the path extended by that name. For example,
        /// path [] and name DataSetFolder1 give the child path [DataSetFolder1]. The counters are
        /// forwarded by reference so numbering continues across sibling and nested folders.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(UALogicalException))]
        private static void AddDataSetFolder([NotNull] IUAPubSubConfiguration configuration,
            [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath,
            [NotNull] string dataSetFolderName, int depth,
            ref int publishedDataItemsCounter, ref int publishedEventsCounter)
        {
            var dataSetFolderPath2 = new List<string>(dataSetFolderPath);

            configuration.AddDataSetFolder(
                metaDataSetFolderPath: dataSetFolderPath2,
                dataSetFolderName: dataSetFolderName
            );

            ConfigureDataSetFolder(configuration,
                dataSetFolderPath2.AppendOne(dataSetFolderName).ToList(), depth,
                ref publishedDataItemsCounter, ref publishedEventsCounter);
        }

        /// <summary>
        /// Publishes a dataset of three variable fields, FieldName1 to FieldName3, each with no
        /// flags and default published-variable settings, under the given folder path.
        /// </summary>
        private static void AddPublishedDataItems([NotNull] IUAPubSubConfiguration configuration,
            [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath,
            [NotNull] string publishedDataSetName)
        {
            configuration.AddPublishedDataItems(
                dataSetFolderPath: dataSetFolderPath,
                publishedDataSetName: publishedDataSetName,
                fieldSpecifications:
                new[]
                {
                    ("FieldName1", UADataSetFieldFlags.None, new UAPublishedVariableData()),
                    ("FieldName2", UADataSetFieldFlags.None, new UAPublishedVariableData()),
                    ("FieldName3", UADataSetFieldFlags.None, new UAPublishedVariableData()),
                }
            );
        }

        /// <summary>
        /// Publishes an event dataset whose events come from the Server object and are filtered
        /// with the default event filter. Each of its three fields selects a simple attribute
        /// operand on the server object type.
        /// </summary>
        private static void AddPublishedEvents([NotNull] IUAPubSubConfiguration configuration,
            [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath,
            [NotNull] string publishedDataSetName)
        {
            configuration.AddPublishedEvents(
                dataSetFolderPath: dataSetFolderPath,
                publishedDataSetName: publishedDataSetName,
                eventNotifierNodeId: UAObjectIds.Server,
                fieldSpecifications:
                new[]
                {
                    ("FieldName1", new UASimpleAttributeOperand(UAObjectTypeIds.ServerType)),
                    ("FieldName2", new UASimpleAttributeOperand(UAObjectTypeIds.ServerType)),
                    ("FieldName3", new UASimpleAttributeOperand(UAObjectTypeIds.ServerType)),
                },
                eventFilter: UAEventFilter.Default
            );
        }

        /// <summary>
        /// Adds one writer group under the named connection, then four dataset writers,
        /// DataSetWriter1 to DataSetWriter4, into it. Writer names repeat in every group, so they
        /// differ only within their group.
        /// </summary>
        private static void AddWriterGroup([NotNull] IUAPubSubConfiguration configuration,
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName)
        {
            configuration.AddWriterGroupElement(pubSubConnectionName,
                new UAWriterGroupElement(
                    name: writerGroupName
                ));

            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new UADataSetWriterElement(
                    name: "DataSetWriter1"
                ));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new UADataSetWriterElement(
                    name: "DataSetWriter2"
                ));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new UADataSetWriterElement(
                    name: "DataSetWriter3"
                ));
            configuration.AddDataSetWriterElement(pubSubConnectionName, writerGroupName,
                new UADataSetWriterElement(
                    name: "DataSetWriter4"
                ));
        }

        /// <summary>
        /// Fills one folder with three published-data-items datasets and three published-events
        /// datasets; while depth is above zero, it also adds two subfolders at depth minus one.
        /// Starting from depth 3, this configures 1 + 2 + 4 + 8 = 15 folders, so 45 datasets of
        /// each kind are numbered 1 to 45 in depth-first order. The root takes 1 to 3, the first
        /// DataSetFolder1 takes 4 to 6, its own DataSetFolder1 takes 7 to 9, and so on.
        /// </summary>
        private static void ConfigureDataSetFolder([NotNull] IUAPubSubConfiguration configuration,
            [ItemNotNull] [NotNull] IReadOnlyList<string> dataSetFolderPath, int depth,
            ref int publishedDataItemsCounter, ref int publishedEventsCounter)
        {
            var dataSetFolderPath2 = new List<string>(dataSetFolderPath);

            // Post-increment puts the current value into the name, then advances the caller's
            // variable, because the counter is passed by reference.
            AddPublishedDataItems(configuration, dataSetFolderPath2,
                $"PublishedDataItems{publishedDataItemsCounter++}");
            AddPublishedDataItems(configuration, dataSetFolderPath2,
                $"PublishedDataItems{publishedDataItemsCounter++}");
            AddPublishedDataItems(configuration, dataSetFolderPath2,
                $"PublishedDataItems{publishedDataItemsCounter++}");

            AddPublishedEvents(configuration, dataSetFolderPath2,
                $"PublishedEvents{publishedEventsCounter++}");
            AddPublishedEvents(configuration, dataSetFolderPath2,
                $"PublishedEvents{publishedEventsCounter++}");
            AddPublishedEvents(configuration, dataSetFolderPath2,
                $"PublishedEvents{publishedEventsCounter++}");


            // Depth 0 marks a leaf folder: it gets its six datasets but no subfolders.
            if (depth == 0)
            {
                return;
            }

            // Both children receive the same reduced depth, so the folders form a full binary tree
            // whose height equals the starting depth.
            depth--;

            AddDataSetFolder(configuration, dataSetFolderPath2, "DataSetFolder1", depth,
                ref publishedDataItemsCounter, ref publishedEventsCounter);
            AddDataSetFolder(configuration, dataSetFolderPath2, "DataSetFolder2", depth,
                ref publishedDataItemsCounter, ref publishedEventsCounter);
        }

        /// <summary>
        /// Builds a fresh configuration on every call. The folder tree starts at the root (an empty
        /// path) with depth 3 and both counters at 1, so the first names are PublishedDataItems1
        /// and PublishedEvents1.
        /// </summary>
        [NotNull]
        private static UAPubSubMemoryConfiguration CreateConfiguration()
        {
            // Create a PubSub configuration with content
            var configuration = new UAPubSubMemoryConfiguration();

            // Two connections with three groups of four writers each give 6 writer groups and 24
            // dataset writers in total.
            AddPubSubConnection(configuration, "Connection1");
            AddPubSubConnection(configuration, "Connection2");

            int publishedDataItemsCounter = 1;
            int publishedEventsCounter = 1;
            ConfigureDataSetFolder(configuration, Array.Empty<string>(), 3, ref publishedDataItemsCounter, ref publishedEventsCounter);
            return configuration;
        }

        /// <summary>
        /// Answers a request for the publish-subscribe client interface with this instance and
        /// passes any other service type to the widget base, after rejecting a null type.
        /// </summary>
        [CanBeNull]
        object? IServiceProvider.GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if (serviceType == typeof(IEasyUAPublishSubscribeClient))
            {
                return this;
            }

            return base.GetService(serviceType);
        }

        // --- IEasyUAPublishSubscribeClient members (specialization) ---

        #region IEasyUAPublishSubscribeClient members (specialization)

        // --- IEasyUAPublishSubscribeClient members (specialization) - non-derived ---

        #region IEasyUAPublishSubscribeClient members (specialization) - non-derived

        [DefaultValue(false)]
        [Description("Determines whether this specialized client has been derived from an OPC UA client object.")]
        [DisplayName("Is Derived")]
        public bool IsDerived => false;

        /// <summary>
        /// Throws NotSupportedException, in line with IsDerived being false: there is no underlying
        /// client object to hand out.
        /// </summary>
        public IEasyUAClient AsClient()
        {
            throw new NotSupportedException().SetErrorId("BriviNex.{A8434D01}");
        }

        #endregion
        
        // --- IEasyUAPublishSubscribeClient members (specialization) - "Configuration" ---

        #region IEasyUAPublishSubscribeClient members (specialization) - "Configuration"

        // ReSharper disable once InheritDoc
        [Description("Provides a way to load a read-only PubSub configuration in \"UABinary\" file format from various sources.")]
        [DisplayName("UABinary Read-Only Configuration Loader")]
        public StreamLoader<IUAReadOnlyPubSubConfiguration> UAEncodedReadOnlyConfigurationLoader =>
            throw new NotSupportedException().SetErrorId("BriviNex.{E8E2E6EB}");

        /// <summary>
        /// Lazily creates and caches the simulated configuration per endpoint. The first call for a
        /// descriptor builds one with CreateConfiguration and stores it. Later calls with an equal
        /// descriptor, as judged by the dictionary's default comparer, return that same instance.
        /// The object returned is the mutable memory configuration, exposed through the read-only
        /// interface.
        /// </summary>
        public IUAReadOnlyPubSubConfiguration AccessReadOnlyConfiguration(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            if (!_configurationDataDictionary.TryGetValue(endpointDescriptor, out var configuration))
            {
                configuration = CreateConfiguration();
                _configurationDataDictionary.AddNew(endpointDescriptor, configuration);
            }

            return configuration;
        }

        #endregion

        // --- IEasyUAPublishSubscribeClient members (specialization) - "SecurityKeyService" ---

        #region IEasyUAPublishSubscribeClient members (specialization) - "SecurityKeyService"

        public IUAReadOnlyPubSubSecurityKeyService AccessReadOnlySecurityKeyService(
            UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            throw new NotImplementedException().SetErrorId("BriviNex.{27CCA435}");
        }

        public IUAPubSubSecurityKeyService AccessSecurityKeyService(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            throw new NotImplementedException().SetErrorId("BriviNex.{A1D5C063}");
        }

        /// <summary>
        /// Returns a new element on each call listing six supported transport profile URIs. Apart
        /// from the null check, the result does not depend on the endpoint.
        /// </summary>
        public UAPublishSubscribeElement GetPublishSubscribeElement(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            var publishSubscribeElement = new UAPublishSubscribeElement();

            publishSubscribeElement.SupportedTransportProfileUriStringSet.AddRange(new[]
            {
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-eth-uadp",
                "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-json",
                "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-uadp",
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json",
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-uadp",
                "http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp",
            });

            return publishSubscribeElement;
        }

        /// <summary>
        /// Answers true for every non-null descriptor, matching AccessReadOnlyConfiguration, which
        /// can produce a configuration for any descriptor.
        /// </summary>
        public bool HasConfigurationModel(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            // Here we would logically return 'false', but we are simulating.
            return true;
        }

        /// <summary>
        /// This returns false, because both security key service accessors throw
        /// NotImplementedException.
        /// </summary>
        public bool HasSecurityKeyServiceModel(UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            return false;
        }
        #endregion

        #endregion
    }
}
