/*
 * Reads an OPC UA PubSub configuration from a server's address space through an
 * EasyUAPublishSubscribeClient, and offers no way to change it. The constructor fixes the client
 * and the endpoint descriptor, and every public method passes that endpoint to a client call that
 * browses or reads a connection, writer group, data set writer, folder, published data set or
 * extension field. Each public method first checks its required arguments and then calls
 * CheckModelPresence, so a server without the configuration model fails before any
 * element-specific call. A published data set may be addressed without a folder path, in which
 * case its path is searched for by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// Provides read-only access to OPC UA configuration residing in an OPC server information model, through an OPC client.
    /// </summary>
    [Description("Provides read-only access to OPC UA configuration residing in an OPC server information model, through an OPC client.")]
    [DisplayName("OPC UA Read-Only PubSub Client Configuration")]
    public class UAReadOnlyPubSubClientConfiguration : IUAReadOnlyPubSubConfiguration
    {
        /// <summary>
        /// An endpoint descriptor of the OPC UA server which holds the OPC UA PubSub configuration.
        /// </summary>
        [Description("An endpoint descriptor of the OPC UA server which holds the OPC UA PubSub configuration.")]
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAReadOnlyPubSubClientConfiguration([NotNull] EasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Both arguments are checked before any field is set, so a failed check leaves no
            // partly built instance; the client is kept for all later calls.
            Always.RequiresNotNull(publishSubscribeClient, nameof(publishSubscribeClient));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            EndpointDescriptor = endpointDescriptor;
            _publishSubscribeClient = publishSubscribeClient;
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindConnectionElement(string)"/>
        /// </summary>
        public UAPubSubConnectionElement FindConnectionElement(string pubSubConnectionName)
        {
            // Arguments are validated before the model check, so a null name fails without any
            // call to the client.
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));

            CheckModelPresence();
            return _publishSubscribeClient.WeakReadPubSubConnectionElement(EndpointDescriptor, pubSubConnectionName);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindDataSetWriterElement(string, string, string)"/>
        /// </summary>
        public UADataSetWriterElement FindDataSetWriterElement(string pubSubConnectionName, string writerGroupName, string dataSetWriterName)
        {
            // The three names locate the writer in steps: the connection, then its writer group,
            // then the writer inside that group.
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));
            Always.RequiresNotNull(dataSetWriterName, nameof(dataSetWriterName));

            CheckModelPresence();
            return _publishSubscribeClient.WeakReadDataSetWriterElement(EndpointDescriptor, pubSubConnectionName, writerGroupName, dataSetWriterName);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindPublishedDataSetElement"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public UAPublishedDataSetElement FindPublishedDataSetElement(IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName)
        {
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            CheckModelPresence();
            // A null folder path means the caller gives no location, so the path is searched for
            // by name through an extension method called on this configuration.
            if (dataSetFolderPath == null)
            {
                dataSetFolderPath = this.SearchPublishedDataSet(publishedDataSetName);
            }
            // Unlike GetPublishedDataSetNodeDescriptor, which throws when the search fails, this
            // Find method reports an unknown data set by returning null.
            if (dataSetFolderPath == null)
            {
                return null;
            }
            return _publishSubscribeClient.WeakReadPublishedDataSetElement(EndpointDescriptor, dataSetFolderPath,
                publishedDataSetName);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.FindWriterGroupElement(string, string)"/>
        /// </summary>
        public UAWriterGroupElement FindWriterGroupElement(string pubSubConnectionName, string writerGroupName)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));

            CheckModelPresence();
            return _publishSubscribeClient.WeakReadWriterGroupElement(EndpointDescriptor, pubSubConnectionName,
                writerGroupName);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetMultipleExtensionFieldValues"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UALogicalException))]
        public ValueResult[] GetMultipleExtensionFieldValues(IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList)
        {
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
            Always.RequiresAllNotNull(extensionFieldQualifiedNameList, nameof(extensionFieldQualifiedNameList));

            CheckModelPresence();
            // When no folder path is given and the search finds no data set, resolving the
            // descriptor throws UALogicalException, so an unknown name doesn't yield an empty
            // result here.
            var publishedDataSetNodeDescriptor = GetPublishedDataSetNodeDescriptor(dataSetFolderPath, publishedDataSetName);
            return _publishSubscribeClient.ReadMultipleExtensionFieldValues(EndpointDescriptor,
                publishedDataSetNodeDescriptor, extensionFieldQualifiedNameList);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPubSubConnectionNames"/>
        /// </summary>
        public StringCollection GetPubSubConnectionNames()
        {
            CheckModelPresence();
            return _publishSubscribeClient.BrowsePubSubConnections(EndpointDescriptor);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetDataSetFolderNames"/>
        /// </summary>
        public StringCollection GetDataSetFolderNames(IReadOnlyList<string> dataSetFolderPath)
        {
            Always.RequiresNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

            CheckModelPresence();
            return _publishSubscribeClient.BrowseDataSetFolders(EndpointDescriptor, dataSetFolderPath);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetDataSetWriterNames"/>
        /// </summary>
        public StringCollection GetDataSetWriterNames(string pubSubConnectionName, string writerGroupName)
        {
            // Writer group names are scoped to their connection, so both names are needed to list
            // that group's data set writers.
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));
            Always.RequiresNotNull(writerGroupName, nameof(writerGroupName));

            CheckModelPresence();
            return _publishSubscribeClient.BrowseDataSetWriters(EndpointDescriptor, pubSubConnectionName, writerGroupName);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetDataSetWriterLocators"/>
        /// </summary>
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public (string pubSubConnectionName, string writerGroupName, string dataSetWriterName)[] GetDataSetWriterLocators(
            [CanBeNull] IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName)
        {
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            CheckModelPresence();
            var publishedDataSetNodeDescriptor = GetPublishedDataSetNodeDescriptor(dataSetFolderPath, publishedDataSetName);
            // Finds the data set writer nodes for this published data set; each one is then walked
            // up two levels to recover its names.
            var browseResult = _publishSubscribeClient
                .BrowsePublishedDataSetWriters(EndpointDescriptor, publishedDataSetNodeDescriptor);
            try
            {
                // Each writer node is browsed to its parent writer group, and that group to its
                // parent connection; the final tuple takes the browse names in connection, writer
                // group, writer order. For example, writer W1 in group G1 of connection C1 becomes
                // (C1, G1, W1). ToArray runs the lazy Select chain inside the try block, so
                // failures from the parent browses are caught below.
                return browseResult
                    .Select(dataSetWriterNodeElement =>
                        (_publishSubscribeClient
                            .BrowseDataSetWriterParent(EndpointDescriptor, dataSetWriterNodeElement),
                            dataSetWriterNodeElement))
                    .Select(tuple => (_publishSubscribeClient
                        .BrowseWriterGroupParent(EndpointDescriptor, tuple.Item1), tuple.Item1, tuple.Item2))
                    .Select(tuple => (tuple.Item1.BrowseName.Name, tuple.Item2.BrowseName.Name, tuple.Item3.BrowseName.Name))
                    .ToArray();
            }
            catch (UALogicalException exception)
            {
                // Logical failures during the parent walk are rethrown as UAException with the
                // same error code and inner exception; failures in resolving the descriptor or
                // browsing the writers happen before the try and propagate unchanged.
                throw UAException.Create(exception.ErrorCode, exception.InnerException);
            }
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPubSubConfigurationElement"/>
        /// </summary>
        public UAPubSubConfigurationElement GetPubSubConfigurationElement()
        {
            CheckModelPresence();
            // Only Enabled is filled in, read for the node that
            // EasyUAPublishSubscribeClient.GetPublishSubscribeNodeDescriptor returns; other
            // members keep their defaults.
            return new UAPubSubConfigurationElement
            {
                Enabled = _publishSubscribeClient
                    .ReadPubSubStatusEnabled(EndpointDescriptor, EasyUAPublishSubscribeClient
                        .GetPublishSubscribeNodeDescriptor())
            };
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetExtensionFieldQualifiedNames"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public UAQualifiedNameSet GetExtensionFieldQualifiedNames(
            IReadOnlyList<string> dataSetFolderPath, string publishedDataSetName)
        {
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            CheckModelPresence();
            // Extension fields are browsed on the resolved data set node, and resolution can throw
            // before any browse if the data set can't be found.
            return _publishSubscribeClient.WeakBrowseExtensionFields(EndpointDescriptor,
                GetPublishedDataSetNodeDescriptor(dataSetFolderPath, publishedDataSetName));
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPublishedDataSetNames"/>
        /// </summary>
        public StringCollection GetPublishedDataSetNames(IReadOnlyList<string> dataSetFolderPath, bool recursive)
        {
            // Unlike the data set lookups, listing needs an explicit folder path; a null path is
            // rejected here rather than searched for.
            Always.RequiresNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

            CheckModelPresence();
            // The list form of the path is used for the browse call and as the base that each
            // subfolder name is appended to when recursing.
            var dataSetFolderList = dataSetFolderPath.ToList();

            var publishedDataSetsInsideFolder =
                _publishSubscribeClient.BrowsePublishedDataSets(EndpointDescriptor, dataSetFolderList);

            // A non-recursive call returns only the data sets directly inside the folder.
            if (!recursive)
            {
                return publishedDataSetsInsideFolder;
            }

            // Recursive results list this folder's data sets first, then those of each subfolder,
            // depth first, in the order GetDataSetFolderNames returns them. For example, folder A
            // holding P1 with subfolder B holding P2 yields P1, P2. Only names are returned, not
            // their paths. Each nested call repeats the model check and both browses, so the
            // number of client calls grows with the number of folders.
            return new StringCollection(
                publishedDataSetsInsideFolder.Concat(
                    GetDataSetFolderNames(dataSetFolderList)
                        .SelectMany(
                            name =>
                                GetPublishedDataSetNames(
                                    dataSetFolderList.AppendOne(name).ToList(),
                                    recursive: true))));
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetPublishedDataSetSourceElement"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName)
        {
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            CheckModelPresence();
            return _publishSubscribeClient.WeakReadPublishedDataSetSourceElement(EndpointDescriptor,
                GetPublishedDataSetNodeDescriptor(dataSetFolderPath, publishedDataSetName));
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.GetWriterGroupNames"/>
        /// </summary>
        public StringCollection GetWriterGroupNames(string pubSubConnectionName)
        {
            Always.RequiresNotNull(pubSubConnectionName, nameof(pubSubConnectionName));

            CheckModelPresence();
            return _publishSubscribeClient.BrowseWriterGroups(EndpointDescriptor, pubSubConnectionName);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.HasDataSetFolder"/>
        /// </summary>
        public bool HasDataSetFolder(IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName)
        {
            Always.RequiresNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            Always.RequiresNotNull(dataSetFolderName, nameof(dataSetFolderName));

            CheckModelPresence();
            return _publishSubscribeClient.TestExistenceOfDataSetFolder(EndpointDescriptor, dataSetFolderPath, dataSetFolderName);
        }

        /// <summary>
        /// <see cref="IUAReadOnlyPubSubConfiguration.HasExtensionField"/>
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public bool HasExtensionField(IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, UAQualifiedName extensionFieldQualifiedName)
        {
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));
            Always.RequiresNotNull(extensionFieldQualifiedName, nameof(extensionFieldQualifiedName));

            CheckModelPresence();
            // When no folder path is given and the search finds nothing, resolution throws instead
            // of this method returning false.
            var pdsDescriptor = GetPublishedDataSetNodeDescriptor(dataSetFolderPath, publishedDataSetName);
            return _publishSubscribeClient.TestExistenceOfExtensionField(EndpointDescriptor, pdsDescriptor,
                extensionFieldQualifiedName);
        }

        /// <summary>
        /// Checks whether the OPC UA server contains an OPC UA PubSub configuration model.
        /// </summary>
        [Description("Checks whether the OPC UA server contains an OPC UA PubSub configuration model.")]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        protected void CheckModelPresence()
        {
            // Nothing here caches the outcome; every public call runs this check again before its
            // own work. A missing model becomes UALogicalException with error code -1.
            if (!_publishSubscribeClient.HasConfigurationModel(EndpointDescriptor))
            {
                throw UALogicalException.Create(-1, new CustomException(
                    "OPC-UA PubSub client configuration: The PubSub configuration model is not present in the server."));
            }
        }

        /// <summary>
        /// Turns a folder path, which may be null, and a data set name into a node descriptor,
        /// searching for the path by name when it is null; the methods that work on one published
        /// data set's node share it. Unlike FindPublishedDataSetElement, a failed search throws
        /// UALogicalException with error code -1 and a message naming the data set.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        private UANodeDescriptor GetPublishedDataSetNodeDescriptor([CanBeNull] IReadOnlyList<string> dataSetFolderPath,
            [NotNull] string publishedDataSetName)
        {
            if (dataSetFolderPath == null)
            {
                dataSetFolderPath = this.SearchPublishedDataSet(publishedDataSetName);
            }
            if (dataSetFolderPath == null)
            {
                throw UALogicalException.Create(-1, new CustomException(
                    "OPC-UA PubSub client configuration: Could not find published data set '" + publishedDataSetName + "'."));
            }
            return _publishSubscribeClient.GetPublishedDataSetNodeDescriptor(EndpointDescriptor, dataSetFolderPath,
                publishedDataSetName);
        }

        /// <summary>
        /// Client that performs every browse and read against EndpointDescriptor; it is set once in
        /// the constructor and never replaced.
        /// </summary>
        [NotNull]
        private readonly EasyUAPublishSubscribeClient _publishSubscribeClient;
    }
}
